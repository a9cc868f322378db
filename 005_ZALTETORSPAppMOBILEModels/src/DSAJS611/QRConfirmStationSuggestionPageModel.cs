/*
 * Runs the communication for the processing-station candidate screen.
 * BusinessInitializationProcessing shows the busy indicator, keeps the caller's callback and
 * starts AI-006. When AI-006 completes, the callback runs only if the same-day closing-time check
 * does not stop it. Error code -580 goes to the callback set by SetErrorCallBack; all other errors
 * go to the base handling.
 */
using System;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS611-001 処理駅候補確認画面のModelクラス
    /// </summary>
    public class QRConfirmStationSuggestionPageModel : BusinessModel
    {
        // AI-006完了時Callback
        private Action _sendCompletelytActionAI006;

        // エラー時Callback
        private Action _sendCompletelytActionAI520Error;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="aVm">親となるViewModel</param>
        /// <param name="ModelId">ModelBaseのステータス管理に使うID</param>
        public QRConfirmStationSuggestionPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// 共通_画面初期表示処理の通信呼び出し(表示中ポップアップ)
        /// </summary>
        public void BusinessInitializationProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            _sendCompletelytActionAI006 = aFunction;
            // Operation-log data in the store is cleared before AI-006 is sent.
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackCheckClosingTime);
        }

        // 共通_画面初期表示処理の完了時に実行
        private void CallBackCheckClosingTime()
        {
            // 当日運用終了確認ダイアログ
            if (CheckClosingTime())
                return;
            _sendCompletelytActionAI006?.Invoke();
            // Cleared after running, so a later completion does not call the same action again.
            _sendCompletelytActionAI006 = null;
        }

        /// <summary>
        /// エラー時Callback
        /// </summary>
        public void SetErrorCallBack(Action aFunction)
        {
            _sendCompletelytActionAI520Error = aFunction;
        }

        /// <summary>
        /// エラー発生時の処理（AI-520 の -580 は画面側のエラー処理へ）
        /// </summary>
        protected override void BusinessErrorHandling(int aErrorCode, string aApiCode, string aHttpStatosCd)
        {
            // When no error callback is set, -580 also falls through to base handling.
            if (aErrorCode == -580 && _sendCompletelytActionAI520Error != null)
            {
                // The callback is dispatched to the app's dispatcher and cleared there, so one
                // SetErrorCallBack gives at most one call.
                Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(() =>
                {
                    _sendCompletelytActionAI520Error?.Invoke();
                    _sendCompletelytActionAI520Error = null;
                });
                return;
            }
            base.BusinessErrorHandling(aErrorCode, aApiCode, aHttpStatosCd);
        }
    }
}
