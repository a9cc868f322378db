/*
 * Drives the communication for the change-content selection screen.
 * BusinessInitializationProcessing shows the activity indicator and stores the caller's action. It
 * then puts a new DtcIfdata into localDataStore, keeping only the previous OperationLog, and
 * requests AI-006 through CommunicateDuringInitializationProcess. When that request completes, the
 * callback checks closing time and then the emergency website-down state, and runs the stored
 * action only if both checks pass. StartExternalBrowser stores a fresh DtcIfdata and requests
 * AI-007, passing the caller's action directly as the completion callback.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS203
{
    public class SelectChangeContentPageModel : BusinessModel
    {
        /// <summary>
        /// Holds the caller's continuation between BusinessInitializationProcessing and its
        /// callback; it is set to null after invoking so it runs at most once.
        /// </summary>
        Action _sendCompletelytActionAI006;
        public SelectChangeContentPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// 業務初期化処理
        /// </summary>
        public void BusinessInitializationProcessing(Action aFunction)
        {
            // 前処理に表示されているActivityIndicatorを表示する
            DoShowPopUpActivityIndicator();

            _sendCompletelytActionAI006 = aFunction;

            // 通信パターンを作成する
            List<List<string>> communicationPattern = new List<List<string>>();

            // データ配信その他の通信パターンを作成する

            //（※AI-002.運用状態取得⇒AI-006.配信情報取得は強制通信になります）
            // パターン選択関数で通常通信と強制通信どちらをするのか考えている時間がないため
            // AI-006 配信情報取得を【強制的に】呼び出している。

            DtcIfdata DtcIfdataModel = new DtcIfdata();

            // 【操作ログ詰める】
            DtcIfdataModel.OperationLog = localDataStore.GetDataStore<DtcIfdata>().OperationLog;
            // localDataStoreに詰める
            this.localDataStore.SetDataStore<DtcIfdata>(DtcIfdataModel);

            //「AI-006 配信情報取得」処理を絶対に実行しなければならないところに
            communicationPattern.Add(Constant.WebApiIdCollection["AI-006"]);

            // 画面コントロール制御処理を呼び出す(無事、この処理が終わったらコールバック関数が呼ばれます。)
            CommunicateDuringInitializationProcess(communicationPattern, CallBackBusinessInitializationProcessing);
        }

        private void CallBackBusinessInitializationProcessing()
        {
            // 閉鎖由来画面遷移せずに処理終了
            if (CheckClosingTime())
            {
                // Returning here, or at the next check, leaves the stored action neither invoked
                // nor cleared.
                return;
            }

            // 業務閉鎖案内判定に応じて画面遷移せずに処理終了
            if (CheckEmergencyWebsiteDown())
            {
                return;
            }

            _sendCompletelytActionAI006?.Invoke();
            _sendCompletelytActionAI006 = null;
        }
        public void StartExternalBrowser(Action aFunction)
        {
            // 通信パターンを作成する
            List<List<string>> communicationPattern = new List<List<string>>();

            // Unlike initialization, this copies no OperationLog, so the stored DtcIfdata starts
            // without the previous log.
            DtcIfdata DtcIfdataModel = new DtcIfdata();
            // localDataStoreに詰める
            this.localDataStore.SetDataStore<DtcIfdata>(DtcIfdataModel);

            /// ・AI-007.記事情報取得 処理に 【コメントテキスト】は絶対にいらないので
            /// パターン選択関数を使っていない
            communicationPattern.Add(Constant.WebApiIdCollection["AI-007"]);

            // 画面コントロール制御処理を呼び出す
            CommunicateDuringInitializationProcess(communicationPattern, aFunction);
        }
    }
}
