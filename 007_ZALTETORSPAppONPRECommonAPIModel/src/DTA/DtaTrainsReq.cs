using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
	/// <<DTA-TRAINSREQ>
	/// Type: Complex type
	/// DC Name: Train Service Requests
	/// </summary>
    [DataContract]
    [Description("DTA-TRAINSREQ")]
    public class DtaTrainsReq
    {
        /// <summary>
		/// <<Joge>
		/// Type: Data element (Text)
		/// DC Name: Carriage Code
		/// </summary>
        [DataMember(Name = "joge")]
        public string Joge { get; set; }
        /// <summary>
		/// <<TrainNo>
		/// Type: Data element (Numeric)
		/// DC Name: Train Number Text
		/// </summary>
        [DataMember(Name = "trainNo")]
        public int TrainNo { get; set; }
        /// <summary>
		/// <<DateTimeOfUse>
		/// Type: Data element (Date)
		/// DC Name: Expiration Date
		/// </summary>
        [Required]
        [DataMember(Name = "dateTimeOfUse")]
        public string DateTimeOfUse { get; set; } = string.Empty;
        /// <summary>
		/// <<DateTimeOfArrival>
		/// Type: Data element (Date)
		/// DC Name: Effective from date
		/// </summary>
        [Required]
        [DataMember(Name = "dateTimeOfArrival")]
        public string DateTimeOfArrival { get; set; } = string.Empty;
        /// <summary>
		/// <<JekiCd>
		/// Type: Data element (Code)
		/// DC Name: Station Code
		/// </summary>
        [Required]
        [DataMember(Name = "jekiCd")]
        public string JekiCd { get; set; } = string.Empty;
        /// <summary>
		/// <<KekiCd>
		/// Type: Data element (Code)
		/// DC Name: Station Code
		/// </summary>
        [Required]
        [DataMember(Name = "kekiCd")]
        public string KekiCd { get; set; } = string.Empty;
        /// <summary>
		/// <<KansenFlg>
		/// Type: Data element (Boolean)
		/// DC Name: Common Transaction Status
		/// </summary>
        [DataMember(Name = "kansenFlg")]
        public bool KansenFlg { get; set; }
        /// <summary>
		/// <<KosokuJogaiFlg>
		/// Type: Data element (Boolean)
		/// DC Name: Common Transaction Status
		/// </summary>
        [DataMember(Name = "kosokuJogaiFlg")]
        public bool KosokuJogaiFlg { get; set; }
        /// <summary>
		/// <<ZairaiFlg>
		/// Type: Data element (Boolean)
		/// DC Name: Common Transaction Status
		/// </summary>
        [DataMember(Name = "zairaiFlg")]
        public bool ZairaiFlg { get; set; }
        /// <summary>
		/// <<TrainName>
		/// Type: Data element (Name)
		/// DC Name: Company Name
		/// </summary>
        [Required]
        [DataMember(Name = "trainName")]
        public string TrainName { get; set; } = string.Empty;
        /// <summary>
		/// <<KaishiKbn>
		/// Type: Data element (Code)
		/// DC Name: Common Transaction Division
		/// </summary>
        [Required]
        [DataMember(Name = "kaishiKbn")]
        public string KaishiKbn { get; set; } = string.Empty;
    }
}
