
/*
 * Code-behind for a content view that only builds its markup-declared layout when constructed.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173;

public partial class AdvanceReceptionView : ContentView
{
    public AdvanceReceptionView()
    {
        // Loads the markup layout; without this call the view renders empty.
        InitializeComponent();
    }
}
