/*
 * Per-train entry of RSRsltRouteInfo.HcTrain: int numbers, two Required strings, a nested
 * RSRsltTrain and RSRsltFacility, and an optional seat array.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RSRsltHcTrain
    {
        [DataMember(Name = "trainBan")]
        public int TrainBan { get; set; }

        /// <summary>
        /// RosenNoS, RosenNoE and GsNo are plain ints, so absent keys read as 0.
        /// </summary>
        [DataMember(Name = "rosenNoS")]
        public int RosenNoS { get; set; }

        [DataMember(Name = "rosenNoE")]
        public int RosenNoE { get; set; }

        [Required]
        [DataMember(Name = "trainSbt")]
        public string TrainSbt { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "zoHyoji")]
        public string ZoHyoji { get; set; } = string.Empty;

        [DataMember(Name = "train")]
        public RSRsltTrain Train { get; set; }

        [DataMember(Name = "facility")]
        public RSRsltFacility Facility { get; set; }

        [DataMember(Name = "gsNo")]
        public int GsNo { get; set; }

        [DataMember(Name = "wbName")]
        public string WbName { get; set; }

        [DataMember(Name = "ryokinkenSbt")]
        public string RyokinkenSbt { get; set; }

        /// <summary>
        /// Seats is declared nullable; check it for null before iterating, since a result without
        /// seats leaves it unset.
        /// </summary>
        [DataMember(Name = "seats")]
        public RSRsltSeat[]? Seats { get; set; }
    }
}
