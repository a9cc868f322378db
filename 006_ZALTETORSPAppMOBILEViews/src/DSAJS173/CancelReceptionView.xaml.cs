using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Manager;
using ZALTETOR.SPApp.MOBILE.Common.ViewModels;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173;

public partial class CancelReceptionView : ContentView
{
    public CancelReceptionView()
    {
        // Loading fails unless the contentsLabelMediumBlack style exists in reachable resources.
        InitializeComponent();
    }
}
