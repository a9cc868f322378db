using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 会員番号チェックⅡ
    /// </summary>
    [DataContract]
    public class OKKchkOtokyuKaiinNo
    {
        /// <summary>
        /// 乗車証会員番号
        /// </summary>
        [Required]
        [DataMember(Name = "otokyuKaiinNo")]
        public string OtokyuKaiinNo { get; set; } = string.Empty;
    }
}
