using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTP;
using System;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTI
{

    /// <summary>
    /// DataTransferObject: 配信検索可能情報
    /// </summary>
    public class NotificationInfo
    {
        /// <summary>
        /// Gets or sets 配信先条件
        /// </summary>
        public string? TagExpressions { get; set; }

        /// <summary>
        /// Gets or sets 配信メッセージ
        /// </summary>
        public string? Message { get; set; }

        /// <summary>
        /// Gets or sets 送信リストパス
        /// </summary>
        public PhSendListPath? SendListPath { get; set; }

        /// <summary>
        /// Gets or sets ディープリンク情報
        /// </summary>
        public PhNoticeDeepLink? DeepLink { get; set; }

        /// <summary>
        /// Gets or sets 付加情報
        /// </summary>
        public string? Additionalinfo { get; set; }

        /// <summary>
        /// Gets or sets 配信日時
        /// </summary>
        public DateTimeOffset? SendTime { get; set; }
    }
}
