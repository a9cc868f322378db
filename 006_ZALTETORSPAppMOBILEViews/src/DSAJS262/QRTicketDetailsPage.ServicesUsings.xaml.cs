using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models;
using Microsoft.Maui.Controls;


namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS262;

public partial class QRTicketDetailsPage : ContentPageBase
{
}
