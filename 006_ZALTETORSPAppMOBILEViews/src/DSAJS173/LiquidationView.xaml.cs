/*
 * Backs a MAUI content view whose constructor only loads its compiled XAML layout.
 */
#nullable disable
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173;

[global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class LiquidationView : ContentView
{
	public LiquidationView()
	{
		// Must run first, since XAML-named elements stay unset until it does.
		InitializeComponent();
	}
}
