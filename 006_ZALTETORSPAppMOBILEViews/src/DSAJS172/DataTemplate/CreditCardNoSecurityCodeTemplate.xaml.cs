/*
 * Credit card area without a security code; its layout and bindings live in the compiled XAML that
 * InitializeComponent loads.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

/// <summary>
/// クレジットカード（セキュリティコードなし）エリア
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CreditCardNoSecurityCodeTemplate : ContentView
{
	public CreditCardNoSecurityCodeTemplate()
	{
		InitializeComponent();
	}
}
