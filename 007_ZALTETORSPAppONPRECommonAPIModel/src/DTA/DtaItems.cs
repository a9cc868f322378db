using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-ITEMS.
    /// </summary>
    [DataContract]
    [Description("DTA-ITEMS")]
    public class DtaItems
    {
        /// <summary>
        /// 経路番号
        /// </summary>
        [DataMember(Name = "keiroNo")]
        public int KeiroNo { get; set; }

        /// <summary>
        /// RCVCTL(領域)
        /// </summary>
        [DataMember(Name = "rcvCtl")]
        [Required]
        public string RcvCtl { get; set; } = string.Empty;

        /// <summary>
        /// 乗車日時
        /// </summary>
        [DataMember(Name = "dateTimeOfUse")]
        [Required]
        public string DateTimeOfUse { get; set; } = string.Empty;

        /// <summary>
        /// 到着日時
        /// </summary>
        [DataMember(Name = "dateTimeOfArrival")]
        [Required]
        public string DateTimeOfArrival { get; set; } = string.Empty;

        /// <summary>
        /// 持ち物情報
        /// </summary>
        [DataMember(Name = "mochiInf")]
        [Required]
        public string MochiInf { get; set; } = string.Empty;

        /// <summary>
        /// 所要時間
        /// </summary>
        [DataMember(Name = "timeRequired")]
        public int TimeRequired { get; set; }

        /// <summary>
        /// 乗車時間
        /// </summary>
        [DataMember(Name = "rideTime")]
        public int RideTime { get; set; }

        /// <summary>
        /// 旅行時間
        /// </summary>
        [DataMember(Name = "travelTime")]
        public int TravelTime { get; set; }

        /// <summary>
        /// 乗継回数
        /// </summary>
        [DataMember(Name = "changeCnt")]
        public int ChangeCnt { get; set; }

        /// <summary>
        /// 接続列車数
        /// </summary>
        [DataMember(Name = "sTrainCnt")]
        public int? STrainCnt { get; set; }

        /// <summary>
        /// オトクｗｂ有無
        /// </summary>
        [DataMember(Name = "otokyuWbUmu")]
        public string? OtokyuWbUmu { get; set; }

        /// <summary>
        /// 料金有無区分
        /// </summary>
        [DataMember(Name = "getPError")]
        public string? GetPError { get; set; }

        /// <summary>
        /// 乗車券枚数
        /// </summary>
        [DataMember(Name = "rosenCnt")]
        public int RosenCnt { get; set; }

        /// <summary>
        /// 特急券枚数
        /// </summary>
        [DataMember(Name = "joshaCnt")]
        public int JoshaCnt { get; set; }

        /// <summary>
        /// ツアー料金枚数
        /// </summary>
        [DataMember(Name = "ryokinCnt")]
        public int? RyokinCnt { get; set; }

        /// <summary>
        /// 区間
        /// </summary>
        [DataMember(Name = "sections")]
        public ItemsSection[]? Sections { get; set; }

        /// <summary>
        /// 割引運賃券
        /// </summary>
        [DataMember(Name = "discountFareTickets")]
        public ItemsDiscountFareTicket[]? DiscountFareTickets { get; set; }

        /// <summary>
        /// 利用条件外印刷
        /// </summary>
        [DataMember(Name = "exTickets")]
        public ItemsExTicket[]? ExTickets { get; set; }

    }
}
