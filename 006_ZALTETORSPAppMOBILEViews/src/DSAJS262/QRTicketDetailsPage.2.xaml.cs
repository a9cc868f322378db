using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS262;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS262;

public partial class QRTicketDetailsPage : ContentPageBase
{
}
