using System.Collections.Specialized;
using System.Net;

namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client
{
    /// <summary>
    /// WebAPIリクエストデータ
    /// </summary>
    public class WebAPIRequestData
    {
        /// <summary>
        /// ヘッダー情報
        /// </summary>
        public WebHeaderCollection Headers { get; set; } = new WebHeaderCollection();

        /// <summary>
        /// リクエストボディ(ネットワーク I/O)
        /// </summary>
        public object Content { get; set; }

        /// <summary>
        /// QueryStringのパラメーター
        /// </summary>
        public NameValueCollection QueryString { get; set; } = new NameValueCollection();

        /// <summary>
        /// 置き換えパス
        /// </summary>
        public NameValueCollection ReplacePath { get; set; } = new NameValueCollection();

    }
}
