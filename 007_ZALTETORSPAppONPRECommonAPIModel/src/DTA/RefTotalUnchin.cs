using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>回収総運賃 を定義します。</summary>
    [DataContract]
    public class RefTotalUnchin
    {
        /// <summary>大人払戻合計運賃</summary>
        [DataMember(Name = "adultRefTotalUnchin")]
        public int AdultRefTotalUnchin { get; set; }

        /// <summary>小人払戻合計運賃</summary>
        [DataMember(Name = "childRefTotalUnchin")]
        public int ChildRefTotalUnchin { get; set; }
    }
}
