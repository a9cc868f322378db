using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// CheckInOutTicket
    /// </summary>
    [DataContract]
    public class CheckInOutTicket
    {
        /// <summary>
        /// QRチケットNO
        /// </summary>
        [DataMember(Name = "qrTicketNo")]
        [Required]
        public string QrTicketNo { get; set; } = string.Empty;

        /// <summary>
        /// QR発行ステータス
        /// </summary>
        [DataMember(Name = "qrHakkoStatus")]
        [Required]
        public string QrHakkoStatus { get; set; } = string.Empty;

        /// <summary>
        /// QR有効無効ステータス
        /// </summary>
        [DataMember(Name = "qrYukoMukoStatus")]
        [Required]
        public string QrYukoMukoStatus { get; set; } = string.Empty;
    }
}
