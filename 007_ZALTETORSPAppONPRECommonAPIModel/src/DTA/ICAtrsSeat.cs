using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// ICO-ICS-AC0001：席情報
    /// </summary>
    [DataContract()]
    public class ICAtrsSeat
    {
        /// <summary>
        /// ブロック番号
        /// </summary>
        [DataMember(Name = "blockNo")]
        public int BlockNo { get; set; }

        /// <summary>
        /// 座席位置
        /// </summary>
        [Required]
        [DataMember(Name = "zasekIichi")]
        public string ZasekIichi { get; set; } = string.Empty;

        /// <summary>
        /// IDi
        /// </summary>
        [Required]
        [DataMember(Name = "idi")]
        public string Idi { get; set; } = string.Empty;

        /// <summary>
        /// 相性
        ///  "A" : 相性Ａ
        ///  "N" : 相性Ｎ
        ///  "Z" : 相性なし
        /// </summary>
        [Required]
        [DataMember(Name = "aisho")]
        public string Aisho { get; set; } = string.Empty;
    }
}
