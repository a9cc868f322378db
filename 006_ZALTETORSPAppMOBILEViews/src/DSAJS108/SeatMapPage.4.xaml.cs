using ZALTETOR.SPApp.MOBILE.BusinessCommon.ViewModels.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Controls;
using ZALTETOR.SPApp.MOBILE.Models.Common.Events;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108.Args;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108.Entities;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108.Events;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108.Menus;
using Syncfusion.Maui.Popup;
using Syncfusion.Maui.Core.Primitives;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108
{
    /// <summary>
    /// 座席図ビュー
    /// </summary>
    public partial class SeatMapPage : ContentPageBase
    {
        /// <summary>
        /// Private and nested, so only SeatMapPage can refer to it; sealed, so it cannot be
        /// subclassed. It declares no members, so its instances hold no state.
        /// </summary>
        private sealed class SeatMapContext
        {
        }
    }
}
