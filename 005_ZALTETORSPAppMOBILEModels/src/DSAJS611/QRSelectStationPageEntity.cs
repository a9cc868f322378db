/*
 * Holds the list of candidate stations shown on the station selection screen. Each StationInfo row
 * carries a name, its position and a selected flag. Only ListIndex raises change notification.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS611-002 出場ステーション代替（同一駅使用せず選択）画面のエンティティ
    /// </summary>
    public class QRSelectStationPageEntity
    {
        /// <summary>
        /// 表示する駅のリスト
        /// </summary>
        public ObservableCollection<StationInfo> StationList { get; set; } = new ObservableCollection<StationInfo>();
    }
    /// <summary>
    /// One row in the station list, built by QRSelectStationPageViewModel from each surrounding
    /// station entry.
    /// </summary>
    public class StationInfo : BaseEntity
    {
        private int _listIndex;
        private bool _isSelectedItem;

        /// <summary>
        /// 画面インデックス
        /// 表示する際の選択ボタンの位置情報を保持できる。
        /// 0スタートで調整されるので下記を参照のこと。
        /// 1件目(インデックス0) Index = 2
        /// 2件目(インデックス1) Index = 3
        /// 3件目(インデックス2) Index = 4
        /// </summary>
        public int ListIndex
        {
            get { return _listIndex; }
            set
            {
                // The view model assigns this from 0 upward in list order, so it matches the
                // position in SurroundEkiInfos.
                _listIndex = value;
                // Notifies bindings so a later change updates the button position.
                OnPropertyChanged(nameof(ListIndex));
            }
        }

        /// <summary>
        /// 表示する駅名
        /// </summary>
        public string StationName { get; set; }

        /// <summary>
        /// ボタンがクリックされたかどうかを判定するステータス
        /// </summary>
        public bool IsSelectedItem
        {
            get { return _isSelectedItem; }
            set
            {
                // No change notification is raised, so the view model sets this before assigning
                // the list to the entity.
                _isSelectedItem = value;
            }
        }
    }
}
