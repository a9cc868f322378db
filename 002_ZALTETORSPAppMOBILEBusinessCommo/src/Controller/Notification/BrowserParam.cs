/*
 * Holds the screen ID and parameter string for a browser launch and checks both before use.
 * Callers fill ScreenId and Parameter, then call ValidateBrowserParam. That method throws an
 * ArgumentException naming the failing key rather than returning false. Dump writes the current
 * values to ConsoleLog. Unlike PushParam, both values are required here, so an empty string is
 * rejected.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification
{
    /// <summary>
    /// ブラウザ起動パラメータ
    /// </summary>
    public class BrowserParam
    {
        /// <summary>
        /// 画面IDの最大文字数
        /// </summary>
        public const int MAX_LENGTH_SCREENID = 40;
        /// <summary>
        /// パラメータの最大文字数
        /// </summary>
        public const int MAX_LENGTH_PARAMETER = 8000;

        /// <summary>
        /// プロパティ共通キー：screenId
        /// </summary>
        public const string KEY_SCREENID = "screenId";
        /// <summary>
        /// プロパティ共通キー：parameter
        /// </summary>
        public const string KEY_PARAMETER = "parameter";

        /// <summary>
        /// 画面ID(単体)
        /// </summary>
        public string ScreenId { set { _screenId = value; } get { return _screenId; } } // 文字列
        /// <summary>
        /// Starts empty, so a new instance fails ValidateBrowserParam until ScreenId is assigned.
        /// </summary>
        private string _screenId = string.Empty; // 初期化

        /// <summary>
        /// パラメータ(単体)
        /// </summary>
        public string Parameter { set { _parameter = value; } get { return _parameter; } } // 文字列
        private string _parameter = string.Empty; // 初期化

        /// <summary>
        /// プロパティ独自バリデートチェック[ScreenId]
        /// </summary>
        /// <param name="screenId">有効値チェック対象文字列</param>
        /// <returns>有効判定結果（TRUE=正常範囲内）※範囲外は例外</returns>
        public bool ValidateParamScreenId(string screenId)
        {
            // 文字数
            if(screenId == null || screenId == string.Empty)
            {
                // Null and empty are both rejected, and the exception's ParamName is "screenId" so
                // the caller can tell which field failed.
                throw new ArgumentException("Invalid parameter.", KEY_SCREENID);
            }
            // フォーマット文字列
            if(!ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.StringUtil.IsSbcsAlphaNumSymbolString(screenId, MAX_LENGTH_SCREENID)) {
                // The StringUtil check receives MAX_LENGTH_SCREENID (40) as its length argument
                // alongside the character check.
                throw new ArgumentException("Invalid parameter.", KEY_SCREENID);
            }

            return true;
        }

        /// <summary>
        /// プロパティ独自バリデートチェック[Parameter]
        /// </summary>
        /// <param name="parameter">有効値チェック対象文字列</param>
        /// <returns>有効判定結果（TRUE=正常範囲内）※範囲外は例外、文字数のみの判定</returns>
        public bool ValidateParamParameter(string parameter)
        {
            // 文字数
            if(parameter == null || parameter == string.Empty) {
                throw new ArgumentException("Invalid parameter.", KEY_PARAMETER);
            }
            // Only the length is tested, not the content: 8000 characters pass and 8001 throw.
            if(parameter.Length > MAX_LENGTH_PARAMETER) {
                throw new ArgumentException("Invalid parameter.", KEY_PARAMETER);
            }
            return true;
        }

        /// <summary>
        /// ブラウザパラメータのバリデートチェック
        /// </summary>
        /// <returns>有効判定結果（TRUE=正常範囲内）※範囲外は例外</returns>
        public bool ValidateBrowserParam()
        {
            bool result = false;

            // バリデートチェック
            result |= ValidateParamScreenId(this.ScreenId);
            // Each check either returns true or throws, so result is always true whenever this
            // method returns. A bad ScreenId throws before Parameter is examined.
            result |= ValidateParamParameter(this.Parameter);
             
            return result;
        }


        /// <summary>
        /// パラメータ情報ダンプ
        /// </summary>
        public void Dump()
        {
            // Both values are written as they stand, including when they are still empty.
            ConsoleLog.WriteLine("[Dump]BrowserParam Dump start.");
            ConsoleLog.WriteLine("[Dump]KEY_SCREENID  -> ScreenId  = " + this.ScreenId);
            ConsoleLog.WriteLine("[Dump]KEY_PARAMETER -> Parameter = " + this.Parameter);
        }
    }
}
