/*
 * Reusable content view whose visual layout is built from its compiled XAML markup.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TicketInformationArea : ContentView
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public TicketInformationArea()
    {
        // Loads the XAML-defined controls; named elements stay unset until this call runs.
        InitializeComponent();
    }
}
