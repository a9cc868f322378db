using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>予約情報</summary>
    [DataContract]
    public class ReservationInfoForCheckInUse
    {
        /// <summary>精算番号</summary>
        [DataMember(Name = "pnrReference")]
        public string PnrReference { get; set; }

        /// <summary>予約列車の乗車日</summary>
        [DataMember(Name="dateOfUse")]
        public string DateOfUse { get; set; }
    }
}
