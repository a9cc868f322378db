/*
 * Defines integer codes for notice states alongside an instance property, NoticeState, that
 * callers compare against these codes.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DataStore.Notice
{
    /// <summary>
    /// ３持っているデータの状態クラス
    /// </summary>
    public class NoticeType
    {
        /// <summary>
        /// Zero is the default for an int, so a new instance's NoticeState starts equal to this
        /// code.
        /// </summary>
        public static int NOTICE_DEFAULT = 0x0;        // 状態なし
        public static int NOTICE_ALL = 0x1;            // 全体へのお知らせあり
        public static int NOTICE_USER = 0x2;           // 個人的なお知らせあり
        public static int NOTICE_PUSH_RESERVATION = 0x3;  // 予約確認書からのお知らせあり
        public static int NOTICE_PUSH_GUIDANCE = 0x4;  // 案内からのお知らせあり

        /// <summary>
        /// 最後に通知データを取得したときの状態フラグ。
        /// </summary>
        public int NoticeState { get; set; }
    }
}
