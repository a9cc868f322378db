using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALTETOR.SPApp.ONPRE.Common.Const;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// ルート検索結果列車情報
    /// </summary>
    [DataContract]
    public class RSRuteHcTrain
    {
        /// <summary>
        /// TRAIN
        /// </summary>
        [DataMember(Name = "train")]
        public RSRuteTrain Train { get; set; }

        /// <summary>
        /// 座席属性情報
        /// </summary>
        [DataMember(Name = "frame")]
        public RSRuteFrame Frame { get; set; }

        /// <summary>
        /// 発車日時
        /// </summary>
        [Required]
        [DataMember(Name = "startUriDay")]
        public string StartUriDay { get; set; }        = string.Empty;

        /// <summary>
        /// 座席位置表示
        /// </summary>
        [DataMember(Name = "zoHyoji")]
        public string ZoHyoji { get; set; }

        /// <summary>
        /// 指示
        /// </summary>
        [DataMember(Name = "sekiNyu")]
        public string SekiNyu { get; set; }

        /// <summary>
        /// 座席要求: 座席形式
        /// </summary>
        [DataMember(Name = "zasekiKeishiki")]
        public string ZasekiKeishiki { get; set; }

        /// <summary>
        /// 座席要求: 座席配列
        /// </summary>
        [DataMember(Name = "zasekiHairetsu")]
        public string ZasekiHairetsu { get; set; }

        /// <summary>
        /// 進行方向
        /// </summary>
        [DataMember(Name = "sinkoHoko")]
        public string SinkoHoko { get; set; }

        /// <summary>
        /// 座席選択要求
        /// </summary>
        [DataMember(Name = "seatRequest")]
        public SeatRequest SeatRequest { get; set; }

        /// <summary>
        /// 座席選択
        /// </summary>
        [DataMember(Name = "seatSelection")]
        public SeatSelection[] SeatSelection { get; set; }

        /// <summary>
        /// 座席無料区分
        /// </summary>
        [DataMember(Name = "muryoKbn")]
        public string MuryoKbn { get; set; }

        /// <summary>
        /// 自由席変更区分
        /// </summary>
        [DataMember(Name = "jiyuHenkoKbn")]
        public string JiyuHenkoKbn { get; set; }
    }
}
