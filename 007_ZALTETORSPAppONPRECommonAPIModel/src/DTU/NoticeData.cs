using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// Notice entry used for both lists in DTU-NLGRSLT. StartDate and EndDate allow at most 8
    /// characters, ReadFlg one character, and Parameter up to 8000 characters for data passed on to
    /// the app.
    /// </summary>
    [DataContract]
    public class NoticeData
    {
        /// <summary>
        /// その他 (お知らせ ID)
        /// </summary>
        [DataMember(Name = "notificationInfoId")]
        [StringLength(40)]
        public string NotificationInfoId { get; set; }

        /// <summary>
        /// その他 (ＮＯ)
        /// </summary>
        [DataMember(Name = "recNo")]
        public int RecNo { get; set; }

        /// <summary>
        /// その他 (メッセージ)
        /// </summary>
        [DataMember(Name = "message")]
        [StringLength(1000)]
        public string Message { get; set; }

        /// <summary>
        /// 例 (開始日)
        /// </summary>
        [DataMember(Name = "startDate")]
        [StringLength(8)]
        public string StartDate { get; set; }

        /// <summary>
        /// 例) (終了日)
        /// </summary>
        [DataMember(Name = "endDate")]
        [StringLength(8)]
        public string EndDate { get; set; }

        /// <summary>
        /// 例 (閲覧フラグ)
        /// </summary>
        [DataMember(Name = "readFlg")]
        [StringLength(1)]
        public string ReadFlg { get; set; }

        /// <summary>
        /// 任意フィールド(アプリ連携用のデータを保持する)
        /// </summary>
        [DataMember(Name = "parameter")]
        [StringLength(8000)]
        public string Parameter { get; set; }
    }
}
