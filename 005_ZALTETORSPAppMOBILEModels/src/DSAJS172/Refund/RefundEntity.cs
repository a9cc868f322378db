using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Refund
{
    /// <summary>
    /// Screen model for refunding a booking, holding amount and fee breakdowns with their totals.
    /// </summary>
    public class RefundEntity
    {
        #region Properties

        /// <summary>
        /// 予約内容
        /// </summary>
        public string ReservationDetails { get; set; }

        /// <summary>
        /// 経路リスト（列車種別-列車名号-列車番号）
        /// </summary>
        public ObservableCollection<RouteEntity> RouteList { get; set; }

        /// <summary>
        /// 払戻金額情報の表示フラグ
        /// </summary>
        public bool RefundAmountIsVisible { get; set; }

        /// <summary>
        /// 一部払戻の選択があるか
        /// </summary>
        public bool IsPartRefund { get; set; }

        /// <summary>
        ///一部払戻のテキスト表示
        /// </summary>
        public string PartRefundText {  get; set; }

        /// <summary>
        /// 払戻金額リスト
        /// </summary>
        public ObservableCollection<RefundDetailedEntity> RefundAmountDetailList { get; set; }

        /// <summary>
        /// 払戻金額合計
        /// </summary>
        public int TotalRefundAmount {  get; set; }

        /// <summary>
        /// 払戻手数料情報の表示フラグ
        /// </summary>
        public bool RefundTesuryoIsVisible { get; set; }

        /// <summary>
        /// 払戻手数料リスト
        /// </summary>
        public ObservableCollection<RefundDetailedEntity> RefundTesuryoDetailList { get; set; }

        /// <summary>
        /// 払戻手数料合計
        /// </summary>
        public int TotalRefundTesuryo { get; set; }

        /// <summary>
        /// 払戻金額払い戻し方法リスト
        /// </summary>
        public ObservableCollection<PaymentWayEntity> PaymentWayList { get; set; }

        #endregion
    }
}
