namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 乗車変更日時チェック時の日時チェック用正路データ取得カテゴリ
    /// </summary>
    public enum OtokyuCdCheckDataSetType
    {
        /// <summary>
        /// チェック対象の列車正路データ種別DB名を設定していない場合
        /// </summary>
        NotUseDataSet,

        /// <summary>
        /// DtaRPRute
        /// </summary>
        DtaRPRute,

        /// <summary>
        /// DtaRSRute
        /// </summary>
        DtaRSRute,
    }
}
