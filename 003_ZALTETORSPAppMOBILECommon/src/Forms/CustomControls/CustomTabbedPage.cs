/*
 * A TabbedPage subclass whose constructor adds nothing beyond the base constructor.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls
{
    /// <summary>
    /// タブ画面（メイン画面の5つのタブ）
    /// 見た目の調整は端末側のハンドラーで行うため、独自の処理は持たない。
    /// </summary>
    public class CustomTabbedPage : TabbedPage
    {
        public CustomTabbedPage()
        {
        }
    }
}
