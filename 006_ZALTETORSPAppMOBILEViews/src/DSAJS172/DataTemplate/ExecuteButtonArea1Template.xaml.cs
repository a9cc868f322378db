/*
 * A .NET MAUI content view whose layout is declared in its paired XAML and compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;
using System.Diagnostics.CodeAnalysis;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ExecuteButtonArea1Template : ContentView
{
	public ExecuteButtonArea1Template()
	{
		// Creates the controls declared in the XAML, so it must run before any of them are used.
		InitializeComponent();
	}
}
