using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GoogleAnalytics
{
    /// <summary>
    /// Google Analyticsサービス実装
    /// </summary>
    public class GoogleAnalyticsService : IGoogleAnalyticsService
    {
        public GoogleAnalyticsService()
        {
        }

        /// <summary>
        /// Google Analyticsを初期化します。
        /// </summary>
        public void InitializeGoogleAnalytics()
        {
#if ANDROID
            var googleAnalytics = DependencyService.Get<IGoogleAnalytics>();
            googleAnalytics.InitGoogleAnalytics();
#elif IOS
#endif
        }

        /// <summary>
        /// Android SDK Google Analyticsのイベントログを送信(ログイン時)
        /// </summary>
        public async Task LoginEventAsync()
        {
            await Task.Run(() =>
            {
#if ANDROID
                var googleAnalytics = DependencyService.Get<IGoogleAnalytics>();
                googleAnalytics.LoginEvent();
#elif IOS
#endif
            });
        }

        /// <summary>
        /// Android SDK Google Analyticsのイベントログを送信(ご購入時)
        /// </summary>
        public async Task PurchaseEventAsync()
        {
            await Task.Run(() =>
            {
#if ANDROID
                var googleAnalytics = DependencyService.Get<IGoogleAnalytics>();
                googleAnalytics.PurchaseEvent();
#elif IOS
#endif
            });
        }

        /// <summary>
        /// Android SDK Google Analyticsのイベントログを送信(ご予約時)
        /// </summary>
        public async Task ReserveEventAsync()
        {
            await Task.Run(() =>
            {
#if ANDROID
                var googleAnalytics = DependencyService.Get<IGoogleAnalytics>();
                googleAnalytics.ReserveEvent();
#elif IOS
#endif
            });
        }

    }

    public class LoginParam
    {
        /// <summary>
        /// ログイン方法(アプリ内会員ログイン固定値)
        /// </summary>
        public const string METHOD = "ekinet_app";
    }
}
