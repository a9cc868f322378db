namespace ZALTETOR.SPApp.MOBILE.Common.Log
{
    /// <summary>
    /// ログ出力サービス
    /// </summary>
    public interface ILogService
    {
        /// <summary>
        /// エラーログを出力する
        /// </summary>
        /// <param name="message">メッセージ</param>
        void LogError(string message);
    }
}
