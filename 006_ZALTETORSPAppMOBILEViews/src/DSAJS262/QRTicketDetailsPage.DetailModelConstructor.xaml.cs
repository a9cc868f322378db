/*
 * Shows one QR ticket's details by loading the page's compiled XAML layout and then binding it to
 * a view model built from the given ticket model.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics.Platform;
using QRTICKETDETAILModel = ZALTETOR.SPApp.MOBILE.Models.DSAJ760.QRTICKETDETAILModel;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS262;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class QRTicketDetailsPage : ContentPageBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="QRTicketDetailsPage"/> class.
    /// </summary>
    /// <param name="qrTicketDetailModel">QRTICKETDETAILModel.</param>
    public QRTicketDetailsPage(QRTICKETDETAILModel qrTicketDetailModel)
    {
        // Builds the controls declared in the page's XAML.
        this.InitializeComponent();
        // Each page gets its own view model, created from the ticket model passed in.
        this.BindingContext = new QRTicketDetailsViewModel(qrTicketDetailModel);
    }
}
