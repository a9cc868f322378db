/*
 * Event handlers that switch the page's busy state around web view activity. Load and navigating
 * events pass true to TriggerBusy, and the two navigated events pass false. Each handler also
 * writes a debug trace line first. The handlers keep no state of their own, so the value from the
 * last event raised is the one passed on.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System;
using System.Diagnostics;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SeatMapPage : ContentPageBase
{
    public SeatMapPage()
    {
        // InitializeComponent builds the compiled XAML content and must run before the page is
        // used.
        InitializeComponent();
    }

    private void OnSeatMapWebViewLoaded(Object? sender, EventArgs? e)
    {
        Debug.WriteLine("OnSeatMapWebViewLoaded: START");
        TriggerBusy(true);
    }

    private void OnNavigated(Object? sender, WebNavigatedEventArgs e)
    {
        Debug.WriteLine("OnNavigated END");
        // Passing false ends the busy state that the loaded or navigating handlers set.
        TriggerBusy(false);
    }

    private void OnSeatMapWebViewNavigating(Object? sender, WebNavigatingEventArgs e)
    {
        Debug.WriteLine("OnSeatMapWebViewNavigating: START");
        TriggerBusy(true);
    }

    private void OnSeatMapWebViewClosedLoaded(Object? sender, EventArgs? e)
    {
        Debug.WriteLine("OnSeatMapWebViewClosedLoaded: START");
        TriggerBusy(true);
    }

    private void OnNavigateCompleted(Object? sender, WebNavigatedEventArgs e)
    {
        Debug.WriteLine("OnNavigateCompleted END");
        // Same as OnNavigated: this completion event also passes false.
        TriggerBusy(false);
    }

    private void OnSeatMapWebViewClosedNavigating(Object? sender, WebNavigatingEventArgs e)
    {
        Debug.WriteLine("OnSeatMapWebViewClosedNavigating: START");
        TriggerBusy(true);
    }
}
