using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Merchant identity. StringLength only caps the length, so a null or empty domain or name
    /// still passes validation. The 2048 limit applies to the whole domain text.
    /// </summary>
    [DataContract]
    public class Merchant
    {
        /// <summary>
		/// <<MerchantDomain>
		/// Type: Data element (Text)
		/// DC Name: Immediate value text (URL)
		/// </summary>
        [StringLength(2048)]
        [DataMember(Name = "merchantDomain")]
        public string MerchantDomain { get; set; }
        /// <summary>
		/// <<MerchantName>
		/// Type: Data element (Text)
		/// DC Name: Immediate value text (50)
		/// </summary>
        [StringLength(50)]
        [DataMember(Name = "merchantName")]
        public string MerchantName { get; set; }
    }
}
