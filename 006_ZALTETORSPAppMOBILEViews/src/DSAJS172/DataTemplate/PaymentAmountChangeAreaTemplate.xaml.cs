/*
 * A content view with no logic of its own: its constructor builds the controls that the XAML,
 * compiled at build time, declares.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate
{
    /// <summary>
    /// 納付額変更表示エリア（ＡＭ６_納付額変更アコーディオンの中身）
    /// 躯体.納付額変更データやViewModel.納付額変更データ表示用ラベルを
    /// バインドして表示するデータテンプレート
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentAmountChangeAreaTemplate : Microsoft.Maui.Controls.ContentView
    {
        public PaymentAmountChangeAreaTemplate()
        {
            // Builds the controls and bindings declared in the paired XAML file. Without this call
            // the view would render empty.
            InitializeComponent();
        }
    }
}
