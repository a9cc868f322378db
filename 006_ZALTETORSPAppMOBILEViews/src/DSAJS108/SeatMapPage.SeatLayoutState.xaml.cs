using ZALTETOR.SPApp.MOBILE.Models;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

public partial class SeatMapPage : MOBILE.Common.Base.ContentPageBase
{
	private sealed partial class SeatLayoutState
	{
	}
}
