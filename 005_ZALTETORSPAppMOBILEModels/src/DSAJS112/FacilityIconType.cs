namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 表示アイコン種別
    /// </summary>
    public enum FacilityIconType
    {
        /// <summary>
        /// グリーン車指定なし
        /// </summary>
        Green,

        /// <summary>
        /// グリーン車トレインデスク有
        /// </summary>
        GreenTrainDesk,

        /// <summary>
        /// 指定席
        /// </summary>
        Reserved,

        /// <summary>
        /// 指定席 トレインデスク有
        /// </summary>
        ReservedTrainDesk,

        /// <summary>
        /// グランクラス 指定なし
        /// </summary>
        GranClass,

        /// <summary>
        /// グランクラス 座席指定
        /// </summary>
        GranClassSeat,

        /// <summary>
        /// プレミアムグリーン車指定なし
        /// </summary>
        PremiumGreen,

        /// <summary>
        /// 未指定席
        /// </summary>
        Unreserved
    }
}
