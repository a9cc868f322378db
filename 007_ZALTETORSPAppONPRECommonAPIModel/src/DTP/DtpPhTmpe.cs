using ZALTETOR.SPApp.ONPRE.Common.Const;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTP
{

    /// <summary>
    /// DataTransferObject: 一斉「会員」配信依頼データ
    /// </summary>
    [DataContract()]
    [Description("DTP-PHTMPE")]
    public class DtpPhTmpe
    {
        /// <summary>
        /// Gets or sets 配信先条件
        /// </summary>
        [DataMember(Name = "TagExpressions")]
        public string TagExpressions { get; set; } = default!;

        /// <summary>
        /// Gets or sets 配信メッセージ
        /// </summary>
        [DataMember(Name = "Message")]
        public string Message { get; set; } = default!;

        /// <summary>
        /// Gets or sets ディープリンク情報
        /// </summary>
        [DataMember(Name = "DeepLink")]
        public PhNoticeDeepLink? DeepLink { get; set; }

        /// <summary>
        /// Gets or sets 配信予定日時
        /// </summary>
        [DataMember(Name = "SendTime")]
        public DateTimeOffset? SendTime { get; set; }
    }
}
