/*
 * Holds the bindable state of the favourite-train list screen. This covers whether the add button
 * is shown and enabled, whether the empty state applies, the train rows, and the Syncfusion list
 * view's drag start mode for reordering. Each top-level property raises a change notification from
 * its setter, so the view refreshes whenever a value is assigned, even the same one. The nested
 * Train row keeps most fields as plain auto-properties, which do not notify, so they have to be
 * filled before a row is added or the row replaced.
 */
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Syncfusion.Maui.ListView;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS401
{
    /// <summary>
    /// 画面クラス：お気に入り列車一覧
    /// </summary>
    public class FavoritePageEntity : BaseEntity
    {
        private bool _isVisibleAddFavorite;
        private bool _isEnableAddFavorite;
        private bool _isNoFavorites;
        /// <summary>
        /// Starts as an empty collection so a binding has a list before any trains are loaded.
        /// Replacing it notifies through the setter, while adding or removing items relies on
        /// ObservableCollection's own events.
        /// </summary>
        private ObservableCollection<Train> _trainList = new ObservableCollection<Train>();
        /// <summary>
        /// None by default, so dragging to reorder stays off until another mode is assigned.
        /// </summary>
        private DragStartMode _dragMode = DragStartMode.None;

        /// <summary>
        /// 「お気に入りを追加する」ボタン表示
        /// </summary>
        public bool IsVisibleAddFavorite
        {
            get => _isVisibleAddFavorite;
            set { _isVisibleAddFavorite = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 「お気に入りを追加する」ボタン活性（並び替え中は非活性）
        /// </summary>
        public bool IsEnableAddFavorite
        {
            get => _isEnableAddFavorite;
            set { _isEnableAddFavorite = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// お気に入り登録なし
        /// </summary>
        public bool IsNoFavorites
        {
            get => _isNoFavorites;
            set { _isNoFavorites = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// お気に入り列車一覧
        /// </summary>
        public ObservableCollection<Train> TrainList
        {
            get => _trainList;
            set { _trainList = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 並び替え（ドラッグ）開始方法
        /// </summary>
        public DragStartMode DragMode
        {
            get => _dragMode;
            set { _dragMode = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// お気に入り列車一覧の明細
        /// </summary>
        public class Train : BaseEntity
        {
            /// <summary>
            /// These back the three icon and button visibility flags, the only Train members that
            /// notify on change. StationName is rebuilt from the two station names on each read and
            /// raises nothing when they change. ListIndex keeps the row's place before reordering.
            /// </summary>
            private bool _isVisableSort;
            private bool _isVisableByeQuicklyActive;
            private bool _isVisableByeQuicklyInactive;

            /// <summary>お気に入り名</summary>
            public string FavoriteName { get; set; }

            /// <summary>列車名・号数</summary>
            public string TrainNameAndNum { get; set; }

            /// <summary>乗車駅名</summary>
            public string GetOnStationName { get; set; }

            /// <summary>降車駅名</summary>
            public string GetOffStationName { get; set; }

            /// <summary>駅名（乗車駅→降車駅）</summary>
            public string StationName => GetOnStationName + "→" + GetOffStationName;

            /// <summary>発時刻</summary>
            public string DepartureTime { get; set; }

            /// <summary>着時刻</summary>
            public string ArrivalTime { get; set; }

            /// <summary>座席種別名</summary>
            public string SeatTypeName { get; set; }

            /// <summary>座席種別アイコン</summary>
            public string SeatTypeIcon { get; set; }

            /// <summary>座席種別の補足</summary>
            public string SeatTypeComment { get; set; }

            /// <summary>座席種別の補足表示</summary>
            public bool IsVisibleSeatTypeComment { get; set; }

            /// <summary>人数</summary>
            public string NumberOfPeople { get; set; }

            /// <summary>並び替え前の一覧の位置</summary>
            public int ListIndex { get; set; }

            /// <summary>並び替えアイコン表示</summary>
            public bool IsVisableSort
            {
                get => _isVisableSort;
                // Notifies on set, so a single row's sort icon can be toggled without replacing
                // TrainList.
                set { _isVisableSort = value; OnPropertyChanged(); }
            }

            /// <summary>ボタン（活性）表示</summary>
            public bool IsVisableByeQuicklyActive
            {
                get => _isVisableByeQuicklyActive;
                // The active and inactive button flags are separate properties; nothing here ties
                // one to the other, so whoever sets them decides the combination shown.
                set { _isVisableByeQuicklyActive = value; OnPropertyChanged(); }
            }

            /// <summary>ボタン（非活性）表示</summary>
            public bool IsVisableByeQuicklyInactive
            {
                get => _isVisableByeQuicklyInactive;
                set { _isVisableByeQuicklyInactive = value; OnPropertyChanged(); }
            }
        }
    }
}
