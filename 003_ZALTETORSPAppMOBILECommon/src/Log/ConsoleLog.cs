/*
 * Logging entry points whose method bodies are all empty, so every call has no effect. The
 * compiler fills lineNumber with the calling line whenever that argument is omitted.
 */
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Common.Log
{
    public static class ConsoleLog
    {
        public static void WriteLine(string message) { }

        /// <summary>
        /// 動作確認書き込み処理
        /// </summary>

        public static void WriteLineOsv(string testNo, string message, [CallerLineNumber] int lineNumber = 0) {}

        public static void WriteLineOsv<T>(string testNo, string message, T data,  [CallerLineNumber] int lineNumber = 0) { }


        private static void WriteLineCallerLog(string testNo, int lineNumner) { }
    }
}
