using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS201;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS201;

/// <summary>
/// 申込一覧画面
/// </summary>
public partial class ReservationListPage : ContentPageBase
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ReservationListPage()
    {
        //コンポーネント初期化
        InitializeComponent();

        //タブのビューモデルを生成して結びつける
        (Application.Current as App)?.NavigationService?.SetTabPageCreateModel<ReservationListPageViewModel>(this);
    }
}
