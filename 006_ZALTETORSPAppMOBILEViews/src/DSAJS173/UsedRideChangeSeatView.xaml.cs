using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173;

/// <summary>
/// ご利用券(使用済み)特急座席変更画面ビュー クラス。
/// </summary>
public partial class UsedRideChangeSeatView : ContentView
{
    /// <summary>
    /// コンストラクタ。
    /// </summary>
    public UsedRideChangeSeatView()
	{
		// Builds the XAML layout; bindings expect an inherited context exposing
		// UsedRideChangeSeatPageEntity.
		InitializeComponent();
    }
}
