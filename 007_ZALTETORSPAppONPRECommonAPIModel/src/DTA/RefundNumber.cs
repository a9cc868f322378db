using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>払戻人数 を定義します。</summary>
    [DataContract]
    public class RefundNumber
    {
        /// <summary>大人払戻人数</summary>
        [DataMember(Name = "refundAdult")]
        public int? RefundAdult { get; set; }

        /// <summary>小人払戻人数</summary>
        [DataMember(Name = "refundChild")]
        public int? RefundChild { get; set; }
    }
}
