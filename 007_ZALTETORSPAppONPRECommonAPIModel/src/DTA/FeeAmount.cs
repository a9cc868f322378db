using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// ICO-DKO-PY0001/ICO-DKO-PY0002
    /// 払戻ネットバンク使用手数料
    /// </summary>
    [DataContract()]
    public class FeeAmount
    {
        /// <summary>
        /// 大人・払戻手数料額合計
        /// </summary>
        [DataMember(Name = "adultHaraiTesuTotal")]
        public int? AdultHaraiTesuTotal { get; set; }

        /// <summary>
        /// 小人・払戻手数料額合計
        /// </summary>
        [DataMember(Name = "childHaraiTesuTotal")]
        public int? ChildHaraiTesuTotal { get; set; }
    }
}
