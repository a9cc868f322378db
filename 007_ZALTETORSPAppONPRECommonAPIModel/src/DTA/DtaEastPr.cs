using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Definition about DTA-EASTPR
    /// </summary>
    [Description("DTA-EASTPR")]
    [DataContract]
    public class DtaEastPr
    {
        /// <summary>
        /// 独自プリントパラメータ
        /// 独自プリントFWで使用
        /// </summary>
        [DataMember(Name = "eastParms")]
        public EastParm[]? EastParms { get; set; }
    }
}
