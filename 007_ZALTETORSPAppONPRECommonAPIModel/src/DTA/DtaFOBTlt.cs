using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-FOBTLT.
    /// </summary>
    [DataContract]
    [Description("DTA-FOBTLT")]
    public class DtaFOBTlt
    {
        /// <summary>
        /// 取次経路マッチング確認_経路情報一覧
        /// </summary>
        [DataMember(Name = "fobtlt")]
        public DtaTRList? Fobtlt { get; set; }
    }
}
