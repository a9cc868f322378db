using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller
{
    /// <summary>
    /// Web Api 通信制御に関する機能提供(モデル)
    /// </summary>
    public interface IWebCommunicationControler
    {
        /// <summary>
        /// webサーバーにアクセスします
        /// </summary>
        /// <param name="aList"></param>
        /// <param name="nvcQueryString">API名、QueryString</param>
        /// <returns>json</returns>
        WebCommunicationControlerResult CallWebApiToResponseAsync(List<string> aList, NameValueCollection nvcQueryString = null);

        /// <summary>
        /// アクセストークンを強制的に更新指示してからwebサーバーにアクセスします
        /// </summary>
        /// <param name="aList"></param>
        /// <returns>json</returns>
        WebCommunicationControlerResult CallWebApiToResponseAsyncForcedAccessTokenRefresh(List<string> aList);

        /// <summary>
        /// OCRサーバーにアクセスします
        /// </summary>
        /// <param name="imageData"></param>
        void CallOCRApiAsync(byte[] imageData);

        /// <summary>
        /// webクライアント情報を設定します
        /// </summary>
        /// <param name="aInfo"></param>
        void SetWebClinentInfo(WebClinentInfo aInfo);
    }
}
