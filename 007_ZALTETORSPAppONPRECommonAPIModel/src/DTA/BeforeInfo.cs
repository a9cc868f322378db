using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// BeforeInfo
    /// </summary>
    [DataContract]
    public class BeforeInfo
    {
        /// <summary>
        /// HC列車情報
        /// </summary>
        [DataMember(Name = "hcTrain")]
        public RCRsltHcTrain? HcTrain { get; set; }

        /// <summary>
        /// 往復区分
        /// </summary>
        [DataMember(Name = "ofukuKbn")]
        [Required]
        public string OfukuKbn { get; set; } = string.Empty;
    }
}
