/*
 * Nests a private sealed helper type in SeatMapPage whose constructor does nothing.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

public partial class SeatMapPage : ContentPageBase
{
    private sealed partial class HelperState
    {
        /// <summary>
        /// Takes no arguments, so SeatMapPage can create it with new HelperState().
        /// </summary>
        public HelperState()
        {
        }
    }
}
