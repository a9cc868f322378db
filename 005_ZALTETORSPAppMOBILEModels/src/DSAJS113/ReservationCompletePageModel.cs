/*
 * Drives the reservation-complete screen's server calls: each public request method shows the
 * popup activity indicator and then asks the base BusinessModel to call one Web API, found by key
 * in Constant.WebApiIdCollection, passing a callback to run when that call returns. Most methods
 * pass the caller's action straight through. The AI-006, AI-802_P and AI-409 calls instead store
 * the caller's actions in fields and pass one of this class's own callbacks, so checks can run
 * first or a different outcome can be chosen. BusinessErrorHandling reads the same fields to route
 * AI-802 and AI-409 errors, and a stored action is cleared once it has fired.
 */
using System;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113
{
    public class ReservationCompletePageModel : BusinessModel
    {
        /// <summary>
        /// Actions held between starting a request and its result; each is set by the method that
        /// starts its call and read by a callback or by BusinessErrorHandling.
        /// </summary>
        private Action _sendCompletelytActionAI006;
        private Action _sendCompletelytActionAI802;
        private Action _sendCompletelytActionAI409;
        /// <summary>
        /// AI-409 keeps three outcomes: success, a general error, and one specific error pattern
        /// that BusinessErrorHandling picks out.
        /// </summary>
        private Action _sendCompletelytActionAI409Error;
        private Action _sendCompletelytActionAI409SpecialError;
        /// <summary>
        /// Also copies the model id into ModelBaseScreenId.
        /// </summary>
        public ReservationCompletePageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            ModelBaseScreenId = ModelId;
        }
        public void BusinessInitializationProcessing(Action aFunction)
        {
            // Saved rather than passed on, so CallBackBusinessInitializationFirstProcessing can
            // run the closing-time and emergency checks before it.
            _sendCompletelytActionAI006 = aFunction;
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackBusinessInitializationFirstProcessing);
        }

        /// <summary>
        /// 決済処理
        /// </summary>
        /// <param name="aFunction"></param>
        public void ThePaymentProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["WEB-002"], aFunction);
        }

        /// <summary>
        /// 決済処理(変更用)
        /// </summary>
        /// <param name="aFunction"></param>
        public void ThePaymentChangeProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            // Same API key as ThePaymentProcessing, but the call goes through the base method
            // InitializationProcessForcedAccessTokenRefresh instead of
            // CommunicateDuringInitializationProcess.
            InitializationProcessForcedAccessTokenRefresh(Constant.WebApiIdCollection["WEB-002"], aFunction);
        }

        /// <summary>
        /// 決済処理(早期予約)
        /// 日時変更の場合は変更用の決済APIを使用する
        /// </summary>
        /// <param name="aFunction"></param>
        public void ThePaymentProcessingSokiYoyaku(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            // Uses the WEB-002_CHG key only when IsChangeDateTime holds: OperationMode "5" with
            // JoshahenkoKbn "1" takes this branch, while OperationMode "5" with JoshahenkoKbn "0"
            // uses WEB-002.
            if (IsChangeDateTime())
            {
                CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["WEB-002_CHG"], aFunction);
            }
            else
            {
                CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["WEB-002"], aFunction);
            }
        }

        /// <summary>
        /// 操作モードが5かつ乗車変更区分が1の場合
        /// </summary>
        /// <returns></returns>
        bool IsChangeDateTime()
        {
            // Reads the screen-state store; both fields are compared as strings, so only the exact
            // texts "5" and "1" make this return true.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            if (dtaScrStt.OperationMode == "5" && 
                dtaScrStt.JoshahenkoKbn == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 予約変更処理
        /// </summary>
        /// <param name="aFunction"></param>
        public void ReservationChangeProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            // Like ThePaymentChangeProcessing, this goes through the base method
            // InitializationProcessForcedAccessTokenRefresh.
            InitializationProcessForcedAccessTokenRefresh(Constant.WebApiIdCollection["AI-422"], aFunction);
        }

        /// <summary>
        /// 窓口購入処理　予約・空席確認用処理
        /// 購入手続き処理（予約）／購入手続き処理（空席）
        /// </summary>
        /// <param name="aFunction"></param>
        public void PurchaseProcedureOrAdvanceReservationProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-406"], aFunction);
        }

        /// <summary>
        /// 窓口購入処理　指定席用処理
        /// </summary>
        /// <param name="aFunction"></param>
        public void PurchaseProcedureOrNightReservationProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-405"], aFunction);
        }

        /// <summary>
        /// 乗継ギフト券照会　乗継予約／空席確認用処理
        /// </summary>
        /// <param name="aFunction"></param>
        public void TrainReservationOrAdvanceReservationProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-410"], aFunction);
        }

        /// <summary>
        /// 窓口購入処理　購入手続き処理（予約）／購入手続き処理（未完了返金／払戻時）
        /// </summary>
        /// <param name="aFunction"></param>
        public void PurchaseProcedureOrUncompletedReturnProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-407"], aFunction);
        }

        /// <summary>
        /// 乗継ギフト券照会　乗継予約／連番チケットレス指定席券ギフトおよびギフト利用台数情報処理
        /// </summary>
        /// <param name="aFunction"></param>
        public void TrainReservationOrUtrokeUnitProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-400"], aFunction);
        }

        /// <summary>
        /// 払戻処理
        /// </summary>
        /// <param name="aFunction"></param>
        public void RefundProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-423"], aFunction);
        }

        /// <summary>
        /// 予約取消処理
        /// </summary>
        /// <param name="aFunction"></param>
        public void TheReservationCancellationProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-424"], aFunction);
        }

        /// <summary>
        /// 決済方法変更
        /// </summary>
        /// <param name="aFunction"></param>
        public void ThePaymentMethodChangeProcessing(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-427"], aFunction);
        }

        /// <summary>
        /// よく使う定期情報更新
        /// </summary>
        /// <param name="aFunction"></param>
        public void PutUpdateFaroviteProcessing(Action aFunction)
        {
            // Saved so the reply callback, or BusinessErrorHandling on an AI-802 error, can find
            // and run it.
            _sendCompletelytActionAI802 = aFunction;
            DoShowPopUpActivityIndicator();
            // Because Action takes no arguments, this method group binds to the parameterless
            // overload below, so this is not a recursive call.
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-802_P"], PutUpdateFaroviteProcessing);
        }

        public void IDiPeggingProcessing(Action aFunction, Action aFunctionError, Action aFunctionSpecialError)
        {
            // All three outcomes are stored together; whichever path fires, the success callback
            // or BusinessErrorHandling clears all three, so a later reply cannot run a stale one.
            _sendCompletelytActionAI409 = aFunction;
            _sendCompletelytActionAI409Error = aFunctionError;
            _sendCompletelytActionAI409SpecialError = aFunctionSpecialError;
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-409"], CallBackIDiPeggingProcessing);
        }

        public void PutUpdateFaroviteProcessing()
        {
            // Runs the saved action once and clears it; with no saved action this does nothing.
            _sendCompletelytActionAI802?.Invoke();
            _sendCompletelytActionAI802 = null;
        }

        public void CallBackIDiPeggingProcessing()
        {
            _sendCompletelytActionAI409?.Invoke();
            _sendCompletelytActionAI409 = null;
            _sendCompletelytActionAI409Error = null;
            _sendCompletelytActionAI409SpecialError = null;
        }
        public void CallBackBusinessInitializationFirstProcessing()
        {
            // When either base check returns true, the saved AI-006 action is not run and stays in
            // the field until the next BusinessInitializationProcessing replaces it.
            if (CheckClosingTime())
            {
                return;
            }
            if (CheckEmergencyWebsiteDown())
            {
                return;
            }
            _sendCompletelytActionAI006?.Invoke();
            _sendCompletelytActionAI006 = null;
        }
        /// <summary>
        /// Public wrapper so the page can close the indicator that each request method opens.
        /// </summary>
        public void ClosePopUpActivityIndicator()
        {
            DoClosePopUpActivityIndicator();
        }

        protected override void BusinessErrorHandling(int aErrorCode, string aApiCode, string aHttpStatosCd)
        {
            // Only when an AI-802 action is still saved is the error treated like success: that
            // same action runs and base handling is skipped; AI-802 with no saved action falls
            // through to the base call.
            if (aApiCode == "AI-802" && _sendCompletelytActionAI802 != null)
            {
                _sendCompletelytActionAI802?.Invoke();
                _sendCompletelytActionAI802 = null;
                return;
            }
            else if (aApiCode == "AI-409")
            {
                // Reads the interface data stored for the reply; only when all four fields match
                // is the special-error action run instead of the general one.
                DtcIfdata localIf = localDataStore.GetDataStore<DtcIfdata>();
                if (localIf.Ans == "4" &&
                    localIf.Cupid == "ｾ" &&
                    localIf.Moid == "K" &&
                    localIf.AnsCode == "106C")
                {
                    _sendCompletelytActionAI409SpecialError?.Invoke();
                    _sendCompletelytActionAI409 = null;
                    _sendCompletelytActionAI409Error = null;
                    _sendCompletelytActionAI409SpecialError = null;
                    return;
                }

                // Any other AI-409 error runs the general error action; in both AI-409 branches
                // base handling is skipped and all three fields are cleared.
                _sendCompletelytActionAI409Error?.Invoke();
                _sendCompletelytActionAI409 = null;
                _sendCompletelytActionAI409Error = null;
                _sendCompletelytActionAI409SpecialError = null;
                return;
            }
            // Errors from every other API, and AI-802 with no saved action, get the base class's
            // handling.
            base.BusinessErrorHandling(aErrorCode, aApiCode, aHttpStatosCd);
        }
    }
}
