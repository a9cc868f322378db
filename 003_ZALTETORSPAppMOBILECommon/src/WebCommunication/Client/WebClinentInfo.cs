namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client
{
    /// <summary>
    /// WebClinentInfo
    /// </summary>
    public class WebClinentInfo
    {
        /// <summary>
        /// Requestのエンコード
        /// </summary>
        public string RequestEncoding { get; set; }

        /// <summary>
        /// Responseのエンコード
        /// </summary>
        public string ResponseEncoding { get; set; }

        /// <summary>
        /// ContentType
        /// </summary>
        public string RequestContentType { get; set; }

        /// <summary>
        /// RootUrl
        /// </summary>
        public string RootUrl { get; set; }

        /// <summary>
        /// Timeout
        /// </summary>
        public double Timeout { get; set; }

        /// <summary>
        /// ユーザーID
        /// </summary>
        public string UserNumber { get; set; }
    }
}
