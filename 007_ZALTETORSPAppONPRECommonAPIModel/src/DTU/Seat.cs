/*
 * Identifies one reserved seat within Section.Seats through GsNo, BlockNo and the Retsu position
 * string.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// GsNo and BlockNo are plain ints and read as 0 when omitted.
    /// </summary>
    [DataContract]
    public class Seat
    {
        /// <summary>
        /// [DTU-COMOWN]所有権持ち時間保留取消  DTU電文.座席
        /// </summary>
        [DataMember(Name = "gsNo")]
        public int GsNo { get; set; }

        /// <summary>
        /// ブロック番号
        /// </summary>
        [DataMember(Name = "blockNo")]
        public int BlockNo { get; set; }

        /// <summary>
        /// 座席位置
        /// </summary>
        [DataMember(Name = "retsu")]
        public string Retsu { get; set; }
    }
}
