using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 売上区間とポイント利用区間
    /// </summary>
    [DataContract]
    public class Process
    {
        /// <summary>
        /// 始点区間番号
        /// </summary>
        [DataMember(Name = "startSectionNumber")]
        public int StartSectionNumber { get; set; }

        /// <summary>
        /// 終点区間番号
        /// </summary>
        [DataMember(Name = "endSectionNumber")]
        public int EndSectionNumber { get; set; }

        /// <summary>
        /// ポイント付与単位
        /// </summary>
        [DataMember(Name = "unitPoints")]
        public UnitPoints UnitPoints { get; set; }

        /// <summary>
        /// ポイントボーナス付与単位
        /// </summary>
        [DataMember(Name = "bonusUnitPoints")]
        public BonusUnitPoints[] BonusUnitPoints { get; set; }

        /// <summary>
        /// ポイント在り
        /// </summary>
        [DataMember(Name = "pointFlg")]
        public bool? PointFlg { get; set; }

        /// <summary>
        /// 往復区分
        /// </summary>
        [Required]
        [DataMember(Name = "roundTripType")]
        public string RoundTripType { get; set; } = string.Empty;
    }
}
