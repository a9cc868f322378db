using CommunityToolkit.Maui.Views;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Model.DSCJS.DSAJS103;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS103;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS103
{
    public partial class StationNameSearchPage : ContentPageBase
    {
    }
}
