using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Client connection data. Only UserAgent and the two token fields carry a length cap.
    /// CustomerIP has none and no format rule, so any string, or null, passes validation here.
    /// </summary>
    [DataContract]
    public class ConnectionInformation
    {
        /// <summary>
		/// <<CustomerIP>
		/// Type: Data element (Text)
		/// DC Name: Immediate value text (IP address)
		/// </summary>
        [DataMember(Name = "customerIP")]
        public string CustomerIP { get; set; }
        /// <summary>
		/// <<UserAgent>
		/// Type: Data element (Text)
		/// DC Name: Text string (4096)
		/// </summary>
        [StringLength(4096)]
        [DataMember(Name = "userAgent")]
        public string UserAgent { get; set; }
        /// <summary>
		/// <<CalrabexTokenCookie>
		/// Type: Data element (Text)
		/// DC Name: Text string (128)
		/// </summary>
        [StringLength(128)]
        [DataMember(Name = "calrabexTokenCookie")]
        public string CalrabexTokenCookie { get; set; }
        /// <summary>
		/// <<CalrabexMobileUID>
		/// Type: Data element (Text)
		/// DC Name: Text string (128)
		/// </summary>
        [StringLength(128)]
        [DataMember(Name = "calrabexMobileUID")]
        public string CalrabexMobileUID { get; set; }
    }
}
