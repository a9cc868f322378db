/*
 * Drives the start-up of the adult membership number input screen. Initialization shows the
 * activity indicator, clears stored data and requests the current business date through the AI-006
 * Web API. When the response callback runs, three checks can stop the flow; only if all pass does
 * the action handed to initialization run, once. The indicator is closed separately through a
 * public method.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using System;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS111
{
    /// <summary>
    /// 4.9.1 成人用会員番号入力画面データクラス
    /// </summary>
    internal class InputAdultHolidayClubMembershipNumberPageModel : BusinessModel
    {
        #region パブリック関数
        /// <summary>
        /// [クラス初期化]
        /// </summary>
        /// <param name="aVm">画面間のRegistHandleメソッドを持っているViewModel</param>
        /// <param name="ModelId">該当ソースモデルのクラス名</param>
        public InputAdultHolidayClubMembershipNumberPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            // Records the model id as the base screen id as well.
            base.ModelBaseScreenId = ModelId;
        }
        #endregion

        #region プライベート変数
        /// <summary>現在営業日を正常に取得した後に実施するアクション(AI-006)</summary>
        private Action _sendCompletelytActionAI006;
        #endregion

        #region アルゴリズム関数（パブリック関数）

        /// <summary>
        /// [事前処理]
        /// </summary>
        /// <param name="aFunction">情報が正常に取得できた返却用アクション</param>
        public void BusinessInitializationProcessing(Action aFunction)
        {
            // Stored before the request so the callback can find it; a later call replaces any
            // action still pending.
            _sendCompletelytActionAI006 = aFunction;

            DoShowPopUpActivityIndicator();

            localDataStore.ClearDtcIfDataByLeavingOperationLog();

            //現在営業日を取得し、取得後のコールバックを設定
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackGetServerBusinessDate);
        }

        /// <summary>
        /// Webapiサーバの現在のシステム日付を取得後のコールバック登録
        /// </summary>
        private void CallBackGetServerBusinessDate()
        {
            // 閉局時間チェック
            if (CheckClosingTime())
            {
                // A true result from any check returns early, leaving the stored action uninvoked
                // and still held.
                return;
            }
            // 緊急時WebサイトダウンチェックAPI
            if (CheckEmergencyWebsiteDown())
            {
                return;
            }
            // DTA-SCRSTT整合性ＮＧチェック
            if (CheckDtaScrsttConsistency())
            {
                return;
            }

            // 現在営業日を正常に取得した後に実施するアクションを実行
            _sendCompletelytActionAI006?.Invoke();
            // Cleared after running so a later callback does not invoke the same action again.
            _sendCompletelytActionAI006 = null;
        }

        /// <summary>
        /// ポップアップ解除設定
        /// </summary>
        public void RequestClosePopUpActivityIndicator()
        {
            // Lets the caller close the indicator opened during initialization.
            DoClosePopUpActivityIndicator();
        }
        #endregion
    }
}
