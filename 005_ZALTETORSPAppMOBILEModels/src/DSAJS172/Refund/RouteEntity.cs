/*
 * A refund route, made of the shared route data plus its sections.
 */
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Refund
{
    public class RouteEntity:BaseRouteEntity
    {
        public ObservableCollection<SectionEntity> SectionList { get; set; }
    }
}
