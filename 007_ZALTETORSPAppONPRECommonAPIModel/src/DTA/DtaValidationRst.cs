using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
	/// <<DTA-VALIDATIONRST>
	/// Type: Complex type
	/// DC Name: V1_Response_DT
	/// </summary>
    [DataContract]
    [Description("DTA-VALIDATIONRST")]
    public class DtaValidationRst
    {
        /// <summary>
		/// <<Message>
		/// Type: Data element (Text)
		/// DC Name: Intermediate value character string (N)
		/// </summary>
        [StringLength(1000)]
        [DataMember(Name = "message")]
        public string Message { get; set; }
        /// <summary>
		/// <<Action>
		/// Type: Data element (Text)
		/// DC Name: Text string (1000)
		/// </summary>
        [StringLength(1000)]
        [DataMember(Name = "action")]
        public string Action { get; set; }
        /// <summary>
		/// <<Recommendations>
		/// Type: Data element (Text)
		/// DC Name: Text string (1000)
		/// </summary>
        [StringLength(1000)]
        [DataMember(Name = "recommendations")]
        public string[] Recommendations { get; set; }
        /// <summary>
		/// <<ReasonCode>
		/// Type: Data element (Text)
		/// DC Name: Text string (1000)
		/// </summary>
        [StringLength(1000)]
        [DataMember(Name = "reasonCode")]
        public string ReasonCode { get; set; }
        /// <summary>
		/// <<MerchantPolicyId>
		/// Type: Data element (Indicator)
		/// DC Name: Indicator
		/// </summary>
        [DataMember(Name = "merchantPolicyId")]
        public string MerchantPolicyId { get; set; }
        /// <summary>
		/// <<Transaction>
		/// Type: Data element (Text)
		/// DC Name: Text string (100)
		/// </summary>
        [StringLength(100)]
        [DataMember(Name = "transaction")]
        public string Transaction { get; set; }
        /// <summary>
		/// <<Status>
		/// Type: Data element (Text)
		/// DC Name: Text string (50)
		/// </summary>
        [StringLength(50)]
        [DataMember(Name = "status")]
        public string Status { get; set; }
    }
}
