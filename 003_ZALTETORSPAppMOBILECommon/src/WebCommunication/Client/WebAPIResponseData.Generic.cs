using System.Net;

namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client
{
    /// <summary>
    /// WebAPIアクセスレスポンスデータ(ジェネリック)
    /// </summary>
    /// <typeparam name="T">ジェネリック型</typeparam>
    public class WebAPIResponseData<T>
    {
        /// <summary>
        /// HTTPヘッダー
        /// </summary>
        public WebHeaderCollection Headers { get; set; }

        /// <summary>
        /// ステータスコード
        /// </summary>
        public HttpStatusCode HttpStatusCode { get; set; }

        /// <summary>
        /// TaskCanceledException発生フラグ
        /// </summary>
        public bool TaskCanceledFlag { get; set; }

        /// <summary>
        /// データ型変換エラー発生フラグ
        /// </summary>
        public bool DataConversionErrorFlag { get; set; }

        /// <summary>
        /// ジェネリック
        /// </summary>
        public T Content { get; set; }
    }
}
