using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 乗車位置ボードの各人情報
    /// </summary>
    [DataContract()]
    public class ICListSuicaCard
    {
        /// <summary>
        /// IDm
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
        [DataMember(Name = "aisho")]
        public string Aisho { get; set; }

        /// <summary>
        /// 乗降車のステータス
        /// "N"：乗車
        /// "F"：降車
        /// "I"：乗区検知
        /// "O"：降区検知
        /// "C"：cさくら
        /// "M"：m戻り
        /// </summary>
        [DataMember(Name = "jininKbn")]
        public string JininKbn { get; set; }
    }
}
