using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173.Template;

/// <summary>
/// 発券番号テンプレート
/// </summary>
public partial class TicketNumber : ContentView
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public TicketNumber()
	{
		// Loads the XAML label; its text binds to TextReservationNumber on the inherited
		// BindingContext.
		InitializeComponent();
	}
}
