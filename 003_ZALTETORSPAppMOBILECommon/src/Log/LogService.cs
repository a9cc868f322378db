/*
 * Implements ILogService by writing each error as one line to the process's standard error stream.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.Log
{
    /// <summary>
    /// ログ出力サービス（エラーログを標準エラー出力に書き出す）
    /// </summary>
    public class LogService : ILogService
    {
        /// <summary>
        /// エラーログを出力する
        /// </summary>
        /// <param name="message">メッセージ</param>
        public void LogError(string message)
        {
            // Local time to the millisecond on a 24-hour clock; a null message leaves only the
            // timestamp and tag.
            System.Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [ERROR] " + message);
        }
    }
}
