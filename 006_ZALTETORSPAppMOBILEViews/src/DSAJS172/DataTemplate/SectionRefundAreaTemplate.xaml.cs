/*
 * A content view whose layout is defined in its paired XAML, compiled at build time.
 */
using Microsoft.Maui.Controls;
using Syncfusion.Maui.ListView;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SectionRefundAreaTemplate : ContentView
{
	public SectionRefundAreaTemplate()
	{
		// Builds the XAML-defined elements; named children stay null until this runs.
		InitializeComponent();
	}
}
