/*
 * Backs a MAUI content view whose XAML layout is compiled at build time and loaded when
 * constructed.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EquipmentProductArea2 : ContentView
{
    public EquipmentProductArea2()
    {
        InitializeComponent();
    }
}
