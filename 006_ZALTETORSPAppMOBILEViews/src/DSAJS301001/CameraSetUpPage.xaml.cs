/*
 * Code-behind for a MAUI view whose content is declared in XAML.
 */
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS301001;

public partial class CameraSetUpPage : ContentView
{
    public CameraSetUpPage()
    {
        // Builds the XAML-declared controls; named elements are null before this call.
        InitializeComponent();
    }
}
