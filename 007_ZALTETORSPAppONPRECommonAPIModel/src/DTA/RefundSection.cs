using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>払戻区分 を定義します。</summary>
    [DataContract]
    public class RefundSection
    {
        /// <summary>払戻区分</summary>
        [DataMember(Name = "haraimodoshiKbn")]
        public string HaraimodoshiKbn { get; set; }

        /// <summary>金額・ポイント</summary>
        [DataMember(Name = "kingakuPoint")]
        public int? KingakuPoint { get; set; }

        /// <summary>人数</summary>
        [DataMember(Name = "ninzu")]
        public int? Ninzu { get; set; }
    }
}
