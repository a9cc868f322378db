using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS103
{
    public partial class StationNameSearchPage : ContentPageBase
    {
    }
}
