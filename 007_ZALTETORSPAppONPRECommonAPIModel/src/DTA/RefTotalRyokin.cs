using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>回収総料金 を定義します。</summary>
    [DataContract]
    public class RefTotalRyokin
    {
        /// <summary>大人払戻合計料金</summary>
        [DataMember(Name = "adultRefTotalRyokin")]
        public int AdultRefTotalRyokin { get; set; }

        /// <summary>小人払戻合計料金</summary>
        [DataMember(Name = "childRefTotalRyokin")]
        public int ChildRefTotalRyokin { get; set; }
    }
}
