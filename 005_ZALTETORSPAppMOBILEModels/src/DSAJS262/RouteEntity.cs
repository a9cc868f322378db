/*
 * Bindable model of one journey direction on the QR ticket detail screen, told apart by OfukuKbn.
 * It holds the ride date, departure and arrival times, duration, transfer count, fare total,
 * passenger counts, tickets, sections, and the QR usage and gate status texts. Scalar setters
 * raise PropertyChanged only on a real change, while the collection, QR usage and gate setters
 * raise it on every assignment. PointErrorFlg is computed on read from SectionList, true when any
 * individual detail of any section detail has its own PointErrorFlg set; null detail lists count
 * as no error. The gate texts start as empty strings rather than null.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    /// <summary>
    /// ViewModel用のEntity（区間情報）
    /// </summary>
    public class RouteEntity : BaseEntity
    {
        #region Private

        /// <summary>
        /// 往路返路区分
        /// </summary>
        private string _ofukuKbn;

        /// <summary>
        /// 乗車日
        /// </summary>
        private string _rideDate;

        /// <summary>
        /// 往路乗車日時
        /// </summary>
        private DateTime _departureDateTime;

        /// <summary>
        /// 往路降車日時
        /// </summary>
        private DateTime _arrivalDateTime;

        /// <summary>
        /// 所要時間
        /// </summary>
        private int _timeRequired;

        /// <summary>
        /// 乗換り回数
        /// </summary>
        private int _changeCnt;

        /// <summary>
        /// 運賃通算額
        /// </summary>
        private decimal _ekTei;

        /// <summary>
        /// 大人数
        /// </summary>
        private int _adultCnt;

        /// <summary>
        /// 小人
        /// </summary>
        private int _childCnt;

        /// <summary>
        /// チケットリスト
        /// </summary>
        private ObservableCollection<TicketEntity> _ticketList;

        /// <summary>
        /// セクションリスト
        /// </summary>
        private ObservableCollection<SectionEntity> _sectionList;

        /// <summary>
        /// QR乗車券における利用情報の表示有無
        /// </summary>
        private bool _isVisibleQRUsageInformation;

        /// <summary>
        /// 入改札状態
        /// </summary>
        private string _nyuStatus = string.Empty;

        /// <summary>
        /// 説明駅
        /// </summary>
        private string _nyuEki = string.Empty;

        /// <summary>
        /// 説明日時
        /// </summary>
        private string _nyuDateTime = string.Empty;

        #endregion Private

        #region Public

        /// <summary>
        /// 往路返路区分
        /// </summary>
        public string OfukuKbn { 
            get { return _ofukuKbn; }
            set 
            {
                // Compared by string contents; the detail screen picks a route by this code, "1"
                // or "2", through SelectedQRTicketRouteEntity.
                if(_ofukuKbn != value)
                {
                    _ofukuKbn = value;
                    OnPropertyChanged(nameof(OfukuKbn));
                }
            }
        }

        /// <summary>
        /// 乗車日
        /// </summary>
        public string RideDate
        {
            get { return _rideDate;  }
            set
            {
                // RideDate is a string kept apart from DepartureDateTime; setting one never
                // updates the other.
                if (_rideDate != value)
                {
                    _rideDate = value;
                    OnPropertyChanged(nameof(RideDate));
                }
            }
        }

        /// <summary>
        /// 往路乗車日時
        /// </summary>
        public DateTime DepartureDateTime
        {
            get { return _departureDateTime; }
            set
            {
                // DateTime != compares ticks only, so a value that differs just in Kind counts as
                // unchanged and raises nothing.
                if (_departureDateTime != value)
                {
                    _departureDateTime = value;
                    OnPropertyChanged(nameof(DepartureDateTime));
                }
            }
        }

        /// <summary>
        /// 往路降車日時
        /// </summary>
        public DateTime ArrivalDateTime
        {
            get { return _arrivalDateTime; }
            set
            {
                if (_arrivalDateTime != value)
                {
                    _arrivalDateTime = value;
                    OnPropertyChanged(nameof(ArrivalDateTime));
                }
            }
        }

        /// <summary>
        /// 所要時間
        /// </summary>
        public int TimeRequired {
            get { return _timeRequired; }
            set
            {
                // Stored as given; nothing here derives it from DepartureDateTime and
                // ArrivalDateTime.
                if (_timeRequired != value)
                {
                    _timeRequired = value;
                    OnPropertyChanged(nameof(TimeRequired));
                }
            }
        }

        /// <summary>
        /// 乗換り回数
        /// </summary>
        public int ChangeCnt {
            get { return _changeCnt; }
            set
            {
                // The field starts at 0, so assigning 0 to a fresh entity raises no event.
                if (_changeCnt != value)
                {
                    _changeCnt = value;
                    OnPropertyChanged(nameof(ChangeCnt));
                }
            }
        }

        /// <summary>
        /// 運賃通算額
        /// </summary>
        public decimal EkTei {
            get { return _ekTei; }
            set
            {
                // Decimal equality is numeric, so 1.0m replacing 1.00m counts as no change and
                // raises no event.
                if (_ekTei != value)
                {
                    _ekTei = value;
                    OnPropertyChanged(nameof(EkTei));
                }
            }
        }

        /// <summary>
        /// 大人数
        /// </summary>
        public int AdultCnt { 
            get { return _adultCnt; }
            set
            {
                // AdultCnt and ChildCnt notify on change, while MoshideAdultCnt and
                // MoshideChildCnt below are plain properties that never notify.
                if (_adultCnt != value)
                {
                    _adultCnt = value;
                    OnPropertyChanged(nameof(AdultCnt));
                }
            }
        }

        /// <summary>
        /// 小人数
        /// </summary>
        public int ChildCnt { 
            get { return _childCnt; } 
            set
            {
                if (_childCnt != value)
                {
                    _childCnt = value;
                    OnPropertyChanged(nameof(ChildCnt));
                }
            }
        }

        /// <summary>
        /// 申込大人数
        /// </summary>
        public int MoshideAdultCnt { get; set; }

        /// <summary>
        /// 申込小人数
        /// </summary>
        public int MoshideChildCnt { get; set; }

        /// <summary>
        /// チケットリスト
        /// </summary>
        public ObservableCollection<TicketEntity> TicketList { 
            get { return _ticketList; }
            set
            {
                // Replacing the list is always announced; item changes inside it come from the
                // ObservableCollection itself.
                _ticketList = value;
                OnPropertyChanged(nameof(TicketList));
            }
        }

        /// <summary>
        /// セクションリスト
        /// </summary>
        public ObservableCollection<SectionEntity> SectionList {
            get { return _sectionList; }
            set
            {
                // PointErrorFlg reads this list without a null check, so it must be assigned
                // before that flag is bound or read.
                _sectionList = value;
                OnPropertyChanged(nameof(SectionList));
            }
        }

        /// <summary>
        /// ポイントエラーの対象かどうかを表すフラグ
        /// </summary>
        public bool PointErrorFlg => SectionList.Any(x => x.DetailList?.Any(y => y.IndividualDetailList?.Any(z => z.PointErrorFlg) ?? false) == true);

        /// <summary>
        /// QR短長距離共通券番
        /// </summary>
        public string QrTicketNo { get; set; } = string.Empty;

        /// <summary>
        /// QR乗車券における利用情報の表示有無（QRTicketUsageInfomationSubscriptionEntityの取得結果によって、判断される）
        /// </summary>
        public bool IsVisibleQRUsageInformation {
            get { return _isVisibleQRUsageInformation; }
            set
            {
                // Announced on every assignment, even of the same value.
                _isVisibleQRUsageInformation = value;
                OnPropertyChanged(nameof(IsVisibleQRUsageInformation));
            }
        }

        /// <summary>
        /// 入改札状態
        /// </summary>
        public string NyuStatus { 
            get { return _nyuStatus; } 
            set 
            { 
                // Despite the empty-string start, null can be assigned; no check is made.
                _nyuStatus = value;
                OnPropertyChanged(nameof(NyuStatus));
            }
        }

        /// <summary>
        /// 説明駅
        /// </summary>
        public string NyuEki { 
            get { return _nyuEki; }
            set
            {
                _nyuEki = value;
                OnPropertyChanged(nameof(NyuEki));
            }
        }

        /// <summary>
        /// 説明日時
        /// </summary>
        public string NyuDateTime { 
            get { return _nyuDateTime; }
            set
            {
                // NyuStatus, NyuEki and NyuDateTime are plain strings stored as given, with no
                // formatting or parsing here.
                _nyuDateTime = value;
                OnPropertyChanged(nameof(NyuDateTime));
            }
        }

        #endregion Public
    }
}
