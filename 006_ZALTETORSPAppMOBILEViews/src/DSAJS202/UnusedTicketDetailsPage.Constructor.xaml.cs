using Syncfusion.Maui.Core;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS202;

/// <summary>
/// 未使用金券・コード詳細画面(DSAJS202)
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class UnusedTicketDetailsPage : ContentPageBase {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UnusedTicketDetailsPage() {
        // Loads the page's XAML into controls; it must run before anything in the page touches
        // named elements.
        InitializeComponent();
    }
}
