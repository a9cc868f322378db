/*
 * Defines the app's base exception, which can log its own message and stack trace. It also defines
 * a subclass for a missing table, with two ready-made messages held as static strings.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Func
{
    /// <summary>
    /// ネットワーク共通部品独自例外クラス
    /// </summary>
    public class EkinetException : Exception
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">例外メッセージ</param>
        public EkinetException(string message) : base(message)
        {
        }

        /// <summary>
        /// スタックトレースダンプ処理
        /// </summary>
        public void DumpCallStack()
        {
            ConsoleLog.WriteLine(this.Message);
            // StackTrace is null until the exception has been thrown, so this is meant to be
            // called from a catch block.
            ConsoleLog.WriteLine(this.StackTrace);
        }
    }

    /// <summary>
    /// Has no access modifier, so it is internal to this assembly.
    /// </summary>
    class NotFoundTableException : EkinetException
    {
        public static string NOTFOUND_TABLE_CHCKINOUTMANAGE = "該当するチェックインアウト管理テーブルが存在しません。";
        public static string NOTFOUND_TABLE_APPEKEKIQRINFO = "該当するQR関連情報テーブルが存在しません。";

        public NotFoundTableException(string message) : base(message) { }
    }

}
