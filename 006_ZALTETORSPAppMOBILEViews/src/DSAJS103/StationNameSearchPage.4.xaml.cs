using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Constants;
using ZALTETOR.SPApp.MOBILE.Common.Enum;
using ZALTETOR.SPApp.MOBILE.Common.Utility;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Models.DSA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.Constant.API;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Popup;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS103;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class StationNameSearchPage : ContentPageBase
{
}
