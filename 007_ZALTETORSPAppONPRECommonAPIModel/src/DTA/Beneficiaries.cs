using System;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Wraps one person's details for a cart item. The rules live in PersonalDetails.
    /// </summary>
    [DataContract]
    public class Beneficiaries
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
