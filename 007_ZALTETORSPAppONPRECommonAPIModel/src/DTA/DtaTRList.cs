using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
	/// <<DTA-TRLIST>
	/// Type: Complex type
	/// DC Name: GCA_Reservation_Information
	/// </summary>
    [DataContract]
    [Description("DTA-TRLIST")]
    public class DtaTRList
    {
        /// <summary>
		/// <<MochiInf>
		/// Type: Data element (Name)
		/// DC Name: Keeper Name
		/// </summary>
        [Required]
        [DataMember(Name = "mochiInf")]
        public string MochiInf { get; set; } = string.Empty;
        /// <summary>
		/// <<RoundTripType>
		/// Type: Data element (Code)
		/// DC Name: Travel Type Code
		/// </summary>
        [DataMember(Name = "roundTripType")]
        public string RoundTripType { get; set; }
        /// <summary>
		/// <<YoyakuKbn>
		/// Type: Data element (Code)
		/// DC Name: Coded Division List
		/// </summary>
        [DataMember(Name = "yoyakuKbn")]
        public string YoyakuKbn { get; set; }
        /// <summary>
		/// <<Adult>
		/// Type: Data element (Quantity)
		/// DC Name: Number of adults
		/// </summary>
        [DataMember(Name = "adult")]
        public int? Adult { get; set; }
        /// <summary>
		/// <<Child>
		/// Type: Data element (Quantity)
		/// DC Name: Number of juniors
		/// </summary>
        [DataMember(Name = "child")]
        public int? Child { get; set; }
        /// <summary>
		/// <<KeiroNo>
		/// Type: Data element (Code)
		/// DC Name: Reservation sheet identification No.
		/// </summary>
        [DataMember(Name = "keiroNo")]
        public int KeiroNo { get; set; }
        /// <summary>
		/// <<STrainCnt>
		/// Type: Data element (Quantity)
		/// DC Name: Subscriber total count
		/// </summary>
        [DataMember(Name = "sTrainCnt")]
        public int? STrainCnt { get; set; }
        /// <summary>
		/// <<MuryoKbn>
		/// Type: Data element (Code)
		/// DC Name: Free Division
		/// </summary>
        [DataMember(Name = "muryoKbn")]
        public string MuryoKbn { get; set; }
        /// <summary>
		/// <<SyokaiKessaiDay>
		/// Type: Data element (Date_YYYYMMDD)
		/// DC Name: Final settlement date and time YYYYMMDD format
		/// </summary>
        [DataMember(Name = "syokaiKessaiDay")]
        public string SyokaiKessaiDay { get; set; }
        /// <summary>
		/// <<TicketOnlyFlg>
		/// Type: Data element (Boolean)
		/// DC Name: Indicator
		/// </summary>
        [DataMember(Name = "ticketOnlyFlg")]
        public bool? TicketOnlyFlg { get; set; }
        /// <summary>
		/// <<KaitashiFlg>
		/// Type: Data element (Boolean)
		/// DC Name: Indicator
		/// </summary>
        [DataMember(Name = "kaitashiFlg")]
        public bool? KaitashiFlg { get; set; }
        /// <summary>
		/// <<KaishiFlg>
		/// Type: Data element (Boolean)
		/// DC Name: Indicator
		/// </summary>
        [DataMember(Name = "kaishiFlg")]
        public bool? KaishiFlg { get; set; }
        /// <summary>
		/// <<QrReserveFlg>
		/// Type: Data element (Indicator)
		/// DC Name: Purchase mode Display flag
		/// </summary>
        [DataMember(Name = "qrReserveFlg")]
        public bool? QrReserveFlg { get; set; }
        /// <summary>
		/// <<Sections>
		/// Type: Message assembly (Structure)
		/// DC Name: Information
		/// </summary>
        [DataMember(Name = "sections")]
        public TRListSection[] Sections { get; set; }
        /// <summary>
		/// <<WbSbt>
		/// Type: Data element (Code)
		/// DC Name: Waribiki Classification
		/// </summary>
        [DataMember(Name = "wbSbt")]
        public string WbSbt { get; set; }
        /// <summary>
		/// <<TusanBCnt>
		/// Type: Data element (Quantity)
		/// DC Name: Sum-total number of forward bell boat
		/// </summary>
        [DataMember(Name = "tusanBCnt")]
        public int TusanBCnt { get; set; }
        /// <summary>
		/// <<TusanECnt>
		/// Type: Data element (Quantity)
		/// DC Name: Sum-total number of latter departure charts
		/// </summary>
        [DataMember(Name = "tusanECnt")]
        public int TusanECnt { get; set; }
        /// <summary>
		/// <<WaribikiInfoArray>
		/// Type: Message assembly (Structure)
		/// </summary>
        [DataMember(Name = "waribikiInfoArray")]
        public WaribikiInfoArray[] WaribikiInfoArray { get; set; }
    }
}
