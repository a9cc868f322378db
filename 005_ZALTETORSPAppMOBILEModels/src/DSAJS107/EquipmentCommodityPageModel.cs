/*
 * Starts web API exchanges for a page and runs a caller-supplied action after each one through
 * paired private callbacks. Each public request method stores its action in its own field,
 * sometimes resets the local DtcIfdata store, and passes an API ID from
 * Constant.WebApiIdCollection plus a callback to the base communication routine. Each callback
 * invokes its stored action and then clears it. CheckDtuPoints stands apart and only reads the
 * stored points data.
 */
#region Using Directives

using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

#endregion

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    public class EquipmentCommodityPageModel : BusinessModel
    {
        #region Properties
        private EquipmentCommodityPageViewModel vmInstance;
        /// <summary>
        /// Each request has its own action field, so a pending AI-006, AI-301 or AI-311 action is
        /// not overwritten by a different request.
        /// </summary>
        private Action _sendCompletelytActionAI006;
        private Action _sendCompletelytActionAI301;
        private Action _sendCompletelytActionAI301_2;
        private Action _sendCompletelytActionAI311;
        #endregion

        #region Constructors
        public EquipmentCommodityPageModel(ViewModelBase aVm, string ModelId = "")
                : base(aVm, ModelId)
        {
            // The as cast yields null rather than throwing when aVm is another view model type.
            vmInstance = aVm as EquipmentCommodityPageViewModel;
            ModelBaseScreenId = ModelId;

        }
        #endregion

        #region MethodsProcessing
        public void BusinessInitializationProcessing(Action aFunction)
        {
            // 送信完了後に取り出す処理を保持する
            _sendCompletelytActionAI006 = aFunction;

            // The indicator is shown before the store reset and the request are issued.
            DoShowPopUpActivityIndicator();
            /**operationLog取得*/
            var lastOperationLog = localDataStore.GetDataStore<DtcIfdata>().OperationLog;
            /**operationLogのみ再設定*/
            var dtcData = new DtcIfdata();
            /**中身を設定しておく*/
            dtcData.OperationLog = lastOperationLog;
            // Replaces the stored DtcIfdata with a fresh instance that carries only the previous
            // OperationLog, dropping any other data from earlier exchanges.
            localDataStore.SetDataStore(dtcData);
            // 初期化通信処理
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackBusinessInitializationProcessing);
        }

        public void CallWebApi(Action aFunction)
        {
            // 送信完了後に取り出す処理を保持する
            _sendCompletelytActionAI301 = aFunction;
            // Unlike CallWebApi301Calculate, this does not reset DtcIfdata, so the current stored
            // data is kept.
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-301"], CallBackShowCalculate);
        }

        public void CallWebApi301Calculate(Action aFunction)
        {
            // 送信完了後に取り出す処理を保持する
            _sendCompletelytActionAI301_2 = aFunction;

            /**AI-301（見積計算API）*/
            /**operationLog取得*/
            var lastOperationLog = localDataStore.GetDataStore<DtcIfdata>().OperationLog;
            /**operationLogのみ再設定*/
            var dtcData = new DtcIfdata();
            /**中身を設定しておく*/
            dtcData.OperationLog = lastOperationLog;
            localDataStore.SetDataStore(dtcData);

            // Uses CallBackShowCalculate2, so the action from this call and the one from
            // CallWebApi run independently.
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-301"], CallBackShowCalculate2);
        }

        public void CallWebApi311(Action aFunction)
        {
            // 送信完了後に取り出す処理を保持する
            _sendCompletelytActionAI311 = aFunction;

            // A full reset: unlike the AI-006 and AI-301 paths, the OperationLog is not carried
            // over.
            localDataStore.SetDataStore(new DtcIfdata());

            // OperationMode "5" selects AI-311_C and every other value selects AI-311; both finish
            // in CallBackShowCalculateSoki.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5")
            {
                // 管理者スタートの場合は専用API
                CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-311_C"], CallBackShowCalculateSoki);
            }
            else
            {
                // 見積結果取得
                CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-311"], CallBackShowCalculateSoki);
            }
        }

        public string CheckDtuPoints()
        {
            // ポイント有効期限確認
            if (localDataStore.GetDataStore<DtuPoints>().Expires == EnumProccessor.EnumToString(ePointExpires.CountUp))
            {
                // The error code "8020" is recorded in the screen state before the comment text
                // "018076" is looked up.
                localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = "8020";
                var tmpCommentStore = localDataStore.GetDataStore<MOBILE.Common.DataStore.Setting.CommentSetting>();

                // ポイント有効期限切れのエラーコード
                return tmpCommentStore.GetCommentStore("018076");
            }
            // An empty string means Expires held any value other than CountUp.
            return string.Empty;
        }
        #endregion

        #region Testable Methods
        private void CallBackBusinessInitializationProcessing()
        {
            // If any base check returns true, the action is neither invoked nor cleared, so it
            // stays stored until the next call replaces it.
            if (base.CheckClosingTime()) { return; }
            if (base.CheckEmergencyWebsiteDown()) { return; }
            if (base.CheckDtaScrsttConsistency()) { return; }
            _sendCompletelytActionAI006?.Invoke();
            // Clearing after invoking means a repeated callback does nothing.
            _sendCompletelytActionAI006 = null;
        }
        private void CallBackShowCalculate()
        {
            _sendCompletelytActionAI301?.Invoke();
            _sendCompletelytActionAI301 = null;
        }

        private void CallBackShowCalculate2()
        {
            _sendCompletelytActionAI301_2?.Invoke();
            _sendCompletelytActionAI301_2 = null;
        }
        private void CallBackShowCalculateSoki()
        {
            _sendCompletelytActionAI311?.Invoke();
            _sendCompletelytActionAI311 = null;
        }
        #endregion

    }

}
