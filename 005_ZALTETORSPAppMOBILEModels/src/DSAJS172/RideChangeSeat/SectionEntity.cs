/*
 * Extends BaseSectionEntity with observable lists of ChangeSeatEntity and SeatNumberEntity items.
 * Replacing either list raises no change notice.
 */
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.RideChangeSeat
{
    public class SectionEntity : BaseSectionEntity
    {
        public ObservableCollection<ChangeSeatEntity> ChangeSeatList { get; set; }

        public ObservableCollection<SeatNumberEntity> SeatList { get; set; }
    }


}
