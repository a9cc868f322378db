using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-ICCBIN.
    /// </summary>
    [DataContract]
    [Description("DTA-ICCBIN")]
    public class DtaICCBin
    {
        /// <summary>
        /// ICカードコード
        /// </summary>
        [DataMember(Name = "icCardCodes")]
        public IcCardCode[]? IcCardCodes { get; set; }
    }
}
