/*
 * Entry in RSRsltRouteInfo.Tickets: RPRsltTicket's keys plus four int fields, with OfukuWB
 * Required here though optional there.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RSRsltTicket
    {
        /// <summary>
        /// RosenNoB, RosenNoE, YuKikan and EkTei are plain ints; a missing key reads as 0.
        /// </summary>
        [DataMember(Name = "rosenNoB")]
        public int RosenNoB { get; set; }

        [DataMember(Name = "rosenNoE")]
        public int RosenNoE { get; set; }

        [Required]
        [DataMember(Name = "departEki")]
        public string DepartEki { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { get; set; } = string.Empty;

        /// <summary>
        /// Unchin starts null when it is not sent.
        /// </summary>
        [DataMember(Name = "unchin")]
        public Unchin Unchin { get; set; }

        [DataMember(Name = "yuKikan")]
        public int YuKikan { get; set; }

        [DataMember(Name = "ekTei")]
        public int EkTei { get; set; }

        [Required]
        [DataMember(Name = "ofukuWB")]
        public string OfukuWB { get; set; } = string.Empty;
    }
}
