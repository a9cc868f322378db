/*
 * Backs a credit advance reception screen, with change notices for the selected tab number and the
 * selected subscription. It derives tab visibility from how many subscriptions there are, and
 * enables confirming once any payment way is checked. Of the derived properties, only
 * ConfirmButtonIsEnabled is ever re-announced, and only through UpdateConfirmSubscription.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.CreditAdvanceReception
{
    public class CreditAdvanceReceptionEntity : BaseEntity
    {
        private int _selectedHopeTabNo;
        private ConfirmSubscriptionDetailEntity _selectedConfirmSubscription;

        public int SelectedHopeTabNo
        {
            get { return _selectedHopeTabNo; }
            set
            {
                _selectedHopeTabNo = value;
                OnPropertyChanged(nameof(SelectedHopeTabNo));
            }
        }

        public bool HopeTap2IsVisible
        {
            // A null list gives a null Count, and null > 1 is false, so the tab stays hidden; for
            // example, two subscriptions show tab 2.
            get { return ConfirmSubscriptionList?.Count > 1; }
        }

        public bool HopeTap3IsVisible
        {
            // Needs at least three subscriptions; replacing ConfirmSubscriptionList raises no
            // change notice, so this value is not re-announced.
            get { return ConfirmSubscriptionList?.Count > 2; }
        }

        public ObservableCollection<ConfirmSubscriptionDetailEntity> ConfirmSubscriptionList { get; set; }

        public ConfirmSubscriptionDetailEntity SelectedConfirmSubscription
        {
            get { return _selectedConfirmSubscription; }
            set
            {
                _selectedConfirmSubscription = value;
                OnPropertyChanged(nameof(SelectedConfirmSubscription));
            }
        }

        public ObservableCollection<PaymentWayEntity> PaymentWayList { get; set; }

        public bool ConfirmButtonIsEnabled
        {
            // A null list makes the whole expression null, so the button is disabled; one checked
            // entry is enough to enable it.
            get { return PaymentWayList?.FirstOrDefault(x => x.IsChecked) != null; }
        }

        /// <summary>
        /// Call after a payment way's IsChecked changes, because nothing else tells bindings to
        /// re-read ConfirmButtonIsEnabled.
        /// </summary>
        public void UpdateConfirmSubscription()
        {
            OnPropertyChanged(nameof(ConfirmButtonIsEnabled));
        }

    }
}
