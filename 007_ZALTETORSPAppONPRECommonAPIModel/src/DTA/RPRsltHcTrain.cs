/*
 * Groups a train, a facility and a seat array, with number and string fields, into what
 * RPRsltSection holds under hcTrain.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRsltHcTrain
    {
        /// <summary>
        /// TrainBan and GoshaNo are plain ints, so a missing key reads as 0.
        /// </summary>
        [DataMember(Name = "trainBan")]
        public int TrainBan { get; set; }

        [DataMember(Name = "train")]
        public RPRsltTrain Train { get; set; }

        [DataMember(Name = "trainSbt")]
        public string TrainSbt { get; set; } = default!;

        [DataMember(Name = "zoHyoji")]
        public string ZoHyoji { get; set; } = default!;

        [DataMember(Name = "facility")]
        public RPRsltFacility Facility { get; set; }

        [DataMember(Name = "goshaNo")]
        public int GoshaNo { get; set; }

        /// <summary>
        /// Seats stays null when no array is sent.
        /// </summary>
        [DataMember(Name = "seats")]
        public RPRsltSeat[] Seats { get; set; }
    }
}
