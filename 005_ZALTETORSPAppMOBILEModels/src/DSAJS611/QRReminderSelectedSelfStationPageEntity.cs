using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS611-005 自社線選択以外場確認画面のエンティティ
    /// </summary>
    public class QRReminderSelectedSelfStationPageEntity
    {
        /// <summary>
        /// 表示する駅名
        /// </summary>
        public string StationName { get; set; }
    }
}
