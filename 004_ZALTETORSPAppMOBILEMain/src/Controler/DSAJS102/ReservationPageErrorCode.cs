namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102
{
    /// <summary>
    /// 販売システムの結果
    /// </summary>
    public enum eEoacDefine
    {
        /// <summary>販売システムの障害発生</summary>
        eEoacDefine_Failure = -1,
    }

    /// <summary>
    /// Web-API の結果コード（BusinessViewModel.BusinessErrorHandlingProcess と同じ値）
    /// </summary>
    public enum eX3WebApiErrorCode
    {
        /// <summary>未想定エラー</summary>
        RegistrationError = -11,
        /// <summary>サービス値不正エラー</summary>
        EoacServiceValueError = -12,
        /// <summary>異常終了</summary>
        AbnormalProcessing = -13,
        /// <summary>高負荷</summary>
        NonGiveBalanceHistory = -91,
        /// <summary>繁忙緩和エラー</summary>
        UnsupportedFunction = -92,
    }
}
