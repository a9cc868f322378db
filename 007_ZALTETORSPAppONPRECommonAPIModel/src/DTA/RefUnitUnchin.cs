using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>回収単価運賃 を定義します。</summary>
    [DataContract]
    public class RefUnitUnchin
    {
        /// <summary>大人払戻単価運賃</summary>
        [DataMember(Name = "adultRefUnitUnchin")]
        public int AdultRefUnitUnchin { get; set; }

        /// <summary>小人払戻単価運賃</summary>
        [DataMember(Name = "childRefUnitUnchin")]
        public int ChildRefUnitUnchin { get; set; }
    }
}
