using System.Net;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client
{
    /// <summary>
    /// BusinessWebAPIClientReponseData
    /// </summary>
    public class BusinessWebAPIClientReponseData
    {
        /// <summary>
        /// 送信結果情報アクセスオプジェクト
        /// </summary>
        public DtcIfdata DtcIfdata { get; set; }

        /// <summary>
        /// 送信結果情報
        /// </summary>
        public OCRAPIResult? ContentString { get; set; }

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
    }
}
