/*
 * A MAUI content view whose layout comes from its paired XAML, compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SeatRefundAreaTemplate : ContentView
{
    public SeatRefundAreaTemplate()
    {
        // Without this call, the controls declared in the XAML are never created.
        InitializeComponent();
    }
}
