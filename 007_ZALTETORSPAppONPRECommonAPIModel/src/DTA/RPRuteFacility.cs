/*
 * Facility filter used by RPRuteSeatRequest and by each RPRuteSeatSelection; only SetsubiSbt is
 * Required.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRuteFacility
    {
        [Required]
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { get; set; } = string.Empty;

        [DataMember(Name = "kinkitu")]
        public string Kinkitu { get; set; }

        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { get; set; }

        /// <summary>
        /// The key is all lower case, kositufutai, unlike kosituFutai in the RPRslt and RSRslt
        /// facility types, so senders must match this spelling.
        /// </summary>
        [DataMember(Name = "kositufutai")]
        public string Kositufutai { get; set; }

        [DataMember(Name = "gcSkbt")]
        public string GcSkbt { get; set; }
    }
}
