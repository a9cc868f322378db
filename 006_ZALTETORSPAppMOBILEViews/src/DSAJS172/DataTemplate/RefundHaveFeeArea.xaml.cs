/*
 * Refund fee area; its content comes wholly from the compiled XAML loaded by InitializeComponent.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

/// <summary>
/// 払戻手数料エリア
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RefundHaveFeeArea : ContentView
{
	public RefundHaveFeeArea()
	{
		InitializeComponent();
	}
}
