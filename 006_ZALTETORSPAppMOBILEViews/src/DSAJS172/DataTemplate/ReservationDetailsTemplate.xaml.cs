/*
 * A MAUI content view whose constructor just loads the layout declared in its XAML.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

public partial class ReservationDetailsTemplate : ContentView
{
    public ReservationDetailsTemplate()
    {
        // Builds the XAML-declared child elements; named elements stay null until this runs.
        InitializeComponent();
    }
}
