/*
 * Nests a private sealed partial class SeatMapWork inside SeatMapPage, with an empty parameterless
 * constructor.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

/// <summary>
/// 座席図
/// </summary>
public partial class SeatMapPage : ContentPageBase
{
    private sealed partial class SeatMapWork
    {
        public SeatMapWork()
        {
        }
    }
}
