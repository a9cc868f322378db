using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>回収単価料金 を定義します。</summary>
    [DataContract]
    public class RefUnitRyokin
    {
        /// <summary>大人払戻単価料金</summary>
        [DataMember(Name = "adultRefUnitRyokin")]
        public int AdultRefUnitRyokin { get; set; }

        /// <summary>小人払戻単価料金</summary>
        [DataMember(Name = "childRefUnitRyokin")]
        public int ChildRefUnitRyokin { get; set; }
    }
}
