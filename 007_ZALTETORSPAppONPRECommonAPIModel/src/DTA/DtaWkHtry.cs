using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-WKHTRY
    /// </summary>
    [DataContract()]
    [Description("DTA-WKHTRY")]
    public class DtaWkHtry
    {
        /// <summary>
        /// お客様が回った座席一覧第1要素
        /// </summary>
        [DataMember(Name = "reservations")]
        public WkHtryReservation[] Reservations { get; set; }
    }
}
