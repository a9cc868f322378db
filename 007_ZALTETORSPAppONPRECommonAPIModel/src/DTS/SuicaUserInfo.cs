namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS
{

    /// <summary>
    /// Suicaユーザの情報を格納する。
    /// </summary> 
    public class SuicaUserInfo
    {
        /// <summary>
        /// Gets or sets リクエスト元システムID
        /// </summary>
        public string RequesterSystemID { get; set; } = default!;

        /// <summary>
        /// Gets or sets ユーザー番号
        /// </summary>
        public int UserNumber { get; set; }

        /// <summary>
        /// Gets or sets バーコードのQRコード情報
        /// </summary>
        public string Encode { get; set; } = default!;

        /// <summary>
        /// Gets or sets ユーザーエージェント
        /// </summary>
        public string UserAgent { get; set; } = default!;

        /// <summary>
        /// Gets or sets 日付
        /// </summary>
        public string? Birthday { get; set; }
    }
}
