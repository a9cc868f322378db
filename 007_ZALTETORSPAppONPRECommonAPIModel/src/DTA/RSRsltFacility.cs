/*
 * Facility data nested in RSRsltHcTrain; SetsubiSbt is Required and the other three strings are
 * optional.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RSRsltFacility
    {
        [Required]
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { get; set; } = string.Empty;

        [DataMember(Name = "kinkitu")]
        public string Kinkitu { get; set; }

        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { get; set; }

        /// <summary>
        /// The key is kosituFutai, matching RPRsltFacility but not the lower-case kositufutai of
        /// RPRuteFacility.
        /// </summary>
        [DataMember(Name = "kosituFutai")]
        public string KosituFutai { get; set; }
    }
}
