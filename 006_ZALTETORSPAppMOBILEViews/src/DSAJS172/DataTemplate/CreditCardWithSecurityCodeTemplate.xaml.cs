/*
 * Credit card area with a security code; its layout and bindings live in the compiled XAML that
 * InitializeComponent loads.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

/// <summary>
/// クレジットカード（セキュリティコードあり）エリア
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CreditCardWithSecurityCodeTemplate : ContentView
{
	public CreditCardWithSecurityCodeTemplate()
	{
		InitializeComponent();
	}
}
