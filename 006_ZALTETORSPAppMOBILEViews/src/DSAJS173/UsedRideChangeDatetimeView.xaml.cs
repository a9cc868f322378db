/*
 * A MAUI content view whose whole layout comes from its compiled XAML.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class UsedRideChangeDatetimeView : ContentView
{
  public UsedRideChangeDatetimeView()
  {
    // Builds the elements declared in XAML, so it must run first.
    InitializeComponent();
  }
}
