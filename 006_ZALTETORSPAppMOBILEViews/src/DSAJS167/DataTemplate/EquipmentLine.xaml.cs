/*
 * Code-behind for a MAUI content view with compiled XAML, which loads its markup when constructed.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EquipmentLine : ContentView
    {
        public EquipmentLine()
        {
            // Builds the controls declared in the paired XAML; without this call the view stays
            // empty.
            InitializeComponent();
        }
    }
}
