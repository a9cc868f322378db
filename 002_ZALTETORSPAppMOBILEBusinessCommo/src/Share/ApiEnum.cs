namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.Enum
{
    /// <summary>
    /// 通信結果の区分（WebCommunicationControler の結果コードと DtcIfdata.Ans）
    /// </summary>
    public static class ApiEnum
    {
        /// <summary>
        /// 通信の結果コード
        /// </summary>
        public enum ApiErrorCode
        {
            /// <summary>正常応答受信だが処理異常（DtcIfdata.Ans を参照）</summary>
            ErrorResponse = -1,
            /// <summary>API処理輻輳</summary>
            UtsException = -91,
            /// <summary>輻輳状態リトライ回数上限</summary>
            AppCmnException = -92,
            /// <summary>API処理遅延・タイムアウト</summary>
            Timeout = -101,
        }

        /// <summary>
        /// 応答区分（DtcIfdata.Ans の数値）
        /// </summary>
        public enum Response
        {
            /// <summary>正常</summary>
            Normal = 0,
            /// <summary>異常</summary>
            Abnormal = 2,
            /// <summary>介在</summary>
            Medium = 3,
        }
    }

    /// <summary>
    /// カードのVIEW種別詳細（CreditCard.ViewSbtShosai）
    /// </summary>
    public enum eViewSbtShosai
    {
        /// <summary>大人の休日倶楽部（ジパング以外）</summary>
        AllIC = 1,
        /// <summary>大人の休日倶楽部（ミドル以外）</summary>
        CREDIT2 = 2,
    }
}
