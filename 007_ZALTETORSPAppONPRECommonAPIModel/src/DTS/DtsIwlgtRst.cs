using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS
{
    /// <summary>
    /// 【共通 DTS電文】スマトクマップ遷移認証  DTS電文
    /// </summary>
    [DataContract]
    [Description("DTS-IWLGTRST")]
    public class DtsIwlgtrst
    {
        /// <summary>
        /// 取得範囲
        /// </summary>
        [DataMember(Name = "TYPE")]
        public string Type { get; set; }

        /// <summary>
        /// 取得結果
        /// </summary>
        [DataMember(Name = "RESULT")]
        public int Result { get; set; }
    }
}
