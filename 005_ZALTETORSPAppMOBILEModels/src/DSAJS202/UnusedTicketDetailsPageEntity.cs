/*
 * Holds the display state of the purchase details screen, including tab visibility, the calendar,
 * payment methods, routes, and delay and suspension notices. Most members are plain
 * auto-properties. The tab number and the three list properties raise PropertyChanged from their
 * setters. The selected subscription is derived from the tab number and the subscription list, so
 * a change to either also announces SelectedUnusedTicketDetailsSubscription.
 * UpdateConfirmSubscription lets callers announce the selection after changing the list's contents
 * in place.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202;

/// <summary>
/// 購入情報詳細画面用のエンティティ
/// </summary>
public class UnusedTicketDetailsPageEntity : INotifyPropertyChanged
{
    /// <summary>
    /// プロパティ変更イベント
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// プロパティ変更時の通知設定
    /// </summary>
    /// <param name="propertyName">プロパティの名称</param>
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        // Raises PropertyChanged with this entity as the sender and does nothing when no handler
        // is attached.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// 予約・受付番号見出し文字列
    /// </summary>
    public string ReservationOrReceptionNumText { get; set; }

    /// <summary>
    /// お気に入りボタンの文字列
    /// </summary>
    public string FavoriteTitle { get; set; }

    /// <summary>
    /// お気に入りボタンの文字色
    /// </summary>
    public Color? FavoriteTitleColor { get; set; }

    /// <summary>
    /// お気に入りボタンの画像
    /// </summary>
    public string? FavoriteImage { get; set; }

    /// <summary>
    /// お気に入りボタンの文字列
    /// </summary>
    public string FavoriteRegistrationText { get; set; }

    /// <summary>
    /// お気に入りボタンが押下可能であるかどうか
    /// </summary>
    public bool FavoriteRegistrationIsEnabled { get; set; } = true;

    /// <summary>
    /// 予約・受付取消ボタンの文字列
    /// </summary>
    public string CancelReservationsReceivedAdvanceButtonText { get; set; }

    /// <summary>
    /// タブ1の表示フラグ
    /// </summary>
    public bool IsVisibleHopeTab { get; set; }
    /// <summary>
    /// タブ2の表示フラグ
    /// </summary>
    public bool IsVisibleHopeTab2 { get; set; }
    /// <summary>
    /// タブ3の表示フラグ
    /// </summary>
    public bool IsVisibleHopeTab3 { get; set; }

    /// <summary> タブの添字(1, 2, 3) </summary>
    private int _selectedHopeTabNo = 1;
    /// <summary>
    /// Tabs are numbered from 1, and tab 1 is selected at start. The value is not range-checked; a
    /// number outside the list simply yields no selected subscription.
    /// </summary>
    public int SelectedHopeTabNo
    {
        get => _selectedHopeTabNo;
        set
        {
            if (_selectedHopeTabNo != value)
            {
                _selectedHopeTabNo = value;
                OnPropertyChanged(nameof(SelectedHopeTabNo));
                // This is announced together with the tab number because the selected subscription
                // is computed from it. Without it, a binding would keep showing the previous tab's
                // data.
                OnPropertyChanged(nameof(SelectedUnusedTicketDetailsSubscription));
            }
        }
    }

    /// <summary>
    /// 利用日付文言
    /// </summary>
    public string? ReservationContentWord { get; set; }

    /// <summary>
    /// 利用日付補足文言
    /// </summary>
    public string? ReservationContentWordSub { get; set; }

    /// <summary>
    /// 利用日付ご案内文言
    /// </summary>
    public string? GuidanceWord { get; set; }

    /// <summary>
    /// 利用日付結果画面の表示フラグ
    /// </summary>
    public bool IsVisibleAdvanceReceptionResultView { get; set; }

    /// <summary>
    /// カレンダー
    /// </summary>
    public ObservableCollection<MonthInfo>? MonthInfoList { get; set; }

    /// <summary>
    /// 利用日付結果画面
    /// </summary>
    public StackLayout? AdvanceReceptionResultView { get; set; }

    /// <summary>
    /// シェアリング申込みの表示フラグ
    /// </summary>
    public bool IsVisiableSharingApplicationView { get; set; }

    /// <summary>
    /// 購入詳細情報の履歴リスト
    /// </summary>
    private ObservableCollection<UnusedTicketDetailsSubscriptionEntity>? _unusedTicketDetailsSubscriptionList;
    public ObservableCollection<UnusedTicketDetailsSubscriptionEntity>? UnusedTicketDetailsSubscriptionList
    {
        get => _unusedTicketDetailsSubscriptionList;
        set
        {
            _unusedTicketDetailsSubscriptionList = value;
            OnPropertyChanged(nameof(UnusedTicketDetailsSubscriptionList));
            // A new list can change which item the current tab points at, so the derived selection
            // is announced as well. There is no equality check, so assigning the same list still
            // raises both notifications.
            OnPropertyChanged(nameof(SelectedUnusedTicketDetailsSubscription));
        }
    }
    /// <summary>
    /// 選択中の購入情報
    /// </summary>
    public UnusedTicketDetailsSubscriptionEntity? SelectedUnusedTicketDetailsSubscription => UnusedTicketDetailsSubscriptionList?.ElementAtOrDefault(SelectedHopeTabNo - 1);

    /// <summary>
    /// 選択中の購入情報を更新する
    /// </summary>
    public void UpdateConfirmSubscription()
    {
        // This is needed when the list is changed in place, because ObservableCollection edits do
        // not raise this entity's PropertyChanged. The selection is recomputed at index
        // SelectedHopeTabNo - 1: tab 2 maps to index 1, and tab 3 on a two-item list gives null.
        OnPropertyChanged(nameof(SelectedUnusedTicketDetailsSubscription));
    }

    /// <summary>
    /// 支払情報リスト
    /// </summary>
    private ObservableCollection<PaymentWayEntity>? _paymentWayList;
    public ObservableCollection<PaymentWayEntity>? PaymentWayList
    {
        get => _paymentWayList;
        set
        {
            // Replaces the list as a whole and always raises, even for the same instance. Changes
            // to a single card are announced by that PaymentWayEntity itself.
            _paymentWayList = value;
            OnPropertyChanged(nameof(PaymentWayList));
        }
    }

    /// <summary>
    /// 送気アイコン表示可否
    /// </summary>
    public bool SoukiIconVisible { get; set; }

    /// <summary>
    /// 送気アイコン状態
    /// </summary>
    public string? SoukiIconStatus { get; set; }

    /// <summary>
    /// 運転見合わせ情報表示可否
    /// </summary>
    public bool SuspensionInformationIsVisible { get; set; }

    /// <summary>
    /// 運転見合わせ情報太字テキスト
    /// </summary>
    public string? SuspensionInformationBoldText { get; set; }

    /// <summary>
    /// 運転見合わせ情報テキスト
    /// </summary>
    public string? SuspensionInInformationText { get; set; }

    /// <summary>
    /// 遅延情報表示可否
    /// </summary>
    public bool DelayInformationIsVisible { get; set; }

    /// <summary>
    /// 遅延情報太字テキスト
    /// </summary>
    public string? DelayInformationBoldText { get; set; }

    /// <summary>
    /// 遅延情報テキスト
    /// </summary>
    public string? DelayInformationText { get; set; }

    /// <summary>
    /// 経路リスト
    /// </summary>
    private ObservableCollection<RouteEntity>? _routeList;
    public ObservableCollection<RouteEntity>? RouteList
    {
        get => _routeList;
        set
        {
            // As with PaymentWayList, every assignment raises, and each RouteEntity reports its
            // own changes.
            _routeList = value;
            OnPropertyChanged(nameof(RouteList));
        }
    }

}
