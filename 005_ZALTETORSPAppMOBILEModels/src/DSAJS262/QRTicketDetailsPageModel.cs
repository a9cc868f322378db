/*
 * Runs the QR ticket detail screen's API calls through the inherited
 * CommunicateDuringInitializationProcess, looking each API id up in WebApiIdCollection. For
 * AI-006, AI-007 and AI-421, the caller's callback is stored in a dedicated field and completion
 * goes through a private method that invokes and then clears it. Each field therefore holds one
 * pending callback, and calling again before completion replaces the earlier one. AI-428 passes
 * its callback straight through and shows the activity indicator first.
 */
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using System;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    public class QRTicketDetailsPageModel : BusinessModel
    {
        private Action _sendCompletelytActionAI006;
        private Action _sendCompletelytActionAI007;
        private Action _sendCompletelytActionAI421;

        public QRTicketDetailsPageModel(ViewModelBase aVm, string ModelId = "")
        : base(aVm, ModelId)
        {
            // The screen id defaults to an empty string when the caller passes no ModelId.
            ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// 業務初期化処理
        /// </summary>
        public void BusinessInitializationProcessing(Action aFunction)
        {
            _sendCompletelytActionAI006 = aFunction;

            localDataStore.ClearDtcIfDataByLeavingOperationLog();

            //通信共通処理【AI-006】
            CommunicateDuringInitializationProcess(
                BusinessCommon.Share.Constant.WebApiIdCollection["AI-006"],
                CallBackBusinessInitializationProcessing);
        }

        /// <summary>
        /// 通信共通処理【AI-007】
        /// </summary>
        public void CallApiGetUrlEncryption(Action aFunction)
        {
            _sendCompletelytActionAI007 = aFunction;
            // Before the AI-007 request, a new DtcIfdata instance replaces whatever the local data
            // store held. AI-421 and AI-428 do the same, while AI-006 uses
            // ClearDtcIfDataByLeavingOperationLog instead.
            localDataStore.SetDataStore(new DtcIfdata());
            CommunicateDuringInitializationProcess(
                BusinessCommon.Share.Constant.WebApiIdCollection["AI-007"], () =>
                {
                    this.CallBackGetUrlEncryption();
                });
        }

        /// <summary>
        /// 通信処理【AI-421】 予約明細情報の取得
        /// </summary>
        public void CallApiGetReservationDetail(Action aFunction)
        {
            _sendCompletelytActionAI421 = aFunction;

            localDataStore.SetDataStore(new DtcIfdata());
            CommunicateDuringInitializationProcess(
                BusinessCommon.Share.Constant.WebApiIdCollection["AI-421"], () =>
                {
                    this.CallBackGetReservationDetails();
                });
        }

        /// <summary>
        /// 通信共通処理【AI-428】QR入場券発行
        /// </summary>
        public void CallApiQrIssue(Action function)
        {
            DoShowPopUpActivityIndicator();
            this.localDataStore.SetDataStore(new DtcIfdata());
            this.CommunicateDuringInitializationProcess(
                BusinessCommon.Share.Constant.WebApiIdCollection["AI-428"],
                function);
        }

        /// <summary>
        /// 業務初期処理完了後
        /// </summary>
        private void CallBackBusinessInitializationProcessing()
        {
            // When CheckClosingTime returns true, this returns before invoking or clearing the
            // stored callback. The callback then stays in the field until the next
            // BusinessInitializationProcessing call overwrites it.
            if (CheckClosingTime()) return;


            _sendCompletelytActionAI006?.Invoke();
            // Clearing the field after the invoke keeps a repeated completion from running the
            // same callback twice.
            _sendCompletelytActionAI006 = null;
        }

        /// <summary>
        /// AI-007 の通信を実行した後の処理です。
        /// </summary>
        private void CallBackGetUrlEncryption()
        {
            _sendCompletelytActionAI007?.Invoke();
            _sendCompletelytActionAI007 = null;
        }

        /// <summary>
        /// 予約明細情報の取得 を実行した後の処理です。
        /// </summary>
        private void CallBackGetReservationDetails()
        {
            _sendCompletelytActionAI421?.Invoke();
            _sendCompletelytActionAI421 = null;
        }
    }
}
