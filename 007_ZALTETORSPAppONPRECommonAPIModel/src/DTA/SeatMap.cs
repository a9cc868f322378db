using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// シートマップ情報
    /// </summary>
    [DataContract]
    public class SeatMap
    {
        /// <summary>
        /// 号車番号
        /// </summary>
        [DataMember(Name = "goshaNo")]
        public int GoshaNo { get; set; }

        /// <summary>
        /// 座閉型スペースブロックNo
        /// </summary>
        [DataMember(Name = "zakeiSBlockNo")]
        public int ZakeiSBlockNo { get; set; }

        /// <summary>
        /// 座閉型シートマップブロックNo
        /// </summary>
        [DataMember(Name = "zakeiMBlockNo")]
        public int ZakeiMBlockNo { get; set; }

        /// <summary>
        /// 空席状況有無
        /// </summary>
        [DataMember(Name = "vacantSeatStat")]
        public string VacantSeatStat { get; set; }

        /// <summary>
        /// 座閉型スペースブロックNo
        /// </summary>
        [DataMember(Name = "sBlockNo")]
        public int? SBlockNo { get; set; }

        /// <summary>
        /// 座閉型シートマップブロックNo
        /// </summary>
        [DataMember(Name = "mBlockNo")]
        public int? MBlockNo { get; set; }

        /// <summary>
        /// 逆転フラグ
        /// </summary>
        [DataMember(Name = "gyakutenFlg")]
        public string GyakutenFlg { get; set; }

        /// <summary>
        /// 進行方向
        /// </summary>
        [DataMember(Name = "sinkohoko")]
        public string Sinkohoko { get; set; }

        /// <summary>
        /// 列有無
        /// </summary>
        [DataMember(Name = "retsuFuka")]
        public string RetsuFuka { get; set; }

        /// <summary>
        /// 車輌有無
        /// </summary>
        [DataMember(Name = "sharyoFuka")]
        public string SharyoFuka { get; set; }

        /// <summary>
        /// 座席表示可否
        /// </summary>
        [DataMember(Name = "seatmapFuka")]
        public string SeatmapFuka { get; set; }

        /// <summary>
        /// 座席情報
        /// </summary>
        [DataMember(Name = "seats")]
        public STMapSeat[] Seats { get; set; }

        /// <summary>
        /// シートマップ情報
        /// </summary>
        [DataMember(Name = "list")]
        public STMapList[] List { get; set; }

        /// <summary>
        /// 車両施設情報
        /// </summary>
        [DataMember(Name = "coachFacilities")]
        public STMapCoachFacility[] CoachFacilities { get; set; }

        /// <summary>
        /// 列車名
        /// </summary>
        [Required]
        [DataMember(Name = "rTrainName")]
        public string RTrainName { get; set; }        = string.Empty;

        /// <summary>
        /// 座席位置表示
        /// </summary>
        [Required]
        [DataMember(Name = "zohyoji")]
        public string Zohyoji { get; set; }        = string.Empty;

        /// <summary>
        /// 座席形式
        /// </summary>
        [Required]
        [DataMember(Name = "zasekiKeishiki")]
        public string ZasekiKeishiki { get; set; }        = string.Empty;

        /// <summary>
        /// 座席配列
        /// </summary>
        [Required]
        [DataMember(Name = "zasekiHairetsu")]
        public string ZasekiHairetsu { get; set; }        = string.Empty;

        /// <summary>
        /// 編成可否
        /// </summary>
        [Required]
        [DataMember(Name = "henseiKahi")]
        public string HenseiKahi { get; set; }        = string.Empty;
    }
}
