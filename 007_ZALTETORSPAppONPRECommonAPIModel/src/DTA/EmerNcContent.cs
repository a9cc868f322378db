/*
 * Describes one emergency notice: its number, title, posting window, display order, per-user text
 * and flags. The start and end date-times stay raw strings, so any parsing or comparison happens
 * wherever this object is consumed.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Nullability differs by member. A missing order or flag deserializes to null. A missing
    /// EmergencyNoticeNumber becomes 0, so 0 cannot be told apart from an absent value. Every
    /// DataMember name is the wire contract, so renaming one breaks the exchange even if the
    /// property name is kept.
    /// </summary>
    [DataContract()]
    public class EmerNcContent
    {
        /// <summary>
        /// API-NC-0100/RC0035:緊急お知らせ№
        /// </summary>
        [DataMember(Name ="emergencyNoticeNumber")]
        public int EmergencyNoticeNumber { get; set; }

        /// <summary>
        /// API-NC-0100/RC0036:緊急お知らせタイトル
        /// </summary>
        [DataMember(Name = "emergencyNoticeTitle")]
        public string EmergencyNoticeTitle { get; set; }

        /// <summary>
        /// API-NC-0100/RC0008:緊急お知らせ掲載開始日時
        /// </summary>
        [DataMember(Name = "emergencyNoticeStartDatetime")]
        public string EmergencyNoticeStartDatetime { get; set; }

        /// <summary>
        /// API-NC-0100/RC0010:緊急お知らせ掲載終了日時
        /// </summary>
        [DataMember(Name = "emergencyNoticeEndDatetime")]
        public string EmergencyNoticeEndDatetime { get; set; }

        /// <summary>
        /// API-NC-0100/RC0012:緊急お知らせ表示順
        /// </summary>
        [DataMember(Name = "emergencyNoticeOrder")]
        public int? EmergencyNoticeOrder { get; set; }

        /// <summary>
        /// API-NC-0100/RC0017:緊急お知らせ個別表示文
        /// </summary>
        [DataMember(Name = "emergencyNoticeTextParsonal")]
        public string EmergencyNoticeTextParsonal { get; set; }

        /// <summary>
        /// API-NC-0100/RC0023:緊急お知らせ掲載フラグ（個人アプリ）
        /// </summary>
        [DataMember(Name = "emergencyNoticePostingFlgPersonalApp")]
        public int? EmergencyNoticePostingFlgPersonalApp { get; set; }

        /// <summary>
        /// API-NC-0100/RC0028:緊急お知らせ削除ﾌﾗｸﾞ
        /// </summary>
        [DataMember(Name = "emergencyNoticeDeleteFlg")]
        public int? EmergencyNoticeDeleteFlg { get; set; }
    }
}
