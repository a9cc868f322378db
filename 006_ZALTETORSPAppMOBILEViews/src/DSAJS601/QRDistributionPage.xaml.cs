/*
 * Page code-behind that only loads its XAML layout.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;


namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS601;

public partial class QRDistributionPage : ContentPageBase
{
    public QRDistributionPage()
    {
        // Named XAML controls exist only after this.
        InitializeComponent();
    }
}
