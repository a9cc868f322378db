using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>施設情報 を処理します。</summary>
    [DataContract]
    public class RCRsltFacility
    {
        /// <summary>設置号車数</summary>
        [Required]
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { get; set; } = string.Empty;

        /// <summary>禁烟</summary>
        [DataMember(Name = "kinkitu")]
        public string Kinkitu { get; set; }

        /// <summary>号車設置区分</summary>
        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { get; set; }

        /// <summary>個室扶退</summary>
        [DataMember(Name = "kositufutai")]
        public string Kositufutai { get; set; }
    }
}
