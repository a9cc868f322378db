namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 明細情報の種別
    /// </summary>
    public enum DetailType
    {
        /// <summary>
        /// 金額
        /// </summary>
        Amount,

        /// <summary>
        /// ポイント獲得
        /// </summary>
        BonusPoint,

        /// <summary>
        /// ポイント商品充当
        /// </summary>
        UsePoint
    }
}
