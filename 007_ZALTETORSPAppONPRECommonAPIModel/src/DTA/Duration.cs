using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Start and end of a leg, in Unix epoch seconds.
    /// </summary>
    [DataContract]
    public class Duration
    {
        [DataMember(Name = "startTime")]
        public long? StartTime { get; set; }
        [DataMember(Name = "endTime")]
        public long? EndTime { get; set; }
    }
}
