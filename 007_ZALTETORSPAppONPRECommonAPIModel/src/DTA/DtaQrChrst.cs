using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-QRCHRST.
    /// </summary>
    [DataContract]
    [Description("DTA-QRCHRST")]
    public class DtaQrChrst
    {
        /// <summary>
        /// PDFデータ
        /// </summary>
        [DataMember(Name = "pdfData")]
        [Required]
        public string PdfData { get; set; } = string.Empty;

        /// <summary>
        /// 読込者人定情報
        /// </summary>
        [DataMember(Name = "dokoshaJininJoho")]
        public int DokoshaJininJoho { get; set; }
    }
}
