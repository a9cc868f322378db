using System;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Departure side of a segment. It uses the same LocationName type as EndPoint, under the same
    /// wire name.
    /// </summary>
    [DataContract]
    public class StartPoint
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
