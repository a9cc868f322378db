/*
 * Compiled-XAML content view that only builds its markup-defined layout.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;

using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Microsoft.Maui.Controls.Xaml;
using Syncfusion.Maui.Buttons;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DiscountRateInformationArea : ContentView
{
    public DiscountRateInformationArea()
    {
        // Loads the XAML-declared controls; skipping it leaves the view empty.
        InitializeComponent();
    }
}
