using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.UserInfo;
using ZALTETOR.SPApp.MOBILE.Common.Utils;
using ZALTETOR.SPApp.MOBILE.Models.DataObjects.SPM.DSAJS262;
using ZALTETOR.SPApp.MOBILE.Models.DataObjects.SPM.DSAJS263;
using ZALTETOR.SPApp.MOBILE.Models.ViewObject.SPM.DSAJS261;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS263;
using Syncfusion.Maui.Inputs;
using ZXing;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS262;

/// <summary>
/// QR입장권상세 Page
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class QRTicketDetailsPage : ContentPageBase
{
}
