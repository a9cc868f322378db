using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS611-004 位置情報リマインダー画面のエンティティクラス
    /// </summary>
    public class QRReminderPageEntity
    {
        /// <summary>
        /// 位置情報の有効化方法を案内する文章
        /// </summary>
        public string AttentionText { get; set; }

        /// <summary>
        /// 位置情報の有効化方法を案内する文章
        /// </summary>
        public string GuidanceText { get; set; }
    }
}
