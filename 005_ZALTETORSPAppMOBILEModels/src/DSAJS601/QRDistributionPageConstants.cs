/*
 * Holds constants for the QR distribution screen DSAJS601: WebAPI function IDs, dialog button
 * texts and result codes, comment numbers, trip-direction codes, app-setting keys and screen IDs.
 * Every constant is internal, so only this assembly can use it.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS601
{
    // QR券配布画面（DSAJS601）が参照する定数

    /// <summary>
    /// Web-API機能ID
    /// </summary>
    internal static class ApiKey
    {
        /// <summary>
        /// The IDs use the "AI-nnn" form, the same form used as keys of Constant.WebApiIdCollection
        /// in the station-suggestion model.
        /// </summary>
        public const string ApiKeyAI006 = "AI-006";
        public const string ApiKeyAI421 = "AI-421";
        public const string ApiKeyAI429 = "AI-429";
    }

    /// <summary>
    /// ダイアログのボタン文言
    /// </summary>
    internal static class StringTable
    {
        public const string RETURN_TO_HOME_SCREEN = "ホーム画面に戻る";
        public const string BACK_TO_APPLICATION_COMPLETION_SCREEN = "申込完了画面に戻る";
        public const string BACK_TO_APPLICATION_INFORMATION_SCREEN = "申込内容詳細画面に戻る";
        public const string PREY_CHANGE_PLAN_CLOSE = "閉じる";
        public const string BUTTON_OK = "OK";
    }

    /// <summary>
    /// ダイアログ上ボタンの結果コード（BusinessViewModel.DialogResult：0＝画面を閉じる）
    /// </summary>
    internal static class NormalKbn
    {
        public const int CLOSE = 0;
        /// <summary>
        /// This has the same value 0 as CLOSE, so a dialog result of 0 matches both constants.
        /// </summary>
        public const int CLOSE_AND_SCREEN_DESTINATION = 0;
    }

    /// <summary>
    /// ダイアログ下ボタンの結果コード（BusinessViewModel.DialogResult：1＝ホーム画面へ）
    /// </summary>
    internal static class IsCloseReservationNo
    {
        /// <summary>
        /// Value 1 is the lower button's result, separate from the 0 used by the upper-button
        /// codes.
        /// </summary>
        public const int CLOSE_RESERVATIONNO = 1;
    }

    /// <summary>
    /// コメント番号
    /// </summary>
    internal static class SpappCommentNumber
    {
        public const string CM010076 = "010076";
        public const string CM020020 = "020020";
        public const string CM020021 = "020021";
        public const string CM020022 = "020022";
    }

    /// <summary>
    /// 往復区分（1：往路、2：復路）
    /// </summary>
    internal static class OUtKbn
    {
        /// <summary>
        /// Trip direction is the string "1" or "2", the same values DSAJS302 compares OfukuKbn
        /// against.
        /// </summary>
        public const string NORETURN = "1";
        public const string RETURN = "2";
    }

    /// <summary>
    /// アプリ設定キー
    /// </summary>
    internal static class AppSettingNo
    {
        public const string TicketValidInvalidStartEndTime = "TicketValidInvalidStartEndTime";
        public const string StaticQrDistributionStartDay = "StaticQrDistributionStartDay";
        public const string StaticQrDistributionEndTime = "StaticQrDistributionEndTime";
    }

    /// <summary>
    /// 画面ID
    /// </summary>
    internal static class DsaCommonConstants
    {
        /// <summary>
        /// Both IDs follow the DSAJS pattern used as the ViewModelScreenId values in this program.
        /// </summary>
        public const string SCREEN_ID_QRDISTRIBUTIONPAGEVIEW = "DSAJS601";
        public const string SCREEN_ID_SHOWQRTICKETPAGEVIEW = "DSAJS611";
    }
}
