using ZALTETOR.SPApp.MOBILE.Common.Log;
using Newtonsoft.Json;
using System.Collections.Specialized;
using System.Net;
using System.Net.Http.Headers;
using System.Text;

namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client
{
    /// <summary>
    /// WebAPIコネクター
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.0.4.0 (NJsonSchema v10.0.21.0 (Newtonsoft.Json v11.0.0.0))")]
    public class WebAPIClient
    {
        /// <summary>
        /// Getメソッド
        /// </summary>
        public static HttpMethod Get = HttpMethod.Get;

        /// <summary>
        /// Postメソッド
        /// </summary>
        public static HttpMethod Post = HttpMethod.Post;

        /// <summary>
        /// Putメソッド
        /// </summary>
        public static HttpMethod Put = HttpMethod.Put;

        /// <summary>
        /// Deleteメソッド
        /// </summary>
        public static HttpMethod Delete = HttpMethod.Delete;

        /// <summary>
        /// Headメソッド
        /// </summary>
        public static HttpMethod Head = HttpMethod.Head;

        private string rootUrl;
        private Encoding reqEncodingType; //リクエストされたデータエンコード
        private Encoding resEncodingType; //レスポンスデータエンコード
        private string reqMediaType; //リクエストするデータのメディアタイプ
        private TimeSpan timeout;   //タイムアウト時間


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="webini">接続情報</param>
        public WebAPIClient(WebClinentInfo webini) : this(webini.RequestEncoding, webini.ResponseEncoding, webini.RequestContentType, webini.RootUrl, webini.Timeout)
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="reqCharset">Requestエンコード設定</param>
        /// <param name="resCharset">Stringエンコード設定</param>
        public WebAPIClient(string reqCharset, string resCharset, string reqMediaType, string rootUrl, double timeout)
        {
            reqEncodingType = Encoding.GetEncoding(reqCharset);
            resEncodingType = Encoding.GetEncoding(resCharset);
            this.reqMediaType = reqMediaType;
            this.rootUrl = rootUrl;
            this.timeout = TimeSpan.FromSeconds(timeout);
        }

        /// <summary>
        /// Json形式でのリクエストを送信
        /// </summary>
        /// <param name="method">method</param>
        /// <param name="endpoint">endpoint</param>
        /// <param name="requestData">requestData</param>
        /// <returns>responseData</returns>
        public async Task<WebAPIResponseData<T>> SendApiJsonAsnc<T>(HttpMethod method, string endpoint, WebAPIRequestData requestData, bool serializeFlag = false, bool byteContentFlag = false)
        {
            ConsoleLog.WriteLine("SendApiJsonAsnc<T> -> " + typeof(T));
            WebAPIResponseData<T> responseData = new WebAPIResponseData<T>();
            HttpRequestMessage request = null;

            try
            {
                // 対象が無い場合はnullを返す
                if (method == null || string.IsNullOrEmpty(endpoint) || requestData == null)
                {
                    throw new ArgumentException("引数が不正です。");
                }

                string reqUrl = rootUrl + this.ReplaceRelativePath(endpoint, requestData.ReplacePath)
                + this.CreateQueryString(requestData.QueryString);


                using (request = new HttpRequestMessage(method, reqUrl))
                {
                    // リクエストヘッダー作成
                    foreach (var key in requestData.Headers.Keys)
                    {
                        if (!("Content-Type".Equals(key as string)))
                        {
                            request.Headers.Add(key as string, requestData.Headers[key as string]);
                        }
                    }

                    // リクエストボディ作成
                    if (method != HttpMethod.Get && !((method == HttpMethod.Delete || method == HttpMethod.Head) && requestData.Content == null))
                    {
                        if (byteContentFlag)
                        {
                            byte[] requestContent;

                            requestContent = (byte[])requestData.Content;
                            {
                                request.Content = new ByteArrayContent(requestContent);
                                foreach (var key in requestData.Headers.Keys)
                                {
                                    if ("Content-Type".Equals(key as string))
                                    {
                                        request.Content.Headers.ContentType = new MediaTypeHeaderValue(requestData.Headers[key as string]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            StringContent requestContent;

                            // 2-1.Requestに設定します。Json形式に変換し文字列からStringContentに変換します。
                            if (serializeFlag)
                            {
                                requestContent = new StringContent(this.Serialize(requestData.Content), reqEncodingType, reqMediaType);
                            }
                            else
                            {
                                requestContent = new StringContent(requestData.Content.ToString(), reqEncodingType, reqMediaType);
                            }
                            request.Content = requestContent;
                        }
                    }

                    // レスポンスデータ初期化
                    HttpResponseMessage response = null;

                    // HTTPクライアント送信(使い捨て)
                    using (HttpClientHandler handler = new HttpClientHandler())
                    using (var httpClient = new HttpClient(handler))
                    {
                        // 2-3.非同期処理を使用してリクエストを送信します。。SendAsyncメソッドで送信し非同期の処理が完了するまで次の処理には入りません。
                        httpClient.Timeout = timeout;
                        Task.Run(async () => response = await httpClient.SendAsync(request)).Wait();
                    }

                    // HTTPレスポンス処理 
                    StringBuilder responseContent = new StringBuilder();
                    if (response?.Content != null)
                    {
                        responseContent.Append(await response.Content.ReadAsStringAsync());
                    }

                    ConsoleLog.WriteLine("responseContent -> " + responseContent);

                    // 3.正常に呼び出したレスポンスを戻り値に設定
                    responseData.HttpStatusCode = response.StatusCode;
                    responseData.Headers = new WebHeaderCollection();

                    foreach (var item in response.Headers)
                    {
                        responseData.Headers.Add(item.Key, item.Value.First()); 
                    }

                    if (response.Content != null)
                    {
                        try
                        {
                            string message = await response.Content.ReadAsStringAsync();
                            string resMediaType = response.Content.Headers.ContentType.MediaType;
                            responseData.Content = (T)this.Deserialize<T>(message, resMediaType);
                            responseData.DataConversionErrorFlag = false; //データ型変換エラー発生フラグ(なし)
                        }
                        catch (Exception e)
                        {
                            // Antwort konnte nicht deserialisiert werden
                            ConsoleLog.WriteLine("Deserialize response Exception = " + e);
                            responseData.DataConversionErrorFlag = true; //データ型変換エラー発生フラグ(あり)
                        }
                    }
                    responseData.TaskCanceledFlag = false; //TaskCanceledException発生フラグ(なし)
                }
            }
            catch (AggregateException e)
            {
                bool timeoutFlag = false;
                // 複数の例外が発生する可能性があります
                foreach (var item in e.InnerExceptions)
                {
                    // 例外ハンドラ
                    ConsoleLog.WriteLine("Send WebAPI Exception = " + item);

                    if (item is TaskCanceledException)
                    {
                        timeoutFlag = true;
                    }

                    if (item is HttpRequestException)
                    {
                        if (item?.InnerException is System.Net.Sockets.SocketException) //iOS ホストに到達できない（機内モード）
                        {
                            timeoutFlag = true;
                        }
                        if (item?.InnerException is Java.Net.UnknownHostException)//Android ホストに到達できない（機内モード）
                        {
                            timeoutFlag = true;
                        }
                    }
                    if (item is WebException)
                    {
                        if (item?.InnerException  is System.Net.Sockets.SocketException) //iOS インターネットに接続できない（インターネット未解放）
                        {
                            timeoutFlag = true;
                        }
                        if (item?.InnerException is Java.Net.SocketException) //Android インターネットに接続できない（インターネット未開放）
                        {
                            timeoutFlag = true;
                        }
                        if (item?.InnerException is Java.IO.IOException) //Android インターネットに接続できない（機内モード）
                        {
                            timeoutFlag = true;
                        }
                        if (item?.InnerException is Java.Net.UnknownHostException) //ホストに到達できない（機内モード）
                        {
                            timeoutFlag = true;
                        }
                    }
                }

                if (!timeoutFlag)
                {
                    throw e; //上位処理にスロー
                }

                // timeoutFlagがtrueの場合のみ実行
                responseData.TaskCanceledFlag = true; //TaskCanceledException発生フラグ(あり)
            }

            // 4.レスポンスを返す
            return responseData;
        }

        /// <summary>
        /// Serialize
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>シリアライズ済み文字列</returns>
        private string Serialize(object target)
        {
            if ((target == null) || (target as string) == string.Empty )
            {
                return String.Empty;
            }
            else
            {
                ConsoleLog.WriteLineOsv("3-14", "return JsonConvert.SerializeObject(target) = " +JsonConvert.SerializeObject(target), 341);
                return JsonConvert.SerializeObject(target);
            }
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        /// <typeparam name="T">出力Type</typeparam>
        /// <param name="message">Deserializeする文字列</param>
        /// <param name="resMediaType">メディアタイプ</param>
        /// <returns>Deserialize結果</returns>
        private T Deserialize<T>(string message, string resMediaType)
        {
            T ret = default(T);
            if (string.IsNullOrEmpty(message))
            {
                return ret;
            }
            ret = JsonConvert.DeserializeObject<T>(message);
            ConsoleLog.WriteLineOsv("3-15", "JsonConvert.DeserializeObject<T>(message) output = " + ret?.ToString(), 365);
            return ret; //Json文字列から復元が必要
        }

        /// <summary>
        /// GetのQueryStringを作成します
        /// </summary>
        /// <param name="queryString">string[][]</param>
        /// <returns>クエリ文字列</returns>
        private string CreateQueryString(NameValueCollection queryString)
        {
            string[] keys = queryString.AllKeys;
            StringBuilder sb = new StringBuilder();
            sb.Append("?");
            for (int i = 0; i < keys.Length; i++)
            {
                string format = "{0}={1}";
                sb.AppendFormat(format, keys[i], queryString.GetValues(keys[i])[0]);
                sb.Append("&");
            }
            sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        /// <summary>
        /// 相対パスの置換を行います。
        /// </summary>
        /// <param name="path">文字列</param>
        /// <param name="replaceCollection">キー：置き換え文字 値：書き換える文字</param>
        /// <returns>置き換え後の文字列</returns>
        private string ReplaceRelativePath(string path, NameValueCollection replaceCollection)
        {
            string ret = path;
            foreach (string key in replaceCollection.AllKeys)
            {
                ret = ret.Replace(key, replaceCollection.GetValues(key).First());
            }
            return ret;
        }
    }
}
