/*
 * Code-behind for a MAUI content view whose layout is defined and compiled from its XAML.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExecuteButtonArea2Template : ContentView
    {
        public ExecuteButtonArea2Template()
        {
            // Builds the XAML-declared children; anything touching them must come after this call.
            InitializeComponent();
        }
    }
}
