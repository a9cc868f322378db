/*
 * Code-behind for a XAML content view that only loads its markup.
 */
using ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172;

public partial class NormalApplyView : ContentView
{
    public NormalApplyView()
    {
        // Builds the XAML-declared controls; without this call the view stays empty.
        InitializeComponent();
    }
}
