/*
 * Code-behind whose constructor only loads the page's XAML-defined interface.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS502;

public partial class ReceiptIssuePage : ContentPageBase
{
    public ReceiptIssuePage()
    {
        // Must run before code touches named XAML elements.
        InitializeComponent();
    }
}
