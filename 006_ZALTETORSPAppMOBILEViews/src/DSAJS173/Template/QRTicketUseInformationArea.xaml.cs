/*
 * A reusable content view whose layout comes from its paired XAML markup.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173.Template;
/// <summary>
/// QRチケット利用案内エリア
/// </summary>
public partial class QRTicketUseInformationArea : ContentView
{
	public QRTicketUseInformationArea()
	{
		// Must run first so the elements declared in XAML exist.
		InitializeComponent();
	}
}
