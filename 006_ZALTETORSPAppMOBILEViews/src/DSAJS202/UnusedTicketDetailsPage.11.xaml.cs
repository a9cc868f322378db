using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS202;

public partial class UnusedTicketDetailsPage : ContentPageBase
{
}
