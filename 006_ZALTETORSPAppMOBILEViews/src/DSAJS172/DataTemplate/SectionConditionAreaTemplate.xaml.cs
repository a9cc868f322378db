/*
 * Code-behind for a content view whose layout is defined in XAML, compiled at build time.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SectionConditionAreaTemplate : ContentView
{
	public SectionConditionAreaTemplate()
	{
		// Builds the XAML-defined children; named elements stay null until this call runs.
		InitializeComponent();
	}
}
