namespace ZALTETOR.SPApp.MOBILE.Common.Services
{
    /// <summary>
    /// 端末の通知設定（DependencyService から取得する）
    /// </summary>
    public interface INotificationsInterface
    {
        /// <summary>
        /// 通知が許可されているか
        /// </summary>
        bool registeredForNotifications();
    }
}
