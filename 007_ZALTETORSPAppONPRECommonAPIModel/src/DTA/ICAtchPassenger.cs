using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// IC 列車位置通知の各人情報
    /// </summary>
    [DataContract()]
    public class ICAtchPassenger
    {
        /// <summary>
        /// 乗降車のステータス
        /// "N"：乗車
        /// "F"：降車
        /// "I"：乗区検知
        /// "O"：降区検知
        /// "C"：cさくら
        /// "M"：m戻り
        /// </summary>
        [Required]
        [DataMember(Name = "jininKbn")]
        public string JininKbn { get; set; } = string.Empty;

        /// <summary>
        /// 各人情報のIDm
        /// </summary>
        [Required]
        [DataMember(Name = "idi")]
        public string Idi { get; set; } = string.Empty;

        /// <summary>
        /// 各人情報の各人No.
        /// </summary>
        [DataMember(Name = "jininNo")]
        public int JininNo { get; set; }

        /// <summary>
        /// 席情報取得した個数（指定利用可能な特急券情報の件数）
        /// </summary>
        [DataMember(Name = "zasekicnt")]
        public int Zasekicnt { get; set; }

        /// <summary>
        /// 席情報
        /// </summary>
        [DataMember(Name = "seats")]
        public ICAtchSeat[] Seats { get; set; }
    }
}
