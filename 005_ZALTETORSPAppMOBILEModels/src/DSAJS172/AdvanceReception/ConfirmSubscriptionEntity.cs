using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.AdvanceReception
{
    /// <summary>
    /// 契約申込確認エンティティ
    /// </summary>
    public class ConfirmSubscriptionDetailEntity : BaseEntity
    {
        /// <summary>
        /// Only this flag notifies bindings; the other members here are plain auto-properties, so
        /// replacing them after binding does not refresh the screen.
        /// </summary>
        private bool _deleteApplicationIsEnabled;
        /// <summary>
        /// Total Purchase Amount
        /// </summary>
        public int TotalPurchaseAmount { get; set; }

        /// <summary>
        /// Reservation Details
        /// </summary>
        public string ReservationDetails { get; set; }

        /// <summary>
        /// Route List
        /// </summary>
        public ObservableCollection<RouteEntity> RouteList { get; set; }

        /// <summary>
        /// Payment Info
        /// </summary>
        public PaymentInforEntity PaymentInfor { get; set; }

        /// <summary>
        /// Delete Application Button Is Enabled
        /// </summary>
        public bool DeleteApplicationIsEnabled
        {
            get => _deleteApplicationIsEnabled;
            set
            {
                // Set the field before notifying so bound controls read the new value when the
                // change event fires.
                _deleteApplicationIsEnabled = value;
                OnPropertyChanged();
            }
        }
    }
    /// <summary>
    /// 契約申込確認エンティティ
    /// </summary>
    public class ConfirmSubscriptionEntity : BaseEntity
    {
        /// <summary>
        /// Replacing the whole detail object raises one change for ConfirmSubscriptionDetail; edits
        /// inside the old instance raise nothing on this entity.
        /// </summary>
        private ConfirmSubscriptionDetailEntity _confirmSubscriptionDetail;
        private bool _addApplicationIsVisible;
        /// <summary>
        /// 案内データ無しのラベル
        /// Guidance No Data
        /// </summary>
        public string GuidanceNodata { get; set; }

        /// <summary>
        /// Add Application Is Enabled Boolean.
        /// </summary>
        public bool AddApplicationIsEnabled { get; set; }

        /// <summary>
        /// Add Application Is Visible Boolean.
        /// </summary>
        public bool AddApplicationIsVisible
        {
            get => _addApplicationIsVisible;
            set
            {
                _addApplicationIsVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Confirm Subscription Detail
        /// </summary>
        public ConfirmSubscriptionDetailEntity ConfirmSubscriptionDetail
        {
            get => _confirmSubscriptionDetail;
            set
            {
                // Assigning the same instance again still raises PropertyChanged, because there is
                // no equality check.
                _confirmSubscriptionDetail = value;
                OnPropertyChanged();
            }
        }
    }
}
