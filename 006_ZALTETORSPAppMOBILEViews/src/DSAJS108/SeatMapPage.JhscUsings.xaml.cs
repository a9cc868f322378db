using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Constants;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.JHSC001;
using ZALTETOR.SPApp.MOBILE.Models.JHSC002;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;


[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SeatMapPage : ContentPageBase
{
}
