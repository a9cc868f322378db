namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS108;

public partial class SeatMapPage : ContentPageBase
{
}
