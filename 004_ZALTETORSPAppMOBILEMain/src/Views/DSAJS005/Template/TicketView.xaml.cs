/*
 * Defines a reusable content view whose layout is declared in compiled XAML; its constructor only
 * loads that markup and adds no logic of its own.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

using Mopups.Services;

using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.ListView;

using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005.Template;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TicketView : ContentView
{
    #region <<< Declaration / Definition >>>

    /// <summary>
    /// Initializes a new instance of the <see cref="TicketView"/> class.
    /// </summary>
    public TicketView()
    {
        // Builds the XAML-declared elements; named elements are unset before this call, so any
        // added setup must come after it.
        InitializeComponent();
    }
    #endregion
}
