/*
 * Bindable state for the QR ticket detail screen, covering the purchase total, point figures,
 * refund amount and fee breakdowns, payment and card display text, and the outbound/return tab
 * selection. Most value setters raise PropertyChanged only when the value actually changes.
 * IsQRTicket and the collection setters raise it on every assignment, and plain auto-properties
 * such as PaymentMethodText or CardToken raise nothing. The tab flag IsSelectedOutBoundButton is
 * the single source for six button colours and for SelectedQRTicketRouteEntity; these are computed
 * on every read and announced together whenever the flag flips. HasRefundAmountDetailList and
 * HasRefundTesuryoDetailList are likewise computed on read, false for a null or empty list.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Maui.Graphics;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    /// <summary>
    /// ViewModel用のEntity（QR特急券詳細）
    /// </summary>
    public class QRTicketDetailsSubscriptionEntity : BaseEntity
    {
        #region Private

        /// <summary>
        /// QR特急券画面内で表示する文言のフラグ
        /// </summary>
        private bool _isQRTicket;

        /// <summary>
        /// ご購入合計額
        /// </summary>
        private int _totalPurchases;

        /// <summary>
        /// ご購入合計額単位
        /// </summary>
        private string _totalPurchasesUnit;

        /// <summary>
        /// 最大正証イント
        /// </summary>
        private bool _maxAcquisitionEstimatePointIsVisible;

        /// <summary>
        /// ポイントの表示フラグ
        /// </summary>
        private bool _maxAcquisitionEstimatePointTitleLabelFlg;

        /// <summary>
        /// 付与ポイント
        /// </summary>
        private int _maxAcquisitionEstimatePoint;

        /// <summary>
        /// 通常ポイント
        /// </summary>
        private int _basePoint;

        /// <summary>
        /// ボーナスポイント
        /// </summary>
        private int _bonusPoint;

        /// <summary>
        /// お払い戻し額内訳
        /// </summary>
        private ObservableCollection<RefundDetailedEntity> _refundAmountDetailList;

        /// <summary>
        /// 返金額
        /// </summary>
        private int _totalRefundAmount;

        /// <summary>
        /// 払戻手数料内訳
        /// </summary>
        private ObservableCollection<RefundDetailedEntity> _refundTesuryoDetailList;

        /// <summary>
        /// 払戻手数料
        /// </summary>
        private int _totalRefundTesuryo;

        /// <summary>
        /// 往路・復路タブ
        /// </summary>
        private ObservableCollection<RouteEntity> _routeList;

        /// <summary>
        /// 往路ボタン選択フラグ
        /// </summary>
        bool _isSelectedOutBoundButton = true;

        /// <summary>
        /// ボタン活性非活性フラグ
        /// </summary>
        bool _isEnabledOutBoundButton = true;

        #endregion Private

        #region Public

        /// <summary>
        /// QR特急券画面内で表示する文言のフラグ
        /// </summary>
        public bool IsQRTicket
        {
            get { return _isQRTicket; }
            set
            {
                // Unlike most setters here there is no equality check, so assigning the same value
                // still notifies bound views.
                _isQRTicket = value;
                OnPropertyChanged(nameof(IsQRTicket));
            }
        }

        /// <summary>
        /// ご購入合計額
        /// </summary>
        public int TotalPurchases 
        { 
            get { return _totalPurchases; }
            set 
            {
                // Assigning the current amount is silent: on a new entity the field is 0, so
                // setting TotalPurchases to 0 raises no event, while changing 0 to 5000 raises
                // one.
                if (_totalPurchases != value)
                {
                    _totalPurchases = value;
                    OnPropertyChanged(nameof(TotalPurchases));
                }
            }
        }

        /// <summary>
        /// ご購入合計額単位
        /// </summary>
        public string TotalPurchasesUnit 
        { 
            get { return _totalPurchasesUnit; }
            set 
            {
                // String != compares contents, so assigning equal text from a different instance
                // raises nothing, while null to empty string does count as a change.
                if (_totalPurchasesUnit != value)
                {
                    _totalPurchasesUnit = value;
                    OnPropertyChanged(nameof(TotalPurchasesUnit));
                }
            }
        }

        /// <summary>
        /// 誠意プラス/クレジットカードポイントフラグ
        /// </summary>
        public bool MaxAcquisitionEstimatePointIsVisible
        { 
            get { return _maxAcquisitionEstimatePointIsVisible;  }
            set 
            {
                // Kept separately from MaxAcquisitionEstimatePointTitleLabelFlg; setting one never
                // touches the other.
                if (_maxAcquisitionEstimatePointIsVisible != value)
                {
                    _maxAcquisitionEstimatePointIsVisible = value; 
                    OnPropertyChanged(nameof(MaxAcquisitionEstimatePointIsVisible));
                }
            }
        }

        /// <summary>
        /// ポイントの表示フラグ
        /// </summary>
        public bool MaxAcquisitionEstimatePointTitleLabelFlg
        {
            get { return _maxAcquisitionEstimatePointTitleLabelFlg; }
            set
            {
                if (_maxAcquisitionEstimatePointTitleLabelFlg != value)
                {
                    _maxAcquisitionEstimatePointTitleLabelFlg = value;
                    OnPropertyChanged(nameof(MaxAcquisitionEstimatePointTitleLabelFlg));
                }
            }
        }

        /// <summary>
        /// 付与ポイント
        /// </summary>
        public int MaxAcquisitionEstimatePoint 
        { 
            get { return _maxAcquisitionEstimatePoint; }
            set 
            {
                // Same change-only rule as the other numbers; BasePoint and BonusPoint are stored
                // independently, and nothing here derives this value from their sum.
                if (_maxAcquisitionEstimatePoint != value)
                {
                    _maxAcquisitionEstimatePoint = value;
                    OnPropertyChanged(nameof(MaxAcquisitionEstimatePoint));
                }
            }
        }

        /// <summary>
        /// 通常ポイント
        /// </summary>
        public int BasePoint { 
            get { return _basePoint; }
            set 
            {
                if (_basePoint != value)
                {
                    _basePoint = value;
                    OnPropertyChanged(nameof(BasePoint));
                }
            }
        }

        /// <summary>
        /// ボーナスポイント
        /// </summary>
        public int BonusPoint { 
            get { return _bonusPoint; }
            set 
            {
                if (_bonusPoint != value)
                {
                    _bonusPoint = value;
                    OnPropertyChanged(nameof(BonusPoint));
                }
            }
        }

        /// <summary>
        /// ポイントエラーの対象かどうかを表すフラグ
        /// </summary>
        public bool PointErrorFlg { set; get; }

        /// <summary>
        /// お払い戻し額内訳
        /// </summary>
        public ObservableCollection<RefundDetailedEntity> RefundAmountDetailList
        {
            get { return _refundAmountDetailList; }
            set
            {
                // The whole collection is replaced and announced; adds or removes inside an
                // existing ObservableCollection are reported by the collection itself, not through
                // this entity. HasRefundAmountDetailList reads this field on each access.
                _refundAmountDetailList = value;
                OnPropertyChanged(nameof(RefundAmountDetailList));
            }
        }

        /// <summary>
        /// 返金額
        /// </summary>
        public int TotalRefundAmount
        {
            get { return _totalRefundAmount; }
            set
            {
                // Change-only notification, like TotalRefundTesuryo below; these totals are set
                // independently of the detail lists and are not computed from them.
                if (_totalRefundAmount != value)
                {
                    _totalRefundAmount = value;
                    OnPropertyChanged(nameof(TotalRefundAmount));
                }
            }
        }

        /// <summary>
        /// お払い戻し額内訳存在判断フラグ
        /// </summary>
        public bool HasRefundAmountDetailList => RefundAmountDetailList?.Any() ?? false;

        /// <summary>
        /// 払戻手数料内訳
        /// </summary>
        public ObservableCollection<RefundDetailedEntity> RefundTesuryoDetailList
        {
            get { return _refundTesuryoDetailList; }
            set
            {
                // Same replace-and-announce rule as RefundAmountDetailList; a null list makes
                // HasRefundTesuryoDetailList false.
                _refundTesuryoDetailList = value;
                OnPropertyChanged(nameof(RefundTesuryoDetailList));
            }
        }

        /// <summary>
        /// 払戻手数料
        /// </summary>
        public int TotalRefundTesuryo
        {
            get { return _totalRefundTesuryo; }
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
        /// 払戻手数料内訳存在判断フラグ
        /// </summary>
        public bool HasRefundTesuryoDetailList => RefundTesuryoDetailList?.Any() ?? false;

        /// <summary>
        /// 往路・復路の表示の有無
        /// </summary>
        public bool IsVisibleOutboundAndInboundTab { get; set; }

        /// <summary>
        /// 往路ボタン選択フラグ
        /// </summary>
        public bool IsSelectedOutBoundButton
        {
            // The field starts true, so a new entity shows the outbound tab as selected.
            get { return _isSelectedOutBoundButton; }
            set
            {
                if (_isSelectedOutBoundButton != value)
                {
                    _isSelectedOutBoundButton = value;
                    // Every colour getter below and SelectedQRTicketRouteEntity are computed from
                    // this flag and hold no state of their own, so all of them must be announced
                    // here or views keep the previous tab's colours and route. The flag's own name
                    // goes out last, after the field is stored.
                    OnPropertyChanged(nameof(OutBoundButtonTextColor));
                    OnPropertyChanged(nameof(OutBoundButtonBgColor));
                    OnPropertyChanged(nameof(OutBoundButtonUnderLineColor));
                    OnPropertyChanged(nameof(ReturnTripButtonTextColor));
                    OnPropertyChanged(nameof(ReturnTripButtonBgColor));
                    OnPropertyChanged(nameof(ReturnTripButtonUnderLineColor));
                    // SelectedQRTicketRouteEntity returns the first RouteList entry with OfukuKbn
                    // "1" while outbound is selected and "2" otherwise, or null if no such entry
                    // exists; reading it requires RouteList to be set.
                    OnPropertyChanged(nameof(SelectedQRTicketRouteEntity));
                    OnPropertyChanged(nameof(IsSelectedOutBoundButton));
                }
            }
        }

        /// <summary>
        /// 往路ボタン文字色
        /// </summary>
        public Color OutBoundButtonTextColor
        {
            get
            {
                // Colours are looked up by key in Application.Current.Resources on every read, so
                // those keys must exist; the selected tab gets colorWhite text and the other tab
                // the custom key used for unselected text.
                return IsSelectedOutBoundButton ? (Color)Application.Current.Resources["colorWhite"] :
                                                  (Color)Application.Current.Resources["colorCustom#9FA1A0"];
            }
        }

        /// <summary>
        /// 往路ボタン背景色
        /// </summary>
        public Color OutBoundButtonBgColor
        {
            get
            {
                // Only the selected tab gets a filled background; the unselected one is
                // Colors.Transparent.
                return IsSelectedOutBoundButton ? (Color)Application.Current.Resources["colorCustom#007F58"] : Colors.Transparent;
            }
        }

        /// <summary>
        /// 往路ボタン下線色
        /// </summary>
        public Color OutBoundButtonUnderLineColor
        {
            get
            {
                // Both tabs keep an underline: the selected one in its background key colour, the
                // unselected one in the same key as its text.
                return IsSelectedOutBoundButton ? (Color)Application.Current.Resources["colorCustom#007F58"] :
                                                  (Color)Application.Current.Resources["colorCustom#9FA1A0"];
            }
        }

        /// <summary>
        /// 復路ボタン文字色
        /// </summary>
        public Color ReturnTripButtonTextColor
        {
            get
            {
                // The return-trip getters mirror the outbound ones with the flag negated, so
                // exactly one tab is highlighted at any time.
                return !IsSelectedOutBoundButton ? (Color)Application.Current.Resources["colorWhite"] :
                                                  (Color)Application.Current.Resources["colorCustom#9FA1A0"];
            }
        }

        /// <summary>
        /// 復路ボタン背景色
        /// </summary>
        public Color ReturnTripButtonBgColor
        {
            get
            {
                return !IsSelectedOutBoundButton ? (Color)Application.Current.Resources["colorCustom#007F58"] : Colors.Transparent;
            }
        }

        /// <summary>
        /// 復路ボタン下線色
        /// </summary>
        public Color ReturnTripButtonUnderLineColor
        {
            get
            {
                return !IsSelectedOutBoundButton ? (Color)Application.Current.Resources["colorCustom#007F58"] :
                                                  (Color)Application.Current.Resources["colorCustom#9FA1A0"];
            }
        }

        /// <summary>
        /// ボタンの活性・非活性判断フラグ
        /// </summary>
        public bool IsEnabledOutBoundButton
        {
            get { return _isEnabledOutBoundButton; }
            set
            {
                // Starts true and announces only its own name; it is independent of which tab is
                // selected.
                if (_isEnabledOutBoundButton != value)
                {
                    _isEnabledOutBoundButton = value;
                    OnPropertyChanged(nameof(IsEnabledOutBoundButton));
                }
            }
        }

        /// <summary>
        /// 予約内容文言
        /// </summary>
        public string ReservationContentWord { get; set; }

        /// <summary>
        /// 予約内容の補足文字列
        /// </summary>
        public string ReservationContentWordSub { get; set; }

        /// <summary>
        /// 往路・復路タブ
        /// </summary>
        public ObservableCollection<RouteEntity> RouteList
        {
            get { return _routeList; }
            set
            {
                // Only RouteList is announced on replacement; SelectedQRTicketRouteEntity is
                // re-announced when the tab flag changes.
                _routeList = value;
                OnPropertyChanged(nameof(RouteList));
            }
        }

        /// <summary>
        /// 選択された往路・復路タブの情報
        /// </summary>
        public RouteEntity SelectedQRTicketRouteEntity => IsSelectedOutBoundButton ? RouteList.FirstOrDefault(x => x.OfukuKbn == "1") :
                                                                    RouteList.FirstOrDefault(x => x.OfukuKbn == "2");

        /// <summary>
        /// お支払い方法の文字列
        /// </summary>
        public string PaymentMethodText { get; set; }

        /// <summary>
        /// カードブランド画像
        /// </summary>
        public string CardBrandImage { get; set; }

        /// <summary>
        /// カードブランド名
        /// </summary>
        public string CardBrandName { get; set; }

        /// <summary>
        /// カードトークン
        /// </summary>
        public string CardToken { get; set; }

        /// <summary>
        /// 領収書発行ボタンの表示有無
        /// </summary>
        public bool IsVisibleIssueAReceipt { get; set; }

        /// <summary>
        /// カレンダー追加ボタンの表示有無
        /// </summary>
        public bool IsVisiableAddCalendar { get; set; }

        #endregion Public
    }
}
