using System;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Arrival side of a segment. It mirrors StartPoint, and both point to LocationName.
    /// </summary>
    [DataContract]
    public class EndPoint
    {
        /// <summary>
		/// <<LocationName>
		/// Type: Message assembly (Structure)
		/// DC Name: Location_Name_Type
		/// </summary>
        [DataMember(Name = "locationName")]
        public LocationName LocationName { get; set; }
    }
}
