namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTI
{

    /// <summary>
    /// DataTransferObject: 配信依頼状態情報
    /// </summary>
    public class NotificationState
    {
        /// <summary>
        /// Gets or sets 配信ID
        /// </summary>
        public string? ID { get; set; }

        /// <summary>
        /// Gets or sets 配信メッセージリスト
        /// </summary>
        public NoticeResults[]? NotiRets { get; set; }
    }
}
