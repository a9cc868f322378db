using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTP;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTI
{

    /// <summary>
    /// DataTransferObject: 配信結果検索情報(一斉配信依頼状態取得)
    /// </summary>
    public class ReceptionResultsDetails
    {
        /// <summary>
        /// Gets or sets 配信ID
        /// </summary>
        public string? ID { get; set; }

        /// <summary>
        /// Gets or sets 配信結果リスト
        /// </summary>
        public Result[]? Results { get; set; }

        /// <summary>
        /// Gets or sets ディープリンク情報
        /// </summary>
        public PhNoticeDeepLink? DeepLink { get; set; }

        /// <summary>
        /// Gets or sets 付加情報
        /// </summary>
        public string? Additionalinfo { get; set; }

        /// <summary>
        /// Gets or sets 配信情報
        /// </summary>
        public string? Condition { get; set; }

        /// <summary>
        /// Gets or sets エラー発生理由
        /// </summary>
        public string? ErrorDetails { get; set; }

        /// <summary>
        /// Gets or sets 配信完了日時
        /// </summary>
        public DateTimeOffset? CompletionTime { get; set; }

        /// <summary>
        /// 配信結果リスト
        /// </summary>
        public class Result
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
            /// Gets or sets 配信情報
            /// </summary>
            public string? Condition { get; set; }
        }
    }
}
