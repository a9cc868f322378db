/*
 * Code-behind for a XAML ContentView whose constructor loads its declared markup.
 */
using ZALTETOR.SPApp.MOBILE.Views.DSAJS173.Template;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173;

/// <summary>
/// 入場券（購入追加後）内容
/// </summary>
public partial class AdditionalPurchaseTicketView : ContentView
{
	/// <summary>
	/// 入場券（購入追加後）内容
	/// </summary>
	public AdditionalPurchaseTicketView()
	{
		// Builds the XAML-declared controls; named elements stay unset until this runs.
		InitializeComponent();
	}
}
