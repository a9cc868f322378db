/*
 * Holds the state of a cancel reception screen: the reservation tab being worked on, one
 * subscription-confirmation detail per tab, and the detail currently selected. Setting the tab
 * number or the selection raises a change notification through the base entity. The tab-visibility
 * flags are recomputed from the list count on each read but never announce a change themselves.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.CancelReception
{
    /// <summary>
    ///     エンティティ：キャンセル11画面
    /// </summary>
    public class CancelReceptionEntity : BaseEntity
    {
        #region プロパティ
        /// <summary>
        /// 操作中の予約タブNo
        /// </summary>
        private int _selectedHopeTabNo = 0;

        /// <summary>
        /// 操作中の予約タブNo
        /// </summary>
        public int SelectedHopeTabNo
        {
            get
            {
                return _selectedHopeTabNo;
            }
            set
            {
                _selectedHopeTabNo = value;
                OnPropertyChanged("SelectedHopeTabNo");
            }
        }

        /// <summary>
        /// 予約2タブ表示フラグ
        /// </summary>
        public bool HopeTap2IsVisible
        {
            get
            {
                // Shows tab 2 only when the list holds at least two entries. A null list gives a
                // lifted comparison of null > 1, which is false, so the tab stays hidden.
                return ConfirmSubscriptionList?.Count > 1 ? true : false;
            }
        }

        /// <summary>
        /// 予約3タブ表示フラグ
        /// </summary>
        public bool HopeTap3IsVisible
        {
            get
            {
                // Needs three or more entries. For example, a count of 2 shows tab 2 but hides tab
                // 3.
                return ConfirmSubscriptionList?.Count > 2 ? true : false;
            }
        }

        /// <summary>
        /// タブ毎のお申込み確認情報リスト
        /// </summary>
        public ObservableCollection<ConfirmSubscriptionDetailEntity> ConfirmSubscriptionList { get; set; }


        /// <summary>
        /// 選択中のお申込み確認情報
        /// </summary>
        private ConfirmSubscriptionDetailEntity _selectedConfirmSubscription;

        /// <summary>
        /// 選択中のお申込み確認情報
        /// </summary>
        public ConfirmSubscriptionDetailEntity SelectedConfirmSubscription
        {
            get
            {
                return _selectedConfirmSubscription;
            }
            set
            {
                _selectedConfirmSubscription = value;
                OnPropertyChanged("SelectedConfirmSubscription");
            }
        }

        #endregion
    }
}
