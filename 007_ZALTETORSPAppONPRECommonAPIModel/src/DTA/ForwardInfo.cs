/*
 * Carries date-time values as unparsed strings plus an optional flag, all exchanged as a data
 * contract.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract()]
    public class ForwardInfo
    {
        [DataMember(Name = "dateTimeOfUse")]
        public string DateTimeOfUse { get; set; }

        [DataMember(Name = "dateTimeOfArrival")]
        public string DateTimeOfArrival { get; set; }

        [DataMember(Name = "ouroStartUriDay")]
        public string OuroStartUriDay { get; set; }

        /// <summary>
        /// Nullable, so a missing member arrives as null, which differs from an explicit false.
        /// </summary>
        [DataMember(Name = "ouroJiyoyakuFlg")]
        public bool? OuroJiyoyakuFlg { get; set; }
    }
}
