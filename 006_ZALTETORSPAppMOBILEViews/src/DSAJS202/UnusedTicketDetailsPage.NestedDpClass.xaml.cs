/*
 * Declares a private, sealed nested class inside the page, visible only to that page, with an
 * empty parameterless constructor.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS202;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using CommunityToolkit.Maui;
using Syncfusion.Maui.ListView;
using ZXing.QrCode.Internal;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS202;

public partial class UnusedTicketDetailsPage : ContentPageBase
{
    private sealed partial class dp
    {
        /// <summary>
        /// The constructor takes no arguments and sets no state.
        /// </summary>
        public dp()
        {
        }
    }
}
