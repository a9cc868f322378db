/*
 * One explicit seat pick in RPRuteHcTrain.SeatSelection: nullable Tuban, car and block numbers, a
 * facility, and six bool? flags, ASeki through FSeki.
 */
using System.Runtime.Serialization;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRuteSeatSelection
    {
        [DataMember(Name = "tuban")]
        public int? Tuban { get; set; }

        [DataMember(Name = "goshaNoShitei")]
        public int? GoshaNoShitei { get; set; }

        [DataMember(Name = "facility")]
        public RPRuteFacility Facility { get; set; }

        [DataMember(Name = "blockNo")]
        public int? BlockNo { get; set; }

        /// <summary>
        /// Each seat flag has three states: true, false, or null when the key is absent; a
        /// comparison with == true treats null like false.
        /// </summary>
        [DataMember(Name = "aSeki")]
        public bool? ASeki { get; set; }

        [DataMember(Name = "bSeki")]
        public bool? BSeki { get; set; }

        [DataMember(Name = "cSeki")]
        public bool? CSeki { get; set; }

        [DataMember(Name = "dSeki")]
        public bool? DSeki { get; set; }

        [DataMember(Name = "eSeki")]
        public bool? ESeki { get; set; }

        [DataMember(Name = "fSeki")]
        public bool? FSeki { get; set; }
    }
}
