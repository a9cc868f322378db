/*
 * Represents one reservation in DtuComown.Reservations: its round-trip code, passenger counts and
 * an array of Section legs.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// Nothing here is validated, so NumOfPassengers or Sections may arrive null.
    /// </summary>
    [DataContract]
    public class Reservation
    {
        /// <summary>
        /// [DTU-COMOWN]所有権持ち時間保留取消  DTU電文.2.往復区分
        /// </summary>
        [DataMember(Name = "ofukuKbn")]
        public string OfukuKbn { get; set; }

        /// <summary>
        /// 4.乗車人員
        /// </summary>
        [DataMember(Name = "numOfPassengers")]
        public NumOfPassengers NumOfPassengers { get; set; }

        /// <summary>
        /// 5.区間情報
        /// </summary>
        [DataMember(Name = "sections")]
        public Section[] Sections { get; set; }
    }
}
