namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105;

using ZALTETOR.SPApp.MOBILE.Models.DSAJS112;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// View entity for one route result row; the times and duration come from the inherited Path
/// fields.
/// </summary>
public class RouteInformationDetailAreaViewEntity : Path
{
    // 所要時間/乗り換え回数エリア
    public List<TrainInformationAreViewEntity> EntitySections { get; set; } = new List<TrainInformationAreViewEntity>();

    // 経路概要を表示の切替
    public bool IsVisibleRoute { get; set; } = true;

    // 乗り換え回数を表示の切替
    public bool IsVisiableNumOfTransfers { get; set; } = true;

    /// <summary>
    /// 出発時刻到着時刻の文字読み込み
    /// </summary>
    public string DepartureAndArrival
    {
        get
        {
            // Both times must be exactly 14 digits in yyyyMMddHHmmss, or the text is empty; for
            // example 20240101083000 and 20240101101500 give "08:30－10:15".
            if (!DateTime.TryParseExact(DateTimeOfArrival, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime timeOfArrival)) {
                return string.Empty;
            }

            if (!DateTime.TryParseExact(DateTimeOfUse, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime timeOfUse)) {
                return string.Empty;
            }

            CultureInfo culture = new CultureInfo("ja-JP", false);
            return timeOfUse.ToString("HH:mm", culture) + "－" + timeOfArrival.ToString("HH:mm", culture);
        }
        // The setter ignores input so bindings can write to it without effect; the value is always
        // derived.
        set { }
    }

    /// <summary>
    /// 所要時間の文字読み込み
    /// </summary>
    public int TimeRequiredForHour
    {
        get
        {
            return TimeRequired;
        }
        set
        {
            // Assigning TimeRequired to itself leaves the value unchanged, so in effect this
            // property is read-only.
            TimeRequired = TimeRequired;
        }
    }

    // ブラウザ起動
    public bool IsLaunchBrowser { get; set; }

    // 乗車券ボタン表示の切替
    public bool IsVisiableTicket
    {
        get
        {
            // The ticket button is shown exactly when it is not disabled; the two flags cannot
            // disagree.
            return !IsDisActiveBtnTicket;
        }
    }

    /// <summary>
    /// 乗車券ボタンの活性非活性
    /// </summary>
    public bool IsDisActiveBtnTicket { get; set; } = false;

    // 乗車券ボタンテキスト
    public string ProceedToTicketText { get; set; }

    // ご注意ボタン表示の切替
    public bool IsVisiableHandleMessageButton { get; set; }

    // 経路情報エリア表示の切替
    public bool IsVisiableRouteInformationArea
    {
        get
        {
            // The route area and the caution button are never shown together.
            return !IsVisiableHandleMessageButton;
        }
    }

    // ご注意ボタンテキスト
    public string HandleMessageText { get; set; }

    // 経路情報エリアコンテンツビュー
    public ContentView RosenJouhouEriaView { get; set; }

    /// <summary>
    /// 新幹線使用区間の数
    /// </summary>
    public int ResshaCount { get; set; } = 0;

    // 号車有の場合True
    public bool IsSouki { get; set; }

    // 号車①
    public string TrainGroupno1 { get; set; }
}

// 重複定義（本体は TrainInformationAreViewEntity.cs）のためビルド対象外
#if false
/// <summary>
/// A train section with the grouping used to split sections at transfers.
/// </summary>
public class TrainInformationAreViewEntity : TrainInformation
{
    // 乗換え前のくくり　 1:新幹線、2:在来線（空白）
    public string JouhouGroup { get; set; } = string.Empty;
}
#endif
