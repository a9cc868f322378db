using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// One transport segment. Leg and SelectSeat are nullable, so an unset value is omitted or sent
    /// as null rather than as 0 or false. IsPartOfPackageDeal is a plain bool and is always sent,
    /// false by default. Class and OtherExtras are capped at 100 characters, while Type and Carrier
    /// have no length or value rule. StartPoint and EndPoint share LocationName, so a change to it
    /// affects both.
    /// </summary>
    [DataContract]
    public class Transport
    {
        /// <summary>
		/// <<Type>
		/// Type: Data element (Text)
		/// DC Name: Immediate value list woven type
		/// </summary>
        [DataMember(Name = "type")]
        public string Type { get; set; }
        /// <summary>
		/// <<Duration>
		/// Type: Message assembly (Structure)
		/// DC Name: Duration_Type
		/// </summary>
        [DataMember(Name = "duration")]
        public Duration Duration { get; set; }
        /// <summary>
		/// <<Leg>
		/// Type: Data element (Numeric)
		/// DC Name: Decimal ( 1/100 U.S) 
		/// </summary>
        [DataMember(Name = "leg")]
        public int? Leg { get; set; }
        /// <summary>
		/// <<Carrier>
		/// Type: Data element (Text)
		/// DC Name: Immediate value list woven type
		/// </summary>
        [DataMember(Name = "carrier")]
        public string Carrier { get; set; }
        /// <summary>
		/// <<StartPoint>
		/// Type: Message assembly (Structure)
		/// DC Name: Start_Point_Type
		/// </summary>
        [DataMember(Name = "startPoint")]
        public StartPoint StartPoint { get; set; }
        /// <summary>
		/// <<EndPoint>
		/// Type: Message assembly (Structure)
		/// DC Name: End_Point_Type
		/// </summary>
        [DataMember(Name = "endPoint")]
        public EndPoint EndPoint { get; set; }
        /// <summary>
		/// <<Class>
		/// Type: Data element (Text)
		/// DC Name: Immediate value text (100)
		/// </summary>
        [StringLength(100)]
        [DataMember(Name = "class")]
        public string Class { get; set; }
        /// <summary>
		/// <<SelectSeat>
		/// Type: Data element (Boolean)
		/// DC Name: Boolean value flag 
		/// </summary>
        [DataMember(Name = "selectSeat")]
        public bool? SelectSeat { get; set; }
        /// <summary>
		/// <<IsPartOfPackageDeal>
		/// Type: Data element (Boolean)
		/// DC Name: Boolean value flag 
		/// </summary>
        [DataMember(Name = "isPartOfPackageDeal")]
        public bool IsPartOfPackageDeal { get; set; }
        /// <summary>
		/// <<OtherExtras>
		/// Type: Data element (Text)
		/// DC Name: Immediate value text (100)
		/// </summary>
        [StringLength(100)]
        [DataMember(Name = "otherExtras")]
        public string OtherExtras { get; set; }
    }
}
