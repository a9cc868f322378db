using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Definition about DTA-APCOLT
    /// </summary>
    [Description("DTA-APCOLT")]
    [DataContract]
    public class DtaApCoLt
    {
        /// <summary>
        /// 出札・料金券売機用情報
        /// </summary>
        [DataMember(Name = "apInformations")]
        public ApInformation[]? ApInformations { get; set; }
    }
}
