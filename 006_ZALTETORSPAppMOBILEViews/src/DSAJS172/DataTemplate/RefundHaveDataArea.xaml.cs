/*
 * Refund amount area; its content comes wholly from the compiled XAML loaded by
 * InitializeComponent.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

/// <summary>
/// 払戻額エリア
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RefundHaveDataArea : ContentView
{
	public RefundHaveDataArea()
	{
		InitializeComponent();
	}
}
