/*
 * Exception for facility (frame) errors, carrying a caller-supplied message to the base exception,
 * with static message strings for failed frame creation, reaching the frame limit and finding
 * several reserved frames.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 設備(枠)情報関連の例外クラス
    /// </summary>
    public class FacilityException : Func.EkinetException
    {
        /// <summary>
        /// Passes the message unchanged to the base exception, so callers usually pass one of the
        /// static strings below.
        /// </summary>
        public FacilityException(string message) : base(message)
        {
        }

        /// <summary>
        /// 設備(枠)が作成できませんでした。
        /// </summary>
        public static string WAKU_COULD_NOT_CREATED = $"設備(枠)が作成できませんでした。";

        /// <summary>
        /// 枠が最大個数に到達しているため追加できませんでした。
        /// </summary>
        public static string WAKU_NUM_IS_ABNORMAL = "枠が最大個数に到達しているため追加できませんでした。";

        /// <summary>
        /// 予約済み設備(枠)が複数検出されました。
        /// </summary>
        public static string WAKU_MULTIPLE_RECORDS_DETECTED = "予約済み設備(枠)が複数検出されました。";
    }
}
