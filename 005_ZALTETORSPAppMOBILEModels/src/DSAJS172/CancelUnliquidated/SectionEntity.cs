using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.CancelUnliquidated
{
    /// <summary>
    /// 区間情報
    /// </summary>
    public class SectionEntity : BaseSectionEntity
    {
        /// <summary>
        /// 座席リスト
        /// </summary>
        public ObservableCollection<Share.SeatNumberEntity> SeatList { get; set; }
    }
}
