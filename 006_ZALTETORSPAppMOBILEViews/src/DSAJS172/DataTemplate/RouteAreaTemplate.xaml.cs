/*
 * A MAUI content view whose layout comes from compiled XAML, loaded once when constructed.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RouteAreaTemplate : ContentView
{
    public RouteAreaTemplate()
    {
        // Builds the XAML-declared child elements; without this call the view would stay empty.
        this.InitializeComponent();
    }
}
