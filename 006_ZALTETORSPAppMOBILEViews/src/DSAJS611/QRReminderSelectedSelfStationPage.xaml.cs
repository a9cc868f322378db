/*
 * Defines a page on the shared ContentPageBase whose only own logic is loading its XAML layout.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS611;

public partial class QRReminderSelectedSelfStationPage : ContentPageBase
{

    public QRReminderSelectedSelfStationPage()
    {
        // Builds the controls declared in XAML; without this call the page shows nothing.
        this.InitializeComponent();
    }
}
