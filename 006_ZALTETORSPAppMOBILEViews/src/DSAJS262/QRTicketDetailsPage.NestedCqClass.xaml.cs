/*
 * Adds a private sealed nested class to the QRTicketDetailsPage page, with an empty public
 * constructor.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS262
{
    /// <summary>
    /// QRTicketDetailsPage
    /// </summary>
    public partial class QRTicketDetailsPage : ContentPageBase
    {
        private sealed partial class cq
        {
            /// <summary>
            /// Takes no arguments and sets no state of its own.
            /// </summary>
            public cq()
            {
            }
        }
    }
}
