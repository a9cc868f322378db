/*
 * Holds the screen state for choosing a hope tab, a confirmed subscription and a payment way,
 * raising change notifications through BaseEntity so bound views refresh. ConfirmButtonIsEnabled
 * is computed and has no setter, so callers invoke UpdateConfirmSubscription after toggling a
 * PaymentWayEntity's IsChecked to refresh it.
 */
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.AdvanceReception;

public class AdvanceReceptionEntity : BaseEntity
{
    private int                     _selectedHopeTabNo;
    private ConfirmSubscriptionEntity? _selectedConfirmSubscription;

    public int SelectedHopeTabNo
    {
        get => _selectedHopeTabNo;
        set
        {
            _selectedHopeTabNo = value;
            OnPropertyChanged(nameof(SelectedHopeTabNo));
        }
    }

    /// <summary>
    /// Both are fixed to true, so the second and third tabs are always shown.
    /// </summary>
    public bool HopeTap2IsVisible => true;
    public bool HopeTap3IsVisible => true;

    public ObservableCollection<ConfirmSubscriptionEntity>? ConfirmSubscriptionList { get; set; }

    public ConfirmSubscriptionEntity? SelectedConfirmSubscription
    {
        get => _selectedConfirmSubscription;
        set
        {
            _selectedConfirmSubscription = value;
            OnPropertyChanged(nameof(SelectedConfirmSubscription));
        }
    }

    public ObservableCollection<PaymentWayEntity>? PaymentWayList { get; set; }

    public bool ConfirmButtonIsEnabled
    {
        get
        {
            // True as soon as any payment way is checked; a null or empty PaymentWayList yields
            // false.
            if (PaymentWayList?.FirstOrDefault(x => x.IsChecked) != null)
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
