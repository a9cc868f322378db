/*
 * Starts the web API calls of the car list screen: AI-006 for the business date at initialization
 * and AI-303 for vacant seat information on all cars. Both show the activity indicator and start
 * the request through CommunicateDuringInitializationProcess. For AI-006 the caller's action is
 * held and run only after the closing-time, emergency site-down and DTA-SCRSTT consistency checks
 * all pass. It is then cleared.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS109
{
    /// <summary>
    /// 号車一覧画面 Modelクラス
    /// </summary>
    public class SelectCarPageModel : BusinessModel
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
        public SelectCarPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// 業務共通初期処理（AI-006 サーバ業務日付取得）
        /// </summary>
        /// <param name="aFunction">正常終了時のアクション</param>
        public void BusinessInitializationProcessing(Action aFunction)
        {
            // Stored before the request so CallBackGetServerBusinessDate can run it once the
            // checks pass.
            _sendCompletelytActionAI006 = aFunction;
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackGetServerBusinessDate);
        }

        /// <summary>
        /// AI-303 座席マップ全号車空席情報取得
        /// </summary>
        /// <param name="aFunction">正常終了時のアクション</param>
        public void AllVehicleVacantSeatProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            // The action is passed straight through, so none of the AI-006 checks run before it.
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-303"], aFunction);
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
            // DTA-SCRSTT整合性ＮＧチェック
            if (CheckDtaScrsttConsistency())
            {
                // Unlike the seat map model, this callback also stops when the screen state data
                // fails its consistency check.
                return;
            }

            _sendCompletelytActionAI006?.Invoke();
            // Cleared after the call, so the stored action runs at most once for each AI-006
            // request.
            _sendCompletelytActionAI006 = null;
        }
        #endregion
    }
}
