/*
 * Model for the route search result page. It sends Web API requests through
 * CommunicateDuringInitializationProcess, looking up each request's ID in
 * Constant.WebApiIdCollection and passing the caller's callback to run afterwards. Initialization
 * first fetches the server business date and runs a series of checks; the action the caller
 * registered runs only when none of those checks stops the flow. Each search call replaces the
 * stored DtcIfdata with a fresh instance before sending its request.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    public class RouteSearchResultPageModel : BusinessModel
    {
        /// <summary>
        /// Holds the caller's action across the asynchronous AI-006 call. It is cleared after it
        /// runs, so one registration runs at most once.
        /// </summary>
        private Action _sendCompletelytActionAI006 = null;
        public RouteSearchResultPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// 業務初期化処理
        /// </summary>
        /// <param name="aFunction">遷移先のメソッド</param>
        public void BusinessInitializationProcessing(Action aFunction)
        {
            // 初期処理終了時に実行するメソッドを登録
            _sendCompletelytActionAI006 = aFunction;
            DoShowPopUpActivityIndicator();
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            // サーバ側からの業務日付取得
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackGetServerBusinessDate);
        }
        private void CallBackGetServerBusinessDate()
        {

            // The checks run in this order: closing time, then emergency outage, then DtaScrStt
            // consistency. When any check returns true, the method returns without running or
            // clearing the stored action.
            if (CheckClosingTime())
            {
                // 閉局（戻るorホーム画面）のダイアログ出力
                return;
            }

            if (CheckEmergencyWebsiteDown())
            {
                // 利用不可（戻るorホーム画面）のダイアログ出力
                return;
            }

            if (CheckDtaScrsttConsistency())
            {
                // 戻るダイアログ出力
                return;
            }
            // If no action was registered, nothing runs here.
            _sendCompletelytActionAI006?.Invoke();
            _sendCompletelytActionAI006 = null;
        }

        /// <summary>
        /// CP-156 指定した人数の乗車が可能かの判定
        /// </summary>
        public void CallApiCheckAdultNumber(Action aAction)
        {
            // Unlike the other two calls, this one does not open the activity indicator.
            localDataStore.SetDataStore(new DtcIfdata());
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-306"], aAction);
        }

        /// <summary>
        /// CP-140 経路探索-M
        /// </summary>
        public void CallApiRouteSearch(Action aAction)
        {
            DoShowPopUpActivityIndicator();
            localDataStore.SetDataStore(new DtcIfdata());
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-202"], aAction);
        }

        /// <summary>
        /// CP-157 先発の早い便を調べる/次便を調べる/前便を調べる
        /// </summary>
        public void CallApiEarlyProcessUnitInquiry(Action aAction)
        {
            DoShowPopUpActivityIndicator();
            localDataStore.SetDataStore(new DtcIfdata());
            // OperationMode "5" sends the AI-203_C request; any other value sends AI-203. Both use
            // the same callback.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5")
            {
                // CP-158 先発の早い便を調べる/次便を調べる/前便を調べる(再申し込みモード)
                CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-203_C"], aAction);
            }
            else
            {
                // CP-157 先発の早い便を調べる/次便を調べる/前便を調べる
                CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-203"], aAction);
            }
        }

        /// <summary>
        /// ポップアップの終了
        /// </summary>
        public void RequestClosePopUpActivityIndicator()
        {
            // Lets the view model close the indicator that BusinessInitializationProcessing,
            // CallApiRouteSearch or CallApiEarlyProcessUnitInquiry opened.
            DoClosePopUpActivityIndicator();
        }
    }
}
