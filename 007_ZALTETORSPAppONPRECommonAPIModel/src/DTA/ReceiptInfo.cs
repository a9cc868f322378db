using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>受付情報</summary>
    [DataContract]
    public class ReceiptInfo
    {
        /// <summary>受付No.</summary>
        [DataMember(Name="receiptNumber")]
        public string ReceiptNumber{ get; set; }

        /// <summary>予約(前売)No.</summary>
        [DataMember(Name="reservedNumber")]
        public string ReservedNumber{ get; set; }

        /// <summary>精算番号</summary>
        [DataMember(Name="pnrReference")]
        public string PnrReference{ get; set; }

        /// <summary>予約順位</summary>
        [DataMember(Name="orderOfReserved")]
        public int? OrderOfReserved{ get; set; }

        /// <summary>当日予約(立席)No.</summary>
        [DataMember(Name="reservedInAdvanceNumber")]
        public string ReservedInAdvanceNumber{ get; set; }

        /// <summary>夜行(前売)予約No.</summary>
        [DataMember(Name="reservedInNightyNumber")]
        public string ReservedInNightyNumber{ get; set; }

        /// <summary>乗車日時</summary>
        [DataMember(Name="dateOfUse")]
        public string DateOfUse{ get; set; }

        /// <summary>サブコード</summary>
        [DataMember(Name="subcode")]
        public string Subcode{ get; set; }

        /// <summary>コメント</summary>
        [DataMember(Name="comment")]
        public string Comment{ get; set; }
    }
}
