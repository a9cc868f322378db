/*
 * Code-behind for a XAML-defined content view; its constructor only loads the compiled markup.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173.Template;


[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HomeButton : ContentView
{
    public HomeButton()
    {
        InitializeComponent();
    }

}
