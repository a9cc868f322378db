/*
 * Represents one train leg inside a route and carries everything a leg card on screen needs: train
 * and station names, times, ticket type, the seats held, seat changes, refunded seats, a detail
 * list with its heading, disruption state and a month calendar of MonthInfo items. It is the
 * parent of the SeatEntity, ChangeSeatEntity, RefundSeatEntity and DetailEntity collections, and
 * RouteEntity holds a list of these. Each setter stores the value and then calls
 * OnPropertyChanged. No member derives another, so the visibility and expansion flags are driven
 * entirely by callers.
 */
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 区間（列車）
    /// </summary>
    public class SectionEntity : BaseEntity
    {
        /// <summary>
        /// RosenNo is an int that starts at 0. OfukuKbn repeats a direction code on each leg, and
        /// nothing here keeps it in step with the owning route's OfukuKbn.
        /// </summary>
        private int _rosenNo;
        private string _ofukuKbn;
        private string _trainName;
        private string _trainTypeName;
        private string _departEkiName;
        private string _arrivalEkiName;
        /// <summary>
        /// Both DateTimes default to DateTime.MinValue until assigned, so an unset leg reads as
        /// departing at the earliest possible instant.
        /// </summary>
        private DateTime _deraptDateTime;
        private DateTime _arrivalDateTime;
        private string _kippuKbn;
        private string _kippuName;
        /// <summary>
        /// All five collections start null, so a view binding to one before it is assigned sees no
        /// list. Assigning a new instance is what calls OnPropertyChanged, whereas item edits go
        /// through each collection's own change events.
        /// </summary>
        private ObservableCollection<SeatEntity> _seatList;
        private ObservableCollection<ChangeSeatEntity> _changeSeatList;
        private ObservableCollection<RefundSeatEntity> _refundSeatList;
        private string _detailTitle;
        private ObservableCollection<DetailEntity> _detailList;
        /// <summary>
        /// IsVisibleDetailArea and IsExpandDetailArea are separate flags, so the area can be marked
        /// expanded while hidden; callers decide how the pair combines.
        /// </summary>
        private bool _isVisibleDetailArea;
        private bool _isExpandDetailArea;
        private bool _isVisibleButtonChange;
        /// <summary>
        /// IsSectionYusoshogai and SectionYusoStatus are per-leg counterparts of the route-level
        /// pair and are set independently of them.
        /// </summary>
        private bool _isSectionYusoshogai;
        private string _sectionYusoStatus;
        private bool _isVisibleDepartureTimeExceededIcon;
        /// <summary>
        /// This is null until assigned; the element type MonthInfo comes from the custom calendar
        /// namespace imported above.
        /// </summary>
        private ObservableCollection<MonthInfo> _monthInfoList;
        /// <summary>路線番号</summary>
        public int RosenNo { get => _rosenNo; set { _rosenNo = value; OnPropertyChanged(); } }

        /// <summary>往復区分</summary>
        public string OfukuKbn { get => _ofukuKbn; set { _ofukuKbn = value; OnPropertyChanged(); } }

        /// <summary>列車名</summary>
        public string TrainName { get => _trainName; set { _trainName = value; OnPropertyChanged(); } }

        /// <summary>列車種別名</summary>
        public string TrainTypeName { get => _trainTypeName; set { _trainTypeName = value; OnPropertyChanged(); } }

        /// <summary>出発駅名</summary>
        public string DepartEkiName { get => _departEkiName; set { _departEkiName = value; OnPropertyChanged(); } }

        /// <summary>到着駅名</summary>
        public string ArrivalEkiName { get => _arrivalEkiName; set { _arrivalEkiName = value; OnPropertyChanged(); } }

        /// <summary>出発日時</summary>
        public DateTime DeraptDateTime { get => _deraptDateTime; set { _deraptDateTime = value; OnPropertyChanged(); } }

        /// <summary>到着日時</summary>
        public DateTime ArrivalDateTime { get => _arrivalDateTime; set { _arrivalDateTime = value; OnPropertyChanged(); } }

        /// <summary>きっぷ区分</summary>
        public string KippuKbn { get => _kippuKbn; set { _kippuKbn = value; OnPropertyChanged(); } }

        /// <summary>きっぷ名称</summary>
        public string KippuName { get => _kippuName; set { _kippuName = value; OnPropertyChanged(); } }

        /// <summary>座席一覧</summary>
        public ObservableCollection<SeatEntity> SeatList { get => _seatList; set { _seatList = value; OnPropertyChanged(); } }

        /// <summary>座席変更（変更前・変更後）一覧</summary>
        public ObservableCollection<ChangeSeatEntity> ChangeSeatList { get => _changeSeatList; set { _changeSeatList = value; OnPropertyChanged(); } }

        /// <summary>払戻し座席一覧</summary>
        public ObservableCollection<RefundSeatEntity> RefundSeatList { get => _refundSeatList; set { _refundSeatList = value; OnPropertyChanged(); } }

        /// <summary>明細の見出し</summary>
        public string DetailTitle { get => _detailTitle; set { _detailTitle = value; OnPropertyChanged(); } }

        /// <summary>明細一覧</summary>
        public ObservableCollection<DetailEntity> DetailList { get => _detailList; set { _detailList = value; OnPropertyChanged(); } }

        /// <summary>明細エリアの表示</summary>
        public bool IsVisibleDetailArea { get => _isVisibleDetailArea; set { _isVisibleDetailArea = value; OnPropertyChanged(); } }

        /// <summary>明細エリアの展開</summary>
        public bool IsExpandDetailArea { get => _isExpandDetailArea; set { _isExpandDetailArea = value; OnPropertyChanged(); } }

        /// <summary>「席を変更する」の表示</summary>
        public bool IsVisibleButtonChange { get => _isVisibleButtonChange; set { _isVisibleButtonChange = value; OnPropertyChanged(); } }

        /// <summary>輸送障害あり</summary>
        public bool IsSectionYusoshogai { get => _isSectionYusoshogai; set { _isSectionYusoshogai = value; OnPropertyChanged(); } }

        /// <summary>輸送状況</summary>
        public string SectionYusoStatus { get => _sectionYusoStatus; set { _sectionYusoStatus = value; OnPropertyChanged(); } }

        /// <summary>発車時刻超過アイコンの表示</summary>
        public bool IsVisibleDepartureTimeExceededIcon { get => _isVisibleDepartureTimeExceededIcon; set { _isVisibleDepartureTimeExceededIcon = value; OnPropertyChanged(); } }

        /// <summary>利用日カレンダー</summary>
        public ObservableCollection<MonthInfo> MonthInfoList { get => _monthInfoList; set { _monthInfoList = value; OnPropertyChanged(); } }
    }
}
