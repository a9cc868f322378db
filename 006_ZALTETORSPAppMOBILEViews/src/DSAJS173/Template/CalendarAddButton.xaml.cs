/*
 * Code-behind for a reusable XAML content view whose constructor just builds the controls declared
 * in its markup.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173.Template;

public partial class CalendarAddButton : ContentView
{
    public CalendarAddButton()
	{
		InitializeComponent();
	}
}
