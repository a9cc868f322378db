/*
 * Code-behind for a MAUI ContentView whose whole layout comes from its compiled XAML markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HorizontalEquipment : ContentView {

        public HorizontalEquipment() {
            // Builds the controls declared in the paired XAML; without this call the view stays
            // empty.
            this.InitializeComponent();
        }
    }
}
