/*
 * Extends BaseRouteEntity with an observable list of SectionEntity items for one route.
 */
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.RideChangeSeat
{
    public class RouteEntity : BaseRouteEntity
    {
        public ObservableCollection<SectionEntity> SectionList { get; set; }
    }
}
