using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// ApInformation
    /// </summary>
    [DataContract]
    public class ApInformation
    {
        /// <summary>
        /// joruan連携ページキー
        /// </summary>
        [DataMember(Name = "coopPgKey")]
        public string? CoopPgKey { get; set; }

        /// <summary>
        /// icon画像
        /// </summary>
        [DataMember(Name = "iconImage")]
        [Required]
        public string IconImage { get; set; } = string.Empty;

        /// <summary>
        /// delFlg
        /// </summary>
        [DataMember(Name = "delFlg")]
        [Required]
        public string DelFlg { get; set; } = string.Empty;
    }
}
