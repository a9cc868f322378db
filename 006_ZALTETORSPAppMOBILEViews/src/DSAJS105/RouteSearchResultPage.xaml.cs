using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Utils;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Views.Common.Components.CustControl;
using ZALTETOR.SPApp.MOBILE.Views.Components;
using ZALTETOR.SPApp.MOBILE.Views.Components.CustControl;
using ZALTETOR.SPApp.MOBILE.Views.Components.userControlSrcPart;
using Syncfusion.Maui.DataSource.Helpers;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS105
{
    public partial class RouteSearchResultPage : ContentPageBase
    {
    }
}
