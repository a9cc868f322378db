using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>RA加算乗車券実績情報 を定義します。</summary>
    [DataContract]
    public class RARsltExTicket
    {
        /// <summary>分岐駅路線番号</summary>
        [DataMember(Name = "rosenNoB")]
        public int RosenNoB { get; set; }

        /// <summary>終着駅路線番号</summary>
        [DataMember(Name = "rosenNoE")]
        public int RosenNoE { get; set; }

        /// <summary>[N]回収額</summary>
        [DataMember(Name = "refTotalRyokin")]
        public RefTotalRyokin RefTotalRyokin { get; set; }

        /// <summary>往復区分</summary>
        [Required]
        [DataMember(Name = "ofukuKbn")]
        public string OfukuKbn { get; set; } = string.Empty;
    }
}
