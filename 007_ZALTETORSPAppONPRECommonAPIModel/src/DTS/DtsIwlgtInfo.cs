using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS
{
    /// <summary>
    /// 【共通 DTS電文】スマトクマップ遷移認証  DTS電文
    /// </summary>
    [DataContract]
    [Description("DTS-IWLGTINFO")]
    public class DtsIwlgtInfo
    {
        /// <summary>
        /// 情報取得範囲
        /// </summary>
        [DataMember(Name = "TYPE")]
        public string Type { get; set; }

        /// <summary>
        /// 遷移元社員番号
        /// </summary>
        [DataMember(Name = "AGENT_ID")]
        public string AgentId { get; set; }

        /// <summary>
        /// 対象社員番号
        /// </summary>
        [DataMember(Name = "UID")]
        public string Uid { get; set; }
    }
}
