namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS109
{
    /// <summary>
    /// 画面遷移種別（DTA-SCRSTT の更新内容）
    /// </summary>
    public enum ScreenTransitionType
    {
        /// <summary>戻る・号車選択（遷移元を号車一覧にする）</summary>
        BackBtmTap = 1,
    }

    /// <summary>
    /// メイン画面のタブ番号
    /// </summary>
    public enum MainTabPageDispType
    {
        /// <summary>新規申込（列車検索）タブ</summary>
        TAB_TRANSPORTATION_FACILITY_SEARCH = 2,
    }

    /// <summary>
    /// 通信結果コード（WebCommunicationControler の結果コード）
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>サービス障害（DtcIfdata.Ans を参照する）</summary>
        WEB_ERROR_SERVER = -1,
        /// <summary>高負荷</summary>
        WEB_ERROR_HIGHLOAD = -91,
        /// <summary>高負荷（販売エラー）</summary>
        WEB_ERROR_HIGHLOAD_SELLS_ERROR = -92,
        /// <summary>通信タイムアウト</summary>
        WEB_ERROR_TIMEOUT = -101,
    }
}
