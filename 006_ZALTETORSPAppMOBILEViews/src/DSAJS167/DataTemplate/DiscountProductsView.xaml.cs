/*
 * Discount products area whose content lies wholly in its compiled XAML, which InitializeComponent
 * loads.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate;

/// <summary>
/// 割引商品エリア
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DiscountProductsView : ContentView
{
	public DiscountProductsView()
	{
		InitializeComponent();
	}
}
