using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Partial card data, never the full number. The regexes must match the whole value, and
    /// StringLength caps the upper bound. A bin "123456" passes, while "12345" fails the {6,8}
    /// rule. The last digits accept two to four digits, for example "34". The expiry month must be
    /// two digits, so "7" fails and "07" passes. Digits only are checked, so "13" is accepted as a
    /// month. Null fields pass.
    /// </summary>
    [DataContract]
    public class CreditCardInformation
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
        /// <summary>
		/// <<CardBank>
		/// Type: Data element (Text)
		/// DC Name: Text string (128)
		/// </summary>
        [StringLength(128)]
        [DataMember(Name = "cardBank")]
        public string CardBank { get; set; }
        /// <summary>
		/// <<PaymentGatewayData>
		/// Type: Message assembly (Structure)
		/// DC Name: Payment_Gateway_Data_Type
		/// </summary>
        [DataMember(Name = "paymentGatewayData")]
        public PaymentGatewayData PaymentGatewayData { get; set; }
    }
}
