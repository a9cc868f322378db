/*
 * A Grid whose child views come from its XAML, compiled at build time.
 */
namespace ZALTETOR.SPApp.MOBILE.Common;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CustomNavigationTitleView : Grid
{
    public CustomNavigationTitleView()
    {
        // Builds the child views declared in the XAML.
        InitializeComponent();
    }
}
