using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173;

/// <summary>
/// QR申込完了画面
/// </summary>
public partial class QRReservationCompletePage : ContentPageBase
{
	public QRReservationCompletePage()
	{
		// The layout binds ChildView, the completion view the view model picks for the operation.
		InitializeComponent();
	}
}
