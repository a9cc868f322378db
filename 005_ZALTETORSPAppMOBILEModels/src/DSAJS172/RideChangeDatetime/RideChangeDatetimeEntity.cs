/*
 * Carries the data for the ride date-change screen: the amount, reservation text, routes, payment
 * details and payment ways. ConfirmButtonIsEnabled stores nothing and is recomputed on every read
 * from the first checked payment way. No setter raises a change notice for it, so
 * UpdateConfirmSubscription has to be called after a payment way changes for a bound view to read
 * it again.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.RideChangeDatetime
{
    public class RideChangeDatetimeEntity : BaseEntity
    {
        /// <summary>
        /// お支払い金額
        /// </summary>
        public int TotalPurchaseAmount { get; set; }

        /// <summary>
        /// 予約詳細
        /// </summary>
        public string ReservationDetails { get; set; }

        /// <summary>
        /// ルート情報一覧
        /// </summary>
        public ObservableCollection<RouteEntity> RouteList { get; set; }
        /// <summary>
        /// お支払詳細 は表示するか　隠すか
        /// </summary>
        public bool PaymentDetailsIsVisible { get; set; }
        /// <summary>
        /// お支払詳細
        /// </summary>
        public PaymentInforEntity PaymentInfor { get; set; }

        /// <summary>
        /// 支払方法情報
        /// </summary>
        public ObservableCollection<PaymentWayEntity> PaymentWayList { get; set; }
        public bool ConfirmButtonIsEnabled
        {
            get
            {
                // A null list or no checked item gives null, which disables the button. Only the
                // first checked item counts.
                var selectedItem = PaymentWayList?.FirstOrDefault(x => x.IsChecked);
                                          

                // Because && binds before ||, there are two cases. The first is a way that needs
                // no security code. The second is a way that needs one and has a code of 3 or 4
                // characters with an empty error message. A 5-character code or any error text
                // gives false.
                if (selectedItem != null && !string.IsNullOrEmpty(selectedItem.SecurityCode) && (selectedItem.SecurityCode.Length == 3 || selectedItem.SecurityCode.Length == 4) && string.IsNullOrEmpty(selectedItem.SecurityCodeErrorMessage) && selectedItem.IsSecurityCode
                    || selectedItem != null && !selectedItem.IsSecurityCode
                    )
                {
                    return true;
                }
                return false;
            }
        }
        public void UpdateConfirmSubscription()
        {
            OnPropertyChanged(nameof(ConfirmButtonIsEnabled));
        }
    }


}
