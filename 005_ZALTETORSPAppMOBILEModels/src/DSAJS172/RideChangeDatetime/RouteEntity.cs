/*
 * Adds a bindable list of sections to the base route data for ride date-time changes; the empty
 * constructor leaves SectionList null, so callers must assign it before use.
 */
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.RideChangeDatetime
{
    public class RouteEntity : BaseRouteEntity
    {
        #region Properties

        /// <summary>
        /// 区間リスト
        /// </summary>
        public ObservableCollection<SectionEntity> SectionList { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RouteEntity()
        {
        }

        #endregion
    }
}
