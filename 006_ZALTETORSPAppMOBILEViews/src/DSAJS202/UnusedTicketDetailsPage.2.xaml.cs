using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Enum;
using ZALTETOR.SPApp.MOBILE.Common.Service;
using ZALTETOR.SPApp.MOBILE.Common.Util;
using ZALTETOR.SPApp.MOBILE.Models.DSAGT300;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS202;
using ZALTETOR.SPApp.MOBILE.Models.MST000;
using ZALTETOR.SPApp.MOBILE.Service;
using ZALTETOR.SPApp.MOBILE.Service.DSAG010;
using ZALTETOR.SPApp.MOBILE.Service.DSAJS202;
using ZALTETOR.SPApp.MOBILE.Views.Common;
using ZXing.Common;
using ZXing.Net.Maui;
using ZXing.Net.Maui.Controls;
using Application = Microsoft.Maui.Controls.Application;
using Image = Microsoft.Maui.Controls.Image;
using Size = Microsoft.Maui.Graphics.Size;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS202;

/// <summary>
/// 【DSAJS202】 未使用券詳細画面
/// </summary>
public partial class UnusedTicketDetailsPage : ContentPageBase
{
}
