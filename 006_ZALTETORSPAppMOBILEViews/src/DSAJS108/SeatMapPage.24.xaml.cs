using ZALTETOR.SPApp.MOBILE.Models;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

[Microsoft.Maui.Controls.Xaml.XamlCompilation(Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class SeatMapPage : MOBILE.Common.Base.ContentPageBase
{
	private sealed partial class SeatLayoutState
	{
	}
}
