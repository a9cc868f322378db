/*
 * A MAUI content view whose controls come from its XAML, which is compiled at build time instead
 * of parsed at run time.
 */
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RefundView : ContentView
{
	public RefundView()
	{
		// Creates the controls declared in the XAML; without this call the view shows nothing.
		InitializeComponent();
	}
}
