using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

/// <summary>
/// 座席MAP画面
/// </summary>
/// <remarks>
/// 作成日　2025.3.21
/// </remarks>
public partial class SeatMapPage : ContentPageBase
{
	private sealed partial class hc
	{
		/// <summary>
		/// Public parameterless constructor that does no work, so creating an hc sets up no state
		/// and cannot fail beyond the allocation itself.
		/// </summary>
		public hc()
		{
		}
	}
}
