/*
 * Defines a content view whose layout comes from paired XAML compiled at build time.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173;
/// <summary>
/// 座席変更画面に表示するViewクラス。
/// </summary>
[global::Microsoft.Maui.Controls.Xaml.XamlCompilation(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class RideChangeSeatView : global::Microsoft.Maui.Controls.ContentView {

            public RideChangeSeatView() {
                // Builds the children defined in XAML; named elements are null until this call
                // runs.
                InitializeComponent();
            }
        }
