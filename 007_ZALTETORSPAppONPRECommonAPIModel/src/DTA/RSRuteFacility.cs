using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALTETOR.SPApp.ONPRE.Common.Const;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 設備情報
    /// </summary>
    [DataContract]
    public class RSRuteFacility
    {
        /// <summary>
        /// 禁則
        /// </summary>
        [DataMember(Name = "kinkitu")]
        public string Kinkitu { get; set; }

        /// <summary>
        /// 号車施設情報
        /// </summary>
        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { get; set; }

        /// <summary>
        /// 個室フタイ客室記号
        /// </summary>
        [DataMember(Name = "kosituFutai")]
        public string KosituFutai { get; set; }

        /// <summary>
        /// GC施設情報
        /// </summary>
        [DataMember(Name = "gcSkbt")]
        public string GcSkbt { get; set; }

        /// <summary>
        /// 設備情報種別
        /// </summary>
        [Required]
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { get; set; }        = string.Empty;
    }
}
