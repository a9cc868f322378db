using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using Syncfusion.Maui.ListView;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS103;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class StationNameSearchPage : ContentPageBase
{
}
