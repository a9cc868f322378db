/*
 * Supplies display text to XAML as a markup extension, and ContentProperty lets the key be written
 * as the element's content.
 */
namespace ZALTETOR.SPApp.MOBILE.Common
{
    /// <summary>
    /// 文言キーを表示文字列にするマークアップ拡張
    /// アプリのリソースに同じキーの文字列があればそれを、無ければキーをそのまま返す。
    /// </summary>
    [ContentProperty(nameof(Key))]
    public class Translate : IMarkupExtension<string>
    {
        /// <summary>
        /// 文言キー
        /// </summary>
        public string Key { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            // A null or empty key gives empty text and skips the resource lookup.
            if (string.IsNullOrEmpty(Key)) return string.Empty;
            // With no current Application, or a resource under the key that is not a string, such
            // as a Color, the key itself is returned.
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(Key, out var value) && value is string text)
            {
                return text;
            }
            return Key;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
