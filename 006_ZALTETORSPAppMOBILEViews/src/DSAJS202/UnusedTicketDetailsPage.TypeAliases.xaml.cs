using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Service;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS202;
using ZXing.Common;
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
