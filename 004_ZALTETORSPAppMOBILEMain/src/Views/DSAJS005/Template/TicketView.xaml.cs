using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

using Mopups.Extensions;
using Mopups.Services;

using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.DataSource;
using Syncfusion.Maui.DataSource.Extensions;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.ListView.Helpers;

using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.Models.Common;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS005;
using ZALTETOR.SPApp.MOBILE.Popups.Common;
using ZALTETOR.SPApp.MOBILE.ViewModels;
using ZALTETOR.SPApp.MOBILE.Views.Common;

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
        // Loads the layout defined in this view's markup and creates its named elements; any code
        // that reads those elements must run after this call, or it will find them unset.
        InitializeComponent();
    }
    #endregion
}
