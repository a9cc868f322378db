namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS104
{
    /// <summary>
    /// 予約受付画面タイトル
    /// </summary>
    public enum EarlyReservationTitle
    {
        /// <summary>
        /// 先得受付
        /// </summary>
        NormalEarlyReservation,

        /// <summary>
        /// 先得変更
        /// </summary>
        ChangeEarlyReservation
    }
}
