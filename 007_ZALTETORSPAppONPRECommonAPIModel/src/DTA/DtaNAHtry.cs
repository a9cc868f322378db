using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-NAHTRY.
    /// </summary>
    [DataContract]
    [Description("DTA-NAHTRY")]
    public class DtaNAHtry
    {
        /// <summary>
        /// 変更対象予約情報
        /// </summary>
        [DataMember(Name = "reservations")]
        public Reservation[]? Reservations { get; set; }
    }
}
