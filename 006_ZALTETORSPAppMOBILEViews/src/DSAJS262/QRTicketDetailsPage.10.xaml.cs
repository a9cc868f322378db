using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Controls;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS262;
using ZALTETOR.SPApp.ONPRE.Common.Model;
using Microsoft.Maui.Controls;
using ZXing.Net.Maui;


namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS262;

public partial class QRTicketDetailsPage : ContentPageBase
{
}
