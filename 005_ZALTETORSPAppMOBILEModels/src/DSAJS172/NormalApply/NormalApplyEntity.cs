/*
 * Holds a purchase's total, reservation text, routes, payment information and selectable payment
 * methods. It also works out from the checked payment method whether confirmation is enabled. That
 * value is computed on each read and never stored, so callers must call UpdateConfirmSubscription
 * after changes before listeners see the new value.
 */
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.NormalApply
{
    public class NormalApplyEntity : BaseEntity
    {
        public int TotalPurchaseAmount { get; set; }
        
        public string ReservationDetails { get; set; }
        
        public ObservableCollection<RouteEntity> RouteList { get; set; }

        public PaymentInforEntity PaymentInfor { get; set; }
        
        public ObservableCollection<PaymentWayEntity> PaymentWayList { get; set; }

        public bool ConfirmButtonIsEnabled
        {
            get
            {
                // Only the first checked method counts. A null list or no checked method gives
                // false.
                var selectPaymentWay = PaymentWayList?.FirstOrDefault(x => x.IsChecked);
                // A method that needs a security code passes only with 3 or 4 characters and no
                // error message, so "123" passes while "12" or "12345" fails. A method that needs
                // no security code passes outright.
                if ((selectPaymentWay != null 
                    && !string.IsNullOrEmpty(selectPaymentWay.SecurityCode)  
                    && (selectPaymentWay.SecurityCode.Length == 3 
                        || selectPaymentWay.SecurityCode.Length == 4)
                    && string.IsNullOrEmpty(selectPaymentWay.SecurityCodeErrorMessage)
                    && selectPaymentWay.IsSecurityCode)
                || selectPaymentWay != null && !selectPaymentWay.IsSecurityCode)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Call this after the payment list, a checked flag or a security code changes, so
        /// listeners re-read the derived value.
        /// </summary>
        public void UpdateConfirmSubscription()
        {
            OnPropertyChanged(nameof(ConfirmButtonIsEnabled));
        }
    }
}
