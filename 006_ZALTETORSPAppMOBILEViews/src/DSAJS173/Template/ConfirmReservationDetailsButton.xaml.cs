/*
 * Code-behind for a reusable content view whose layout and child controls are declared entirely in
 * its compiled XAML.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173.Template;


[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ConfirmReservationDetailsButton : ContentView
{
    public ConfirmReservationDetailsButton()
    {
        InitializeComponent();
    }

}
