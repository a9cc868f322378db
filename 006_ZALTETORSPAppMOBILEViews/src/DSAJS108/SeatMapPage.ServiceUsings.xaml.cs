using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.GlobalConstant;
using ZALTETOR.SPApp.MOBILE.Common.Utility.Commons;
using ZALTETOR.SPApp.MOBILE.Common.Utility.Helpers;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS104;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.Shares;
using ZALTETOR.SPApp.MOBILE.Models.Shares.Combo;
using ZALTETOR.SPApp.MOBILE.Services.DSAJS104;
using ZALTETOR.SPApp.MOBILE.Services.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Services.Shares;
using ZALTETOR.SPApp.MOBILE.ViewModels;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS104;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

public partial class SeatMapPage : ContentPageBase
{
}
