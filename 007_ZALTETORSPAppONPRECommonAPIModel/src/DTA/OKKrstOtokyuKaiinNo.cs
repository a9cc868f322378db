using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 会員番号Key取得
    /// </summary>
    [DataContract]
    public class OKKrstOtokyuKaiinNo
    {
        /// <summary>
        /// 乗車証会員番号
        /// </summary>
        [Required]
        [DataMember(Name = "otokyuKaiinNo")]
        public string OtokyuKaiinNo { get; set; } = string.Empty;

        /// <summary>
        /// 判定区分
        /// </summary>
        [Required]
        [DataMember(Name = "hanteiKbn")]
        public string HanteiKbn { get; set; } = string.Empty;

        /// <summary>
        /// 乗車証会員番号署名
        /// </summary>
        [Required]
        [StringLength(64)]
        [DataMember(Name = "otokyuKaiinNoSign")]
        public string OtokyuKaiinNoSign { get; set; } = string.Empty;
    }
}
