using System;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Billing person. It reuses PersonalDetails, so its limits match those of the recipient and
    /// beneficiaries.
    /// </summary>
    [DataContract]
    public class BillingDetails
    {
        /// <summary>
		/// <<PersonalDetails>
		/// Type: Message assembly (Structure)
		/// DC Name: Personal_Details_Type
		/// </summary>
        [DataMember(Name = "personalDetails")]
        public PersonalDetails PersonalDetails { get; set; }
    }
}
