using System;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Person receiving the order. It shares the PersonalDetails limits with billing and
    /// beneficiaries.
    /// </summary>
    [DataContract]
    public class PrimaryRecipient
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
