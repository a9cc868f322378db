/*
 * Code-behind for a .NET MAUI content view whose layout is defined and compiled from XAML.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005.Template;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class NormalTicketFrameView : ContentView
{
    public NormalTicketFrameView()
    {
        // Builds the XAML-declared child elements; without this call the view stays empty.
        InitializeComponent();
    }
}
