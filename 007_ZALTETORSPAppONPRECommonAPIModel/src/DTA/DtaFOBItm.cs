using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-FOBITM.
    /// </summary>
    [DataContract]
    [Description("DTA-FOBITM")]
    public class DtaFOBItm
    {
        /// <summary>
        /// 取次経路マッチング確認_経路個別情報
        /// </summary>
        [DataMember(Name = "fobitm")]
        public DtaItems? Fobitm { get; set; }
    }
}
