using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 直通明細用パラメータ(合計金額)
    /// </summary>
    [DataContract]
    public class NADtilTotalRyokin
    {
        /// <summary>
        /// 大人 券面額合計
        /// </summary>
        [DataMember(Name = "adultTotal")]
        public int AdultTotal { get; set; }

        /// <summary>
        /// 小児 券面額合計
        /// </summary>
        [DataMember(Name = "childTotal")]
        public int ChildTotal { get; set; }
    }
}
