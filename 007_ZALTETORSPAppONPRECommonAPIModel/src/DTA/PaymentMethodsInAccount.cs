using System;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// A card stored on the account. The number rules live in RegistrationCreditCard.
    /// </summary>
    [DataContract]
    public class PaymentMethodsInAccount
    {
        /// <summary>
		/// <<CreditCard>
		/// Type: Message assembly (Structure)
		/// DC Name: Registration_Credit_Card_Type
		/// </summary>
        [DataMember(Name = "creditCard")]
        public RegistrationCreditCard CreditCard { get; set; }
    }
}
