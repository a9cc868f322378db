using System;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity
{
    /// <summary>
    /// 指定席券発行エリアエンティティクラス
    /// </summary>
    public class TicketFrameEntity
    {
        /// <summary>
        /// 券名
        /// </summary>
        public string TextTicketingName { get; set; }

        /// <summary>
        /// 乗車駅
        /// </summary>
        public string TextStartStationName { get; set; }

        /// <summary>
        /// 降車駅
        /// </summary>
        public string TextEndStationName { get; set; }

        /// <summary>
        /// 乗車日
        /// </summary>
        public DateTime BoardingDate { get; set; }

        /// <summary>
        /// 時刻
        /// </summary>
        public DateTime DepartureTime { get; set; }

        /// <summary>
        /// 到着
        /// </summary>
        public DateTime ArrivalTime { get; set; }
    }
}
