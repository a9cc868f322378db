/*
 * Carries the adult and child counts of one DTU-COMOWN reservation, read through
 * Reservation.NumOfPassengers.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// Both are non-nullable ints, so an omitted count reads as 0.
    /// </summary>
    [DataContract]
    public class NumOfPassengers
    {
        /// <summary>
        /// [DTU-COMOWN]所有権持ち時間保留取消  DTU電文.4.乗車人員.大人確保数
        /// </summary>
        [DataMember(Name = "adultCnt")]
        public int AdultCnt { get; set; }

        /// <summary>
        /// 小児確保数
        /// </summary>
        [DataMember(Name = "childCnt")]
        public int ChildCnt { get; set; }
    }
}
