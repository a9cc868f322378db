/*
 * One entry in RPRsltSection.RprsltTickets, pairing two Required strings with an Unchin object and
 * an OfukuWB string.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRsltTicket
    {
        [Required]
        [DataMember(Name = "departEki")]
        public string DepartEki { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { get; set; } = string.Empty;

        [DataMember(Name = "unchin")]
        public Unchin Unchin { get; set; }

        /// <summary>
        /// OfukuWB is not marked Required and starts null.
        /// </summary>
        [DataMember(Name = "ofukuWB")]
        public string OfukuWB { get; set; } = default!;
    }
}
