using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// How the order is delivered. Only DeliveryMethod is capped, at 50 characters. DeliveryType
    /// has no rule, so any value passes.
    /// </summary>
    [DataContract]
    public class PrimaryDeliveryDetails
    {
        /// <summary>
		/// <<DeliveryType>
		/// Type: Data element (Text)
		/// DC Name: Immediate value list woven type
		/// </summary>
        [DataMember(Name = "deliveryType")]
        public string DeliveryType { get; set; }
        /// <summary>
		/// <<DeliveryMethod>
		/// Type: Data element (Text)
		/// DC Name: Immediate value text (50)
		/// </summary>
        [StringLength(50)]
        [DataMember(Name = "deliveryMethod")]
        public string DeliveryMethod { get; set; }
    }
}
