using System.Runtime.Serialization;
using ZALTETOR.SPApp.ONPRE.Common.Const;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 座席選択
    /// </summary>
    [DataContract]
    public class SeatSelection
    {
        /// <summary>
        /// 座席選択：号車番号
        /// </summary>
        [DataMember(Name = "goshaNo")]
        public int? GoshaNo { get; set; }

        /// <summary>
        /// 座席選択：設備情報
        /// </summary>
        [DataMember(Name = "facility")]
        public RSRuteFacility Facility { get; set; }

        /// <summary>
        /// 座席選択: ブロック番号
        /// </summary>
        [DataMember(Name = "blockNo")]
        public int? BlockNo { get; set; }

        /// <summary>
        /// A席：希望
        /// </summary>
        [DataMember(Name = "ASeki")]
        public bool? ASeki { get; set; }

        /// <summary>
        /// B席：希望
        /// </summary>
        [DataMember(Name = "BSeki")]
        public bool? BSeki { get; set; }

        /// <summary>
        /// C席：希望
        /// </summary>
        [DataMember(Name = "CSeki")]
        public bool? CSeki { get; set; }

        /// <summary>
        /// D席：希望
        /// </summary>
        [DataMember(Name = "DSeki")]
        public bool? DSeki { get; set; }

        /// <summary>
        /// E席：希望
        /// </summary>
        [DataMember(Name = "ESeki")]
        public bool? ESeki { get; set; }

        /// <summary>
        /// F席：希望
        /// </summary>
        [DataMember(Name = "FSeki")]
        public bool? FSeki { get; set; }

    }
}
