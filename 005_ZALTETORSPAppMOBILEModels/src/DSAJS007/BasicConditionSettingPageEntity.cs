/*
 * Holds the basic-settings screen state as plain auto-properties: the boarding section, six IDi
 * slots, six membership-number inputs with their error displays, the card list and notification
 * toggles. The class implements no change notification, so assigning a property does not by itself
 * refresh bound controls.
 */
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS007;

/// <summary>
/// 基本設定画面用データエンティティクラス
/// 値の変更は ViewModel が EntScreenData を再設定して画面へ通知する
/// </summary>
public class BasicConditionSettingPageEntity
{
    #region 乗車区間

    /// <summary>
    /// Both defaults are placeholder labels rather than empty strings, so an IsNullOrEmpty test
    /// cannot tell an unset station from a chosen one.
    /// </summary>
    public string BoardingStationName { get; set; } = "出発駅";   // 乗車駅名
    public string ArrivalStationName { get; set; } = "到着駅";    // 降車駅名

    #endregion

    #region IDi（交通系ICカード）情報

    /// <summary>
    /// There are six IDi slots: this unsuffixed set and sets 1 to 5. Each is a separate number,
    /// nickname and logo triple rather than a collection item. Number and nickname start as
    /// placeholder text and the logo starts empty.
    /// </summary>
    public string IdiNo { get; set; } = "IDi情報を選択";   // IDi番号
    public string IdiNickname { get; set; } = "名前なし";   // IDi愛称
    public string IdiLogo { get; set; } = string.Empty;   // IDiロゴ画像
    public string IdiNo1 { get; set; } = "IDi情報を選択";   // IDi番号
    public string IdiNickname1 { get; set; } = "名前なし";   // IDi愛称
    public string IdiLogo1 { get; set; } = string.Empty;   // IDiロゴ画像
    public string IdiNo2 { get; set; } = "IDi情報を選択";   // IDi番号
    public string IdiNickname2 { get; set; } = "名前なし";   // IDi愛称
    public string IdiLogo2 { get; set; } = string.Empty;   // IDiロゴ画像
    public string IdiNo3 { get; set; } = "IDi情報を選択";   // IDi番号
    public string IdiNickname3 { get; set; } = "名前なし";   // IDi愛称
    public string IdiLogo3 { get; set; } = string.Empty;   // IDiロゴ画像
    public string IdiNo4 { get; set; } = "IDi情報を選択";   // IDi番号
    public string IdiNickname4 { get; set; } = "名前なし";   // IDi愛称
    public string IdiLogo4 { get; set; } = string.Empty;   // IDiロゴ画像
    public string IdiNo5 { get; set; } = "IDi情報を選択";   // IDi番号
    public string IdiNickname5 { get; set; } = "名前なし";   // IDi愛称
    public string IdiLogo5 { get; set; } = string.Empty;   // IDiロゴ画像

    #endregion

    #region 大人の休日倶楽部会員番号

    /// <summary>
    /// Unlike the IDi fields, the membership inputs start empty, so an empty string here really
    /// means nothing was entered.
    /// </summary>
    public string AdultHolidayClubMembershipNumberInputArea { get; set; } = string.Empty;   // 大人の休日倶楽部会員番号
    public string AdultHolidayClubMembershipNumberInputArea1 { get; set; } = string.Empty;   // 大人の休日倶楽部会員番号
    public string AdultHolidayClubMembershipNumberInputArea2 { get; set; } = string.Empty;   // 大人の休日倶楽部会員番号
    public string AdultHolidayClubMembershipNumberInputArea3 { get; set; } = string.Empty;   // 大人の休日倶楽部会員番号
    public string AdultHolidayClubMembershipNumberInputArea4 { get; set; } = string.Empty;   // 大人の休日倶楽部会員番号
    public string AdultHolidayClubMembershipNumberInputArea5 { get; set; } = string.Empty;   // 大人の休日倶楽部会員番号

    /// <summary>
    /// There are six error groups, One to Six. Each pairs a visibility flag, a message and an input
    /// background. Flags start false and backgrounds start white, so clearing an error means
    /// restoring all three values.
    /// </summary>
    public bool IsVisibleErrorOne { get; set; }   // エラー表示有無
    public string TextErrorOne { get; set; } = string.Empty;   // エラー文言
    public Color EntryBgColorOne { get; set; } = Colors.White;   // 入力欄背景色
    public bool IsVisibleErrorTwo { get; set; }   // エラー表示有無
    public string TextErrorTwo { get; set; } = string.Empty;   // エラー文言
    public Color EntryBgColorTwo { get; set; } = Colors.White;   // 入力欄背景色
    public bool IsVisibleErrorThree { get; set; }   // エラー表示有無
    public string TextErrorThree { get; set; } = string.Empty;   // エラー文言
    public Color EntryBgColorThree { get; set; } = Colors.White;   // 入力欄背景色
    public bool IsVisibleErrorFour { get; set; }   // エラー表示有無
    public string TextErrorFour { get; set; } = string.Empty;   // エラー文言
    public Color EntryBgColorFour { get; set; } = Colors.White;   // 入力欄背景色
    public bool IsVisibleErrorFive { get; set; }   // エラー表示有無
    public string TextErrorFive { get; set; } = string.Empty;   // エラー文言
    public Color EntryBgColorFive { get; set; } = Colors.White;   // 入力欄背景色
    public bool IsVisibleErrorSix { get; set; }   // エラー表示有無
    public string TextErrorSix { get; set; } = string.Empty;   // エラー文言
    public Color EntryBgColorSix { get; set; } = Colors.White;   // 入力欄背景色

    #endregion

    #region 支払い方法

    /// <summary>
    /// Starts as an empty collection, so readers see null only if a caller assigns null.
    /// </summary>
    public ObservableCollection<PaymentWayEntity> PaymentWayList { get; set; } = new ObservableCollection<PaymentWayEntity>();   // クレジットカード一覧
    /// <summary>
    /// Defaults to false, so the membership-number area stays hidden until something sets it.
    /// </summary>
    public bool IsVisibleOtokyuArea { get; set; }   // 大人の休日倶楽部会員番号エリア表示有無

    #endregion

    #region お知らせ・認証

    /// <summary>
    /// All four notification and authentication toggles start false on a new instance.
    /// </summary>
    public bool ReserveInfoNotice { get; set; }               // 予約案内情報のお知らせ
    public bool GuideNotice { get; set; }                     // ご案内のお知らせ
    public bool QrNotice { get; set; }                        // QRチケットのお知らせ
    public bool BiometricAuthenticationNotice { get; set; }   // 生体認証

    #endregion
}
