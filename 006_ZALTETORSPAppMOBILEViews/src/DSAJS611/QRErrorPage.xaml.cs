/*
 * Code-behind for a MAUI page derived from the app's shared page base, with its XAML compiled at
 * build time; the constructor only loads that markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS611;

/// <summary>
/// エラーページ
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class QRErrorPage : ZALTETOR.SPApp.MOBILE.Common.Base.ContentPageBase
{
    #region コンストラクタ
    /// <summary>
    /// QRErrorPage画面のコンストラクタ
    /// </summary>
    public QRErrorPage()
    {
        // Builds the controls declared in the XAML, so named elements stay null until this call
        // returns.
        InitializeComponent();
    }
    #endregion
}
