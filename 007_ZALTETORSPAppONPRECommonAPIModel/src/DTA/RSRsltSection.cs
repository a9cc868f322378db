/*
 * One leg in RSRsltRouteInfo.Sections: six Required strings, an int RosenNo and three optional
 * strings. It shares keys with RPRsltSection, but the two types mark different fields as Required.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RSRsltSection
    {
        /// <summary>
        /// Required fails on empty strings as well as on null, so the string.Empty defaults do not
        /// satisfy it.
        /// </summary>
        [Required]
        [DataMember(Name = "departYYMMDD")]
        public string DepartYYMMDD { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "departTHHMM")]
        public string DepartTHHMM { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "sTrainsKbn")]
        public string STrainsKbn { get; set; } = string.Empty;

        [DataMember(Name = "rosenNo")]
        public int RosenNo { get; set; }

        [DataMember(Name = "rosenANS")]
        public string RosenANS { get; set; }

        [DataMember(Name = "arrivalTHHMM")]
        public string ArrivalTHHMM { get; set; }

        [Required]
        [DataMember(Name = "trainSbtName")]
        public string TrainSbtName { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "rosenTrainName")]
        public string RosenTrainName { get; set; } = string.Empty;

        /// <summary>
        /// DepartEki is optional here, though RPRsltSection marks the same key Required.
        /// </summary>
        [DataMember(Name = "departEki")]
        public string DepartEki { get; set; }
    }
}
