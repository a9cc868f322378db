using System.Net;

namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client
{
    /// <summary>
    /// WebAPIアクセスレスポンスデータ(非ジェネリック)
    /// </summary>
    public class WebAPIResponseData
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
        /// 文字列変換データ
        /// </summary>
        public string Content { get; set; }
    }
}
