using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>払戻金額 を定義します。</summary>
    [DataContract]
    public class RefundPrice
    {
        /// <summary>大人払戻金額</summary>
        [DataMember(Name = "adultHaraiKin")]
        public int AdultHaraiKin { get; set; }

        /// <summary>小人払戻金額</summary>
        [DataMember(Name = "childHaraiKin")]
        public int ChildHaraiKin { get; set; }
    }
}
