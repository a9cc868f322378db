using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>払戻総額 を定義します。</summary>
    [DataContract]
    public class RefundAmount
    {
        /// <summary>大人払戻合計料金</summary>
        [DataMember(Name = "adultHaraiTotal")]
        public int AdultHaraiTotal { get; set; }

        /// <summary>小人払戻合計料金</summary>
        [DataMember(Name = "childHaraiTotal")]
        public int ChildHaraiTotal { get; set; }
    }
}
