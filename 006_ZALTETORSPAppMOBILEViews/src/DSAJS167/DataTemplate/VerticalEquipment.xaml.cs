/*
 * A MAUI content view whose layout is declared in its paired XAML and compiled at build time.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Microsoft.Maui.Controls.Xaml;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class VerticalEquipment : ContentView
{
    public VerticalEquipment()
    {
        // Builds the XAML-declared controls; without this call the view has no content.
        InitializeComponent();
    }
}
