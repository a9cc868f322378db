using ZALTETOR.SPApp.MOBILE.Common.Common;
using ZALTETOR.SPApp.MOBILE.Common.Constant;
using ZALTETOR.SPApp.MOBILE.Common.Survey.AccidentalSyntheticalSecurity.SSLPROJECTEDC;
using ZALTETOR.SPApp.MOBILE.Models.Common;
using ZALTETOR.SPApp.MOBILE.Models.DSA.DSAJS167;
using ZALTETOR.SPApp.MOBILE.Models.DSA.DSAJS172;
using ZALTETOR.SPApp.MOBILE.Models.DSA.DSAJS298;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS167;
using ZALTETOR.SPApp.MOBILE.Views.Common.Dialog;
using ZALTETOR.SPApp.MOBILE.Views.Common.Function;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RouteContentInfomationArea : ContentView
{
}
