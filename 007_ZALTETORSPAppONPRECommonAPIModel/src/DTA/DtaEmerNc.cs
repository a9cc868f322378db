using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Definition about DTA-EMERNC
    /// </summary>
    [Description("DTA-EMERNC")]
    [DataContract]
    public class DtaEmerNc
    {
        /// <summary>
        /// 通知数
        /// </summary>
        [DataMember(Name = "numOfNotice")]
        public int NumOfNotice { get; set; }

        /// <summary>
        /// 画面表示ファイルpath
        /// </summary>
        [DataMember(Name = "viewHTML")]
        public string? ViewHTML { get; set; }

        /// <summary>
        /// manuallyアクセス or 自動アクセス
        /// </summary>
        [DataMember(Name = "typeOfNotice")]
        [Required]
        public string TypeOfNotice { get; set; } = string.Empty;
    }
}
