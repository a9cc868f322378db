/*
 * Binds the ticket details page to a view model backed by an entitlement ticket client, loads the
 * XAML, then passes in the received ticket data.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS262;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class QRTicketDetailsPage : ContentPageBase
{
	public QRTicketDetailsPage()
	{
		// Set before InitializeComponent so XAML bindings resolve against this view model, which
		// the later cast depends on.
		BindingContext = new QRTicketDetailsViewModel(new EntitlementTicketClient());
        InitializeComponent();

        (BindingContext as QRTicketDetailsViewModel)!.TicketData = detailsReceivedTicket;
    }
}
