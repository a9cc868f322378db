using System.Runtime.Serialization;
using ZALTETOR.SPApp.ONPRE.Common.Const;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 座席選択要求
    /// </summary>
    [DataContract]
    public class SeatRequest
    {
        /// <summary>
        /// 希望車両番号
        /// </summary>
        [DataMember(Name = "coachNumber")]
        public int? CoachNumber { get; set; }

        /// <summary>
        /// 設備情報
        /// </summary>
        [DataMember(Name = "facility")]
        public RSRuteFacility Facility { get; set; }

        /// <summary>
        /// 単列希望
        /// </summary>
        [DataMember(Name = "danretsu")]
        public string Danretsu { get; set; }

        /// <summary>
        /// 分散希望
        /// </summary>
        [DataMember(Name = "disperse")]
        public string Disperse { get; set; }

        /// <summary>
        /// 片側希望
        /// </summary>
        [DataMember(Name = "sideRequest")]
        public string SideRequest { get; set; }

        /// <summary>
        /// 端・中希望
        /// </summary>
        [DataMember(Name = "endOrCenter")]
        public string EndOrCenter { get; set; }

        /// <summary>
        /// 2連内制限
        /// </summary>
        [DataMember(Name = "limitTo2RSt")]
        public bool? LimitTo2RSt { get; set; }

    }
}
