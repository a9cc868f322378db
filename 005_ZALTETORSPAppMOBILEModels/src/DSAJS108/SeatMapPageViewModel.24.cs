using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
    }
}
