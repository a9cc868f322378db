/*
 * Code-behind for a XAML content view; its constructor loads the layout defined in the paired
 * markup file.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173.Template;

public partial class CompleteMessage : ContentView
{
	public CompleteMessage()
	{
		InitializeComponent();
	}
}
