using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>RN実績情報 を定義します。</summary>
    [DataContract]
    public class RNRsltTicket
    {
        /// <summary>分岐駅路線番号</summary>
        [DataMember(Name = "rosenNoB")]
        public int RosenNoB { get; set; }

        /// <summary>終着駅路線番号</summary>
        [DataMember(Name = "rosenNoE")]
        public int RosenNoE { get; set; }

        /// <summary>[N]回収運賃</summary>
        [DataMember(Name = "refTotalUnchin")]
        public RefTotalUnchin RefTotalUnchin { get; set; }

        /// <summary>往復区分</summary>
        [Required]
        [DataMember(Name = "ofukuKbn")]
        public string OfukuKbn { get; set; } = string.Empty;
    }
}
