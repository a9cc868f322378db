/*
 * Top level of the RPRslt family: one section's string fields, with a nested hcTrain, an
 * rprsltTickets array and a single rprsltExTicket. Four strings carry Required and the rest are
 * optional.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRsltSection
    {
        /// <summary>
        /// Required rejects both null and empty strings by default, so the string.Empty initializer
        /// still fails validation if the value is never set.
        /// </summary>
        [Required]
        [DataMember(Name = "departYYMMDD")]
        public string DepartYYMMDD { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "departEki")]
        public string DepartEki { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "sTrainsKbn")]
        public string STrainsKbn { get; set; } = string.Empty;

        /// <summary>
        /// KukanSeqNo is a plain int, so a missing key reads as 0.
        /// </summary>
        [DataMember(Name = "kukanSeqNo")]
        public int KukanSeqNo { get; set; }

        [DataMember(Name = "departTHHMM")]
        public string DepartTHHMM { get; set; }

        [DataMember(Name = "arrivalTHHMM")]
        public string ArrivalTHHMM { get; set; }

        [DataMember(Name = "trainSbtName")]
        public string TrainSbtName { get; set; }

        [DataMember(Name = "rosenTrainName")]
        public string RosenTrainName { get; set; }

        [DataMember(Name = "hcTrain")]
        public RPRsltHcTrain HcTrain { get; set; }

        [DataMember(Name = "rprsltTickets")]
        public RPRsltTicket[] RprsltTickets { get; set; }

        [DataMember(Name = "rprsltExTicket")]
        public RPRsltExTicket RprsltExTicket { get; set; }

    }
}
