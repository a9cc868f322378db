/*
 * Code-behind for a MAUI content view whose controls come from XAML compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172
{

    /// <summary>
    /// 受付取消機能　取消区分・全項目表示領域
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CancelReceptionView : ContentView
    {

        public CancelReceptionView()
        {
            // Builds the XAML-defined controls; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
