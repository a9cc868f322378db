/*
 * Holds an HTTP status code, a total and a valid character count, and an array of per-character
 * entries, each with a validity flag and an optional character.
 */
using System.Net;

namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client
{
    public class OCRResult
    {
        public HttpStatusCode HttpStatusCode { get; set; }
        public int NumOfCharTotal { get; set; }
        public int NumOfCharValid { get; set; }
        public OCRResultString[] Results { get; set; }

    }

    public class OCRResultString
    {
        public bool IsValid { get; set; }

        public string? ValidChar { get; set; }
    }

}
