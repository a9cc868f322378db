/*
 * Holds the fields read from a push notification (screen ID, parameter, ID and send time) and
 * validates them together. Callers set the four properties and call ValidatePushParam, which runs
 * one check per field. A failing check throws an ArgumentException naming its key, so the method
 * never returns false. ScreenId and Parameter may be null or empty, while Id and SendTime are
 * required. The KEY_ constants name the payload properties, and Dump logs the current values.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification
{
    /// <summary>
    /// プッシュ通知パラメータ
    /// </summary>
    public class PushParam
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
        /// IDの最大文字数
        /// </summary>
        public const int MAX_LENGTH_ID = 32;
        /// <summary>
        /// yyyyMMddHHmmss形式
        /// </summary>
        public const int FIX_LENGTH_SENDTIME = 14;

        /// <summary>
        /// プロパティ共通キー：aps
        /// </summary>
        public const string KEY_APS = "aps";
        /// <summary>
        /// プロパティ共通キー：alert
        /// </summary>
        public const string KEY_ALERT = "alert";
        /// <summary>
        /// プロパティ共通キー：title
        /// </summary>
        public const string KEY_TITLE = "title";
        /// <summary>
        /// プロパティ共通キー：body
        /// </summary>
        public const string KEY_BODY = "body";
        /// <summary>
        /// プロパティ共通キー：data
        /// </summary>
        public const string KEY_DATA = "data";
        /// <summary>
        /// プロパティ共通キー：screenId
        /// </summary>
        public const string KEY_SCREENID = "screenId";
        /// <summary>
        /// プロパティ共通キー：parameter
        /// </summary>
        public const string KEY_PARAMETER = "parameter";
        /// <summary>
        /// プロパティ共通キー：id
        /// </summary>
        public const string KEY_ID = "id";
        /// <summary>
        /// プロパティ共通キー：sendTime
        /// </summary>
        public const string KEY_SENDTIME = "sendTime";

        /// <summary>
        /// 画面ID(単体)
        /// </summary>
        public string ScreenId { set { _screenId = value; } get { return _screenId; } } // 文字列
        /// <summary>
        /// Empty by default, which ValidateParamScreenId accepts, so a push without a screen ID
        /// passes.
        /// </summary>
        private string _screenId = string.Empty; // 初期化

        /// <summary>
        /// パラメータ(単体)
        /// </summary>
        public string Parameter { set { _parameter = value; } get { return _parameter; } } // 文字列
        private string _parameter = string.Empty; // 初期化

        /// <summary>
        /// ID(単体)
        /// </summary>
        public string Id { set { _id = value; } get { return _id; } } // 文字列
        /// <summary>
        /// Empty by default, which ValidateParamId rejects, so Id must be set before
        /// ValidatePushParam is called.
        /// </summary>
        private string _id = string.Empty; // 初期化

        /// <summary>
        /// 送信日時(単体)
        /// </summary>
        public string SendTime { set { _sendTime = value; } get { return _sendTime; } } // 文字列
        /// <summary>
        /// Expected in the 14-character yyyyMMddHHmmss form that FIX_LENGTH_SENDTIME describes.
        /// </summary>
        private string _sendTime = string.Empty; // 初期化


        /// <summary>
        /// プロパティ独自バリデートチェック[ScreenId]
        /// </summary>
        /// <param name="screenId">有効値チェック対象文字列</param>
        /// <returns>有効判定結果（TRUE=正常範囲内またはブランク・NULL）※範囲外は例外</returns>
        public bool ValidateParamScreenId(string screenId)
        {
            // 文字数
            if (screenId == null) {
                // Null and empty both return true without the format check. Only a non-empty value
                // is held to the StringUtil check with its 40-character limit.
                return true; // JSON形式上 "aps":{} のタイプ
            }
            if(screenId == string.Empty) {
                return true; // JSON形式上 "aps":{} のタイプ
            }
            // フォーマット文字列
            if(!ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.StringUtil.IsSbcsAlphaNumSymbolString(screenId, MAX_LENGTH_SCREENID)) {
                // ParamName is "screenId", so the caller can see which field failed.
                throw new ArgumentException("Invalid parameter.", KEY_SCREENID);
            }
            return true;
        }

        /// <summary>
        /// プロパティ独自バリデートチェック[Parameter]
        /// </summary>
        /// <param name="parameter">有効値チェック対象文字列</param>
        /// <returns>有効判定結果（TRUE=正常範囲内またはブランク・NULL）※範囲外は例外、文字数のみの判定</returns>
        public bool ValidateParamParameter(string parameter)
        {
            // 文字数
            if(parameter == null) {
                // As with ScreenId, an absent value passes, and only a non-empty string has its
                // length tested.
                return true; // JSON形式上 "aps":{} のタイプ
            }
            if(parameter == string.Empty) {
                return true; // JSON形式上 "aps":{} のタイプ
            }
            // Length only: 8000 characters pass, 8001 throw, and the content is never inspected.
            if(parameter.Length > MAX_LENGTH_PARAMETER) {
                throw new ArgumentException("Invalid parameter.", KEY_PARAMETER);
            }
            return true;
        }

        /// <summary>
        /// プロパティ独自バリデートチェック[Id]
        /// </summary>
        /// <param name="id">有効値チェック対象文字列</param>
        /// <returns>有効判定結果（TRUE=正常範囲内）※範囲外は例外</returns>
        public bool ValidateParamId(string id)
        {
            // 文字数
            if(id == null) {
                // Unlike ScreenId and Parameter, Id is required, so both null and empty throw.
                throw new ArgumentException("Invalid parameter.", KEY_ID);
            }
            if(id == string.Empty) {
                throw new ArgumentException("Invalid parameter.", KEY_ID);
            }
            // フォーマット文字列
            if(!ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.StringUtil.IsSbcsAlphaNumString(id, StringUtil.WLMixStringType.Any, MAX_LENGTH_ID)) {
                // Checked with WLMixStringType.Any and MAX_LENGTH_ID (32) as the length argument.
                throw new ArgumentException("Invalid parameter.", KEY_ID);
            }
            return true;
        }

        /// <summary>
        /// プロパティ独自バリデートチェック[SendTime]
        /// </summary>
        /// <param name="sendTime">有効値チェック対象文字列</param>
        /// <returns>有効判定結果（TRUE=正常範囲内）※範囲外は例外</returns>
        public bool ValidateParamSendTime(string sendTime)
        {
            // 文字数
            if(sendTime == null) {
                // Required in the same way as Id.
                throw new ArgumentException("Invalid parameter.", KEY_SENDTIME);
            }
            if(sendTime == string.Empty) {
                throw new ArgumentException("Invalid parameter.", KEY_SENDTIME);
            }
            // フォーマット文字列
            if(!ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.StringUtil.IsSbcsAlphaNumString(sendTime, StringUtil.WLMixStringType.Only, FIX_LENGTH_SENDTIME)) {
                // Checked with WLMixStringType.Only and FIX_LENGTH_SENDTIME (14) as the length
                // argument.
                throw new ArgumentException("Invalid parameter.", KEY_SENDTIME);
            }
            return true;
        }

        /// <summary>
        /// プッシュ通知パラメータのバリデートチェック
        /// </summary>
        /// <returns>有効判定結果（TRUE=正常範囲内）※範囲外は例外</returns>
        public bool ValidatePushParam()
        {
            bool result = false;

            // バリデートチェック
            result |= ValidateParamScreenId(this.ScreenId);
            // Each check returns true or throws, so result is always true whenever this method
            // returns. The checks run in this order and the first failure stops the rest; for
            // example, a bad Id leaves SendTime unchecked.
            result |= ValidateParamParameter(this.Parameter);
            result |= ValidateParamId(this.Id);
            result |= ValidateParamSendTime(this.SendTime);

            return result;
        }


        /// <summary>
        /// パラメータ情報ダンプ
        /// </summary>
        public void Dump()
        {
            // Logs all four values as they stand, including any empty ones.
            ConsoleLog.WriteLine("[Dump]PushParam Dump start.");
            ConsoleLog.WriteLine("[Dump]KEY_SCREENID  -> ScreenId  = " + this.ScreenId);
            ConsoleLog.WriteLine("[Dump]KEY_PARAMETER -> Parameter = " + this.Parameter);
            ConsoleLog.WriteLine("[Dump]KEY_ID        -> Id        = " + this.Id);
            ConsoleLog.WriteLine("[Dump]KEY_SENDTIME  -> SendTime  = " + this.SendTime);
        }
    }
}
