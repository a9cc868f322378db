/*
 * Code-behind for a partial page class whose constructor only builds the view declared in its XAML
 * markup, with no state or further logic of its own.
 */
using System.Diagnostics.CodeAnalysis;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Forms.XamEffects;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Page = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS611;

public partial class QRProcessCompletePage
{
    /// <summary>
    /// QR処理完了ページコンストラクタ
    /// </summary>
    public QRProcessCompletePage()
    {
        // Loads the page's XAML markup and creates its declared controls; without this call the
        // page would show none of them.
        InitializeComponent();
    }
}
