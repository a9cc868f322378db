using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Wire shape for order segment and merchant. Only members marked DataMember are serialized,
    /// under their lowercase Name, so renaming a property is fine but changing a Name breaks the
    /// contract.
    /// </summary>
    [DataContract]
    public class AdditionalIdentifiers
    {
        /// <summary>
		/// <<OrderSegment>
		/// Type: Data element (Text)
		/// DC Name: Immediate value text (50)
		/// </summary>
        [StringLength(50)]
        [DataMember(Name = "orderSegment")]
        public string OrderSegment { get; set; }
        /// <summary>
		/// <<Merchant>
		/// Type: Message assembly (Structure)
		/// DC Name: Merchant_Type
		/// </summary>
        [DataMember(Name = "merchant")]
        public Merchant Merchant { get; set; }
    }
}
