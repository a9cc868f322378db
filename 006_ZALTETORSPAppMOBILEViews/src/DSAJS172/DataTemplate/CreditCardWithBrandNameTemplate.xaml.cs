/*
 * Credit card area showing the brand name; its layout and bindings live in the compiled XAML that
 * InitializeComponent loads.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

/// <summary>
/// クレジットカード（ブランド名）エリア
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CreditCardWithBrandNameTemplate : ContentView
{
	public CreditCardWithBrandNameTemplate()
	{
		InitializeComponent();
	}
}
