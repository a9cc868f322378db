using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
	/// <<DTA-TRAINSRESULT>
	/// Type: Complex type
	/// DC Name: GCA_Train_Service_Result
	/// </summary>
    [DataContract]
    [Description("DTA-TRAINSRESULT")]
    public class DtaTrainsResult
    {
        /// <summary>
		/// <<ResshaCnt>
		/// Type: Data element (Quantity)
		/// DC Name: Byte Count
		/// </summary>
        [DataMember(Name = "resshaCnt")]
        public int ResshaCnt { get; set; }
        /// <summary>
		/// <<Trains>
		/// Type: Message assembly (Structure)
		/// DC Name: Train
		/// </summary>
        [DataMember(Name = "trains")]
        public TrainInfo[] Trains { get; set; }
    }
}
