/*
 * A MAUI ContentView whose content is defined in its paired, compiled XAML.
 */
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeatConditionAreaTemplate : ContentView
    {
        public SeatConditionAreaTemplate()
        {
            // Builds the XAML-defined children; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
