/*
 * Declares a sealed helper class nested inside the seat map page, with a parameterless constructor
 * that does no work.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

public partial class SeatMapPage : ContentPageBase
{
    private sealed partial class SeatMapNested
    {
        public SeatMapNested()
        {
        }
    }
}
