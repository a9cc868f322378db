namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GoogleAnalytics
{
    /// <summary>
    /// Asynchronous form of the same login, purchase and reserve events.
    /// </summary>
    public interface IGoogleAnalyticsService
    {
        /// <summary>
        /// ログインイベントを呼び出します。
        /// </summary>
        Task LoginEventAsync();

        /// <summary>
        /// 購入イベントを呼び出します。
        /// </summary>
        Task PurchaseEventAsync();

        /// <summary>
        /// 予約イベントを呼び出します。
        /// </summary>
        Task ReserveEventAsync();
    }
}
