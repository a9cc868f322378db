/*
 * Model for the QR subscription confirmation screen. It issues web API calls through the base
 * class's initialization-time communication routine, looking up each API by its key in
 * Constant.WebApiIdCollection. Most wrappers hand the caller's completion action straight to that
 * routine. The server-date call (AI-006) instead stores the action in a field and routes
 * completion through a private callback. That callback runs the closing-time and emergency-stop
 * checks first and invokes the stored action only when both pass. The field holds a single action,
 * so a second date call replaces whatever action was stored before.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172
{
    /// <summary>
    /// QRお申込み確認画面のモデルクラス
    /// </summary>
    public class QRConfirmSubscriptionPageModel : BusinessModel
    {
        // IoTサーバ日付取得完了処理
        private Action? _sendCompletelytActionAI006 = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aVm">ViewModelのインスタンス</param>
        /// <param name="ModelId">画面モデルID</param>
        public QRConfirmSubscriptionPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            // Records the screen ID on this model as well as passing it to the base constructor.
            this.ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// IoTサーバの日付取得
        /// </summary>
        /// <param name="aFunction">データ取得完了時に実行するメソッド</param>
        public void CallGetServerBusinessDate(Action aFunction)
        {
            // Must be stored before the request starts, because the callback reads this field when
            // AI-006 finishes.
            _sendCompletelytActionAI006 = aFunction;
            // Completion is routed to CallBackGetServerBusinessDate rather than to aFunction, so
            // the checks there decide whether the caller's follow-up runs.
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackGetServerBusinessDate);
        }

        /// <summary>
        /// 会員管理情報照会（AI-114）APIコールメソッド
        /// </summary>
        /// <param name="aFunction">データ取得完了時に実行するメソッド</param>
        public void CallApiGetMembershipManagementInformation(Action aFunction)
        {
            // The caller's action goes straight to the base routine, without the extra checks that
            // the AI-006 callback applies. The wrappers below follow the same pattern with
            // different API keys.
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-114"], aFunction);
        }

        /// <summary>
        /// API【AI-306】大宮区間定期提示番号照会(MaaS)APIコールメソッド
        /// </summary>
        /// <param name="aFunction">データ取得完了時に実行するメソッド</param>
        public void CallApiCheckOtokyuMenberNumber(Action aFunction)
        {
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-306"], aFunction);
        }

        /// <summary>
        /// MaaS予約者情報未登録の元予約情報存在確認（AI-401）
        /// </summary>
        /// <param name="aFunction">データ取得完了時に実行するメソッド</param>
        public void CallApiResevationRelation(Action aFunction)
        {
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-401"], aFunction);
        }

        /// <summary>
        /// 事前予約申込（AI-403）APIコールメソッド
        /// </summary>
        /// <param name="aFunction">データ取得完了時に実行するメソッド</param>
        public void CallApiJizenYoyakuMoshikomi(Action aFunction)
        {
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-403"], aFunction);
        }

        /// <summary>
        /// 予約変更（AI-422）APIコールメソッド
        /// </summary>
        /// <param name="aFunction">データ取得完了時に実行するメソッド</param>
        public void CallApiYoyakuChange(Action aFunction)
        {
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-422"], aFunction);
        }

        /// <summary>
        /// 払戻見込み（AI-423）APIコールメソッド
        /// </summary>
        /// <param name="aFunction">データ取得完了時に実行するメソッド</param>
        public void CallApiHaraimodoshi(Action aFunction)
        {
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-423"], aFunction);
        }

        /// <summary>
        /// 取消（AI-408）APIコールメソッド
        /// </summary>
        /// <param name="aFunction">データ取得完了時に実行するメソッド</param>
        public void CallApiCancellation(Action aFunction)
        {
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-408"], aFunction);
        }

        /// <summary>
        /// 購入(AI-407)APIコールメソッド
        /// </summary>
        /// <param name="aFunction">データ取得完了時に実行するメソッド</param>
        public void CallApiPurchase(Action aFunction)
        {
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-407"], aFunction);
        }

        /// <summary>
        /// 【AI-006】情報案内サーバ日付取得終了処理
        /// </summary>
        private void CallBackGetServerBusinessDate()
        {
            // 時間外エラー判定
            if (CheckClosingTime())
            {
                // Returning here leaves the stored action uninvoked and still held in the field.
                return;
            }

            // システム停止エラー判定
            if (CheckEmergencyWebsiteDown())
            {
                return;
            }

            // AI-006処理が終了直後、登録された処理を継続
            _sendCompletelytActionAI006?.Invoke();

            // Cleared after invocation so that a later completion of this callback cannot run the
            // same action again.
            _sendCompletelytActionAI006 = null;
        }
    }
}
