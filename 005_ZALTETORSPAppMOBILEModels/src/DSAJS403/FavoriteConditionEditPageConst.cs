/*
 * Holds constants for DSAJS403: comment codes used as CommentSetting keys, dialog result codes,
 * and negative WebAPI error codes. Each COMMENT_ID constant's value is its number zero-padded to
 * six characters; for example, COMMENT_ID_10007 is "010007".
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS403
{
    // よくつかう条件編集画面（DSAJS403）が参照する定数。

    /// <summary>
    /// コメントコード（CommentSetting のキー）
    /// </summary>
    public static class CommentId
    {
        /// <summary>
        /// The codes are strings because their leading zero is part of the key; the number 10007
        /// would not equal "010007".
        /// </summary>
        public const string COMMENT_ID_10007 = "010007";
        public const string COMMENT_ID_10009 = "010009";
        public const string COMMENT_ID_10079 = "010079";
        public const string COMMENT_ID_18007 = "018007";
        public const string COMMENT_ID_18008 = "018008";
        public const string COMMENT_ID_18009 = "018009";
        public const string COMMENT_ID_18010 = "018010";
        public const string COMMENT_ID_18011 = "018011";
        public const string COMMENT_ID_18026 = "018026";
        public const string COMMENT_ID_18032 = "018032";
        public const string COMMENT_ID_18120 = "018120";
        public const string COMMENT_ID_18139 = "018139";
        public const string COMMENT_ID_18140 = "018140";
        public const string COMMENT_ID_18141 = "018141";
        public const string COMMENT_ID_18159 = "018159";
    }

    /// <summary>
    /// ダイアログのボタン結果コード
    /// </summary>
    public enum ResultPopUp
    {
        /// <summary>閉じる（確定前のデータに戻す）</summary>
        CloseDlog = 2,
        /// <summary>閉じる（初期表示の通信をやり直す）</summary>
        ShowSystemError = 4
    }

    /// <summary>
    /// WebAPIエラーコード
    /// </summary>
    public enum DTU401CPMsgError
    {
        /// <summary>チケットサービス障害</summary>
        DTU_ERR_OTHER = -1,
        /// <summary>高負荷</summary>
        DTU_ERR_HIGH_LOAD = -91,
        /// <summary>高負荷エラー</summary>
        DTU_ERR_CON_ERR = -92,
        /// <summary>タイムアウト</summary>
        DTU_ERR_TIMEOUT = -101
    }
}
