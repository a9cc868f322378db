namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// チケット使用中の画面表示情報を提供するクラス
    /// </summary>
    public class QRErrorPageEntity
    {
        /// <summary>
        /// エラーメッセージ内容
        /// </summary>
        public string AttentionText { get; set; }

        /// <summary>
        /// 下限説明テキスト
        /// </summary>
        public string GuidanceText { get; set; }
    }
}
