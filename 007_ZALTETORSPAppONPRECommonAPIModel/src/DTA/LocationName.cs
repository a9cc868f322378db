using System;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Place name and its kind. Neither field carries a validation attribute, so the stated text
    /// sizes are not enforced. Any length, or null, is accepted.
    /// </summary>
    [DataContract]
    public class LocationName
    {
        /// <summary>
		/// <<SpecificLocationName>
		/// Type: Data element (Text)
		/// DC Name: Immediate value list woven type
		/// </summary>
        [DataMember(Name = "specificLocationName")]
        public string SpecificLocationName { get; set; }
        /// <summary>
		/// <<SpecificLocationType>
		/// Type: Data element (Text)
		/// DC Name: Immediate value text (50)
		/// </summary>
        [DataMember(Name = "specificLocationType")]
        public string SpecificLocationType { get; set; }
    }
}
