using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Shared by beneficiaries, billing and the recipient, so any change to it applies to all
    /// three. The first and last names are capped at 75 characters and the email at 256. There is
    /// no email format rule.
    /// </summary>
    [DataContract]
    public class PersonalDetails
    {
        /// <summary>
		/// <<FirstName>
		/// Type: Data element (Text)
		/// DC Name: Text string (75)
		/// </summary>
        [StringLength(75)]
        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }
        /// <summary>
		/// <<LastName>
		/// Type: Data element (Text)
		/// DC Name: Text string (75)
		/// </summary>
        [StringLength(75)]
        [DataMember(Name = "lastName")]
        public string LastName { get; set; }
        /// <summary>
		/// <<Email>
		/// Type: Data element (Text)
		/// DC Name: Text string (256)
		/// </summary>
        [StringLength(256)]
        [DataMember(Name = "email")]
        public string Email { get; set; }
    }
}
