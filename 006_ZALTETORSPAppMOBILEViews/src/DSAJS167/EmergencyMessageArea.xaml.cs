/*
 * A MAUI content view whose layout is built from its companion XAML markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;

public partial class EmergencyMessageArea : ContentView
{
    public EmergencyMessageArea()
    {
        InitializeComponent();
    }
}
