using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
	/// <<DTA-WEBCHECKINOUT>
	/// Type: Complex type
	/// Message named meaning: WEB check-in/out
	/// </summary>
    [DataContract]
    [Description("DTA-WEBCHECKINOUT")]
    public class DtaWebCheckinOut
    {
        /// <summary>
		/// <<ReservedNumber>
		/// Type: Data element (Text)
		/// DC Name: Ticket Code
		/// </summary>
        [Required]
        [DataMember(Name = "reservedNumber")]
        public string ReservedNumber { get; set; } = string.Empty;
        /// <summary>
		/// <<PnrReference>
		/// Type: Data element (Text)
		/// DC Name: Reference Only
		/// </summary>
        [Required]
        [DataMember(Name = "pnrReference")]
        public string PnrReference { get; set; } = string.Empty;
        /// <summary>
		/// <<OrderOfReserved>
		/// Type: Data element (Quantity)
		/// DC Name: Order
		/// </summary>
        [DataMember(Name = "orderOfReserved")]
        public int OrderOfReserved { get; set; }
        /// <summary>
		/// <<ShoriShubetsu>
		/// Type: Data element (Code)
		/// DC Name: Exit Processing Type
		/// </summary>
        [Required]
        [DataMember(Name = "shoriShubetsu")]
        public string ShoriShubetsu { get; set; } = string.Empty;
        /// <summary>
		/// <<ShoriEkiRyakuKana>
		/// Type: Data element (Name)
		/// DC Name: Abbreviated Kana Name of Station
		/// </summary>
        [Required]
        [DataMember(Name = "shoriEkiRyakuKana")]
        public string ShoriEkiRyakuKana { get; set; } = string.Empty;
        /// <summary>
		/// <<ShoriKishu>
		/// Type: Data element (Code)
		/// DC Name: Device Type
		/// </summary>
        [Required]
        [DataMember(Name = "shoriKishu")]
        public string ShoriKishu { get; set; } = string.Empty;
        /// <summary>
		/// <<ShoriEkiCd>
		/// Type: Data element (Code)
		/// DC Name: Station Code
		/// </summary>
        [Required]
        [DataMember(Name = "shoriEkiCd")]
        public string ShoriEkiCd { get; set; } = string.Empty;
        /// <summary>
		/// <<QrDatas>
		/// Type: Message assembly (Structure)
		/// DC Name: NJ_QR_Info
		/// </summary>
        [DataMember(Name = "qrDatas")]
        public QrDataInfo[] QrDatas { get; set; }
        /// <summary>
		/// <<Latitude>
		/// Type: Data element (Amount)
		/// DC Name: Latitude
		/// </summary>
        [DataMember(Name = "latitude")]
        public float Latitude { get; set; }
        /// <summary>
		/// <<Longitude>
		/// Type: Data element (Amount)
		/// DC Name: Longitude
		/// </summary>
        [DataMember(Name = "longitude")]
        public float Longitude { get; set; }
        /// <summary>
		/// <<Speed>
		/// Type: Data element (Amount)
		/// DC Name: Speed
		/// </summary>
        [DataMember(Name = "speed")]
        public float Speed { get; set; }
        /// <summary>
		/// <<UseMultiQrTicket>
		/// Type: Data element (Indicator)
		/// DC Name: Indicator
		/// </summary>
        [DataMember(Name = "useMultiQrTicket")]
        public bool UseMultiQrTicket { get; set; }
        /// <summary>
		/// <<ArriveStationInOutTogether>
		/// Type: Data element (Indication)
		/// DC Name: Indicator
		/// </summary>
        [DataMember(Name = "arriveStationInOutTogether")]
        public bool ArriveStationInOutTogether { get; set; }
    }
}
