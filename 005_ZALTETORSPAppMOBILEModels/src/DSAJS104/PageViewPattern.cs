namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS104
{
    /// <summary>
    /// EarlyReservationViewPattern
    /// </summary>
    public enum PageViewPattern
    {
        /// <summary>
        /// 1件選択
        /// </summary>
        SingleSelection,

        /// <summary>
        /// 複数選択
        /// </summary>
        MultiSelection,

        /// <summary>
        /// 取消対象選択
        /// </summary>
        MultiCancelSelection,

        /// <summary>
        /// 予約変更対象選択
        /// 1件選択、かつ遷移先で変更充当している画面の場合は、"EarlyReservationSelection" を選択する
        /// </summary>
        EarlyReservationSelection
    }
}
