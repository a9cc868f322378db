/*
 * Extends the shared route base with the route's sections, each carrying its own seats and
 * discount details.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Liquidation
{
    public class RouteEntity : BaseRouteEntity
    {
        public ObservableCollection<SectionEntity> SectionList { get; set; }
    }

}
