/*
 * Seat preferences nested in RPRuteHcTrain: an optional car number, an RPRuteFacility and four
 * string options.
 */
using System.Runtime.Serialization;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRuteSeatRequest
    {
        /// <summary>
        /// GoshaNoShitei is int?, so a request without a car number stays null instead of becoming
        /// 0.
        /// </summary>
        [DataMember(Name = "goshaNoShitei")]
        public int? GoshaNoShitei { get; set; }

        [DataMember(Name = "facility")]
        public RPRuteFacility Facility { get; set; }

        [DataMember(Name = "danretsu")]
        public string Danretsu { get; set; }

        [DataMember(Name = "disperse")]
        public string Disperse { get; set; }

        [DataMember(Name = "madotsu")]
        public string Madotsu { get; set; }

        [DataMember(Name = "sharyonaiichi")]
        public string Sharyonaiichi { get; set; }
    }
}
