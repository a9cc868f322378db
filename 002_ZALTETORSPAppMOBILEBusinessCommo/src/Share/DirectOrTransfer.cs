namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 乗継の有無
    /// </summary>
    public enum DirectOrTransfer
    {
        /// <summary>
        /// 0 means transfer and 1 means direct. This is not a boolean "is transfer".
        /// </summary>
        Transfer = 0, // 乗り換える
        Direct = 1, // 直通
        // 呼び出し側の別名（同じコード）
        直通利用する = Direct,
        直通利用しない = Transfer,
    }
}
