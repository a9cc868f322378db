using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// One loyalty programme entry per account. The names and number are capped at 100 characters.
    /// ProgramPoints is nullable, so an absent value is kept distinct from zero points on the wire.
    /// </summary>
    [DataContract]
    public class LoyaltyProgramsInAccount
    {
        /// <summary>
		/// <<ProgramName>
		/// Type: Data element (Text)
		/// DC Name: Text string (100)
		/// </summary>
        [StringLength(100)]
        [DataMember(Name = "programName")]
        public string ProgramName { get; set; }
        /// <summary>
		/// <<AccountNumber>
		/// Type: Data element (Text)
		/// DC Name: Text string (100)
		/// </summary>
        [StringLength(100)]
        [DataMember(Name = "accountNumber")]
        public string AccountNumber { get; set; }
        /// <summary>
		/// <<ProgramPoints>
		/// Type: Data element (Numeric)
		/// DC Name: Number of points
		/// </summary>
        [DataMember(Name = "programPoints")]
        public int? ProgramPoints { get; set; }
    }
}
