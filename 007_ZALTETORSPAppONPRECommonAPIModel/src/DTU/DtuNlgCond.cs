using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// [DTU-NLGCOND]NL・お知らせ情報取得条件  DTU電文
    /// </summary>
    [DataContract]
    [Description("DTU-NLGCOND")]
    public class DtuNlgCond
    {
        /// <summary>
        /// デバイス種別
        /// </summary>
        [DataMember(Name = "deviceType")]
        [Required]
        [RegularExpression("[01]")]
        public string DeviceType { get; set; }

        /// <summary>
        /// 通知種別
        /// </summary>
        [DataMember(Name = "notificationType")]
        [Required]
        [Range(0, 2)]
        public byte? NotificationType { get; set; }
    }
}
