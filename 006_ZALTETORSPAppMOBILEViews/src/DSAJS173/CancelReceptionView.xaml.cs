/*
 * Code-behind for a content view that only builds its markup-declared layout when constructed.
 */
using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173;

public partial class CancelReceptionView : ContentView
{
    public CancelReceptionView()
    {
        // Loads the markup layout; without this call the view renders empty.
        InitializeComponent();
    }
}
