namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    /// <summary>
    /// 予約詳細（DTA-NADTIL）の区分値
    /// </summary>
    public static class cNADtil
    {
        /// <summary>往復区分 1：指定（往路）の予約</summary>
        public const string TKBN_SPEC = "1";
    }

    /// <summary>
    /// 列車・商品情報（DTA-ITEMS）の区分値
    /// </summary>
    public static class cFNSPS0010
    {
        /// <summary>特急列車種別 1：優等列車</summary>
        public const string STRAIN_SKBT_1 = "1";
    }
}
