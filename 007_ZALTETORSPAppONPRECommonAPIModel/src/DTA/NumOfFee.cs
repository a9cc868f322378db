using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 枚数情報(大人/小児)
    /// </summary>
    [DataContract]
    public class NumOfFee
    {
        /// <summary>
        /// 大人払い戻し手数料計算枚数
        /// </summary>
        [DataMember(Name = "adultHaraiTesuCnt")]
        public int AdultHaraiTesuCnt { get; set; }

        /// <summary>
        /// 小児払い戻し手数料計算枚数
        /// </summary>
        [DataMember(Name = "childHaraiTesuCnt")]
        public int ChildHaraiTesuCnt { get; set; }
    }
}
