using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Gateway name, capped at 50 characters. A null value passes.
    /// </summary>
    [DataContract]
    public class PaymentGatewayData
    {
        /// <summary>
		/// <<GatewayName>
		/// Type: Data element (Text)
		/// DC Name: Text string (50)
		/// </summary>
        [StringLength(50)]
        [DataMember(Name = "gatewayName")]
        public string GatewayName { get; set; }
    }
}
