/*
 * A MAUI content view whose visual tree is built from XAML compiled at build time.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172;

[global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class LiquidationView : global::Microsoft.Maui.Controls.ContentView
{
	public LiquidationView()
	{
		// Loads the XAML-defined children; named elements stay null until this runs.
		InitializeComponent();
	}
}
