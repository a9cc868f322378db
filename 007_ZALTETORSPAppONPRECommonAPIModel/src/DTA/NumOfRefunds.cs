using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 枚数情報(大人/小児)
    /// </summary>
    [DataContract]
    public class NumOfRefunds
    {
        /// <summary>
        /// 大人払い戻し計算枚数
        /// </summary>
        [DataMember(Name = "adultHaraiCnt")]
        public int AdultHaraiCnt { get; set; }

        /// <summary>
        /// 小児払い戻し計算枚数
        /// </summary>
        [DataMember(Name = "childHaraiCnt")]
        public int ChildHaraiCnt { get; set; }
    }
}
