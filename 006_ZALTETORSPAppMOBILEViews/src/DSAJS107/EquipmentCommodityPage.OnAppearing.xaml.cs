/*
 * Builds the page's controls and, each time the page appears, notifies its view model if that
 * model is an EquipmentCommodityPageViewModel.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107;

public partial class EquipmentCommodityPage : ContentPageBase
{
    public EquipmentCommodityPage()
    {
        InitializeComponent(); ;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        (ViewModelBase as ViewModels.DSAJS107.EquipmentCommodityPageViewModel)?.OnAppearing();
    }
}
