/*
 * Shows an HTML string in a WebView. Setting DataString replaces Source with an HtmlWebViewSource,
 * and each Navigated event sets IsLoadError to whether that navigation did not succeed.
 */
namespace ZALTETOR.SPApp.MOBILE.Common
{
    /// <summary>
    /// HTML文字列を表示するWebView
    /// </summary>
    public class AutoWebView : WebView
    {
        /// <summary>
        /// A null or non-string new value loads an empty page instead of leaving the previous HTML
        /// on screen.
        /// </summary>
        public static readonly BindableProperty DataStringProperty = BindableProperty.Create(
            nameof(DataString), typeof(string), typeof(AutoWebView), null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ((AutoWebView)bindable).Source = new HtmlWebViewSource { Html = newValue as string ?? string.Empty };
            });

        public static readonly BindableProperty IsLoadErrorProperty = BindableProperty.Create(
            nameof(IsLoadError), typeof(bool), typeof(AutoWebView), false);

        /// <summary>
        /// 表示するHTML
        /// </summary>
        public string DataString
        {
            get => (string)GetValue(DataStringProperty);
            set => SetValue(DataStringProperty, value);
        }

        /// <summary>
        /// 読み込みに失敗したか
        /// </summary>
        public bool IsLoadError
        {
            get => (bool)GetValue(IsLoadErrorProperty);
            set => SetValue(IsLoadErrorProperty, value);
        }

        public AutoWebView()
        {
            // Set again on every navigation, so a later successful load clears an earlier error.
            Navigated += (s, e) => IsLoadError = e.Result != WebNavigationResult.Success;
        }
    }
}
