using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Stored card with the same digit rules as CreditCardInformation but no bank or gateway
    /// fields. A bin needs six to eight digits and the last digits two to four. The expiry month
    /// needs exactly two digits and the year exactly four. Null fields pass.
    /// </summary>
    [DataContract]
    public class RegistrationCreditCard
    {
        /// <summary>
		/// <<Bin>
		/// Type: Data element (Text)
		/// DC Name: Text string (8)
		/// </summary>
        [StringLength(8)]
        [RegularExpression("[0-9]{6,8}")]
        [DataMember(Name = "bin")]
        public string Bin { get; set; }
        /// <summary>
		/// <<LastFourDigits>
		/// Type: Data element (Text)
		/// DC Name: Text string (4)
		/// </summary>
        [StringLength(4)]
        [RegularExpression("[0-9]{2,4}")]
        [DataMember(Name = "lastFourDigits")]
        public string LastFourDigits { get; set; }
        /// <summary>
		/// <<ExpirationMonth>
		/// Type: Data element (Text)
		/// DC Name: Text (2) string
		/// </summary>
        [StringLength(2)]
        [RegularExpression("[0-9]{2}")]
        [DataMember(Name = "expirationMonth")]
        public string ExpirationMonth { get; set; }
        /// <summary>
		/// <<ExpirationYear>
		/// Type: Data element (Text)
		/// DC Name: Text (4) string
		/// </summary>
        [StringLength(4)]
        [RegularExpression("[0-9]{4}")]
        [DataMember(Name = "expirationYear")]
        public string ExpirationYear { get; set; }
    }
}
