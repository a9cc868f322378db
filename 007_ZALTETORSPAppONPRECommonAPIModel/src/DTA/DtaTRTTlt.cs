using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
	/// <<DTA-TRTTLT>
	/// Type: Complex type
	/// DC Name: NJ_TRTMODF
	/// </summary>
    [DataContract]
    [Description("DTA-TRTTLT")]
    public class DtaTRTTlt
    {
        /// <summary>
		/// <<Trttlt>
		/// Type: Message assembly (Structure)
		/// DC Name: Repeat
		/// </summary>
        [DataMember(Name = "trttlt")]
        public DtaTRList Trttlt { get; set; }
    }
}
