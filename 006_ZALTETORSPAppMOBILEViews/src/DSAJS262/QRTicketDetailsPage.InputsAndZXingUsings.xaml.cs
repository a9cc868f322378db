using ZALTETOR.SPApp.MOBILE.Common.Base;
using Syncfusion.Maui.Inputs;
using ZXing;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS262;

/// <summary>
/// QR입장권상세 Page
/// </summary>
public partial class QRTicketDetailsPage : ContentPageBase
{
}
