using System;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// One payment entry of the order, so several methods can appear in one order. Any part may be
    /// null, for example a payment using loyalty points with no card. Nested rules are not applied
    /// when only this object is validated.
    /// </summary>
    [DataContract]
    public class Payment
    {
        /// <summary>
		/// <<BillingDetails>
		/// Type: Message assembly (Structure)
		/// DC Name: Billing_Details_Type
		/// </summary>
        [DataMember(Name = "billingDetails")]
        public BillingDetails BillingDetails { get; set; }
        /// <summary>
		/// <<CreditCard>
		/// Type: Message assembly (Structure)
		/// DC Name: Credit_Card_Type
		/// </summary>
        [DataMember(Name = "creditCard")]
        public CreditCardInformation CreditCard { get; set; }
        /// <summary>
		/// <<LoyaltyPoints>
		/// Type: Message assembly (Structure)
		/// DC Name: Loyalty_Points_Type
		/// </summary>
        [DataMember(Name = "loyaltyPoints")]
        public LoyaltyPoints LoyaltyPoints { get; set; }
        /// <summary>
		/// <<Amount>
		/// Type: Message assembly (Structure)
		/// DC Name: Amount_Type
		/// </summary>
        [DataMember(Name = "amount")]
        public Amount Amount { get; set; }
        /// <summary>
		/// <<SavedData>
		/// Type: Message assembly (Structure)
		/// DC Name: Saved_Data_Type
		/// </summary>
        [DataMember(Name = "savedData")]
        public SavedData SavedData { get; set; }
    }
}
