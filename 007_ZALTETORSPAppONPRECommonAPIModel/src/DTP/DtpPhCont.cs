using ZALTETOR.SPApp.ONPRE.Common.Const;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTP
{

    /// <summary>
    /// DataTransferObject: Push配信データ(コンテンツ)
    /// </summary>
    [DataContract()]
    [Description("DTP-PHCONT")]
    public class DtpPhCont
    {
        /// <summary>
        /// Gets or sets id
        /// </summary>
        [DataMember(Name = "Id")]
        public string Id { get; set; } = default!;

        /// <summary>
        /// Gets or sets 配信内容リスト
        /// </summary>
        [DataMember(Name = "Contents")]
        public PhNoticeContent[] Contents { get; set; } = default!;

        /// <summary>
        /// Gets or sets ディープリンク情報
        /// </summary>
        [DataMember(Name = "DeepLink")]
        public PhNoticeDeepLink? DeepLink { get; set; }

        /// <summary>
        /// Gets or sets 付加情報
        /// </summary>
        [DataMember(Name = "AdditionalInfo")]
        public string? Additionalinfo { get; set; }

        /// <summary>
        /// Gets or sets 配信日時
        /// </summary>
        [DataMember(Name = "SendTime")]
        public DateTimeOffset? SendTime { get; set; }

        /// <summary>
        /// Gets or sets 送信リストパス(URL)
        /// </summary>
        [DataMember(Name = "PhSendListPath")]
        public string? SendListPath { get; set; }

        /// <summary>
        /// Gets or sets 埋め込みパラメータ
        /// </summary>
        [DataMember(Name = "NotificationParams")]
        public PhNoticeParam[]? NotificationParams { get; set; }

        /// <summary>
        /// Gets or sets 配信情報
        /// </summary>
        [DataMember(Name = "Condition")]
        public PushCondition? Condition { get; set; }

        /// <summary>
        /// Gets or sets 配信完了日時
        /// </summary>
        [DataMember(Name = "CompletionTime")]
        public DateTimeOffset? CompletionTime { get; set; }

        /// <summary>
        /// Gets or sets 取込済フラグ (削除済フラグ)
        /// </summary>
        [DataMember(Name = "Deleted")]
        public bool Deleted { get; set; } = false;

        /// <summary>
        /// Gets or sets 通知情報種別
        /// </summary>
        [DataMember(Name = "InfoType")]
        public PushInfoType InfoType { get; set; } = PushInfoType.Default;

        /// <summary>
        /// Gets or sets エラー発生理由
        /// </summary>
        [DataMember(Name = "ErrorDetails")]
        public string ErrorDetails { get; set; } = string.Empty;
    }
}
