namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GoogleAnalytics
{
    /// <summary>
    /// Synchronous analytics calls. Call InitGoogleAnalytics before sending events.
    /// </summary>
    public interface IGoogleAnalytics
    {
        /// <summary>
        /// GoogleAnalytics初期化処理を行います。
        /// </summary>
        void InitGoogleAnalytics();

        /// <summary>
        /// ログインイベントを呼び出します。
        /// </summary>
        void LoginEvent();

        /// <summary>
        /// 購入イベントを呼び出します。
        /// </summary>
        void PurchaseEvent();

        /// <summary>
        /// 予約イベントを呼び出します。
        /// </summary>
        void ReserveEvent();
    }
}
