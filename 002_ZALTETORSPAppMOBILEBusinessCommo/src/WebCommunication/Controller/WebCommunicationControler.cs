/*
 * Sends API requests and moves data between the server and the local data store. A call list gives
 * the API ID, the HTTP method, an optional path key, and the type keys of stored objects to send.
 * SendAndStore builds the shared DtcIfdata message from those objects and sends it with a bearer
 * token when one is stored. It maps the HTTP and message status to a result code and, on success,
 * writes each returned parameter back under its type key. The forced-refresh call first requests
 * new tokens through AI-151 and stops if that fails. The OCR call posts raw image bytes and stores
 * an OCRResult whatever the outcome.
 */
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using Newtonsoft.Json;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS;

namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller
{
    /// <summary>
    /// Web Api 通信制御（サーバ通信）
    /// aList：[0] API ID、[1] HTTPメソッド、[2] EkinetSettingのAPIパスキー、[3～] 送受信するデータストアの型キー
    /// </summary>
    public class WebCommunicationControler : IWebCommunicationControler
    {
        /// <summary>正常</summary>
        public const int RESULT_OK = 0;
        /// <summary>サービス障害（DtcIfdata.Ans 参照）</summary>
        public const int RESULT_SERVICE_ERROR = -1;
        /// <summary>業務エラー（DtcIfdata.ErrorDetails 表示）</summary>
        public const int RESULT_NORMAL_PROCESSING = -2;
        /// <summary>未想定エラー（応答を解釈できない）</summary>
        public const int RESULT_UNEXPECTED = -11;
        /// <summary>サーバエラー（HTTPエラー）</summary>
        public const int RESULT_SERVER_ERROR = -22;
        /// <summary>WAFによる遮断（HTTP 403）</summary>
        public const int RESULT_WAF_ERROR = -23;
        /// <summary>認証切れ（HTTP 401）</summary>
        public const int RESULT_UNAUTHORIZED = -24;
        /// <summary>タイムアウト・接続不可</summary>
        public const int RESULT_TIMEOUT = -101;
        /// <summary>システムエラー（通信処理の例外）</summary>
        public const int RESULT_SYSTEM_ERROR = -300;

        /// <summary>
        /// Keys looked up in EkinetSetting for the root URL, the timeout value and the OCR
        /// endpoint.
        /// </summary>
        private const string EKINET_KEY_LOGIN_URL = "LoginURL";
        private const string EKINET_KEY_TIMEOUT = "Timeout";
        private const string EKINET_KEY_OCR = "OCR";
        /// <summary>
        /// AI-151 serves as both the API ID and the path key of the refresh request.
        /// </summary>
        private const string API_ID_TOKEN_REFRESH = "AI-151";

        private readonly ILocalDataStore ilocalDataStore;

        /// <summary>
        /// When null, GetWebClinentInfo builds a new client info object from settings on every
        /// request instead of caching it.
        /// </summary>
        private WebClinentInfo _webClinentInfo;

        public WebCommunicationControler(ILocalDataStore aLds)
        {
            this.ilocalDataStore = aLds;
        }

        #region 他モジュール公開

        /// <summary>
        /// webクライアント情報を設定します（未設定の場合は EkinetSetting から作成）
        /// </summary>
        public void SetWebClinentInfo(WebClinentInfo aInfo)
        {
            // Passing null goes back to building client info from EkinetSetting.
            _webClinentInfo = aInfo;
        }

        /// <summary>
        /// webサーバーにアクセスします
        /// </summary>
        public WebCommunicationControlerResult CallWebApiToResponseAsync(List<string> aList, NameValueCollection nvcQueryString = null)
        {
            // Validation throws ArgumentException before anything is sent; send failures come back
            // as result codes instead.
            CheckApiList(aList);
            return SendAndStore(aList, nvcQueryString);
        }

        /// <summary>
        /// アクセストークンを強制的に更新してからwebサーバーにアクセスします
        /// </summary>
        public WebCommunicationControlerResult CallWebApiToResponseAsyncForcedAccessTokenRefresh(List<string> aList)
        {
            CheckApiList(aList);
            // Without a stored refresh token, the refresh is skipped and the request goes out with
            // whatever access token is stored.
            string refreshToken = ilocalDataStore.GetDataStore<DtsIwtkns>()?.RefreshToken;
            if (!string.IsNullOrEmpty(refreshToken))
            {
                DtsIwreftkn dtsIwreftkn = ilocalDataStore.GetDataStore<DtsIwreftkn>() ?? new DtsIwreftkn();
                dtsIwreftkn.GrantType = "refresh_token";
                dtsIwreftkn.IWRefreshToken = refreshToken;
                ilocalDataStore.SetDataStore(dtsIwreftkn);
                // Any returned parameter is stored under its type key, so a DtsIwtkns in the
                // response replaces the stored tokens, and MakeHeaders then reads them for the
                // main request.
                var refreshList = new List<string> { API_ID_TOKEN_REFRESH, "POST", API_ID_TOKEN_REFRESH, typeof(DtsIwreftkn).FullName, typeof(DtsIwtkns).FullName };
                WebCommunicationControlerResult refreshResult = SendAndStore(refreshList, null);
                // A failed refresh returns its own result, and the main request is not sent.
                if (refreshResult.result != RESULT_OK)
                {
                    return refreshResult;
                }
            }
            // On this path the query string is null in every case.
            return SendAndStore(aList, null);
        }

        /// <summary>
        /// OCRサーバーにアクセスし、結果(OCRResult)をデータストアに格納します
        /// </summary>
        public void CallOCRApiAsync(byte[] imageData)
        {
            // Results starts empty, so the stored object is usable with zero counts even after a
            // failure.
            OCRResult result = new OCRResult { Results = Array.Empty<OCRResultString>() };
            try
            {
                var headers = new NameValueCollection { { "Content-Type", "application/octet-stream" } };
                BusinessWebAPIClientReponseData response = BusinessWebAPIClient.SendApiContent(GetWebClinentInfo(), GetEkinetSetting(EKINET_KEY_OCR), headers, imageData, null);
                // A cancelled task is reported as HTTP 408 instead of the client's status.
                result.HttpStatusCode = response.TaskCanceledFlag ? HttpStatusCode.RequestTimeout : response.HttpStatusCode;
                // Regions, lines and words may each be null, and a missing level yields no words.
                // A word is valid only when it is non-empty and made of ASCII letters and digits,
                // so "AB12" is valid and "AB-1" is not.
                var words = response.ContentString?.regions?
                    .SelectMany(r => r.lines ?? new List<Line>())
                    .SelectMany(l => l.words ?? new List<Word>())
                    .Select(w => new OCRResultString { ValidChar = w.text, IsValid = !string.IsNullOrEmpty(w.text) && w.text.All(char.IsAsciiLetterOrDigit) })
                    .ToArray() ?? Array.Empty<OCRResultString>();
                result.Results = words;
                // Both counts are counts of words, not characters.
                result.NumOfCharTotal = words.Length;
                result.NumOfCharValid = words.Count(w => w.IsValid);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("CallOCRApiAsync Exception = " + ex);
                // Any exception becomes status 500, and Results keeps whatever was set before the
                // failure.
                result.HttpStatusCode = HttpStatusCode.InternalServerError;
            }
            // The result is stored on success and after an exception alike.
            ilocalDataStore.SetDataStore(result);
        }

        #endregion

        #region 他モジュールprivate関数

        private static void CheckApiList(List<string> aList)
        {
            // Only the ID and the method are required; the path key and the type keys are
            // optional.
            if (aList == null || aList.Count < 2)
            {
                throw new ArgumentException("aList is Null or Empty");
            }
            if (string.IsNullOrEmpty(aList[0]))
            {
                throw new ArgumentException("apiId is Null or Empty");
            }
            if (string.IsNullOrEmpty(aList[1]))
            {
                throw new ArgumentException("method is Null or Empty");
            }
        }

        /// <summary>
        /// 電文を送信し、応答のパラメータを型ごとにデータストアへ格納します
        /// </summary>
        private WebCommunicationControlerResult SendAndStore(List<string> aList, NameValueCollection nvcQueryString)
        {
            string apiId = aList[0];
            DtcIfdata sendData = MakeSendData(aList, apiId);
            // The path key defaults to the API ID when absent or empty, so {"AI-001","POST"} looks
            // up "AI-001".
            string pathKey = aList.Count > 2 && !string.IsNullOrEmpty(aList[2]) ? aList[2] : apiId;
            string apiUrl = GetEkinetSetting(pathKey);
            // When the setting has no value for the key, the key text itself is passed as the URL.
            if (string.IsNullOrEmpty(apiUrl))
            {
                apiUrl = pathKey;
            }

            BusinessWebAPIClientReponseData response;
            try
            {
                // An exception while sending becomes RESULT_SYSTEM_ERROR with status 0, and
                // nothing is stored; timeouts reported through TaskCanceledFlag are handled in
                // StoreReceiveData.
                response = BusinessWebAPIClient.SendApi(GetWebClinentInfo(), apiUrl, aList[1], MakeHeaders(), sendData, nvcQueryString, null, true);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("WebCommunicationControler SendApi [" + apiId + "] Exception = " + ex);
                return new WebCommunicationControlerResult { result = RESULT_SYSTEM_ERROR, HttpStatusCode = 0 };
            }

            int result = StoreReceiveData(response);
            ConsoleLog.WriteLine("WebCommunicationControler RCV-API [" + apiId + "] : result[" + result + "] Code [" + (int)response.HttpStatusCode + "]");
            return new WebCommunicationControlerResult { result = result, HttpStatusCode = response.HttpStatusCode };
        }

        /// <summary>
        /// 送信データを作成します（データストアの電文共通データに、型キーごとのパラメータを設定）
        /// </summary>
        private DtcIfdata MakeSendData(List<string> aList, string apiKey)
        {
            // The stored DtcIfdata is edited when present, so fields the caller left in it, such
            // as the operation log, are sent along.
            DtcIfdata retDtcIfdata = ilocalDataStore.GetDataStore<DtcIfdata>() ?? new DtcIfdata();
            retDtcIfdata.ApiId = apiKey;
            // Params is reset, so an earlier request's parameters are not resent when the list has
            // no type keys.
            retDtcIfdata.Params = null;
            if (aList.Count > 3)
            {
                List<Param> lParam = new List<Param>();
                for (int i = 3; i < aList.Count; i++)
                {
                    // Each type key from index 3 on is sent with the object stored under that key,
                    // so a five-item list sends two params in list order.
                    lParam.Add(new Param { Type = aList[i], Data = ilocalDataStore.GetObjectKeyStore(aList[i]) });
                }
                retDtcIfdata.Params = lParam.ToArray();
            }
            return retDtcIfdata;
        }

        /// <summary>
        /// 応答を判定し、正常ならパラメータを型ごとにデータストアへ格納します
        /// </summary>
        /// <returns>結果コード</returns>
        private int StoreReceiveData(BusinessWebAPIClientReponseData aResponse)
        {
            // Cancellation is checked before the HTTP status, so a timed-out call gives
            // RESULT_TIMEOUT (-101) whatever status it carries.
            if (aResponse.TaskCanceledFlag)
            {
                return RESULT_TIMEOUT;
            }
            int httpStatus = (int)aResponse.HttpStatusCode;
            // Any non-2xx status returns before the store is touched: 401 gives -24, 403 gives
            // -23, and any other gives -22.
            if (httpStatus < 200 || httpStatus > 299)
            {
                switch (aResponse.HttpStatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        return RESULT_UNAUTHORIZED;
                    case HttpStatusCode.Forbidden:
                        return RESULT_WAF_ERROR;
                    default:
                        return RESULT_SERVER_ERROR;
                }
            }
            DtcIfdata receiveData = aResponse.DtcIfdata;
            // A 2xx response that could not be converted, or that carries no message, gives -11
            // and stores nothing.
            if (aResponse.DataConversionErrorFlag || receiveData == null)
            {
                return RESULT_UNEXPECTED;
            }

            int result = GetResultCode(receiveData);
            // Parameters are written only on RESULT_OK; business and service errors still store
            // the message below.
            if (result == RESULT_OK && receiveData.Params != null)
            {
                foreach (var param in receiveData.Params)
                {
                    Type convertType = ilocalDataStore.GetTypeKeyStore(param.Type);
                    // Types the store cannot resolve are logged and skipped, and the remaining
                    // params are still stored.
                    if (convertType == null)
                    {
                        ConsoleLog.WriteLine("WebCommunicationControler unknown type [" + param.Type + "]");
                        continue;
                    }
                    // A JSON round trip turns the loosely typed Data into the registered type; a
                    // JSON null yields a new default instance instead.
                    string jsonData = JsonConvert.SerializeObject(param.Data);
                    var obj = JsonConvert.DeserializeObject(jsonData, convertType) ?? Activator.CreateInstance(convertType);
                    ilocalDataStore.SetObjectKeyStore(param.Type, obj);
                }
            }

            // 応答区分・エラー内容を画面が参照できるよう、パラメータを除いた電文共通データを格納する
            receiveData.Params = null;
            // The stored operation log is kept when the server sends none, so
            // ClearDtcIfDataByLeavingOperationLog can carry it into the next request.
            receiveData.OperationLog ??= ilocalDataStore.GetDataStore<DtcIfdata>()?.OperationLog;
            ilocalDataStore.SetDataStore(receiveData);
            return result;
        }

        /// <summary>
        /// 電文共通データの処理結果を結果コードにします
        /// status：0 正常、負値 そのまま結果コード、正値 Ans "1" は業務エラー、それ以外はサービス障害
        /// </summary>
        private static int GetResultCode(DtcIfdata aDtcIfdata)
        {
            // For example, Status 0 gives 0, Status -101 is passed through as RESULT_TIMEOUT, and
            // Status 5 gives -2 with Ans "1" and -1 with any other Ans.
            if (aDtcIfdata.Status == 0)
            {
                return RESULT_OK;
            }
            if (aDtcIfdata.Status < 0)
            {
                return aDtcIfdata.Status;
            }
            return aDtcIfdata.Ans == "1" ? RESULT_NORMAL_PROCESSING : RESULT_SERVICE_ERROR;
        }

        private NameValueCollection MakeHeaders()
        {
            var headers = new NameValueCollection();
            // The token is read for each request, so a token stored by the refresh call is used by
            // the next request.
            string accessToken = ilocalDataStore.GetDataStore<DtsIwtkns>()?.AccessToken;
            if (!string.IsNullOrEmpty(accessToken))
            {
                headers.Add("Authorization", "Bearer " + accessToken);
            }
            return headers;
        }

        private WebClinentInfo GetWebClinentInfo()
        {
            if (_webClinentInfo != null)
            {
                return _webClinentInfo;
            }
            // A missing or unparsable timeout leaves 0, which falls back to 30 below; the
            // invariant culture makes "1.5" parse the same under any device locale.
            double.TryParse(GetEkinetSetting(EKINET_KEY_TIMEOUT), NumberStyles.Float, CultureInfo.InvariantCulture, out double timeout);
            return new WebClinentInfo()
            {
                RequestContentType = "application/json",
                RequestEncoding = "UTF-8",
                ResponseEncoding = "UTF-8",
                RootUrl = GetEkinetSetting(EKINET_KEY_LOGIN_URL),
                Timeout = timeout > 0 ? timeout : 30,
                UserNumber = ""
            };
        }

        private string GetEkinetSetting(string aKey)
        {
            // A missing EkinetSetting or key yields an empty string, never null.
            return ilocalDataStore.GetDataStore<EkinetSetting>()?.GetApiKeyAndValue(aKey) ?? string.Empty;
        }

        #endregion
    }
}
