namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS611;

using ZALTETOR.SPApp.MOBILE.Common.Base;

/// <summary>
/// QR確認駅サジェストページ
/// </summary>
[Microsoft.Maui.Controls.Xaml.XamlCompilation(Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class QRConfirmStationSuggestionPage : ContentPageBase
{

	/// <summary>
	/// QR確認駅サジェストページ
	/// </summary>
	public QRConfirmStationSuggestionPage()
	{
		// XAMLの初期化
		InitializeComponent();
	}

}
