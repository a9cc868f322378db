using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 利用日付
    /// </summary>
    [DataContract]
    public class DateOfUse
    {
        /// <summary>
        /// 乗車年
        /// </summary>
        [DataMember(Name = "josyaYy")]
        [Required]
        public string JosyaYy { get; set; } = string.Empty;

        /// <summary>
        /// 乗車月
        /// </summary>
        [DataMember(Name = "josyaMm")]
        [Required]
        public string JosyaMm { get; set; } = string.Empty;

        /// <summary>
        /// 乗車日
        /// </summary>
        [DataMember(Name = "josyaDd")]
        [Required]
        public string JosyaDd { get; set; } = string.Empty;
    }
}
