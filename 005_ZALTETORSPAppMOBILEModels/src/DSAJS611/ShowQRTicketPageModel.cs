/*
 * Runs the web API calls behind the QR ticket screen: common initial processing and server
 * business date (both AI-006), purchase history list (AI-420), reservation detail (AI-421) and QR
 * code retrieval (AI-428). Each public method stores the caller's Action in a field for that API
 * and prepares the local data store. It then starts the call through
 * CommunicateDuringInitializationProcess with a private callback, and that callback runs the
 * stored Action and clears the field. Because there is one field per API, a second request started
 * before the first completes replaces the pending Action. The two AI-006 methods share a single
 * field.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui;
using System;
using static System.Net.Mime.MediaTypeNames;



namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    public class ShowQRTicketPageModel : BusinessModel
    {
        Action _sendCompletelytActionAI006;
        Action _sendCompletelytActionAI420;
        Action _sendCompletelytActionAI421;
        Action _sendCompletelytActionAI428;

        /// <summary>
        /// ModelId defaults to an empty string and is passed to the base constructor as well as
        /// stored.
        /// </summary>
        public ShowQRTicketPageModel(ViewModelBase aVm, String ModelId = "") : base(aVm, ModelId)
        {
            this.ModelBaseScreenId = ModelId;//ModelId属性　 BaseModelにプロパティがあります　Webapiで使用するデータに必要
        }

        /// <summary>
        /// AI-006 共通初期処理
        /// </summary>
        public void BusinessInitializationProcessing(Action aFunction)
        {
            _sendCompletelytActionAI006 = aFunction;
            // No callback in this class closes the loading indicator shown here.
            // RequestClosePopUpActivityIndicator is the way to close it.
            DoShowPopUpActivityIndicator();

            localDataStore.ClearDtcIfDataByLeavingOperationLog();

            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackCommonInitializationProcessing);
        }

        /// <summary>
        /// AI-006 サーバ営業日取得
        /// </summary>
        public void GetServerBusinessDateProcessing(Action aFunction)
        {
            _sendCompletelytActionAI006 = aFunction;
            DoShowPopUpActivityIndicator();
            localDataStore.ClearDtcIfDataByLeavingOperationLog();

            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackServerBusinessDateProcessing);
        }

        /// <summary>
        /// AI-006 共通初期処理 コールバック
        /// </summary>
        private void CallBackCommonInitializationProcessing()
        {
            // When CheckClosingTime returns true, the callback returns without running or clearing
            // the stored Action, so that Action stays pending until the field is next overwritten.
            if (CheckClosingTime())
            {
                return;

            }

            var action = _sendCompletelytActionAI006;
            // Cleared before invoking so a repeated callback cannot run the same action twice.
            _sendCompletelytActionAI006 = null;
            action?.Invoke();
        }

        /// <summary>
        /// AI-006 サーバ営業日取得
        /// </summary>
        private void CallBackServerBusinessDateProcessing()
        {
            // Unlike the common initialization callback, this one skips the closing-time check and
            // clears the field only after the Action returns. An Action stored during that call is
            // therefore cleared as well. The AI-420, AI-421 and AI-428 callbacks follow the same
            // order.
            _sendCompletelytActionAI006?.Invoke();
            _sendCompletelytActionAI006 = null;
        }

        /// <summary>
        /// AI-420 購入履歴一覧照会
        /// </summary>
        public void CallApiGetPurchaseHistoryListData(Action aFunction)
        {

            // Unlike the other calls, this one shows no loading indicator. It also replaces the
            // whole DtcIfdata in the store with a new instance instead of calling
            // ClearDtcIfDataByLeavingOperationLog.
            _sendCompletelytActionAI420 = aFunction;

            // 送受信データクリア
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-420"], CallBackGetPurchaseHistoryList);
        }

        /// <summary>
        /// AI-420 購入履歴一覧照会　コールバック
        /// </summary>
        private void CallBackGetPurchaseHistoryList()
        {

            _sendCompletelytActionAI420?.Invoke();
            _sendCompletelytActionAI420 = null;
        }

        /// <summary>
        /// AI-421 予約詳細照会 
        /// </summary>
        public void CallApiGetReservationDetail(Action aFunction)
        {
            // Shows no loading indicator, so an indicator left open by an earlier call stays as it
            // is.
            _sendCompletelytActionAI421 = aFunction;
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-421"], CallBackGetReservationDetails);
        }

        /// <summary>
        /// AI-421 予約詳細照会　コールバック
        /// </summary>
        private void CallBackGetReservationDetails()
        {

            _sendCompletelytActionAI421?.Invoke();
            _sendCompletelytActionAI421 = null;
        }

        /// <summary>
        /// AI-428 QRコード取得 
        /// </summary>
        public void CallApiGetQrcode(Action aFunction)
        {
            _sendCompletelytActionAI428 = aFunction;

            DoShowPopUpActivityIndicator();

            localDataStore.ClearDtcIfDataByLeavingOperationLog();

            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-428"], CallBackGetQrcode);
        }

        /// <summary>
        /// AI-428 QRコード取得　コールバック
        /// </summary>
        private void CallBackGetQrcode()
        {

            _sendCompletelytActionAI428?.Invoke();
            _sendCompletelytActionAI428 = null;
        }

        /// <summary>
        /// PopUp表示 ローディング中非表示
        /// </summary>
        public void RequestClosePopUpActivityIndicator()
        {
            DoClosePopUpActivityIndicator();
        }
    }
}
