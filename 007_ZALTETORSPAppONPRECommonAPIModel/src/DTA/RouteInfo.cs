/*
 * One route with nine Required strings, plain and nullable int fields, and four arrays of RSRute
 * types: via stations, sections, tickets and extra tickets. Only ViaStations and ExTickets are
 * declared nullable.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RouteInfo
    {
        [Required]
        [DataMember(Name = "ofukuKbn")]
        public string OfukuKbn { get; set; } = string.Empty;

        /// <summary>
        /// DesiredOrder and StrainCnt are int?, which keeps null apart from 0, while SKeiroNo,
        /// RequiredTMM, EkTei and ChangeCnt read 0 when missing.
        /// </summary>
        [DataMember(Name = "desiredOrder")]
        public int? DesiredOrder { get; set; }

        [Required]
        [DataMember(Name = "departEki")]
        public string DepartEki { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { get; set; } = string.Empty;

        /// <summary>
        /// The property is spelled departEkiCd with a lower-case d, as is departTHHMM below, so C#
        /// code must use that casing even though the wire keys match.
        /// </summary>
        [Required]
        [DataMember(Name = "departEkiCd")]
        public string departEkiCd { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "arrivalEkiCd")]
        public string ArrivalEkiCd { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "departYYMMDD")]
        public string DepartYYMMDD { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "departTHHMM")]
        public string departTHHMM { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "arrivalTHHMM")]
        public string ArrivalTHHMM { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "mochiInf")]
        public string MochiInf { get; set; } = string.Empty;

        [DataMember(Name = "sKeiroNo")]
        public int SKeiroNo { get; set; }

        [DataMember(Name = "requiredTMM")]
        public int RequiredTMM { get; set; }

        [DataMember(Name = "ekTei")]
        public int EkTei { get; set; }

        [DataMember(Name = "changeCnt")]
        public int ChangeCnt { get; set; }

        [DataMember(Name = "strainCnt")]
        public int? StrainCnt { get; set; }

        [DataMember(Name = "viaStations")]
        public RSRuteViaStation[]? ViaStations { get; set; }

        /// <summary>
        /// Sections and Tickets start null through default! despite their non-nullable type, so a
        /// payload without them leaves null arrays.
        /// </summary>
        [DataMember(Name = "sections")]
        public RSRuteSection[] Sections { get; set; } = default!;

        [DataMember(Name = "tickets")]
        public RSRuteTicket[] Tickets { get; set; } = default!;

        [DataMember(Name = "exTickets")]
        public RSRuteExTicket[]? ExTickets { get; set; }
    }
}
