/*
 * Holds the payment breakdown for a ride change: adult and child counts and totals before and
 * after, refund unit values and headcounts, the points that can be earned, and flags that control
 * visibility and mark a point error.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.RideChangeDatetime
{
    public class PaymentInforEntity
    {
        public bool TotalLabelIsVisible { get; set; }
        public int TotalAmount { get; set; }
        public int BeforeAdultCount { get; set; }
        public int BeforeChildCount { get; set; }
        public int BeforeTotalAmount { get; set; }
        /// <summary>
        /// Each refund unit value sits beside its headcount field, but nothing here multiplies or
        /// sums them, so any totals must be set separately.
        /// </summary>
        public int AdultRefundUnitTesuryo { get; set; }
        public int AdultRefundPeopleCnt { get; set; }
        public int ChildRefundUnitTesuryo { get; set; }
        public int ChildRefundPeopleCnt { get; set; }
        public int AfterChildCount { get; set; }
        public int AfterAdultCount { get; set; }
        public int AfterTotalAmount { get; set; }
        public int MaxPointsCanGet { get; set; }
        public int BasicPoints { get; set; }
        public int BonusPoints { get; set; }
        public bool BonusPointsIsVisible { get; set; }
        public bool PointErrFlg { get; set; }
    }
}
