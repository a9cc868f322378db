using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
	/// <<DTA-TRTITM>
	/// Type: Complex type
	/// DC Name: NJ_TRTMODF
	/// </summary>
    [DataContract]
    [Description("DTA-TRTITM")]
    public class DtaTRTItm
    {
        /// <summary>
		/// <<Trtitm>
		/// Type: Message assembly (Structure)
		/// DC Name: Repeat
		/// </summary>
        [DataMember(Name = "trtitm")]
        public DtaItems Trtitm { get; set; }
    }
}
