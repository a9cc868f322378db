/*
 * .NET MAUI content view whose XAML layout is compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DiscountRateInformationReturnArea : ContentView
{
    public DiscountRateInformationReturnArea()
    {
        // Builds the XAML-declared content; named elements are unset before this call.
        InitializeComponent();
    }
}
