/*
 * Code-behind for a content view whose layout comes from its XAML markup, compiled at build time
 * rather than parsed at runtime.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate
{
    /// <summary>返金額データがない時のレイアウト</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RefundNoDataArea : ContentView
    {

        public RefundNoDataArea()
        {
            // InitializeComponent builds the layout declared in the XAML; without this call the
            // view stays empty.
            this.InitializeComponent();
        }
    }
}
