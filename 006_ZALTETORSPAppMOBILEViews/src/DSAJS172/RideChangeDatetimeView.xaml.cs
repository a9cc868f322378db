/*
 * Code-behind for a MAUI content view whose construction only loads its XAML layout.
 */
using ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172;
/// <summary>
/// 利用調整日時入力ビュー
/// </summary>
public partial class RideChangeDatetimeView : ContentView
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RideChangeDatetimeView()
	{
		// Builds the controls declared in the paired XAML; without it the view stays empty.
		InitializeComponent();
	}
}
