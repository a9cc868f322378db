using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>HC列車情報 を処理します。</summary>
    [DataContract]
    public class RCRsltHcTrain
    {
        /// <summary>列車種別</summary>
        [Required]
        [DataMember(Name = "trainSbt")]
        public string TrainSbt { get; set; } = string.Empty;

        /// <summary>乗車券提示路線号</summary>
        [Required]
        [DataMember(Name = "zohyouji")]
        public string Zohyouji { get; set; } = string.Empty;

        /// <summary>発列車番号</summary>
        [DataMember(Name = "trainban")]
        public int Trainban { get; set; }

        /// <summary>乗車券列車情報</summary>
        [DataMember(Name = "train")]
        public RCRsltTrain Train { get; set; }

        /// <summary>席情報</summary>
        [DataMember(Name = "facility")]
        public RCRsltFacility Facility { get; set; }

        /// <summary>指定席号車</summary>
        [DataMember(Name = "gsNo")]
        public int GsNo { get; set; }

        /// <summary>指定席情報</summary>
        [DataMember(Name = "seats")]
        public RCRsltSeat[] Seats { get; set; }

        /// <summary>始発路線番号</summary>
        [DataMember(Name = "rosenNoS")]
        public int RosenNoS { get; set; }

        /// <summary>終端路線番号</summary>
        [DataMember(Name = "rosenNoE")]
        public int RosenNoE { get; set; }
    }
}
