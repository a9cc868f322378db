/*
 * Amount and point detail area; all content comes from its compiled XAML through
 * InitializeComponent.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

/// <summary>
/// 金額・ポイント明細エリア
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AmountPointDetailAreaTemplate : ContentView
{
	public AmountPointDetailAreaTemplate()
	{
		InitializeComponent();
	}
}
