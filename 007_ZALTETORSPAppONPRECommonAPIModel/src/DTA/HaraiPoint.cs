/*
 * Groups three nullable integer point values. Any missing member deserializes as null, not zero.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract()]
    public class HaraiPoint
    {
        [DataMember(Name = "haraiPointTnk")]
        public int? HaraiPointTnk { get; set; }

        [DataMember(Name = "haraiPointSu")]
        public int? HaraiPointSu { get; set; }

        [DataMember(Name = "haraiPointGk")]
        public int? HaraiPointGk { get; set; }
    }
}
