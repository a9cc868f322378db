/*
 * Models one direction of a journey, outbound or return per OfukuKbn, with its times, counts,
 * distance, transport-disruption state and the sections ridden. All values are set from outside,
 * and no member computes one from another. TimeRequired, ChangeCnt and the passenger counts
 * therefore match the section list and the timestamps only if the caller keeps them so. Each
 * setter stores the value and then calls OnPropertyChanged.
 */
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 経路（往路／復路）
    /// </summary>
    public class RouteEntity : BaseEntity
    {
        private string _ofukuKbn;
        /// <summary>
        /// RideDate is kept as a string apart from DepartureDateTime, so the two can disagree, and
        /// nothing here parses or checks it.
        /// </summary>
        private string _rideDate;
        private DateTime _departureDateTime;
        private DateTime _arrivalDateTime;
        private int _timeRequired;
        private int _changeCnt;
        private decimal _ekTei;
        private int _adultCnt;
        private int _childCnt;
        private bool _isYusoshogai;
        private string _yusoStatus;
        /// <summary>
        /// This is null until assigned. Replacing the collection calls OnPropertyChanged, while
        /// adding or removing sections in the existing one raises the collection's own change
        /// events instead.
        /// </summary>
        private ObservableCollection<SectionEntity> _sectionList;
        /// <summary>往復区分</summary>
        public string OfukuKbn { get => _ofukuKbn; set { _ofukuKbn = value; OnPropertyChanged(); } }

        /// <summary>乗車日</summary>
        public string RideDate { get => _rideDate; set { _rideDate = value; OnPropertyChanged(); } }

        /// <summary>出発日時</summary>
        public DateTime DepartureDateTime { get => _departureDateTime; set { _departureDateTime = value; OnPropertyChanged(); } }

        /// <summary>到着日時</summary>
        public DateTime ArrivalDateTime { get => _arrivalDateTime; set { _arrivalDateTime = value; OnPropertyChanged(); } }

        /// <summary>所要時間（分）</summary>
        public int TimeRequired { get => _timeRequired; set { _timeRequired = value; OnPropertyChanged(); } }

        /// <summary>乗換回数</summary>
        public int ChangeCnt { get => _changeCnt; set { _changeCnt = value; OnPropertyChanged(); } }

        /// <summary>営業キロ</summary>
        public decimal EkTei { get => _ekTei; set { _ekTei = value; OnPropertyChanged(); } }

        /// <summary>大人人数</summary>
        public int AdultCnt { get => _adultCnt; set { _adultCnt = value; OnPropertyChanged(); } }

        /// <summary>こども人数</summary>
        public int ChildCnt { get => _childCnt; set { _childCnt = value; OnPropertyChanged(); } }

        /// <summary>輸送障害あり</summary>
        public bool IsYusoshogai { get => _isYusoshogai; set { _isYusoshogai = value; OnPropertyChanged(); } }

        /// <summary>輸送状況</summary>
        public string YusoStatus { get => _yusoStatus; set { _yusoStatus = value; OnPropertyChanged(); } }

        /// <summary>区間一覧</summary>
        public ObservableCollection<SectionEntity> SectionList { get => _sectionList; set { _sectionList = value; OnPropertyChanged(); } }
    }
}
