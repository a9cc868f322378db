using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 設備ステーション情報(利用設備のステーション情報)
    /// </summary>
    [DataContract()]
    public class IQStmpTrain
    {
        /// <summary>
        /// ステーションコード 
        /// </summary>
        [Required]
        [DataMember(Name = "jekiCd")]
        public string JekiCd { get; set; } = string.Empty;

        /// <summary>
        /// ステーションコード
        /// </summary>
        [Required]
        [DataMember(Name = "kekiCd")]
        public string KekiCd { get; set; } = string.Empty;

        /// <summary>
        /// 種別
        /// </summary>
        [Required]
        [DataMember(Name = "trainName")]
        public string TrainName { get; set; } = string.Empty;

        /// <summary>
        /// 上下
        /// '1' : 上り、'2':下り、' ':該当なし
        /// </summary>
        [Required]
        [DataMember(Name = "josha")]
        public string Josha { get; set; } = string.Empty;

        /// <summary>
        /// 上下
        /// '1' : 上り、'2':下り、' ':該当なし
        /// </summary>
        [DataMember(Name = "joge")]
        public string Joge { get; set; }

        /// <summary>
        /// 列車番号
        /// </summary>
        [DataMember(Name = "trainNo")]
        public int TrainNo { get; set; }

        /// <summary>
        /// 設備種別
        /// </summary>
        [Required]
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { get; set; } = string.Empty;

        /// <summary>
        /// 号車記号種別
        /// </summary>
        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { get; set; }

        /// <summary>
        /// 号車記号の値
        /// </summary>
        [DataMember(Name = "kositufutai")]
        public string Kositufutai { get; set; }

        /// <summary>
        /// 禁煙記号種別
        /// </summary>
        [Required]
        [DataMember(Name = "kinkitu")]
        public string Kinkitu { get; set; } = string.Empty;

        /// <summary>
        /// GC設備種別
        /// </summary>
        [DataMember(Name = "gcSkbt")]
        public string GcSkbt { get; set; }

        /// <summary>
        /// 付加表示
        /// </summary>
        [DataMember(Name = "zohyoji")]
        public string Zohyoji { get; set; }

        /// <summary>
        /// 号車№
        /// </summary>
        [DataMember(Name = "goshaNo")]
        public int? GoshaNo { get; set; }

        /// <summary>
        /// 枠の種類
        /// </summary>
        [DataMember(Name = "wkShu")]
        public string WkShu { get; set; }

        /// <summary>
        /// 枠の番号
        /// </summary>
        [DataMember(Name = "wakuNo")]
        public int? WakuNo { get; set; }
    }
}
