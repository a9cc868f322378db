/*
 * Sends this screen's web API requests through the inherited
 * CommunicateDuringInitializationProcess, each keyed by an entry from Constant.WebApiIdCollection
 * and paired with a completion action. Only the AI-006 initialization path shows an activity
 * indicator first. It also routes completion through a private callback, which runs closing-time,
 * emergency-stop and screen-status checks before running the stored success action. The AI-114,
 * AI-111 and AI-153 calls pass the caller's action straight through, while AI-154 first awaits a
 * progress popup. The indicator is closed by a separate public call.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS301
{
    /// <summary>I/D番号情報入力画面のモデル。</summary>
    public class IDiInformationInputPageModel : BusinessModel
    {
        #region プロパティ
        /// <summary>
        /// Success action held between BusinessInitializationProcessing and its callback; it is
        /// cleared after running, so one initialization triggers it at most once.
        /// </summary>
        private Action _sendCompletelytActionAI006;
        #endregion

        #region メソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aVm">画面のVM</param>
        /// <param name="modelId">ビジネスモデルのID</param>
        /// <returns>なし</returns>
        public IDiInformationInputPageModel(ViewModelBase aVm, string modelId = "") : base(aVm, modelId)
        {
            // モデルIDを引き渡す
            base.ModelBaseScreenId = modelId;
        }

        /// <summary>
        /// 初期化交信時共通処理
        /// </summary>
        /// <param name="aFunction">成功時の遷移先画面を開く</param>
        /// <returns>なし</returns>
        public void BusinessInitializationProcessing(Action aFunction)
        {
            // Stored before the request starts so the callback can find it; a second call before
            // completion replaces the earlier action.
            _sendCompletelytActionAI006 = aFunction;
            // インジケーターを起動
            DoShowPopUpActivityIndicator();

            // 初期化交信時共通処理
            CommunicateDuringInitializationProcess(
                Constant.WebApiIdCollection["AI-006"],
                CallBackBusinessInitializationProcessing);
        }

        /// <summary>
        /// 利用者情報取得処理
        /// </summary>
        /// <param name="aFunction">処理終了後に処理するメソッド</param>
        /// <returns>なし</returns>
        public void GetRUserInfomationProcessing(Action aFunction)
        {
            // The caller's action is the completion itself, with none of the checks that the
            // AI-006 path applies.
            CommunicateDuringInitializationProcess(
                Constant.WebApiIdCollection["AI-114"],
                aFunction);
        }

        /// <summary>
        /// I/D更新処理
        /// </summary>
        /// <param name="aFunction">処理終了後に処理するメソッド</param>
        /// <returns>なし</returns>
        public void IDiUpdateProcessing(Action aFunction)
        {
            CommunicateDuringInitializationProcess(
                Constant.WebApiIdCollection["AI-111"],
                aFunction);
        }

        /// <summary>
        /// ID情報更新通知処理
        /// </summary>
        /// <param name="aFunction">処理終了後に処理するメソッド</param>
        /// <returns>なし</returns>
        public void JREIDInformationProcessing(Action aFunction)
        {
            CommunicateDuringInitializationProcess(
                Constant.WebApiIdCollection["AI-153"],
                aFunction);
        }

        /// <summary>
        /// モバイルSUICAリスト取得処理
        /// </summary>
        /// <param name="aFunction">処理終了後に処理するメソッド</param>
        /// <returns>なし</returns>
        public async void MobileSuicaInformationProcessing(Action aFunction)
        {
            // Awaits the popup push so the dialog is shown before the request begins; because the
            // method is async void, callers cannot await it or catch its exceptions.
            await MopupService.Instance.PushAsync(new ProgressDialogPage(""), true);
            CommunicateDuringInitializationProcess(
                Constant.WebApiIdCollection["AI-154"],
                aFunction);
        }

        /// <summary>
        /// 初期化交信時共通処理でコールバック処理
        /// </summary>
        /// <returns>なし</returns>
        private void CallBackBusinessInitializationProcessing()
        {
            // 営業時間外エラー
            if (CheckClosingTime())
            {
                // If any check reports a problem, the callback stops here and the stored action is
                // neither invoked nor cleared.
                return;
            }

            // 緊急停止エラーチェック
            if (CheckEmergencyWebsiteDown())
            {
                return;
            }

            // DSTR.SCRSTT不整合エラーの判定
            if (CheckDtaScrsttConsistency())
            {
                return;
            }

            // 処理成功
            _sendCompletelytActionAI006?.Invoke();
            // Cleared after invoking, so a later callback without a new
            // BusinessInitializationProcessing call does nothing.
            _sendCompletelytActionAI006 = null;
        }

        /// <summary>
        /// インジケーターを閉じる
        /// </summary>
        /// <returns>なし</returns>
        public void ClosePopUpActivityIndicator()
        {
            // Public wrapper that lets the view model close the indicator opened in
            // BusinessInitializationProcessing.
            DoClosePopUpActivityIndicator();
        }

        #endregion
    }
}
