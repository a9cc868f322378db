/*
 * Adds a private nested class with no members to the seat map page's partial class.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108
{
    /// <summary>
    /// 座席図ビュー
    /// </summary>
    public partial class SeatMapPage : ContentPageBase
    {
        /// <summary>
        /// Declares no fields or methods, so its instances carry no state.
        /// </summary>
        private sealed class SeatMapContext
        {
        }
    }
}
