using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.RideChangeSeat
{
    /// <summary>
    /// 「ご乗車　座席変更」のモデル
    /// </summary>
    public class RideChangeSeatEntity
    {
        /// <summary>
        /// 予約詳細
        /// </summary>
        public string ReservationDetails { get; set; }

        /// <summary>
        /// 経路一覧
        /// </summary>
        public ObservableCollection<RouteEntity> RouteList {  get; set; }

        /// <summary>
        /// サインボタン押下可否
        /// </summary>
        public bool ConfirmButtonIsEnabled { get { return true; } }
    }
}
