/*
 * Holds the display state for a reservation or payment detail screen: status and button texts,
 * payment-expiry parts, point figures, refund and fee detail lists, and a route list, exposed
 * through INotifyPropertyChanged for data binding. Values flow one way, from callers that fill the
 * properties to a bound view that reads them. Backed properties raise PropertyChanged only when
 * the new value differs from the old one. Collection properties notify on every assignment.
 * Auto-properties and most computed flags raise nothing, so a bound view picks up later changes to
 * them only when it reads them again.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202;
/// <summary>
/// Subscription - Unused Ticket Details Entity
/// </summary>
public class UnusedTicketDetailsSubscriptionEntity : INotifyPropertyChanged
{
    /// <summary>
    /// Every notifying setter in the class raises this event. With no subscribers attached, nothing
    /// happens.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;
    /// <summary>
    /// CallerMemberName would supply the calling member's name, but every setter here passes nameof
    /// explicitly. That lets one setter notify for a second property, as RefundTotalPoint does. The
    /// ?. invocation makes a raise with no handlers a no-op.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
    => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    //J1:予約照会、J2:決済内容照会⇒支払い（予約状況）
    public string ReservedStatusText { get; set; } = null!;
    //J2:決済内容照会の支払い/ステータス　日付
    public string PaymentExpirationDate { get; set; } = null!;
    //J2:決済内容照会の支払い/ステータス　月
    public string PaymentExpirationDateMonth { get; set; } = null!;
    //J2:決済内容照会の支払い/ステータス　日
    public string PaymentExpirationDateDay { get; set; } = null!;
    //J2:決済内容照会の支払い/ステータス　平日
    public string PaymentExpirationDateWeek { get; set; } = null!;
    //J2:決済内容照会の支払い/ステータス　時間
    public string PaymentExpirationDateHour { get; set; } = null!;
    //J2:決済内容照会の支払い/ステータス　分
    public string PaymentExpirationDateMin { get; set; } = null!;
    //J2:決済内容照会の支払い/ステータス　フラグ
    public bool PaymentExpirationDateIsEnabled { get; set; } = false;
    //J2:決済内容照会⇒ＩＣカードイシューキャンペーンの有無の文言
    public string ICSettingPromotionText { get; set; } = null!;
    //J2:決済内容照会⇒ＩＣカードイシューキャンペーンの有無のフラグ
    public string IsEnabledICSettingPromotion { get; set; } = null!;
    //J1:予約照会（予約変更を含む）＆J2:決済内容照会ボタン
    public string ReservationsChangeButtonText { get; set; } = null!;
    //J1:予約照会（決済）＆J2:決済内容照会ボタン
    public string CreditCardChangeOrSettlementButtonText { get; set; } = null!;
    //J1:予約照会（払い戻し・キャンセル）＆J2:決済内容照会ボタン
    public string RefundOrReservationsCancelButtonText { get; set; } = null!;
    //J2:決済内容照会⇒支払い方法
    public string PaymentMethodText { get; set; } = null!;
    //J2:決済内容照会⇒ICカード情報
    public string ICCardHeplText { get; set; } = null!;
    //J2:決済内容照会⇒領収書発行ボタン
    public bool IsVisibleIssueAReceipt { get; set; } = false;
    /// <summary>
    /// These card fields, like the other auto-properties in the class, raise no change
    /// notification. Assigning them after the view has bound does not update that view.
    /// </summary>
    public string CardBrandImage { get; set; } = null!;
    public string CardBrandName { get; set; } = null!;
    public string CardToken { get; set; } = null!;
    //J1:共有Share
    public Grid? SharingApplicationView { get; set; } = null;
    /// <summary>
    /// This flag and the next are plain auto-properties, so a bound view does not see later changes
    /// to them.
    /// </summary>
    public bool IsVisibleShare { get; set; } = false;
    public bool IsVisiableAddCalendar { get; set; } = false;
    //J1&J2 利用枚数
    private int _totalPurchases;
    /// <summary>
    /// The guard compares old and new values before storing. Setting 2 and then 2 again raises one
    /// event, not two, so repeated refreshes do not re-trigger bindings.
    /// </summary>
    public int TotalPurchases
    {
        get => _totalPurchases;
        set
        {
            // With this check removed, each assignment would notify even when nothing changed.
            if (_totalPurchases != value)
            {
                _totalPurchases = value;
                OnPropertyChanged(nameof(TotalPurchases));
            }
        }
    }
    /// <summary>
    /// The field starts as null despite its non-nullable type, so the getter returns null until a
    /// caller assigns a value. The string != in the setter compares content, so assigning an equal
    /// string raises nothing.
    /// </summary>
    private string _totalPurchasesUnit = null!;
    public string TotalPurchasesUnit
    {
        get => _totalPurchasesUnit;
        set
        {
            if (_totalPurchasesUnit != value)
            {
                _totalPurchasesUnit = value;
                OnPropertyChanged(nameof(TotalPurchasesUnit));
            }
        }
    }
    //J1:予約照会J2:決済内容照会ポイント合計
    private int _totalPoint;
    /// <summary>
    /// This total is stored as given. Nothing in the class derives it from BasePoint, BonusPoint or
    /// the use and refund figures.
    /// </summary>
    public int TotalPoint
    {
        get => _totalPoint;
        set
        {
            if (_totalPoint != value)
            {
                _totalPoint = value;
                OnPropertyChanged(nameof(TotalPoint));
            }
        }
    }
    //J1:予約照会J2:決済内容照会ポイント表示
    private bool _isVisibleTotalPonit;
    /// <summary>
    /// This flag is set by callers on its own. It is not tied to TotalPoint.
    /// </summary>
    public bool IsVisibleTotalPonit
    {
        get => _isVisibleTotalPonit;
        set
        {
            if (_isVisibleTotalPonit != value)
            {
                _isVisibleTotalPonit = value;
                OnPropertyChanged(nameof(IsVisibleTotalPonit));
            }
        }
    }
    //J1:予約照会J2:予約期間
    private int _reservationDays;
    /// <summary>
    /// The value is stored as given, with no range check, so zero or negative day counts pass
    /// through unchanged.
    /// </summary>
    public int ReservationDays
    {
        get => _reservationDays;
        set
        {
            if (_reservationDays != value)
            {
                _reservationDays = value;
                OnPropertyChanged(nameof(ReservationDays));
            }
        }
    }
    //J1:予約照会,J2:決済詳細照会
    private string _paymentTitle = null!;
    /// <summary>
    /// The title is plain display text and uses the same content-comparing guard as the other
    /// string properties.
    /// </summary>
    public string PaymentTitle
    {
        get => _paymentTitle;
        set
        {
            if (_paymentTitle != value)
            {
                _paymentTitle = value;
                OnPropertyChanged(nameof(PaymentTitle));
            }
        }
    }

    //J1:予約照会,J2:決済詳細照会
    public bool IsVisibleRefundPoint => RefundTotalPoint > 0;

    //J1:予約照会,J2:決済詳細照会ポイント単価
    private int _refundUnitPoint;
    /// <summary>
    /// The unit and people values below are stored separately from RefundTotalPoint. The class
    /// never multiplies them, so callers must keep all three consistent.
    /// </summary>
    public int RefundUnitPoint
    {
        get => _refundUnitPoint;
        set
        {
            if (_refundUnitPoint != value)
            {
                _refundUnitPoint = value;
                OnPropertyChanged(nameof(RefundUnitPoint));
            }
        }
    }
    //J1:予約照会・J2:決済内容照会ポイント人数
    private int _refundPeopleCnt;
    public int RefundPeopleCnt
    {
        get => _refundPeopleCnt;
        set
        {
            if (_refundPeopleCnt != value)
            {
                _refundPeopleCnt = value;
                OnPropertyChanged(nameof(RefundPeopleCnt));
            }
        }
    }
    //J1:予約照会・J2:決済内容照会ポイント小計
    private int _refundTotalPoint;
    /// <summary>
    /// The refund subtotal is the input to IsVisibleRefundPoint, which is true only when this value
    /// is above zero.
    /// </summary>
    public int RefundTotalPoint
    {
        get => _refundTotalPoint;
        set
        {
            if (_refundTotalPoint != value)
            {
                _refundTotalPoint = value;
                OnPropertyChanged(nameof(RefundTotalPoint));
                // IsVisibleRefundPoint has no backing field, so this second raise is the only way
                // a bound view learns that it changed. Going from 0 to 300 flips it to true. Going
                // from 300 to 0, or to any negative value, flips it to false.
                OnPropertyChanged(nameof(IsVisibleRefundPoint));
            }
        }
    }
    //J1:予約照会,J2:決済内容照会ポイント単価
    private int _useUnitPoint;
    /// <summary>
    /// As with the refund figures, UseUnitPoint, UsePeopleCnt and UseTotalPoint are independent. No
    /// total is computed here.
    /// </summary>
    public int UseUnitPoint
    {
        get => _useUnitPoint;
        set
        {
            if (_useUnitPoint != value)
            {
                _useUnitPoint = value;
                OnPropertyChanged(nameof(UseUnitPoint));
            }
        }
    }
    //J1:予約照会,J2:決済内容照会ポイント人数
    private int _usePeopleCnt;
    public int UsePeopleCnt
    {
        get => _usePeopleCnt;
        set
        {
            if (_usePeopleCnt != value)
            {
                _usePeopleCnt = value;
                OnPropertyChanged(nameof(UsePeopleCnt));
            }
        }
    }
    //J1:予約照会・J2:決済内容照会ポイント小計
    private int _useTotalPoint;
    public int UseTotalPoint
    {
        get => _useTotalPoint;
        set
        {
            if (_useTotalPoint != value)
            {
                _useTotalPoint = value;
                OnPropertyChanged(nameof(UseTotalPoint));
            }
        }
    }
    //J1:予約照会、J2:決済内容照会　最大獲得予定ポイントの表示
    private bool _maxAcquisitionEstimatePointIsVisible;
    /// <summary>
    /// This controls whether the estimate block is shown at all. The label flag and the number are
    /// set separately.
    /// </summary>
    public bool MaxAcquisitionEstimatePointIsVisible
    {
        get => _maxAcquisitionEstimatePointIsVisible;
        set
        {
            if (_maxAcquisitionEstimatePointIsVisible != value)
            {
                _maxAcquisitionEstimatePointIsVisible = value;
                OnPropertyChanged(nameof(MaxAcquisitionEstimatePointIsVisible));
            }
        }
    }
    //J1:予約照会、J2:決済内容照会　最大獲得予定ポイント・還元予定ポイント
    private bool _maxAcquisitionEstimatePointTitleLabelFlg;
    /// <summary>
    /// This flag is kept apart from the point value below, so the label choice and the shown number
    /// can change independently.
    /// </summary>
    public bool MaxAcquisitionEstimatePointTitleLabelFlg
    {
        get => _maxAcquisitionEstimatePointTitleLabelFlg;
        set
        {
            if (_maxAcquisitionEstimatePointTitleLabelFlg != value)
            {
                _maxAcquisitionEstimatePointTitleLabelFlg = value;
                OnPropertyChanged(nameof(MaxAcquisitionEstimatePointTitleLabelFlg));
            }
        }
    }
    //J1:予約照会、J2:決済内容照会　最大獲得予定ポイント・還元予定ポイント
    private int _maxAcquisitionEstimatePoint;
    public int MaxAcquisitionEstimatePoint
    {
        get => _maxAcquisitionEstimatePoint;
        set
        {
            if (_maxAcquisitionEstimatePoint != value)
            {
                _maxAcquisitionEstimatePoint = value;
                OnPropertyChanged(nameof(MaxAcquisitionEstimatePoint));
            }
        }
    }
    /// <summary>
    /// The backing field sits above the comment that belongs to its property. The pattern is
    /// otherwise the same as the other int properties.
    /// </summary>
    private int _basePoint;
    //J1:予約照会、J2:決済内容照会　通常ポイント
    public int BasePoint
    {
        get => _basePoint;
        set
        {
            if (_basePoint != value)
            {
                _basePoint = value;
                OnPropertyChanged(nameof(BasePoint));
            }
        }
    }
    //J1:予約照会、J2:決済内容照会　ボーナスポイント
    private int _bonusPoint;
    /// <summary>
    /// Bonus and base points are stored independently. Neither is added into
    /// MaxAcquisitionEstimatePoint or TotalPoint here.
    /// </summary>
    public int BonusPoint
    {
        get => _bonusPoint;
        set
        {
            if (_bonusPoint != value)
            {
                _bonusPoint = value;
                OnPropertyChanged(nameof(BonusPoint));
            }
        }
    }
    //ポイントをエラーフラグ
    public bool PointErrorFlg { get; set; } = false;
    //J2:決済内容照会 ポイント使用エリア表示フラグ
    private bool _isVisibleUsePonit;
    /// <summary>
    /// This flag is set directly by callers. It does not follow UsePointDetailList or
    /// HasUsePointList.
    /// </summary>
    public bool IsVisibleUsePonit
    {
        get => _isVisibleUsePonit;
        set
        {
            if (_isVisibleUsePonit != value)
            {
                _isVisibleUsePonit = value;
                OnPropertyChanged(nameof(IsVisibleUsePonit));
            }
        }
    }
    //J1:予約照会,J2:決済内容照会　払戻金明細
    private ObservableCollection<RefundDetailedEntity>? _refundAmountDetailList;
    /// <summary>
    /// This setter has no equality guard, so assigning the same collection instance again still
    /// raises PropertyChanged. Items added to the existing collection raise only that collection's
    /// own change events.
    /// </summary>
    public ObservableCollection<RefundDetailedEntity>? RefundAmountDetailList
    {
        get => _refundAmountDetailList;
        set
        {
            _refundAmountDetailList = value;
            OnPropertyChanged(nameof(RefundAmountDetailList));
        }
    }

    /// <summary>
    /// The total is stored as given. It is not summed from RefundAmountDetailList, so callers must
    /// keep the two in step.
    /// </summary>
    private int _totalRefundAmount;
    //J1:予約照会,J2:決済内容照会払戻金明細合計
    public int TotalRefundAmount
    {
        get => _totalRefundAmount;
        set
        {
            if (_totalRefundAmount != value)
            {
                _totalRefundAmount = value;
                OnPropertyChanged(nameof(TotalRefundAmount));
            }
        }
    }
    /// <summary>
    /// A null list gives false through ?. and == true, and so does an empty list. One or more items
    /// give true. No setter raises a notification for this property.
    /// </summary>
    public bool HasRefundAmountDetailList => RefundAmountDetailList?.Any() == true;

    //J1:予約照会,J2:決済内容照会特取料明細
    private ObservableCollection<RefundDetailedEntity>? _refundTesuryoDetailList;
    /// <summary>
    /// This setter notifies on every assignment, with no guard, just like the other list setters.
    /// </summary>
    public ObservableCollection<RefundDetailedEntity>? RefundTesuryoDetailList
    {
        get => _refundTesuryoDetailList;
        set
        {
            _refundTesuryoDetailList = value;
            OnPropertyChanged(nameof(RefundTesuryoDetailList));
        }
    }

    /// <summary>
    /// The value is not derived from RefundTesuryoDetailList. It only changes when a caller sets
    /// it.
    /// </summary>
    private int _totalRefundTesuryo;
    //J1:予約照会,J2:決済内容照会特取料明細合計
    public int TotalRefundTesuryo
    {
        get => _totalRefundTesuryo;
        set
        {
            if (_totalRefundTesuryo != value)
            {
                _totalRefundTesuryo = value;
                OnPropertyChanged(nameof(TotalRefundTesuryo));
            }
        }
    }
    /// <summary>
    /// This follows the same null-or-empty rule as HasRefundAmountDetailList and is also never
    /// notified.
    /// </summary>
    public bool HasRefundTesuryoDetailList => RefundTesuryoDetailList?.Any() == true;
    //J2:決済内容照会　ポイント使用明細リスト
    private ObservableCollection<RefundDetailedEntity>? _usePointDetailList;
    /// <summary>
    /// Replacing this list notifies bindings on UsePointDetailList only, not on HasUsePointList.
    /// </summary>
    public ObservableCollection<RefundDetailedEntity>? UsePointDetailList
    {
        get => _usePointDetailList;
        set
        {
            _usePointDetailList = value;
            OnPropertyChanged(nameof(UsePointDetailList));
        }
    }
    /// <summary>
    /// This is false for a null or empty list and true once the list holds at least one item.
    /// </summary>
    public bool HasUsePointList => UsePointDetailList?.Any() == true;

    /// <summary>
    /// This list and its total form a third pair with the same list-plus-total shape as the refund
    /// and fee pairs.
    /// </summary>
    private ObservableCollection<RefundDetailedEntity>? _refundTesuryoPointDetailList;
    //J1:予約照会　ポイント特定料はありますか明細
    public ObservableCollection<RefundDetailedEntity>? RefundTesuryoPointDetailList
    {
        get => _refundTesuryoPointDetailList;
        set
        {
            _refundTesuryoPointDetailList = value;
            OnPropertyChanged(nameof(RefundTesuryoPointDetailList));
        }
    }

    /// <summary>
    /// The total is stored independently of RefundTesuryoPointDetailList contents.
    /// </summary>
    private int _totalRefundTesurypPoint;
    //J1:予約照会　ポイント特定料はありますか合計
    public int TotalRefundTesurypPoint
    {
        get => _totalRefundTesurypPoint;
        set
        {
            if (_totalRefundTesurypPoint != value)
            {
                _totalRefundTesurypPoint = value;
                OnPropertyChanged(nameof(TotalRefundTesurypPoint));
            }
        }
    }
    /// <summary>
    /// This is false when the list is null or empty, and it is re-evaluated only when read.
    /// </summary>
    public bool HasRefundTesuryoPointDetailList => RefundTesuryoPointDetailList?.Any() == true;

    //アクセス方法;
    private ObservableCollection<RouteEntity>? _routeList;
    /// <summary>
    /// Assigning a route list raises PropertyChanged every time, even when the same instance is set
    /// again.
    /// </summary>
    public ObservableCollection<RouteEntity>? RouteList
    {
        get => _routeList;
        set
        {
            _routeList = value;
            OnPropertyChanged(nameof(RouteList));
        }
    }
}
