namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS265
{
    /// <summary>
    /// WebAPIエラーコード（列車変更選択一覧画面 DSAJS265）
    /// </summary>
    public enum ErrApiType
    {
        /// <summary>チケットサービス障害</summary>
        OtherSystemHighLoad = -1,
        /// <summary>高負荷</summary>
        OtherMachingHighLoadID = -91,
        /// <summary>高負荷エラー</summary>
        NetworkError = -92,
        /// <summary>タイムアウト</summary>
        TimeOutError = -101
    }
}
