namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    // 入出場処理の画面（DSAJS611-006、DSAJS611-007）が参照する定数。

    /// <summary>
    /// WebAPIエラーコード（DSAJS611-007 エラー画面）
    /// </summary>
    public enum WebApiErrorCode
    {
        /// <summary>チケットサービス障害</summary>
        API_ERROR_SELFERROR_JRCENTER_RESPONCE_ERROR = -1,
        /// <summary>高負荷</summary>
        API_ERROR_SELFERROR_EKINAVI_TOO_MANY_REQUEST = -91,
        /// <summary>高負荷エラー</summary>
        API_ERROR_SELFERROR_ION_TIMEOUT = -92,
        /// <summary>タイムアウト</summary>
        API_ERROR_SELFERROR_CARRIER_SERVER_BUSY = -101
    }

    /// <summary>
    /// WebAPIエラーコード（DSAJS611-006 ご利用確認画面）
    /// </summary>
    public enum EWebApiErrorCode
    {
        /// <summary>チケットサービス障害</summary>
        WebAPI__ERR_0001 = -1,
        /// <summary>高負荷</summary>
        WebAPI__ERR_0002 = -91,
        /// <summary>高負荷エラー</summary>
        WebAPI__ERR_0003 = -92,
        /// <summary>タイムアウト</summary>
        HTTP_STATUS__M_ERR_RSV_HAS_NO_STATION = -101
    }

    /// <summary>
    /// ダイアログのボタン結果コード
    /// </summary>
    public enum EDialogType
    {
        /// <summary>上のボタン（画面を閉じるだけ）</summary>
        Dlg_Button2_Yes_No = 2
    }
}
