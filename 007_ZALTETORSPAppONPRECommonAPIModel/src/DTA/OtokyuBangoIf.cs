using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 乗車証番号ver.2申請データのI/F項目
    /// </summary>
    [DataContract]
    public class OtokyuBangoIf
    {
        /// <summary>
        /// 乗車証番号
        /// </summary>
        [Required]
        [DataMember(Name = "otokyuKaiinNo")]
        public string OtokyuKaiinNo { get; set; } = string.Empty;
    }
}
