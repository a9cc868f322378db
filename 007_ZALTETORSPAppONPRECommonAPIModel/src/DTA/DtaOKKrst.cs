using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-OKKRST.
    /// </summary>
    [DataContract]
    [Description("DTA-OKKRST")]
    public class DtaOKKrst
    {
        /// <summary>
        /// オトク ID件数
        /// </summary>
        [DataMember(Name = "otokyuKaiinNoCnt")]
        public int OtokyuKaiinNoCnt { get; set; }

        /// <summary>
        /// オトク カードID
        /// </summary>
        [DataMember(Name = "otokyuKaiinNos")]
        public OKKrstOtokyuKaiinNo[]? OtokyuKaiinNos { get; set; }
    }
}
