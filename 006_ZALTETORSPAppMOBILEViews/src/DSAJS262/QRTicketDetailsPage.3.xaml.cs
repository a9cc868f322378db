namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS262;

using CommunityToolkit.Maui.Alerts;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Utilities;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.CommEnums;
using ZALTETOR.SPApp.MOBILE.Common.Commons;
using ZALTETOR.SPApp.MOBILE.Common.Commons.HCKbn;
using ZALTETOR.SPApp.MOBILE.Common.Controls;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Models.ResMdl;
using ZALTETOR.SPApp.MOBILE.Models.ResMdl.ODCM.ODCM0391;
using ZALTETOR.SPApp.MOBILE.Models.ResMdl.ODCM.ODCM0371;
using ZALTETOR.SPApp.MOBILE.Services.DI;
using ZALTETOR.SPApp.MOBILE.ViewModels;
using ZALTETOR.SPApp.MOBILE.ViewModels.ODCM.ODCMQZT3;
using ZALTETOR.SPApp.MOBILE.Views.Common;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using ZXing.Net.Maui;
using Models.ResMdl.ODCM.ODCM0341;

/// <summary>
/// ＱＲ受診券詳細画面
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class QRTicketDetailsPage : ContentPageBase
{
}
