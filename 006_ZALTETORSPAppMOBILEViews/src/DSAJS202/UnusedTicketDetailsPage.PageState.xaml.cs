/*
 * Declares a private sealed partial class nested in the page, with a parameterless constructor
 * that does nothing.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Syncfusion.Maui.ListView;
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS202;

public partial class UnusedTicketDetailsPage : ContentPageBase
{
    private sealed partial class PageState
    {
        public PageState()
        {
        }
    }
}
