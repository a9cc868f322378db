using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.AdvanceReception
{
    /// <summary>
    /// ルートエンティティ
    /// </summary>
    public class RouteEntity : BaseRouteEntity
    {
        /// <summary>
        /// 区間リスト
        /// </summary>
        public ObservableCollection<SectionEntity> SectionList { get; set; }
    }
}
