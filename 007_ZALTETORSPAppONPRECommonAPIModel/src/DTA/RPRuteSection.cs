/*
 * One leg of a requested route: seven Required strings, including FromStationName and
 * ToStationName, two plain int fields, and an RPRuteHcTrain under hcTrain.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRuteSection
    {
        [Required]
        [DataMember(Name = "jousya")]
        public string Jousya { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "departTHHMM")]
        public string DepartTHHMM { get; set; } = string.Empty;

        /// <summary>
        /// The serialized key here is ArrivalTHHMM with a capital A, while departTHHMM starts lower
        /// case; a sender must use exactly this spelling.
        /// </summary>
        [Required]
        [DataMember(Name = "ArrivalTHHMM")]
        public string ArrivalTHHMM { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "jekiCd")]
        public string JekiCd { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "kekiCd")]
        public string KekiCd { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "fromStationName")]
        public string FromStationName { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "toStationName")]
        public string ToStationName { get; set; } = string.Empty;

        /// <summary>
        /// RequiredTMM and EkTei are plain ints, so missing keys read as 0.
        /// </summary>
        [DataMember(Name = "requiredTMM")]
        public int RequiredTMM { get; set; }

        [DataMember(Name = "ekTei")]
        public int EkTei { get; set; }

        [DataMember(Name = "hcTrain")]
        public RPRuteHcTrain HcTrain { get; set; }
    }
}
