using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC
{
    /// <summary>
    /// Definition about DTC-MDPARM
    /// </summary>
    [Description("DTC-MDPARM")]
    [DataContract]
    public class DtcMdparam
    {
        /// <summary>
        /// URL
        /// </summary>
        [DataMember(Name = "urlSettings")]
        [Required]
        public List<UrlSettingDto?>? UrlSettings { get; set; }

        /// <summary>
        /// アプリ
        /// </summary>
        [DataMember(Name = "appSettings")]
        [Required]
        public List<AppSettingDto?>? AppSettings { get; set; }
    }
}
