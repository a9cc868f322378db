using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS105
{
    public partial class RouteSearchResultPage : ContentPageBase
    {
    }
}
