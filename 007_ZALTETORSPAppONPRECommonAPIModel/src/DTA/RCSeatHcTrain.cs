using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>席予約HC列車情報 を処理します。</summary>
    [DataContract]
    public class RCSeatHcTrain
    {
        /// <summary>号車No.</summary>
        [DataMember(Name = "goshaNo")]
        public int? GoshaNo { get; set; }

        /// <summary>乗車券提示路線号</summary>
        [DataMember(Name = "zohyoji")]
        public string Zohyoji { get; set; }

        /// <summary>座席形式</summary>
        [DataMember(Name = "zasekiKeishiki")]
        public string ZasekiKeishiki { get; set; }

        /// <summary>座席編成</summary>
        [DataMember(Name = "zasekiHairetsu")]
        public string ZasekiHairetsu { get; set; }

        /// <summary>禁烟</summary>
        [DataMember(Name = "kinkitu")]
        public string Kinkitu { get; set; }

        /// <summary>号車設置区分</summary>
        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { get; set; }

        /// <summary>座席希望情報</summary>
        [DataMember(Name = "seatRequest")]
        public RCSeatSeatRequest SeatRequest { get; set; }

        /// <summary>座席詳細選択情報</summary>
        [DataMember(Name = "seatSelections")]
        public RCSeatSeatSelection[] SeatSelections { get; set; }
    }
}
