using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Definition about DTA-CCINFO
    /// </summary>
    [Description("DTA-CCINFO")]
    [DataContract]
    public class DtaCCInfo
    {
        /// <summary>
        /// CCInfo
        /// </summary>
        [DataMember(Name = "ccinfos")]
        public CCInfo[]? Ccinfos { get; set; }
    }
}
