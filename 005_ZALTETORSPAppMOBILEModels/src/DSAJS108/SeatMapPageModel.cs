/*
 * Starts the web API calls of the seat map screen: AI-006 for the business date at initialization,
 * AI-302 for seat map information and AI-421 for reservation detail. Each call shows the activity
 * indicator and then starts the request through CommunicateDuringInitializationProcess. For AI-006
 * the caller's action is stored and run only from CallBackGetServerBusinessDate, after the
 * closing-time and emergency site-down checks both pass. It is then cleared so it runs only once
 * per request.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    /// <summary>
    /// 座席表画面 Modelクラス
    /// </summary>
    public class SeatMapPageModel : BusinessModel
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
        public SeatMapPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            // The screen ID given to the base constructor is also set here as ModelBaseScreenId.
            ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// 業務共通初期処理（AI-006 サーバ業務日付取得）
        /// </summary>
        /// <param name="aFunction">正常終了時のアクション</param>
        public void BusinessInitializationProcessing(Action aFunction)
        {
            // Stored before the request starts because the completion goes to
            // CallBackGetServerBusinessDate and not straight to the caller's action.
            _sendCompletelytActionAI006 = aFunction;
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackGetServerBusinessDate);
        }

        /// <summary>
        /// AI-302 座席マップ情報取得
        /// </summary>
        /// <param name="aFunction">正常終了時のアクション</param>
        public void SeatmapInfoProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            // The caller's action is passed straight through, so no closing-time or site-down
            // check runs before it.
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-302"], aFunction);
        }

        /// <summary>
        /// AI-421 予約詳細情報照会（座席指定形態の取得）
        /// </summary>
        /// <param name="aFunction">正常終了時のアクション</param>
        public void ReserveDetailProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-421"], aFunction);
        }

        /// <summary>
        /// 通信中インジケータを閉じる
        /// </summary>
        public void ClosePopUpActivityIndicator()
        {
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
                return;
            }
            // 緊急時Webサイトダウンチェック
            if (CheckEmergencyWebsiteDown())
            {
                return;
            }

            // The null-conditional call skips a missing action, and clearing it afterwards stops a
            // later completion from running an old action again.
            _sendCompletelytActionAI006?.Invoke();
            _sendCompletelytActionAI006 = null;
        }
        #endregion
    }
}
