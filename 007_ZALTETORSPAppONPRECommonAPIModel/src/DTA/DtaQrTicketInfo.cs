using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-QRTICKETINFO.
    /// </summary>
    [DataContract]
    [Description("DTA-QRTICKETINFO")]
    public class DtaQrTicketInfo
    {
        /// <summary>
        /// QR券情報
        /// </summary>
        [DataMember(Name = "qrTicketInfo")]
        public QrTicketInfo[]? QrTicketInfo { get; set; }
    }
}
