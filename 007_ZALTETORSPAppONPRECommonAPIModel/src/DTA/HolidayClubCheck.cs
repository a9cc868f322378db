using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-HOLIDAYCLUBCHECK
    /// </summary>
    [DataContract()]
    public class HolidayClubCheck
    {
        /// <summary>
        /// 判定区分
        /// </summary>
        [DataMember(Name = "hanteiKbn")]
        public string HanteiKbn { get; set; }
    }
}
