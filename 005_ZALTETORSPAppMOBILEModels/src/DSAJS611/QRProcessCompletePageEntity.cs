using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS611-003 入場・出場処理完了画面のエンティティ
    /// </summary>
    public class QRProcessCompletePageEntity
    {
        /// <summary>
        /// 表示する駅名
        /// </summary>
        public string StationName { get; set; }

        /// <summary>
        /// 入場または出場
        /// </summary>
        public string Status { get; set; }
    }
}
