using System;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Points used in a payment. This is a plain int, so an unset value is sent as 0.
    /// </summary>
    [DataContract]
    public class LoyaltyPoints
    {
        /// <summary>
		/// <<LoyaltyPointsCount>
		/// Type: Data element (Quantity)
		/// DC Name: Number of points
		/// </summary>
        [DataMember(Name = "loyaltyPointsCount")]
        public int LoyaltyPointsCount { get; set; }
    }
}
