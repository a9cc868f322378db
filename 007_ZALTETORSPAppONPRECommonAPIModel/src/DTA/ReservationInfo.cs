using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>予約情報</summary>
    [DataContract]
    public class ReservationInfo
    {
        /// <summary>精算番号</summary>
        [Required]
        [DataMember(Name="pnrReference")]
        public string PnrReference{ get; set; } = string.Empty;

        /// <summary>予約No.</summary>
        [DataMember(Name="reservedNumber")]
        public string ReservedNumber{ get; set; }

        /// <summary>予約順位</summary>
        [DataMember(Name="orderOfReserved")]
        public int OrderOfReserved{ get; set; }
    }
}
