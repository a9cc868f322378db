/*
 * Holds the confirmation screen's list of purchase preferences and its card list. It also keeps
 * the selected preference tab, a caution text and the confirm button state. All these properties
 * raise change notifications. UpdateConfirmSubscription caps the selected tab at the list size
 * before announcing the list. Each PaymentWayEntity keeps a reference to this object, so its
 * single-selection rule works on PaymentWayList.
 */
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 申込内容確認画面の表示データ
    /// </summary>
    public class ConfirmSubscriptionPageEntity : BaseEntity
    {
        private ObservableCollection<ConfirmSubscriptionEntity> _confirmSubscriptionList;
        private ObservableCollection<PaymentWayEntity> _paymentWayList;
        private int _selectedHopeTabNo;
        private string _topCautionText;
        private bool _isEnabledConfirmButton = true; // 確定ボタンは押せる状態で始まる（押下中だけ VM が不活性にする）

        /// <summary>
        /// 「この内容で確定する」ボタンの活性を設定する
        /// </summary>
        public void SetIsEnabledConfirmButton(bool aIsEnabled)
        {
            // Goes through the property, so the change is notified to the screen.
            IsEnabledConfirmButton = aIsEnabled;
        }

        /// <summary>
        /// 申込内容（購入希望）の一覧が変わったことを画面に通知する
        /// </summary>
        public void UpdateConfirmSubscription()
        {
            // ConfirmSubscriptionList must not be null here, since Count is read directly. The tab
            // is capped only from above: with 3 entries and tab 5 the tab becomes 3, while a tab
            // of 0 is left as is.
            if (SelectedHopeTabNo > ConfirmSubscriptionList.Count)
            {
                SelectedHopeTabNo = ConfirmSubscriptionList.Count;
            }
            // Raised without replacing the collection, so views rebind to the current list object.
            OnPropertyChanged(nameof(ConfirmSubscriptionList));
        }

        /// <summary>購入希望ごとの申込内容</summary>
        public ObservableCollection<ConfirmSubscriptionEntity> ConfirmSubscriptionList { get => _confirmSubscriptionList; set { _confirmSubscriptionList = value; OnPropertyChanged(); } }

        /// <summary>支払方法（クレジットカード）一覧</summary>
        public ObservableCollection<PaymentWayEntity> PaymentWayList { get => _paymentWayList; set { _paymentWayList = value; OnPropertyChanged(); } }

        /// <summary>選択中の購入希望順タブ（1始まり）</summary>
        public int SelectedHopeTabNo { get => _selectedHopeTabNo; set { _selectedHopeTabNo = value; OnPropertyChanged(); } }

        /// <summary>画面上部の注意文言</summary>
        public string TopCautionText { get => _topCautionText; set { _topCautionText = value; OnPropertyChanged(); } }

        /// <summary>「この内容で確定する」ボタンの活性</summary>
        public bool IsEnabledConfirmButton { get => _isEnabledConfirmButton; set { _isEnabledConfirmButton = value; OnPropertyChanged(); } }
    }
}
