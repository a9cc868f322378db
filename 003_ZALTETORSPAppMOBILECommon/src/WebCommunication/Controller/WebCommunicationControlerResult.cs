/*
 * Holds the outcome of a web call: an integer result code, where SRC_OK (0) means normal
 * completion, plus the HTTP status code.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller
{
    public class WebCommunicationControlerResult
    {
        /// <summary>
        /// 正常終了
        /// </summary>
        public const int SRC_OK = 0;

        public int result { get; set; }
        public System.Net.HttpStatusCode HttpStatusCode { get; set; }

    }
}
