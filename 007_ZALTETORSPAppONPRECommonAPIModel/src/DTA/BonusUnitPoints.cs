using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 単位ボーナスポイント
    /// </summary>
    [DataContract]
    public class BonusUnitPoints
    {
        /// <summary>
        /// ボーナスポイント名称
        /// </summary>
        [DataMember(Name = "bonusPointsName")]
        public string? BonusPointsName { get; set; }

        /// <summary>
        /// ボーナスポイント種別
        /// </summary>
        [DataMember(Name = "bonusPointsType")]
        public string? BonusPointsType { get; set; }

        /// <summary>
        /// 大人
        /// </summary>
        [DataMember(Name = "adult")]
        public int? Adult { get; set; }

        /// <summary>
        /// 小児
        /// </summary>
        [DataMember(Name = "child")]
        public int? Child { get; set; }
    }
}
