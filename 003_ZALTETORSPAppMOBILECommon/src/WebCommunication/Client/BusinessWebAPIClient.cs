/*
 * Builds a WebAPIRequestData from the caller's arguments and sends it through
 * WebAPIClient.SendApiJsonAsnc. It blocks until the call finishes, then copies the status code,
 * the two flags and the body into a BusinessWebAPIClientReponseData. SendApi accepts any of five
 * verbs and reads the reply into DtcIfdata. SendApiContent always posts a raw byte body and reads
 * the reply as OCRAPIResult into ContentString. Neither method keeps state; each call builds its
 * own WebAPIClient from the WebClinentInfo settings.
 */
using System.Collections.Specialized;
using System.Net;
using System.Net.Http;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client
{
    /// <summary>
    /// アプリケーション向けのコネクション
    /// </summary>
    public static class BusinessWebAPIClient
    {
            /// <summary>
            /// ジェネリック場合 SendApi
            /// </summary>
            /// <param name="ekinetini">ekinetini</param>
            /// <param name="apiUrl">apiUrl</param>
            /// <param name="method">method</param>
            /// <param name="nvcHeaders">nvcHeaders</param>
            /// <param name="dtcIfData">dtcIfData</param>
            /// <param name="nvcQueryString">nvcQueryString</param>
            /// <param name="nvcReplacePath">nvcReplacePath</param>
            /// <returns>BusinessWebAPIClientReponseData</returns>
            public static BusinessWebAPIClientReponseData SendApi(WebClinentInfo ekinetini, string apiUrl, string method, NameValueCollection nvcHeaders
                , object dtcIfData, NameValueCollection nvcQueryString, NameValueCollection nvcReplacePath, bool serialize)
        {
            HttpMethod requestMethod;

            // The match ignores case, so "post" selects POST. A null method fails here before any
            // request is built, and any verb other than these five throws ArgumentException.
            switch (method.ToUpper())
            {
                case "GET":
                    requestMethod = WebAPIClient.Get;
                    break;
                case "POST":
                    requestMethod = WebAPIClient.Post;
                    break;
                case "PUT":
                    requestMethod = WebAPIClient.Put;
                    break;
                case "DELETE":
                    requestMethod = WebAPIClient.Delete;
                    break;
                case "HEAD":
                    requestMethod = WebAPIClient.Head;
                    break;
                default:
                    throw new ArgumentException("利用できないHttpメソッドが指定されました。");
            }

            // リクエストセット
            WebAPIRequestData request = new WebAPIRequestData();
            // When this is null, the request keeps its empty default collection, and WebAPIClient
            // appends "?" and then removes it, so the URL gets no query. With a=1 and b=2 the URL
            // gets "?a=1&b=2", using only the first value of each key.
            if (nvcQueryString != null)
            {
                request.QueryString = nvcQueryString;
            }

            if (nvcHeaders != null && nvcHeaders.Count > 0)
            {
                foreach (var x in nvcHeaders.AllKeys)
                {
                    // A Content-Type entry copied here is not sent as a request header.
                    // WebAPIClient skips it and applies it to the body only when the content is
                    // sent as bytes.
                    request.Headers.Add(x ,nvcHeaders.Get(x));
                }
            }

            if (nvcReplacePath != null)
            {
                request.ReplacePath = nvcReplacePath;
            }

            // When serialize is true the object is sent as JSON; otherwise its ToString() text
            // becomes the body.
            request.Content = dtcIfData;

            var client = new WebAPIClient(ekinetini);

            WebAPIResponseData<DtcIfdata> response = null;

            // Runs the async send on the thread pool and waits, so the method is synchronous.
            // Network failures that WebAPIClient treats as timeouts return with TaskCanceledFlag
            // set; other failures surface as an exception from Wait.
            Task.Run(async () =>
            {
                WebAPIResponseData<DtcIfdata> tmpResponse;
                tmpResponse = await client.SendApiJsonAsnc<DtcIfdata>(requestMethod, apiUrl, request, serialize);
                response = tmpResponse;
                
            }).Wait();

            var returnData = new BusinessWebAPIClientReponseData();
            if (response != null)
            {
                returnData.DtcIfdata = response.Content;
                returnData.HttpStatusCode = response.HttpStatusCode;
                returnData.TaskCanceledFlag = response.TaskCanceledFlag;
                returnData.DataConversionErrorFlag = response.DataConversionErrorFlag;
            }

            return returnData;
        }

        /// <summary>
        /// 条件が一部違う別途関数
        /// </summary>
        public static BusinessWebAPIClientReponseData SendApiContent(WebClinentInfo ekinetini, string apiUrl, NameValueCollection nvcHeaders
    , object objData, NameValueCollection nvcQueryString)
        {
            // リクエストセット
            WebAPIRequestData request = new WebAPIRequestData();
            if (nvcQueryString != null)
            {
                request.QueryString = nvcQueryString;
            }
            if (nvcHeaders != null && nvcHeaders.Count > 0)
            {
                foreach (var x in nvcHeaders.AllKeys)
                {
                    request.Headers.Add(x, nvcHeaders.Get(x));
                }
            }
            request.Content = objData;
            var client = new WebAPIClient(ekinetini);
            WebAPIResponseData<OCRAPIResult> response = null;


            Task.Run(async () =>
            {
                WebAPIResponseData<OCRAPIResult> tmpResponse;
                // This is always POST with serialize off and byte content on, so objData must be a
                // byte[] and a Content-Type in nvcHeaders becomes the body's content type.
                // ReplacePath is left at its empty default, so no path substitution occurs.
                tmpResponse = await client.SendApiJsonAsnc<OCRAPIResult>(WebAPIClient.Post, apiUrl, request, false, true);
                response = tmpResponse;

            }).Wait();

            var returnData = new BusinessWebAPIClientReponseData();
            if (response != null)
            {
                returnData.ContentString = response.Content;
                returnData.HttpStatusCode = response.HttpStatusCode;
                returnData.TaskCanceledFlag = response.TaskCanceledFlag;
                returnData.DataConversionErrorFlag = response.DataConversionErrorFlag;
            }


            return returnData;
        }

    }
}
