/*
 * Defines a page whose constructor only loads the layout compiled from its XAML.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;

using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS114;

/// <summary>早期予約ご案内画面クラス</summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EarlyReservationPage : ContentPageBase
{
    public EarlyReservationPage()
    {
        // This must run before any named XAML element is used, since those fields stay null until
        // it builds the layout.
        InitializeComponent();
    }
}
