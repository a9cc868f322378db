/*
 * Holds the full application content of one purchase preference on the confirmation screen. It
 * keeps passenger counts before and after a change, the route list, amounts, points, visibility
 * flags, payment deadline and the refund breakdown. Every property pairs a backing field with a
 * setter that stores the value and raises a change notification through BaseEntity. No property is
 * derived from another: totals are stored as given and not recomputed from counts or detail lists.
 * Collections are replaced whole through their setters, while changes inside an
 * ObservableCollection notify through the collection itself.
 */
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 購入希望ひとつ分の申込内容
    /// </summary>
    public class ConfirmSubscriptionEntity : BaseEntity
    {
        /// <summary>
        /// Current and before counts are kept side by side so a change can show both; all four
        /// start at zero.
        /// </summary>
        private int _adultCnt;
        private int _childCnt;
        private int _beforeAdultCnt;
        private int _beforeChildCnt;
        /// <summary>
        /// Null until assigned, so a view bound to it has no routes until the setter runs.
        /// </summary>
        private ObservableCollection<RouteEntity> _routeList;
        /// <summary>
        /// Amount totals are plain stored ints; setting a count or unit fee elsewhere does not
        /// update them.
        /// </summary>
        private int _totalPurchases;
        private string _totalPurchasesUnit;
        /// <summary>
        /// Before and after amounts are separate fields, apart from TotalPurchases; none is
        /// computed from the others.
        /// </summary>
        private int _beforeTotalPurchases;
        private int _afterTotalPurchases;
        /// <summary>
        /// TotalPoint is not the sum of BasePoint and BonusPoint here; with a base of 100 and a
        /// bonus of 50, TotalPoint stays at whatever was assigned.
        /// </summary>
        private int _totalPoint;
        private int _beforeTotalPoint;
        private int _basePoint;
        private int _bonusPoint;
        private int _maxAcquisitionEstimatePoint;
        /// <summary>
        /// Visibility flags start false, so the point and before-payment areas stay hidden until
        /// set.
        /// </summary>
        private bool _isVisibleUsePonit;
        private bool _isVisibleTotalPonit;
        private bool _isVisibleBeforePaymentAmountArea;
        private bool _isVisibleBeforePaymentUsePointArea;
        private string _guidanceWord;
        /// <summary>
        /// Starts as default(DateTime) until assigned, so a screen showing it before assignment
        /// shows that default.
        /// </summary>
        private DateTime _paymentDeadline;
        private int _reservationDays;
        /// <summary>
        /// Starts false, meaning a full refund unless set otherwise.
        /// </summary>
        private bool _isPartRefund;
        /// <summary>
        /// The overall refund count is stored apart from the adult and child counts and is not
        /// checked against their sum.
        /// </summary>
        private int _refundPeopleCnt;
        private int _adultRefundPeopleCnt;
        private int _childRefundPeopleCnt;
        /// <summary>
        /// Per-person fees are stored next to the fee total but do not feed it; 2 adults at 220
        /// each need 440 written to TotalRefundTesuryo by the caller.
        /// </summary>
        private int _adultRefundUnitTesuryo;
        private int _childRefundUnitTesuryo;
        private int _totalRefundAmount;
        private int _totalRefundTesuryo;
        /// <summary>
        /// Refund point totals are stored apart from the amount totals and, like them, are not
        /// recomputed here.
        /// </summary>
        private int _totalRefundPoint;
        private int _totalRefundTesurypPoint;
        private int _refundTotalPoint;
        private int _refundUnitPoint;
        /// <summary>
        /// Four separate detail lists, for amount, points, fee and fee points; each starts null
        /// until assigned.
        /// </summary>
        private ObservableCollection<RefundDetailedEntity> _refundAmountDetailList;
        private ObservableCollection<RefundDetailedEntity> _refundPointDetailList;
        private ObservableCollection<RefundDetailedEntity> _refundTesuryoDetailList;
        private ObservableCollection<RefundDetailedEntity> _refundTesuryoPointDetailList;
        /// <summary>大人人数</summary>
        public int AdultCnt { get => _adultCnt; set { _adultCnt = value; OnPropertyChanged(); } }

        /// <summary>こども人数</summary>
        public int ChildCnt { get => _childCnt; set { _childCnt = value; OnPropertyChanged(); } }

        /// <summary>変更前の大人人数</summary>
        public int BeforeAdultCnt { get => _beforeAdultCnt; set { _beforeAdultCnt = value; OnPropertyChanged(); } }

        /// <summary>変更前のこども人数</summary>
        public int BeforeChildCnt { get => _beforeChildCnt; set { _beforeChildCnt = value; OnPropertyChanged(); } }

        /// <summary>経路一覧</summary>
        public ObservableCollection<RouteEntity> RouteList { get => _routeList; set { _routeList = value; OnPropertyChanged(); } }

        /// <summary>合計金額</summary>
        public int TotalPurchases { get => _totalPurchases; set { _totalPurchases = value; OnPropertyChanged(); } }

        /// <summary>合計金額の単位</summary>
        public string TotalPurchasesUnit { get => _totalPurchasesUnit; set { _totalPurchasesUnit = value; OnPropertyChanged(); } }

        /// <summary>変更前の合計金額</summary>
        public int BeforeTotalPurchases { get => _beforeTotalPurchases; set { _beforeTotalPurchases = value; OnPropertyChanged(); } }

        /// <summary>変更後の合計金額</summary>
        public int AfterTotalPurchases { get => _afterTotalPurchases; set { _afterTotalPurchases = value; OnPropertyChanged(); } }

        /// <summary>合計ポイント</summary>
        public int TotalPoint { get => _totalPoint; set { _totalPoint = value; OnPropertyChanged(); } }

        /// <summary>変更前の合計ポイント</summary>
        public int BeforeTotalPoint { get => _beforeTotalPoint; set { _beforeTotalPoint = value; OnPropertyChanged(); } }

        /// <summary>基本ポイント</summary>
        public int BasePoint { get => _basePoint; set { _basePoint = value; OnPropertyChanged(); } }

        /// <summary>ボーナスポイント</summary>
        public int BonusPoint { get => _bonusPoint; set { _bonusPoint = value; OnPropertyChanged(); } }

        /// <summary>獲得予定ポイント（最大）</summary>
        public int MaxAcquisitionEstimatePoint { get => _maxAcquisitionEstimatePoint; set { _maxAcquisitionEstimatePoint = value; OnPropertyChanged(); } }

        /// <summary>利用ポイントの表示</summary>
        public bool IsVisibleUsePonit { get => _isVisibleUsePonit; set { _isVisibleUsePonit = value; OnPropertyChanged(); } }

        /// <summary>合計ポイントの表示</summary>
        public bool IsVisibleTotalPonit { get => _isVisibleTotalPonit; set { _isVisibleTotalPonit = value; OnPropertyChanged(); } }

        /// <summary>変更前支払額エリアの表示</summary>
        public bool IsVisibleBeforePaymentAmountArea { get => _isVisibleBeforePaymentAmountArea; set { _isVisibleBeforePaymentAmountArea = value; OnPropertyChanged(); } }

        /// <summary>変更前利用ポイントエリアの表示</summary>
        public bool IsVisibleBeforePaymentUsePointArea { get => _isVisibleBeforePaymentUsePointArea; set { _isVisibleBeforePaymentUsePointArea = value; OnPropertyChanged(); } }

        /// <summary>案内文言</summary>
        public string GuidanceWord { get => _guidanceWord; set { _guidanceWord = value; OnPropertyChanged(); } }

        /// <summary>支払期限</summary>
        public DateTime PaymentDeadline { get => _paymentDeadline; set { _paymentDeadline = value; OnPropertyChanged(); } }

        /// <summary>予約日数</summary>
        public int ReservationDays { get => _reservationDays; set { _reservationDays = value; OnPropertyChanged(); } }

        /// <summary>一部払戻し</summary>
        public bool IsPartRefund { get => _isPartRefund; set { _isPartRefund = value; OnPropertyChanged(); } }

        /// <summary>払戻し人数</summary>
        public int RefundPeopleCnt { get => _refundPeopleCnt; set { _refundPeopleCnt = value; OnPropertyChanged(); } }

        /// <summary>大人の払戻し人数</summary>
        public int AdultRefundPeopleCnt { get => _adultRefundPeopleCnt; set { _adultRefundPeopleCnt = value; OnPropertyChanged(); } }

        /// <summary>こどもの払戻し人数</summary>
        public int ChildRefundPeopleCnt { get => _childRefundPeopleCnt; set { _childRefundPeopleCnt = value; OnPropertyChanged(); } }

        /// <summary>大人1人の払戻し手数料</summary>
        public int AdultRefundUnitTesuryo { get => _adultRefundUnitTesuryo; set { _adultRefundUnitTesuryo = value; OnPropertyChanged(); } }

        /// <summary>こども1人の払戻し手数料</summary>
        public int ChildRefundUnitTesuryo { get => _childRefundUnitTesuryo; set { _childRefundUnitTesuryo = value; OnPropertyChanged(); } }

        /// <summary>払戻し金額合計</summary>
        public int TotalRefundAmount { get => _totalRefundAmount; set { _totalRefundAmount = value; OnPropertyChanged(); } }

        /// <summary>払戻し手数料合計</summary>
        public int TotalRefundTesuryo { get => _totalRefundTesuryo; set { _totalRefundTesuryo = value; OnPropertyChanged(); } }

        /// <summary>払戻しポイント合計</summary>
        public int TotalRefundPoint { get => _totalRefundPoint; set { _totalRefundPoint = value; OnPropertyChanged(); } }

        /// <summary>払戻し手数料ポイント合計</summary>
        public int TotalRefundTesurypPoint { get => _totalRefundTesurypPoint; set { _totalRefundTesurypPoint = value; OnPropertyChanged(); } }

        /// <summary>払戻しポイント</summary>
        public int RefundTotalPoint { get => _refundTotalPoint; set { _refundTotalPoint = value; OnPropertyChanged(); } }

        /// <summary>払戻し単位ポイント</summary>
        public int RefundUnitPoint { get => _refundUnitPoint; set { _refundUnitPoint = value; OnPropertyChanged(); } }

        /// <summary>払戻し金額明細</summary>
        public ObservableCollection<RefundDetailedEntity> RefundAmountDetailList { get => _refundAmountDetailList; set { _refundAmountDetailList = value; OnPropertyChanged(); } }

        /// <summary>払戻しポイント明細</summary>
        public ObservableCollection<RefundDetailedEntity> RefundPointDetailList { get => _refundPointDetailList; set { _refundPointDetailList = value; OnPropertyChanged(); } }

        /// <summary>払戻し手数料明細</summary>
        public ObservableCollection<RefundDetailedEntity> RefundTesuryoDetailList { get => _refundTesuryoDetailList; set { _refundTesuryoDetailList = value; OnPropertyChanged(); } }

        /// <summary>払戻し手数料ポイント明細</summary>
        public ObservableCollection<RefundDetailedEntity> RefundTesuryoPointDetailList { get => _refundTesuryoPointDetailList; set { _refundTesuryoPointDetailList = value; OnPropertyChanged(); } }
    }
}
