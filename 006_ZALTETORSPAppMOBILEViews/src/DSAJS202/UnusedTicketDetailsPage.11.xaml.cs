using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS202;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class UnusedTicketDetailsPage : ContentPageBase
{
}
