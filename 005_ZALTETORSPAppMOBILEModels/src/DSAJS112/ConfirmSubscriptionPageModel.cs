/*
 * Wraps the AI-006 request for the confirmation screen through BusinessModel.
 * CallGetServerBusinessDate stores the caller's action, shows the activity indicator and sends the
 * request. The callback runs the closing-time check and then the emergency site check, and calls
 * the action once only if neither stops the flow. ClosePopUpActivityIndicator gives the ViewModel
 * access to the base's close call.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 申込内容確認画面 Modelクラス
    /// </summary>
    public class ConfirmSubscriptionPageModel : BusinessModel
    {
        #region プライベート変数
        /// <summary>現在営業日を正常に取得した後に実施するアクション(AI-006)</summary>
        private Action _sendCompletelytActionAI006;
        #endregion

        #region パブリック関数
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aVm">呼び出し元の ViewModel</param>
        /// <param name="ModelId">ModelID</param>
        public ConfirmSubscriptionPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            // The id given to the base constructor is also kept as the screen id.
            ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// サーバ業務日付取得（AI-006）
        /// </summary>
        /// <param name="aFunction">正常終了時のアクション</param>
        public void CallGetServerBusinessDate(Action aFunction)
        {
            // Stored before the request so the callback can reach it; calling again before the
            // callback replaces the pending action.
            _sendCompletelytActionAI006 = aFunction;
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackGetServerBusinessDate);
        }

        /// <summary>
        /// 通信中インジケータを閉じる
        /// </summary>
        public void ClosePopUpActivityIndicator()
        {
            // Closing is left to the caller; the AI-006 flow shown here does not close the
            // indicator in its callback.
            DoClosePopUpActivityIndicator();
        }
        #endregion

        #region プライベート関数
        /// <summary>
        /// AI-006 完了時のコールバック
        /// </summary>
        private void CallBackGetServerBusinessDate()
        {
            // 閉局時間チェック
            if (CheckClosingTime())
            {
                // A true result returns early, leaving the action uncalled and still stored for
                // any later callback.
                return;
            }
            // 緊急時Webサイトダウンチェック
            if (CheckEmergencyWebsiteDown())
            {
                return;
            }

            _sendCompletelytActionAI006?.Invoke();
            // Cleared after the call so the same action cannot run twice.
            _sendCompletelytActionAI006 = null;
        }
        #endregion
    }
}
