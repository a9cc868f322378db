/*
 * Holds the data of a payment screen and decides whether its purchase button is enabled. That
 * state is computed on each read from the checked payment way and has no setter, so
 * UpdateConfirmSubscription must be called after a selection or security code changes.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Liquidation;

/// <summary>
/// 精算情報Entity
/// </summary>
public class LiquidationEntity : BaseEntity
{
    /// <summary>
    /// コンビニ決済支払画面説明文
    /// </summary>
    public string TextPaymentDeadline { get; set; }

    /// <summary>
    /// 合計購入金額
    /// </summary>
    public int TotalPurchaseAmount { get; set; }

    /// <summary>
    /// 予約詳細
    /// </summary>
    public string ReservationDetails { get; set; }

    /// <summary>
    /// 経路情報リスト
    /// </summary>
    public ObservableCollection<RouteEntity> RouteList { get; set; }

    /// <summary>
    /// 精算情報Entity
    /// </summary>
    public PaymentInforEntity PaymentInfor { get; set; }

    /// <summary>
    /// 支払方法Entityリスト
    /// </summary>
    public ObservableCollection<PaymentWayEntity> PaymentWayList { get; set; }

    /// <summary>
    /// ボタン【購入】が利用可能か判断する
    /// </summary>
    public bool ConfirmButtonIsEnabled
    {
        get
        {
            // A null list or no checked entry gives null, so the getter returns false.
            PaymentWayEntity paymentWayEntity = PaymentWayList?.FirstOrDefault(x => x.IsChecked);

            // クレジットカードのチェック(Web決済)
            if (paymentWayEntity != null
                && !string.IsNullOrEmpty(paymentWayEntity.SecurityCode)
                && (paymentWayEntity.SecurityCode.Length == 3 || paymentWayEntity.SecurityCode.Length == 4)
                && string.IsNullOrEmpty(paymentWayEntity.SecurityCodeErrorMessage)
                && paymentWayEntity.IsSecurityCode
                || paymentWayEntity != null && !paymentWayEntity.IsSecurityCode)
            {
                // && binds tighter than ||, so this is reached when a required code has 3 or 4
                // characters and no error message, or when no code is required; "12" fails and
                // "123" passes.
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// ボタン【購入】が利用可能か判断するの画面変更を始める
    /// </summary>
    public void UpdateConfirmSubscription()
    {
        // Bindings re-read the getter only on this notification.
        OnPropertyChanged(nameof(ConfirmButtonIsEnabled));
    }
}
