using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// [DTU-COMOWN]所有権持ち時間保留取消  DTU電文
    /// </summary>
    [DataContract]
    [Description("DTU-COMOWN")]
    public class DtuComown
    {
        /// <summary>
        /// 予約メッセージ.予約番号
        /// </summary>
        [DataMember(Name = "yoyakuNo")]
        public string YoyakuNo { get; set; }

        /// <summary>
        /// 予約メッセージ
        /// </summary>
        [DataMember(Name = "reservations")]
        public Reservation[] Reservations { get; set; }
    }
}
