using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-OBRSLT.
    /// </summary>
    [DataContract]
    [Description("DTA-OBRSLT")]
    public class DtaOBRslt
    {
        /// <summary>
        /// 経路検索結果_経路指定検索結果
        /// </summary>
        [DataMember(Name = "obrslt")]
        public DtaPHRslt? Obrslt { get; set; }
    }
}
