/*
 * Holds one subscription awaiting confirmation: its total purchase amount, reservation text, the
 * routes it covers and its payment information, grouped so they can be shown together.
 */
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Liquidation;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.CreditAdvanceReception
{
    public class ConfirmSubscriptionDetailEntity
    {
        public int TotalPurchaseAmount { get; set; }
        public string ReservationDetails { get; set; }
        public ObservableCollection<RouteEntity> RouteList { get; set; }
        public PaymentInforEntity PaymentInfor { get; set; }
    }
}
