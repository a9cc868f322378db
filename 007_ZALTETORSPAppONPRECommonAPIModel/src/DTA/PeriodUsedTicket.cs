using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 利用開始日(YMD)
    /// </summary>
    [DataContract]
    public class PeriodUsedTicket
    {
        /// <summary>
        /// 利用開始年月
        /// </summary>
        [Required]
        [DataMember(Name = "fromYearMonth")]
        public string FromYearMonth { get; set; } = string.Empty;

        /// <summary>
        /// 利用終了年月
        /// </summary>
        [Required]
        [DataMember(Name = "toYearMonth")]
        public string ToYearMonth { get; set; } = string.Empty;
    }
}
