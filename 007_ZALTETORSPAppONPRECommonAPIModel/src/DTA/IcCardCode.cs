using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Both codes are Required and default to empty strings, so a new instance passes the Required
    /// check only if empty strings are allowed; by default Required rejects empty strings, so both
    /// must be set before validation.
    /// </summary>
    [DataContract()]
    public class IcCardCode
    {
        /// <summary>
        /// 種別
        /// （"01":きっぷ
        ///　 "02":定はん、回数券など
        ///　 "03":学割
        ///　 "40":Suica
        ///　 "41":PASMO
        ///　 "42":PASPY
        ///　 "43":東京モノレール
        ///　 "44":ICOCA
        ///　 "45":PiTaPa
        ///　 "46":TOICA）
        /// </summary>
        [Required]
        [DataMember(Name = "cardCode")]
        public string CardCode { get; set; } = string.Empty;

        /// <summary>
        /// ２バイト文字対応区分
        /// （"0": ２バイト文字不可、"1": ２バイト文字可）
        /// </summary>
        [Required]
        [DataMember(Name = "hex2BinCode")]
        public string Hex2BinCode { get; set; } = string.Empty;
    }
}
