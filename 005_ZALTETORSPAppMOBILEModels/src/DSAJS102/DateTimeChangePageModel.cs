/*
 * Backs a date/time change page by running two web API requests, AI-006 and AI-510, for the page.
 * Each request method stores the page's callback in its own field and resets the local data store.
 * It then hands an internal completion handler to CommunicateDuringInitializationProcess. That
 * handler runs the stored callback once and clears it. Only the AI-006 path shows the activity
 * indicator, and the page closes it through ReqDoClosePopUpActivityIndicator.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;


namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS102
{
    public class DateTimeChangePageModel:BusinessModel
    {
        #region defined variable

        private Action? _sendCompletelytActionAI006;
        #endregion
        private Action? _sendCompletelytActionAI510;

        public DateTimeChangePageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            ModelBaseScreenId = ModelId;
        }

        public void ReqDoClosePopUpActivityIndicator()
        {
            DoClosePopUpActivityIndicator();
        }

        public void CallGetServerBusinessDate(Action aFunction)
        {
            // Overwrites any callback still pending, so only the latest caller is notified.
            _sendCompletelytActionAI006 = aFunction;

            // 端末データ記憶域（ページ側からの記憶域抹消依頼）
            ILocalDataStoreExtends.ClearDtcIfDataByLeavingOperationLog(localDataStore);

            // インジケータ表示
            DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackCommonInitializationProcessing);
        }

        public void CallApiPointBalanceAcquisition(Action aFanction)
        {
            _sendCompletelytActionAI510 = aFanction;

            //前画面の記憶域をクリアする
            localDataStore.SetDataStore(new DtcIfdata());

            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-510"], CallBackPointBalanceAcquisitionProcess);
        }

        /// <summary>
        /// APIの実行が完了した時にAPIのコールバック関数から呼ばれる処理
        /// </summary>
        private void CallBackCommonInitializationProcessing()
        {
            //店舗管理時間かどうか
            if (CheckClosingTime())
            {
                // Returning here skips the page callback, which stays stored until the next call
                // overwrites it.
                return;
            }

            //緊急Webサイト閉鎖かどうか
            if (CheckEmergencyWebsiteDown())
            {
                return;
            }

            _sendCompletelytActionAI006?.Invoke();
            // Cleared so a repeated completion cannot invoke the page callback twice.
            _sendCompletelytActionAI006 = null;
        }
        private void CallBackPointBalanceAcquisitionProcess()
        {
            _sendCompletelytActionAI510?.Invoke();
            _sendCompletelytActionAI510 = null;
        }
    }
}
