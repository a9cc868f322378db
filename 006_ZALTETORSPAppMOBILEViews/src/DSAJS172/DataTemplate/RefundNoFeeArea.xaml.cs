/*
 * Code-behind for a second content view whose layout is likewise defined in its XAML and compiled
 * at build time.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate
{
    /// <summary>手数料データがない時のレイアウト</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RefundNoFeeArea : ContentView
    {

        public RefundNoFeeArea()
        {
            // Builds the XAML-declared child elements; any later code touching named elements must
            // run after this call.
            this.InitializeComponent();
        }
    }
}
