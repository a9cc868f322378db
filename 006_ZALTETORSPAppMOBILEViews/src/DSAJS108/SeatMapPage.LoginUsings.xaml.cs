using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.BaseIF;
using ZALTETOR.SPApp.MOBILE.Common.BaseVM;
using ZALTETOR.SPApp.MOBILE.Common.Helpers;
using ZALTETOR.SPApp.MOBILE.Common.Resx;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108.Req;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108.Rsp;
using ZALTETOR.SPApp.MOBILE.Models.Login.Req;
using ZALTETOR.SPApp.MOBILE.Models.Login.Rsp;
using ZALTETOR.SPApp.MOBILE.Views.Common;
using ZALTETOR.SPApp.MOBILE.Views.Home;
using ZALTETOR.SPApp.MOBILE.Views.Login;
using ONPRE.Common.API.Model.V1.Common.Common.Rsp;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

/// <summary>
/// Đặt chỗ - Chỗ đỗ
/// </summary>
public partial class SeatMapPage : ContentPageBase
{
}
