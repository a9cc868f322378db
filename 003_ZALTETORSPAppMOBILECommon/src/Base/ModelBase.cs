/*
 * Runs lists of Web API calls on a background task through the paired view model's communication
 * controller and reports the outcome back on the UI thread. Each inner list is one API call, and
 * its first element serves as the key in logs and error handling. The calls run in order and stop
 * at the first non-OK result. The public wrappers differ only in whether the access token is
 * force-refreshed, whether the callback sees the result code or runs only on success, and whether
 * error handling runs. Local data access and the loading indicator are reached through the view
 * model and ActivityIndicator.
 */
using System.Net;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller;

namespace ZALTETOR.SPApp.MOBILE.Common.Base
{
    /// <summary>
    /// ビジネスモデルの基底クラス
    /// ビューモデルの通信サービスを使ってWebAPIを順に呼び出し、結果をコールバックで返す。
    /// </summary>
    public class ModelBase : IDisposable
    {
        /// <summary>
        /// 通信結果を返すコールバック
        /// </summary>
        public delegate void WebApiAction(int aResult);

        /// <summary>
        /// 通信結果
        /// </summary>
        public enum WebApiResult
        {
            RESULT_OK = WebCommunicationControlerResult.SRC_OK,
        }

        //ペアのビューモデル
        protected ViewModelBase _viewmodel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aVm">ペアのビューモデル</param>
        /// <param name="ModelId">モデルID</param>
        public ModelBase(ViewModelBase aVm, string ModelId = "")
        {
            _viewmodel = aVm;
        }

        /// <summary>
        /// Null once the model is disposed or when it was constructed without a view model.
        /// </summary>
        public ILocalDataStore localDataStore => _viewmodel?.localDataStore;

        public ILocalDataBase localDataBase => _viewmodel?.localDataBase;

        #region 通信
        /// <summary>
        /// 初期処理中の通信（1つのAPI）
        /// </summary>
        public void CommunicateDuringInitializationProcess(List<string> aApiId, Action aFunction)
        {
            CommunicateDuringInitializationProcess(new List<List<string>> { aApiId }, aFunction);
        }

        /// <summary>
        /// 初期処理中の通信（APIを順に呼び、すべて正常ならコールバックを呼ぶ。異常時はエラー処理へ）
        /// </summary>
        public void CommunicateDuringInitializationProcess(List<List<string>> aApiIds, Action aFunction)
        {
            // On failure the callback is skipped. Error handling is on by default, which closes
            // the loading indicator and calls BusinessErrorHandling.
            Communicate(aApiIds, false, result =>
            {
                if (result == WebCommunicationControlerResult.SRC_OK)
                {
                    aFunction?.Invoke();
                }
            });
        }

        /// <summary>
        /// 初期処理中の通信（結果コードをコールバックに渡す。異常時もエラー処理はしない）
        /// </summary>
        public void CommunicateResponseCodeDuringInitializationProcess(List<List<string>> aApiIds, WebApiAction aFunction)
        {
            // Error handling is off, so the callback receives every result code, failures
            // included. The loading indicator is left as it is.
            Communicate(aApiIds, false, result => aFunction?.Invoke(result), false);
        }

        /// <summary>
        /// アクセストークンを強制更新してから通信する
        /// </summary>
        public void InitializationProcessForcedAccessTokenRefresh(List<string> aApiId, Action aFunction)
        {
            // Same flow as CommunicateDuringInitializationProcess, but each call goes through the
            // controller's forced token-refresh method.
            Communicate(new List<List<string>> { aApiId }, true, result =>
            {
                if (result == WebCommunicationControlerResult.SRC_OK)
                {
                    aFunction?.Invoke();
                }
            });
        }

        /// <summary>
        /// 通信処理本体（別タスクで順に呼ぶ。結果はUIスレッドに戻して返す）
        /// </summary>
        private void Communicate(List<List<string>> aApiIds, bool aForcedRefresh, Action<int> aCallBack, bool aErrorHandling = true)
        {
            // The controller is read on the calling thread before the background task starts.
            var controler = _viewmodel?.webCommunicationControlera;
            Task.Run(() =>
            {
                int result = WebCommunicationControlerResult.SRC_OK;
                string apiKey = string.Empty;
                HttpStatusCode httpStatus = HttpStatusCode.OK;
                try
                {
                    foreach (var apiId in aApiIds)
                    {
                        // Example: for [[A, x], [B]] where B fails, A runs, then B runs and the
                        // loop breaks. The key and HTTP status reported are B's.
                        apiKey = apiId?.FirstOrDefault() ?? string.Empty;
                        var response = aForcedRefresh
                            ? controler.CallWebApiToResponseAsyncForcedAccessTokenRefresh(apiId)
                            : controler.CallWebApiToResponseAsync(apiId);
                        result = response.result;
                        httpStatus = response.HttpStatusCode;
                        if (result != WebCommunicationControlerResult.SRC_OK) break;
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("Communicate [" + apiKey + "] " + ex);
                    _viewmodel?.logService?.LogError("Communicate [" + apiKey + "] " + ex.Message);
                    // Any exception is reported as this fixed non-OK code, together with the key
                    // of the API that was in progress.
                    result = -300;
                }

                // Error handling and the callback run on the UI thread. When error handling is
                // enabled, it runs before the callback.
                ActivityIndicator.OnMainThread(() =>
                {
                    if (result != WebCommunicationControlerResult.SRC_OK && aErrorHandling)
                    {
                        _ = ActivityIndicator.CloseAsync();
                        BusinessErrorHandling(result, apiKey, ((int)httpStatus).ToString());
                    }
                    aCallBack(result);
                    return Task.CompletedTask;
                });
            });
        }

        /// <summary>
        /// 通信エラー処理
        /// </summary>
        protected virtual void BusinessErrorHandling(int aErrorCode, string aApiCode, string aHttpStatosCd)
        {
            // The base version only writes the code, API key and HTTP status to the console log.
            ConsoleLog.WriteLine("BusinessErrorHandling " + aErrorCode + " " + aApiCode + " " + aHttpStatosCd);
        }
        #endregion

        #region ローディング表示
        public void DoShowPopUpActivityIndicator()
        {
            _ = ActivityIndicator.ShowAsync();
        }

        public void DoClosePopUpActivityIndicator()
        {
            _ = ActivityIndicator.CloseAsync();
        }

        public Task DoClosePopUpActivityIndicatorWithoutLock()
        {
            return ActivityIndicator.CloseWithoutLockAsync();
        }
        #endregion

        public virtual void Dispose()
        {
            // Drops the view model reference, after which localDataStore and localDataBase return
            // null.
            _viewmodel = null;
        }
    }
}
