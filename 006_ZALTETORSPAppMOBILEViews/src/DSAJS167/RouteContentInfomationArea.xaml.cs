/*
 * MAUI content view whose layout comes from its compiled XAML; the code adds no behavior of its
 * own.
 */
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Controls.Xaml;
using Mopups.Pages;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RouteContentInfomationArea : ContentView
{
    public RouteContentInfomationArea()
    {
        // Loads the XAML-declared elements; without this call the view shows nothing.
        InitializeComponent();
    }
}
