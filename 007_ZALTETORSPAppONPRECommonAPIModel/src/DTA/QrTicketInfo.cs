using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>QR乗車券情報 を処理します。</summary>
    [DataContract]
    public class QrTicketInfo
    {
        /// <summary>乗車人番号</summary>
        [DataMember(Name = "jininNo")]
        public int JininNo { get; set; }

        /// <summary>往復区分</summary>
        [Required]
        [DataMember(Name = "roundTripType")]
        public string RoundTripType { get; set; } = string.Empty;

        /// <summary>QR乗車券番号</summary>
        [Required]
        [DataMember(Name = "qrTicketNo")]
        public string QrTicketNo { get; set; } = string.Empty;

        /// <summary>QRデータ</summary>
        [Required]
        [DataMember(Name = "qrData")]
        public string QrData { get; set; } = string.Empty;

        /// <summary>自由席区分</summary>
        [DataMember(Name = "selfFlg")]
        public bool SelfFlg { get; set; }

        /// <summary>有効期限</summary>
        [DataMember(Name = "validTerm")]
        public string ValidTerm { get; set; }
    }
}
