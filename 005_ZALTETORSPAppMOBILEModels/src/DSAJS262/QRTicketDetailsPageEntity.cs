/*
 * Holds what the QR ticket detail screen binds to: reservation and status texts, button and tab
 * visibility flags, the payment deadline, suspension and delay notices, and a list of subscription
 * entries. SelectedQRTicketDetailsSubscription is computed from that list and the 1-based
 * SelectedHopeTabNo and has no backing field. For that reason, both of those setters raise change
 * notification for it as well as for themselves. The remaining properties are plain
 * auto-properties that raise no notification of their own.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    public class QRTicketDetailsPageEntity : BaseEntity
    {
        /// <summary>
        /// QR券画面明細 保持リスト
        /// </summary>
        private ObservableCollection<QRTicketDetailsSubscriptionEntity>? _qrTicketDetailsSubscriptionList;

        //予約・受付番号
        public string ReservationOrReceptionNumText { get; set; }

        //予約状態
        public string ReservedStatusText { get; set; }

        //追加購入券注意文言
        public string AdditionalPurchaseTicketCautionText { get; set; }

        // 支払期限
        public DateTime PaymentExpirationDate { get; set; }

        //支払期限は非表示の場合、false
        public bool IsVisiblePaymentExpirationDate { get; set; }

        /// 支払期限 表示用文字列
        public string TextPaymentDeadline
        {
            get
            {
                // The ja-JP culture makes ddd render the Japanese short weekday name. Passing
                // false as useUserOverride makes the output ignore any culture settings the device
                // user has customised.
                CultureInfo ci = new CultureInfo("ja-JP", false);
                // Month and day are printed without leading zeros and the time in 24-hour form
                // with two-digit hours and minutes. The characters 月, 日, 時 and 分 appear literally
                // in the output.
                return PaymentExpirationDate.ToString("M月d日(ddd)HH時mm分", ci);
            }
        }

        //支払期限選択状態
        public bool PaymentExpirationDateIsEnabled { get; set; }

        //予約変更ボタンは非表示の場合、false
        public bool IsVisibleReservationsChangeButton { get; set; }

        //クレジットカード変更/決済ボタンテキスト
        public string CreditCardChangeOrSettlementButtonText { get; set; }

        //払戻し/予約取消ボタンテキスト
        public string RefundOrReservationsCancelButtonText { get; set; }

        //追加購入券ボタンは非表示の場合、false
        public bool IsVisibleAdditionalPurchaseTicketButton { get; set; }

        //QR券配布ボタンは非表示の場合、false
        public bool IsVisibleQRTicketDistributeButton { get; set; }

        //席タブは非表示の場合、false
        public bool IsVisibleHopeTab { get; set; }

        //号車表示タブは非表示の場合、false
        public bool IsVisibleHopeTab2 { get; set; }

        //座席表示タブは非表示の場合、false
        public bool IsVisibleHopeTab3 { get; set; }

        //選択中の希望タブ番号
        private int _selectedHopeTabNo = 1;

        /// <summary>
        /// The number is 1-based and starts at 1, so the first tab maps to the first element of
        /// QRTicketDetailsSubscriptionList.
        /// </summary>
        public int SelectedHopeTabNo
        {
            get
            {
                return _selectedHopeTabNo;
            }
            set
            {
                // Assigning the current value raises nothing. A real change raises notification
                // for the derived selection as well, so bound views re-read the entry for the new
                // tab.
                if (_selectedHopeTabNo != value)
                {
                    _selectedHopeTabNo = value;
                    OnPropertyChanged("SelectedHopeTabNo");
                    OnPropertyChanged("SelectedQRTicketDetailsSubscription");
                }
            }
        }

        //運休情報は非表示の場合、false
        public bool SuspensionInformationIsVisible { get; set; }

        //運休情報太字テキスト
        public string SuspensionInformationBoldText { get; set; }

        //運休情報テキスト
        public string SuspensionInInformationText { get; set; }

        //遅延情報は非表示の場合、false
        public bool DelayInformationIsVisible { get; set; }

        //遅延情報太字テキスト
        public string DelayInformationBoldText { get; set; }

        //遅延情報テキスト
        public string DelayInformationText { get; set; }

        /// <summary>
        /// 購読リスト(券詳細画面用)
        /// </summary>
        public ObservableCollection<QRTicketDetailsSubscriptionEntity>? QRTicketDetailsSubscriptionList
        {
            get
            {
                return _qrTicketDetailsSubscriptionList;
            }
            set
            {
                // Unlike SelectedHopeTabNo, this setter raises notification even when the same
                // list instance is assigned again.
                _qrTicketDetailsSubscriptionList = value;
                OnPropertyChanged("QRTicketDetailsSubscriptionList");
                OnPropertyChanged("SelectedQRTicketDetailsSubscription");
            }
        }

        /// <summary>
        /// 購読選択(券詳細画面用)
        /// </summary>
        public QRTicketDetailsSubscriptionEntity? SelectedQRTicketDetailsSubscription
        {
            // Tab number 2 reads index 1. The result is null when the list is null, when the tab
            // number is below 1 (a negative index) or when it exceeds the list's count.
            get => QRTicketDetailsSubscriptionList?.ElementAtOrDefault(SelectedHopeTabNo - 1);
        }
    }
}
