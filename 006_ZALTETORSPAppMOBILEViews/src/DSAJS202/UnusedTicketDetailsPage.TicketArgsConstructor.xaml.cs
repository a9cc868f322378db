/*
 * Adds a constructor that builds the page's view model from three strings.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS202;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS202;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class UnusedTicketDetailsPage : ContentPageBase
{
    public UnusedTicketDetailsPage(string vchCode, string vchName, string networkTicketCardId)
    {

        // Loads the compiled XAML first, so its bindings resolve once the context below is
        // assigned.
        InitializeComponent();
        // One instance serves as both _viewModel and BindingContext, so code-behind and bindings
        // share the same state.
        this.BindingContext = _viewModel = new UnusedTicketDetailsPageViewModel(vchCode, vchName, networkTicketCardId) ;
    }
}
