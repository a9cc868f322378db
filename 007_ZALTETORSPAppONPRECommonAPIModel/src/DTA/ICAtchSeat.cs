using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// IC 列車位置通知の席情報の情報
    /// </summary>
    [DataContract()]
    public class ICAtchSeat
    {
        /// <summary>
        /// 対象の列車名称
        /// </summary>
        [Required]
        [DataMember(Name = "trainName")]
        public string TrainName { get; set; } = string.Empty;

        /// <summary>
        /// 上下
        /// </summary>
        [DataMember(Name = "joge")]
        public string Joge { get; set; }

        /// <summary>
        /// 列車番号
        /// </summary>
        [DataMember(Name = "trainNo")]
        public int TrainNo { get; set; }

        /// <summary>
        /// 号車番号
        /// </summary>
        [DataMember(Name = "goshaNo")]
        public int GoshaNo { get; set; }

        /// <summary>
        /// ブロック番号
        /// </summary>
        [DataMember(Name = "blockNo")]
        public int BlockNo { get; set; }

        /// <summary>
        /// 座席位置
        /// </summary>
        [DataMember(Name = "zasekiIchi")]
        public string ZasekiIchi { get; set; }

        /// <summary>
        /// 乗車位置情報データ券数
        /// </summary>
        [Required]
        [DataMember(Name = "ofukuKbn")]
        public string OfukuKbn { get; set; } = string.Empty;

        /// <summary>
        /// 対象の列車番号
        /// </summary>
        [DataMember(Name = "trainBan")]
        public int TrainBan { get; set; }
    }
}
