using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS621-004 きっぷ使っていない情報訴求の表示画面のエンティティクラス
    /// </summary>
    public class QRReminderUsingTicketPageEntity
    {
        /// <summary>
        /// 位置情報の有効化方法を案内する文章
        /// </summary>
        public string AttentionText { get; set; }
    }
}
