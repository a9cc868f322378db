using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS102;

public partial class ReservationPage : ContentPageBase
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ReservationPage()
	{
		//コンポーネント初期化
		InitializeComponent();

		//ナビゲーションバーのボタンなどの設定
		(Application.Current as App)?.NavigationService?.SetTabPageCreateModel<ReservationPageViewModel>(this);
	}
}
