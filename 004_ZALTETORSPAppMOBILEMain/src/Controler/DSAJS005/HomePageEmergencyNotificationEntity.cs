using System.Collections.Generic;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005;

/// <summary>
/// 画面クラス：緊急お知らせ（観光達人SP、孔雀、トップページ）
/// </summary>
public class HomePageEmergencyNotificationEntity
{
    /// <summary>
    /// 緊急お知らせ表示
    /// </summary>
    public bool EmergencyNoticeOn { get; set; }
    /// <summary>
    /// 遷移先URL
    /// </summary>
    public string Url { get; set; }
    /// <summary>
    /// 遷移先URL複数対応
    /// </summary>
    public List<string> Urls
    {
        get
        {
            // Builds a new one-item list from Url on every read, so edits to the returned list are
            // lost and a null Url still yields one null entry.
            return new List<string> { Url };
        }
    }
}
