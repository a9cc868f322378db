/*
 * Creates the page and builds its XAML-defined controls when it is constructed.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using Mopups.Services;
using Syncfusion.Maui.ListView;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107;

public partial class EquipmentCommodityPage : ContentPageBase
{
    public EquipmentCommodityPage()
    {
        // Named XAML elements stay null until this generated call has run.
        InitializeComponent();
    }
}
