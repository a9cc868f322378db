using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Coupon and discount description. The two caps differ, 150 and 250 characters. Nothing here
    /// links a coupon code to a discount type, so either may be sent alone.
    /// </summary>
    [DataContract]
    public class Discount
    {
        /// <summary>
		/// <<CouponCodeUsed>
		/// Type: Data element (Text)
		/// DC Name: Text string (150)
		/// </summary>
        [StringLength(150)]
        [DataMember(Name = "couponCodeUsed")]
        public string CouponCodeUsed { get; set; }
        /// <summary>
		/// <<DiscountType>
		/// Type: Data element (Text)
		/// DC Name: Text string (250)
		/// </summary>
        [StringLength(250)]
        [DataMember(Name = "discountType")]
        public string DiscountType { get; set; }
    }
}
