namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005;

/// <summary>
/// 画面クラス：タイトル（観光達人SP、孔雀、トップページ）
/// </summary>
public class HomePageTitleEntity
{
    /// <summary>
    /// ログイン時「保有ポイント数照会」ボタンを表示
    /// </summary>
    public bool JrePointButtonIsVisible { get; set; } = true;

    /// <summary>
    /// ログイン時「保有ポイント数照会」ボタンのテキスト
    /// </summary>
    public string PointInquiry { get; set; } = "保有ポイント数照会";

    /// <summary>
    /// 「保有ポイント数照会」ボタンをクリック処理。多重クリックで裏で起動することを防ぐ
    /// </summary>
    public bool IsPointInquiryCanClick { get; set; } = true;

    /// <summary>
    /// 「保有ポイント数照会」ポイント数表示
    /// </summary>
    public bool JrePointNumIsVisible { get; set; } = false;

    /// <summary>
    /// 「保有ポイント数」ポイント数文字列
    /// </summary>
    public string UserPoint { get; set; }

    /// <summary>
    /// 会員名
    /// </summary>
    public string UserName { get; set; }

    /// <summary>
    /// 会員区分
    /// </summary>
    public string JreUser { get; set; }
}
