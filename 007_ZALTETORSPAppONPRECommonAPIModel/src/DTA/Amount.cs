using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Payment amount, identical in rules to Price and TotalAmount. The amount is text of at most
    /// 20 characters, and the currency must fully match three capital letters.
    /// </summary>
    [DataContract]
    public class Amount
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
