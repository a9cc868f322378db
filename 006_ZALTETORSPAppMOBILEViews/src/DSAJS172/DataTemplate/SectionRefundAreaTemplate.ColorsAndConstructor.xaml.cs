/*
 * Sets up a partial content view whose layout comes from compiled XAML, plus two grid colors
 * shared by all instances and read from application resources.
 */
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SectionRefundAreaTemplate : ContentView
{
	/// <summary>
	/// Static, so looked up once when the type is first used; Application.Current and both resource
	/// keys must exist by then, or initialization fails.
	/// </summary>
	static Color GridColorEnabled = (Color)Application.Current.Resources["FillEditTextGrayColor_KEY"];
	static Color GridColorDisabled = (Color)Application.Current.Resources["FillControlDisabledColor_KEY"];

	public SectionRefundAreaTemplate()
	{
		InitializeComponent();
	}
}
