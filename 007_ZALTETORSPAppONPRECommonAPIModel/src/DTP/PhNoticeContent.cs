using ZALTETOR.SPApp.ONPRE.Common.Const;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTP
{

    /// <summary>
    /// Push配信データ(コンテンツ)の中に含まれる、配信内容データクラス。
    /// </summary>
    [DataContract()]
    public class PhNoticeContent
    {
        /// <summary>
        /// Gets or sets レコード番号
        /// </summary>
        [DataMember(Name = "RecNo")]
        public int RecNo { get; set; }

        /// <summary>
        /// Gets or sets 配信先条件
        /// </summary>
        [DataMember(Name = "TagExpressions")]
        public string? TagExpressions { get; set; }

        /// <summary>
        /// Gets or sets 配信メッセージ
        /// </summary>
        [DataMember(Name = "Message")]
        public string? Message { get; set; }

        /// <summary>
        /// Gets or sets 配信情報
        /// </summary>
        [DataMember(Name = "Condition")]
        public PushCondition? Condition { get; set; }

        /// <summary>
        /// Gets or sets 予約通知配信ID
        /// </summary>
        [DataMember(Name = "ScheduledNotificationId")]
        public string? ScheduledNotificationId { get; set; }

        /// <summary>
        /// Gets or sets 通知配信ID
        /// </summary>
        [DataMember(Name = "NotificationId")]
        public string? NotificationId { get; set; }
    }
}
