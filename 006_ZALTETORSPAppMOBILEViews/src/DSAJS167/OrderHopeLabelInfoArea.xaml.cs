/*
 * Code-behind for a content view whose constructor builds its XAML layout.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;

public partial class RoundTripOrderHopeLabelInfoArea : ContentView
{
    public RoundTripOrderHopeLabelInfoArea()
    {
        // Without this call, the controls declared in XAML are never created.
        InitializeComponent();
    }
}
