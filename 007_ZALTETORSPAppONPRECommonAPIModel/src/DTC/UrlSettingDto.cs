using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC
{
    /// <summary>
    /// UrlSettingDto
    /// </summary>
    [DataContract]
    public class UrlSettingDto
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        [Required]
        public string? Name { get; set; }

        /// <summary>
        /// URL
        /// </summary>
        [DataMember(Name = "url")]
        public string? Url { get; set; }

        /// <summary>
        /// パラメータ
        /// </summary>
        [DataMember(Name = "paramter")]
        public string? Paramter { get; set; }
    }
}
