namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller
{
    /// <summary>
    /// Holds the call's result code alongside the HTTP status it came with.
    /// </summary>
    public class WebCommunicationControlerResult
    {
        public int result { get; set; }
        public System.Net.HttpStatusCode HttpStatusCode { get; set; }

    }
}
