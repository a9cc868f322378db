/*
 * Sends web API requests for a page, each picked by a key into Constant.WebApiIdCollection and
 * sent through the base CommunicateDuringInitializationProcess. The AI-006 request stores the
 * caller's action and routes the reply through a private callback, which runs that action only
 * when three base checks all return false. AI-421 and AI-409 pass the caller's action straight to
 * the base call. Callers close the activity indicator through ClosePopUpActivityIndicator.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using System;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS302
{
    /// <summary>
    /// Model of IDiInformationLinkPage
    /// </summary>
    public class IDiInformationLinkPageModel : BusinessModel
    {

        /// <summary>
        /// 送信後イベント
        /// </summary>
        private Action _sendCompletelytActionAI006;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aVm">VM</param>
        /// <param name="ModelId">Model id</param>
        public IDiInformationLinkPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            base.ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// APIリクエスト処理
        /// </summary>
        public void BusinessInitializationProcessing(Action aFunction)
        {
            // Stored rather than passed on so the callback can gate it; a second call before the
            // reply arrives replaces the earlier action.
            _sendCompletelytActionAI006 = aFunction;
            // 処理中ポップアップ表示
            base.DoShowPopUpActivityIndicator();
            // リクエスト送信
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackBusinessInitializationProcessing);
        }

        /// <summary>
        /// 予約詳細
        /// </summary>
        /// <param name="aFunction"></param>
        public void ReserveDetailProcessing(Action aFunction)
        {
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-421"], aFunction);
        }

        /// <summary>
        /// 関連資料
        /// </summary>
        /// <param name="aFunction"></param>
        public void IDiRelationProcessing(Action aFunction, bool showWaitPage)
        {
            // When false, the caller decides whether a wait popup appears.
            if (showWaitPage)
            {
                // 処理中ポップアップ表示
                base.DoShowPopUpActivityIndicator();
            }

            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-409"], aFunction);
        }

        /// <summary>
        /// APIリクエスト処理後コールバック
        /// </summary>
        private void CallBackBusinessInitializationProcessing()
        {
            base.DoShowPopUpActivityIndicator();
            // Any check returning true ends the callback early, leaving the stored action neither
            // run nor cleared.
            if (base.CheckClosingTime())
            {
                return;
            }
            if (base.CheckEmergencyWebsiteDown())
            {
                return;
            }
            if (base.CheckDtaScrsttConsistency())
            {
                return;
            }
            _sendCompletelytActionAI006?.Invoke();
            // Cleared after running so a repeated callback does not invoke it twice.
            _sendCompletelytActionAI006 = null;
        }

        public void ClosePopUpActivityIndicator()
        {
            base.DoClosePopUpActivityIndicator();
        }
    }
}
