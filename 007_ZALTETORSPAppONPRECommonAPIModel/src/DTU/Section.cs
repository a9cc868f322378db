using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// Leg of a reservation, ordered by RosenNo. DateTimeOfUse and DateTimeOfArrival are
    /// unvalidated strings whose comments describe 14-character timestamps such as
    /// "20240101093000". Train, Facility and Seats are nested objects or arrays and may be null
    /// when the field is absent.
    /// </summary>
    [DataContract]
    public class Section
    {
        /// <summary>
        /// [DTU-COMOWN]所有権持ち時間保留取消  DTU電文.5.区間情報.路線順序
        /// </summary>
        [DataMember(Name = "rosenNo")]
        public int RosenNo { get; set; }

        /// <summary>
        /// 列車アイコン
        /// </summary>
        [DataMember(Name = "trainIcon")]
        public string TrainIcon { get; set; }

        /// <summary>
        /// 列車の愛称名
        /// </summary>
        [DataMember(Name = "trainMei")]
        public string TrainMei { get; set; }

        /// <summary>
        /// 乗車駅：漢字
        /// </summary>
        [DataMember(Name = "departEki")]
        public string DepartEki { get; set; }

        /// <summary>
        /// 降車駅：漢字
        /// </summary>
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { get; set; }

        /// <summary>
        /// 乗車時間（yyyymmddhhmmss）
        /// </summary>
        [DataMember(Name = "dateTimeOfUse")]
        public string DateTimeOfUse { get; set; }

        /// <summary>
        /// 降車時間（yyyymmddhhmmss）
        /// </summary>
        [DataMember(Name = "dateTimeOfArrival")]
        public string DateTimeOfArrival { get; set; }

        /// <summary>
        /// 列車情報
        /// </summary>
        [DataMember(Name = "train")]
        public Train Train { get; set; }

        /// <summary>
        /// 設備情報
        /// </summary>
        [DataMember(Name = "facility")]
        public Facility Facility { get; set; }

        /// <summary>
        /// 増結表示
        /// </summary>
        [DataMember(Name = "zoHyoji")]
        public string ZoHyoji { get; set; }

        /// <summary>
        /// 座席情報
        /// </summary>
        [DataMember(Name = "seats")]
        public Seat[] Seats { get; set; }
    }
}
