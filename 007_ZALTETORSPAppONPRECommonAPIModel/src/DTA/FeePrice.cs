/*
 * Holds adult and child refund fee amounts as nullable ints, so an absent member stays null rather
 * than becoming 0.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Holds per-item amounts, while FeeAmount carries the matching totals under different
    /// serialized names.
    /// </summary>
    [DataContract()]
    /// <summary>
    /// ICO-DKO-PY0001/ICO-DKO-PY0002
    /// 払戻ネットバンク使用手数料
    /// </summary>
    public class FeePrice
    {
        /// <summary>
        /// 大人・払戻手数料額
        /// </summary>
        [DataMember(Name = "adultHaraiTesuKin")]
        public int? AdultHaraiTesuKin { get; set; }

        /// <summary>
        /// 小人・払戻手数料額
        /// </summary>
        [DataMember(Name = "childHaraiTesuKin")]
        public int? ChildHaraiTesuKin { get; set; }
    }
}
