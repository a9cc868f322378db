/*
 * Wraps the platform WebView so pages can be loaded by binding a string URL and can report back to
 * the app. Setting Uri to a non-empty string swaps Source for a new UrlWebViewSource, while
 * UserAgent is only stored. Page messages reach a single registered callback through InvokeAction,
 * and load results reach ErrorEvent subscribers through SendLoadError. No state is shared between
 * the two paths; each call is forwarded at once.
 */
namespace ZALTETOR.SPApp.MOBILE.Common
{
    /// <summary>
    /// 読み込みエラーの通知
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// HTTPステータス
        /// </summary>
        public int ErrorCode;
    }

    /// <summary>
    /// 読み込みエラーの通知先
    /// </summary>
    public delegate void ErrorEventHandler(ErrorEventArgs e);

    /// <summary>
    /// JavaScriptからのメッセージを受け取るWebView
    /// 端末側のWebエンジンが、ページのメッセージを InvokeAction に、読み込み結果のHTTPステータスを SendLoadError に渡す。
    /// </summary>
    public class CustomHybridWebView : WebView
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create(
            nameof(Uri), typeof(string), typeof(CustomHybridWebView), default(string),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // A null or empty URL leaves the current Source as it is, so clearing Uri does not
                // blank the page.
                if (newValue is string url && !string.IsNullOrEmpty(url))
                {
                    ((CustomHybridWebView)bindable).Source = new UrlWebViewSource { Url = url };
                }
            });

        /// <summary>
        /// There is no change callback here, so changing UserAgent does not reload anything;
        /// whatever reads it must pick up the new value itself.
        /// </summary>
        public static readonly BindableProperty UserAgentProperty = BindableProperty.Create(
            nameof(UserAgent), typeof(string), typeof(CustomHybridWebView), default(string));

        //JavaScriptからのメッセージの処理
        private Action<string> _action;

        /// <summary>
        /// 読み込みエラー
        /// </summary>
        public event ErrorEventHandler ErrorEvent;

        /// <summary>
        /// 表示するURL
        /// </summary>
        public string Uri
        {
            get => (string)GetValue(UriProperty);
            set => SetValue(UriProperty, value);
        }

        /// <summary>
        /// ユーザーエージェント
        /// </summary>
        public string UserAgent
        {
            get => (string)GetValue(UserAgentProperty);
            set => SetValue(UserAgentProperty, value);
        }

        /// <summary>
        /// JavaScriptからのメッセージの処理を登録する（後の登録で置き換える）
        /// </summary>
        public void RegisterAction(Action<string> aAction)
        {
            // Only one callback is held; passing null unregisters it, and later messages are then
            // dropped.
            _action = aAction;
        }

        /// <summary>
        /// JavaScriptからのメッセージを処理する
        /// </summary>
        public void InvokeAction(string aJson)
        {
            // With no registered callback the JSON string is discarded without error.
            _action?.Invoke(aJson);
        }

        /// <summary>
        /// 読み込み結果のHTTPステータスを通知する
        /// </summary>
        public void SendLoadError(int aHttpStatus)
        {
            // Whatever status is passed, zero included, is raised unfiltered in a new args object;
            // with no subscribers nothing happens.
            ErrorEvent?.Invoke(new ErrorEventArgs { ErrorCode = aHttpStatus });
        }
    }
}
