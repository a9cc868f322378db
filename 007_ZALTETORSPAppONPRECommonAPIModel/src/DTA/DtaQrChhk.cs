using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-QRCHHK.
    /// </summary>
    [DataContract]
    [Description("DTA-QRCHHK")]
    public class DtaQrChhk
    {
        /// <summary>
        /// PDFサイズ
        /// </summary>
        [DataMember(Name = "pdfSize")]
        [Required]
        public string PdfSize { get; set; } = string.Empty;

        /// <summary>
        /// QR券印刷後発行
        /// </summary>
        [DataMember(Name = "qrHakkoFlg")]
        public bool QrHakkoFlg { get; set; }

        /// <summary>
        /// 読込者人定情報
        /// </summary>
        [DataMember(Name = "dokoshaJininJoho")]
        public int DokoshaJininJoho { get; set; }
    }
}
