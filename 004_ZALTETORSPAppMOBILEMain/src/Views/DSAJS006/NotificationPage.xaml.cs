using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS006;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS006;

/// <summary>
/// お知らせ画面
/// </summary>
public partial class NotificationPage : ContentPageBase
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public NotificationPage()
    {
        //コンポーネント初期化
        InitializeComponent();

        //タブのビューモデルを生成して結びつける
        (Application.Current as App)?.NavigationService?.SetTabPageCreateModel<NotificationPageViewModel>(this);
    }
}
