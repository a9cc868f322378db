using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// Shared day labels and colours for the booking calendar, used as constants so every calendar
    /// view marks days the same way.
    /// </summary>
    public class CalendarConst
    {
        /// <summary>
        /// 当日コメント
        /// </summary>
        public const string DAY_COMMENT_TODAY = "本日";

        /// <summary>
        /// 予約で指定可能日コメント
        /// </summary>
        public const string DAY_COMMENT_ADVANCE = "事前";

        /// <summary>
        /// 行き先変更で指定可能日コメント
        /// </summary>
        public const string DAY_COMMENT_CANCEL = "取消";

        /// <summary>
        /// ダイヤ改正有効開始の前日コメント
        /// </summary>
        public const string DAY_COMMENT_RESCHEDULE = "ダイヤ改正日";

        /// <summary>
        /// 運賃改定開始の前日コメント
        /// </summary>
        public const string DAY_COMMENT_FAREREVISION = "運賃改定日";

        /// <summary>
        /// 早期割引指定可能開始日の前日コメント
        /// </summary>
        public const string DAY_COMMENT_EARLYRESERVATION = "早期";

        /// <summary>
        /// 事前円の色
        /// </summary>
        public static readonly Color DAY_CIRCLE_ADVANCE_COLOR = Colors.Green;

        /// <summary>
        /// 事前文字色
        /// </summary>
        public static readonly Color DAY_TEXT_ADVANCE_COLOR = Colors.White;

        /// <summary>
        /// 取消回数オーバー
        /// </summary>
        public static readonly Color DAY_CIRCLE_CANCEL_COLOR = Colors.Orange;

        /// <summary>
        /// 取消文字色
        /// </summary>
        public static readonly Color DAY_TEXT_CANCEL_COLOR = Colors.White;

        /// <summary>
        /// オフシーズンの背景色
        /// </summary>
        public static readonly Color DAY_BACKGROUND_COLOR_LOW_SEASON = Color.FromRgb(217, 255, 240);

        /// <summary>
        /// オンシーズンの背景色
        /// </summary>
        public static readonly Color DAY_BACKGROUND_COLOR_BUSY_SEASON = Color.FromRgb(255, 235, 236);
    }
}
