using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.CreditAdvanceReception
{
    /// <summary>
    /// 経路情報
    /// </summary>
    public class RouteEntity : BaseRouteEntity
    {
        /// <summary>
        /// 区間リスト
        /// </summary>
        public ObservableCollection<SectionEntity> SectionList { get; set; }
    }
}
