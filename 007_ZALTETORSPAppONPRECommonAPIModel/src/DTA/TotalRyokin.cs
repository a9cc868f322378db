using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 総料金
    /// </summary>
    [DataContract]
    public class TotalRyokin
    {
        /// <summary>
        /// さしひき後運賃料金＋手数料総額(大人)
        /// </summary>
        [DataMember(Name = "adultTotalRyokin")]
        public int AdultTotalRyokin { get; set; }

        /// <summary>
        /// さしひき後運賃料金＋手数料総額(小児)
        /// </summary>
        [DataMember(Name = "childTotalRyokin")]
        public int ChildTotalRyokin { get; set; }

        /// <summary>
        /// 支払い額総額
        /// </summary>
        [DataMember(Name = "totalShiharai")]
        public int TotalShiharai { get; set; }

    }
}
