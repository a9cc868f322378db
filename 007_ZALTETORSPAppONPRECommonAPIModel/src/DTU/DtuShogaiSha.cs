using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// [DTU-SHOGAISHA]障害者手帳情報照会  DTU電文
    /// </summary>
    [DataContract]
    [Description("DTU-SHOGAISHA")]
    public class DtuShogaiSha
    {
        /// <summary>
        /// 障害者フラグ
        /// </summary>
        [DataMember(Name = "isShogaisha")]
        [DefaultValue(false)]
        public bool IsShogaisha { get; set; }
    }
}
