using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Constants;
using ZALTETOR.SPApp.MOBILE.Common.Utils;
using ZALTETOR.SPApp.MOBILE.Views.DSAJE120;
using ZALTETOR.SPApp.MOBILE.Views.DSAJEK16;
using ZALTETOR.SPApp.MOBILE.Views.DSAJM400;
using ZALTETOR.SPApp.MOBILE.Views.DSAJM410;
using ZALTETOR.SPApp.MOBILE.Views.DSAJPS100;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS100;
using ZALTETOR.SPApp.MOBILE.Views.DSAJSE100;
using ZALTETOR.SPApp.MOBILE.Views.DSAJSE200;
using ZALTETOR.SPApp.MOBILE.Views.DSAJU130;
using ZALTETOR.SPApp.MOBILE.Views.Popup;
using Mopups.Services;
using Syncfusion.Maui.PdfViewer;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS112;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ConfirmSubscriptionPage : ContentPageBase
{
    #region Initialization
    #endregion
}
