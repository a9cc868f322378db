using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 割引前合計金額
    /// </summary>
    [DataContract]
    public class TotalPriceOfBefore
    {

        /// <summary>
        /// 割引前合計金額(大人)
        /// </summary>
        [DataMember(Name = "befAdultTotal")]
        public int BefAdultTotal { get; set; }

        /// <summary>
        /// 割引前合計金額(小児)
        /// </summary>
        [DataMember(Name = "befChildTotal")]
        public int BefChildTotal { get; set; }

        /// <summary>
        /// 割引前合計金額
        /// </summary>
        [DataMember(Name = "befTotal")]
        public int BefTotal { get; set; }
    }
}
