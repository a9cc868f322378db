using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTP
{

    /// <summary>
    /// DataTransferObject: Push配信データ(回送データ)
    /// </summary>
    [DataContract()]
    [Description("DTP-PHREGINFO")]
    public class DtpPhRegInfo
    {
        /// <summary>
        /// Gets or sets id
        /// </summary>
        [DataMember(Name = "Id")]
        public string Id { get; set; } = default!;

        /// <summary>
        /// Gets or sets ディープリンク(画面パラメータ)
        /// </summary>
        [DataMember(Name = "DpLinkScreenId")]
        public string DpLinkScreenId { get; set; } = default!;

        /// <summary>
        /// Gets or sets ディープリンク引数
        /// </summary>
        [DataMember(Name = "DpLinkParameter")]
        public string[]? DpLinkParameter { get; set; }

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
    }
}
