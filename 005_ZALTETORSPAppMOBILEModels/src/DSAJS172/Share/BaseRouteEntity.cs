using System;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share
{
    /// <summary>
    /// 申込み確認の経路情報のモデル
    /// </summary>
    public class BaseRouteEntity
    {
        /// <summary>
        /// 輸送状態
        /// </summary>
        public string YusoStatus { get; set; }

        /// <summary>
        /// 在来線運休フラグ
        /// </summary>
        public bool IsYusoshogai { get; set; } = false;

        /// <summary>
        /// 往路か復路を表すテキストが表示されているかどうかのフラグ
        /// </summary>
        public bool OutboundOrInboundTextIsVisiable { get; set; } = false;

        /// <summary>
        /// 往路か復路を表すテキスト
        /// </summary>
        public string OutboundOrInboundText { get; set; }

        /// <summary>
        /// 乗車日
        /// </summary>
        public string RideDate { get; set; }

        /// <summary>
        /// 乗車日時
        /// </summary>
        public DateTime DepartureDateTime { get; set; }

        /// <summary>
        /// 下車日時
        /// </summary>
        public DateTime ArrivalDateTime { get; set; }

        /// <summary>
        /// 所要時間
        /// </summary>
        public int TimeRequired { get; set; } = 0;

        /// <summary>
        /// 乗り換え回数
        /// </summary>
        public int ChangeCnt { get; set; } = 0;

        /// <summary>
        /// 新幹線エクスプレス予約端末データ
        /// </summary>
        public decimal EkTei { get; set; } = 0;

        /// <summary>
        /// 大人人数
        /// </summary>
        public int AdultCnt { get; set; } = 0;

        /// <summary>
        /// 小人人数
        /// </summary>
        public int ChildCnt { get; set; } = 0;

    }
}
