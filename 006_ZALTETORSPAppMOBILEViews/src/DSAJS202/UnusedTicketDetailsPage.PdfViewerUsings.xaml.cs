using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models;
using Mopups.Services;
using Syncfusion.Maui.PdfViewer;
using Microsoft.Maui.Storage;
using Syncfusion.Maui.Inputs;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS202;

public partial class UnusedTicketDetailsPage : ContentPageBase
{

}
