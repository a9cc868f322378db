using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172;

/// <summary>
/// 事前申込入力画面.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AdvanceReceptionView : ContentView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AdvanceReceptionView"/> class.
    /// </summary>
    public AdvanceReceptionView()
    {
        // Builds the compiled XAML tree; bindings resolve against the BindingContext the parent
        // supplies, so none is set here.
        InitializeComponent();
    }
}
