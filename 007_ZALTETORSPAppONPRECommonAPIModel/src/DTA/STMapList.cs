using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// シートマップ情報
    /// </summary>
    [DataContract]
    public class STMapList
    {
        /// <summary>
        /// ｸﾞﾘｰﾝ車／ｸﾞﾗﾝｸﾗｽ識別
        /// </summary>
        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { get; set; }

        /// <summary>
        /// 座席位置表示
        /// </summary>
        [DataMember(Name = "zohyoji")]
        public string Zohyoji { get; set; }

        /// <summary>
        /// 号車番号
        /// </summary>
        [DataMember(Name = "goshaNo")]
        public int GoshaNo { get; set; }

        /// <summary>
        /// GC識別
        /// </summary>
        [DataMember(Name = "gcSkbt")]
        public string GcSkbt { get; set; }

        /// <summary>
        /// 空席状況
        /// </summary>
        [Required]
        [DataMember(Name = "vacantSeatStat")]
        public string VacantSeatStat { get; set; }        = string.Empty;

        /// <summary>
        /// 設備情報種別
        /// </summary>
        [Required]
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { get; set; }        = string.Empty;

    }
}
