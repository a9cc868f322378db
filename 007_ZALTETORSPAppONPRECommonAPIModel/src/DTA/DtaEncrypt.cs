using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-ENCRYPT API data contract.
    /// </summary>
    [DataContract]
    [Description("DTA-ENCRYPT")]
    public class DtaEncrypt
    {
        /// <summary>
        /// 送信先URLID
        /// </summary>
        [DataMember(Name = "requestUrlId")]
        public string? RequestUrlId { get; set; }

        /// <summary>
        /// 戻り先URL
        /// </summary>
        [DataMember(Name = "responseUrl")]
        [Required]
        public string ResponseUrl { get; set; } = string.Empty;

        /// <summary>
        /// 暗号化対象項目群
        /// </summary>
        [DataMember(Name = "encryptTargets")]
        public EncryptTarget[] ? EncryptTargets { get; set; }
    }
}
