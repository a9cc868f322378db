using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 列車情報
    /// </summary>
    [DataContract]
    public class TrainInfo
    {
        /// <summary>
        /// 出発駅コード
        /// </summary>
        [Required]
        [DataMember(Name = "hekiCd")]
        public string HekiCd { get; set; }        = string.Empty;

        /// <summary>
        /// 到着駅コード
        /// </summary>
        [Required]
        [DataMember(Name = "cekiCd")]
        public string CekiCd { get; set; }        = string.Empty;

        /// <summary>
        /// 乗車年
        /// </summary>
        [DataMember(Name = "joshaYY")]
        public int JoshaYY { get; set; }

        /// <summary>
        /// 乗車月
        /// </summary>
        [DataMember(Name = "joshaMM")]
        public int JoshaMM { get; set; }

        /// <summary>
        /// 乗車日
        /// </summary>
        [DataMember(Name = "joshaDD")]
        public int JoshaDD { get; set; }

        /// <summary>
        /// 出発時
        /// </summary>
        [DataMember(Name = "departTHH")]
        public int DepartTHH { get; set; }

        /// <summary>
        /// 出発分
        /// </summary>
        [DataMember(Name = "departTMM")]
        public int DepartTMM { get; set; }

        /// <summary>
        /// 到着時
        /// </summary>
        [DataMember(Name = "arriveTHH")]
        public int ArriveTHH { get; set; }

        /// <summary>
        /// 到着分
        /// </summary>
        [DataMember(Name = "arriveTMM")]
        public int ArriveTMM { get; set; }

        /// <summary>
        /// 出発駅名
        /// </summary>
        [DataMember(Name = "departEki")]
        public string DepartEki { get; set; }

        /// <summary>
        /// 着駅名
        /// </summary>
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { get; set; }

        /// <summary>
        /// 種別名
        /// </summary>
        [Required]
        [DataMember(Name = "trainSbtName")]
        public string TrainSbtName { get; set; }        = string.Empty;

        /// <summary>
        /// 列車名
        /// </summary>
        [Required]
        [DataMember(Name = "trainName")]
        public string TrainName { get; set; }        = string.Empty;

        /// <summary>
        /// 列車名
        /// </summary>
        [DataMember(Name = "ltrainName")]
        public string LtrainName { get; set; }

        /// <summary>
        /// 上り下り
        /// </summary>
        [DataMember(Name = "joge")]
        public string Joge { get; set; }

        /// <summary>
        /// 列車番号
        /// </summary>
        [DataMember(Name = "trainNo")]
        public int TrainNo { get; set; }

        /// <summary>
        /// 基準列車フラグ
        /// </summary>
        [Required]
        [DataMember(Name = "kijunResshaFlg")]
        public string KijunResshaFlg { get; set; }        = string.Empty;
    }
}
