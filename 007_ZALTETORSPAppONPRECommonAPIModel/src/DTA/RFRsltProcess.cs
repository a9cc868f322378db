using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>RF処理実績情報 を処理します。</summary>
    [DataContract]
    public class RFRsltProcess
    {
        /// <summary>払戻行程区分</summary>
        [Required]
        [DataMember(Name = "haraiOfukuKbn")]
        public string HaraiOfukuKbn { get; set; } = string.Empty;

        /// <summary>払戻行程番号</summary>
        [DataMember(Name = "haraiKoteNo")]
        public int HaraiKoteNo { get; set; }

        /// <summary>[N]利用ポイント情報</summary>
        [DataMember(Name = "usePoints")]
        public UsePoints UsePoints { get; set; }
    }
}
