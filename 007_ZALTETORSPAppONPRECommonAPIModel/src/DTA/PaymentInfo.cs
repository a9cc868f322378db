using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 支払い情報
    /// </summary>
    [DataContract]
    public class PaymentInfo
    {
        /// <summary>
        /// マーズ発予約番号
        /// </summary>
        [DataMember(Name = "marsPnr")]
        public string MarsPnr { get; set; }

        /// <summary>
        /// QRコード情報
        /// </summary>
        [DataMember(Name = "qrcode")]
        public string Qrcode { get; set; }
    }
}
