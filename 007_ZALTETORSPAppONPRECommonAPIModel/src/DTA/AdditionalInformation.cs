using System;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Reservation type text. It has no length or value rule, so null or any string is accepted.
    /// </summary>
    [DataContract]
    public class AdditionalInformation
    {
        /// <summary>
		/// <<ReservationType>
		/// Type: Data element (Text)
		/// DC Name: Immediate value list woven type
		/// </summary>
        [DataMember(Name = "reservationType")]
        public string ReservationType { get; set; }
    }
}
