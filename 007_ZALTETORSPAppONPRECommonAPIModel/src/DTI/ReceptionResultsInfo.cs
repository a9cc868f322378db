using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTP;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTI
{

    /// <summary>
    /// DataTransferObject: 配信結果検索情報(会員配信)
    /// </summary>
    public class ReceptionResultsInfo
    {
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
        /// 配信結果リスト
        /// </summary>
        public class Result
        {
            /// <summary>
            /// Gets or sets 配信先条件
            /// </summary>
            public string TagExpressions { get; set; } = default!;

            /// <summary>
            /// Gets or sets 配信メッセージ
            /// </summary>
            public string Message { get; set; } = default!;
        }
    }
}
