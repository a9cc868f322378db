using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Order total as text. The amount is a string capped at 20 characters with no numeric rule.
    /// The regex must match the whole value, so "JPY" passes and "jpy" fails. A null currency
    /// passes both checks.
    /// </summary>
    [DataContract]
    public class TotalAmount
    {
        /// <summary>
		/// <<AmountLocalCurrency>
		/// Type: Data element (Unit price)
		/// DC Name: Tax Amount
		/// </summary>
        [StringLength(20)]
        [DataMember(Name = "amountLocalCurrency")]
        public string AmountLocalCurrency { get; set; }
        /// <summary>
		/// <<Currency>
		/// Type: Data element (Immediate value text)
		/// DC Name: Immediate value text (3) 
		/// </summary>
        [StringLength(3)]
        [RegularExpression("[A-Z]{3}")]
        [DataMember(Name = "currency")]
        public string Currency { get; set; }
    }
}
