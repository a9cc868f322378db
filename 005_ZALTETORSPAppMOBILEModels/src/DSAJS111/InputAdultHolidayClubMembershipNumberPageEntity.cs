/*
 * Holds the input state for up to six membership number fields, each with its entered text, error
 * flag and error message. Every string starts empty rather than null, so bindings and length
 * checks can read them directly. The object raises no change notifications itself.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS111;

/// <summary>
/// 大人の休日倶楽部会員番号入力画面用データエンティティクラス
/// 値の変更は ViewModel が BindingEntity を再設定して画面へ通知する
/// </summary>
public class InputAdultHolidayClubMembershipNumberPageEntity
{
    /// <summary>
    /// The first field has no visibility flag of its own, unlike fields two to six.
    /// </summary>
    public string EntryFieldTextOne { get; set; } = string.Empty;   // 会員番号入力値
    public bool IsVisibleErrorOne { get; set; }   // エラー表示有無
    public string TextErrorOne { get; set; } = string.Empty;   // エラー文言

    /// <summary>
    /// The visibility flags for fields two to six start false, so only the first field shows until
    /// they are set.
    /// </summary>
    public bool IsVisibleTwo { get; set; }   // Two人目入力欄表示有無
    public string EntryFieldTextTwo { get; set; } = string.Empty;   // 会員番号入力値
    public bool IsVisibleErrorTwo { get; set; }   // エラー表示有無
    public string TextErrorTwo { get; set; } = string.Empty;   // エラー文言

    public bool IsVisibleThree { get; set; }   // Three人目入力欄表示有無
    public string EntryFieldTextThree { get; set; } = string.Empty;   // 会員番号入力値
    public bool IsVisibleErrorThree { get; set; }   // エラー表示有無
    public string TextErrorThree { get; set; } = string.Empty;   // エラー文言

    public bool IsVisibleFour { get; set; }   // Four人目入力欄表示有無
    public string EntryFieldTextFour { get; set; } = string.Empty;   // 会員番号入力値
    public bool IsVisibleErrorFour { get; set; }   // エラー表示有無
    public string TextErrorFour { get; set; } = string.Empty;   // エラー文言

    public bool IsVisibleFive { get; set; }   // Five人目入力欄表示有無
    public string EntryFieldTextFive { get; set; } = string.Empty;   // 会員番号入力値
    public bool IsVisibleErrorFive { get; set; }   // エラー表示有無
    public string TextErrorFive { get; set; } = string.Empty;   // エラー文言

    public bool IsVisibleSix { get; set; }   // Six人目入力欄表示有無
    public string EntryFieldTextSix { get; set; } = string.Empty;   // 会員番号入力値
    public bool IsVisibleErrorSix { get; set; }   // エラー表示有無
    public string TextErrorSix { get; set; } = string.Empty;   // エラー文言

    /// <summary>
    /// The button label starts with a fixed text and can be replaced through the setter.
    /// </summary>
    public string NextScreenText { get; set; } = "次へ";   // 次へボタン文言
}
