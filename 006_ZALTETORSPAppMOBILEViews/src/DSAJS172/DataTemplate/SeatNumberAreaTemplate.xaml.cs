/*
 * A MAUI content view whose layout comes entirely from its compiled XAML; the code adds no state
 * or behaviour beyond loading that markup.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

/// <summary>
/// 座席番号エリア XAML
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SeatNumberAreaTemplate : ContentView
{
    #region コンストラクタ ========================================*
    /// <summary>
    /// 初期化
    /// </summary>
    public SeatNumberAreaTemplate()
    {
        // Builds the controls declared in the paired XAML, so without this call the view would
        // show no content.
        InitializeComponent();
    }
    #endregion
}
