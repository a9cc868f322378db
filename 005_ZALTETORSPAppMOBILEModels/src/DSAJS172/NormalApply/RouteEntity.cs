using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.NormalApply;

/// <summary>
/// 経路情報Entity
/// </summary>
public class RouteEntity : BaseRouteEntity
{
    /// <summary>
    /// 区間情報リスト
    /// </summary>
    public ObservableCollection<SectionEntity> SectionList { get; set; }
}
