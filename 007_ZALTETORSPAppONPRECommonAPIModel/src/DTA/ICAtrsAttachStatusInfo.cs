using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// IC 連携状態の状態情報
    /// </summary>
    [DataContract()]
    public class ICAtrsAttachStatusInfo
    {
        /// <summary>
        /// IC 連携が行えたチケットのIDm
        /// </summary>
        [Required]
        [DataMember(Name = "idI")]
        public string IdI { get; set; } = string.Empty;

        /// <summary>
        /// IC 連携状態の値
        /// ""
        /// "NG"
        /// "LK"
        /// </summary>
        [Required]
        [DataMember(Name = "status")]
        public string Status { get; set; } = string.Empty;
    }
}
