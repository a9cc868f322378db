using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-MMDATE.
    /// </summary>
    [DataContract]
    [Description("DTA-MMDATE")]
    public class DtaMMDate
    {
        /// <summary>
        /// 年月日情報
        /// </summary>
        [DataMember(Name = "datesOfUse")]
        public DateOfUse[]? DatesOfUse { get; set; }
    }
}
