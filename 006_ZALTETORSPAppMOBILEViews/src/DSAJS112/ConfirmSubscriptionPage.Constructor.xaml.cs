/*
 * Parameterless constructor for a MAUI page built from compiled XAML and derived from
 * ContentPageBase.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS112;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ConfirmSubscriptionPage : ZALTETOR.SPApp.MOBILE.Common.Base.ContentPageBase
{
    public ConfirmSubscriptionPage()
    {
        // Builds the XAML-declared controls; named elements are usable only after this call.
        InitializeComponent();
    }
}
