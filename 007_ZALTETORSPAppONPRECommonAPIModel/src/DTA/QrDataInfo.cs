using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// QRコードデータ
    /// </summary>
    [DataContract]
    public class QrDataInfo
    {
        /// <summary>
        /// チケットレス自取以外判定フラグ
        /// </summary>
        [DataMember(Name = "isSelf")]
        public bool IsSelf { get; set; }

        /// <summary>
        /// QRコードデータ
        /// </summary>
        [Required]
        [DataMember(Name = "qrData")]
        public string QrData { get; set; } = string.Empty;

        /// <summary>
        /// QRコードに付与されている管理番号
        /// </summary>
        [Required]
        [DataMember(Name = "qrTicketNo")]
        public string QrTicketNo { get; set; } = string.Empty;
    }
}
