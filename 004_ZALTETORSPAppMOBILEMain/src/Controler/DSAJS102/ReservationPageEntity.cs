/*
 * Holds the state that a reservation search form binds to, and pushes changes out through
 * INotifyPropertyChanged. Six pop-up flags are kept mutually exclusive: opening one closes the
 * other five. Button, checkbox and label colors are not stored; each is read on demand from the
 * application's resource dictionary according to a backing flag or the round-trip string, and the
 * setter of that flag raises the names of the values derived from it. Selection indexes turn into
 * display text through bounds-checked lookups into the route and station collections. Many color
 * properties have initializers that read Application.Current.Resources, so the application and its
 * color keys must be in place before an instance is constructed.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using static ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102.ReservationPageViewModel;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102
{
    /// <summary>
    /// Acts as the binding source for the search form, and computes derived values on read rather
    /// than storing them. Plain auto-properties in this class raise nothing when set, so a binding
    /// to one of them only sees a new value if a change notification for that name is raised from
    /// somewhere else.
    /// </summary>
    public class ReservationPageEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing flags for the six pop-up controls. Each field is written only in its own setter,
        /// and those setters close the others before opening, so at most one of the six is ever
        /// true.
        /// </summary>
        private bool _isOpenTimePicker;
        private bool _isOpenTimePickerReturn;
        private bool _isOpenAdultCombobox;
        private bool _isOpenChildCombobox;
        private bool _isOpenRouteNameCombobox;
        private bool _isOpenDepartureCombobox;
        private bool _isOpenArrivalCombobox;
        /// <summary>
        /// Selects which of the outbound departure and arrival buttons is highlighted. It starts
        /// false, so the arrival pair starts out green and the departure pair gray.
        /// </summary>
        private bool _isSearchDepartureTime;
        /// <summary>
        /// Return-trip counterpart of _isSearchDepartureTime, with the same inverse coloring rule
        /// for its own four button colors.
        /// </summary>
        private bool _isSearchDepartureTimReturn;
        /// <summary>
        /// Kept in fields so that the RouteItem and StationNameItem setters can skip notification
        /// when the same collection instance is assigned again.
        /// </summary>
        private ObservableCollection<RouteNameInfo> _routeItem;
        private ObservableCollection<StationNameInfo> _stationNameItem;
        /// <summary>
        /// Checkbox state for the search options; the getters of the matching checkbox colors read
        /// these fields directly.
        /// </summary>
        private bool _isUseShinkansenChecked;
        private bool _isUseHayabusaKomachiChecked;
        /// <summary>
        /// Whether the Hayabusa/Komachi option can be used. IsUseShinkansenChecked sets it, so it
        /// follows that checkbox rather than being set on its own.
        /// </summary>
        private bool _isEnableUseHayabusaKomachi;
        private bool _isUseLimitedExpressChecked;
        private bool _isFutsuKaisokuInVisibleChecked;
        private bool _isUseDirectTrainChecked;
        private bool _isTicketOnlyPurchaseChecked;
        /// <summary>
        /// Compared only against "1" (one-way styling) and "2" (round-trip styling). Any other
        /// value, including the initial null, matches neither: both trip buttons show unselected
        /// colors, the outbound titles stay visible and the return areas stay hidden.
        /// </summary>
        private string _roundTripKbn;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every call in this class passes an explicit string, so the CallerMemberName default is
        /// never used. A renamed property therefore needs its literal renamed too, or bindings to
        /// it stop refreshing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The null-conditional call makes this a no-op while no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 乗車日時ドットネットタイム表示制御
        /// public用
        /// </summary>
        public bool IsOpenTimePicker
        {
            get { return _isOpenTimePicker; }
            // Closing happens before this flag is written and announced, so a bound view sees the
            // old pop-up close before this one opens.
            set
            {
                // Each nested setter is entered with false, which skips its own closing block. The
                // chain therefore stops after one level and never re-enters this setter.
                if (value)
                {
                    IsOpenTimePickerReturn = false;
                    IsOpenAdultCombobox = false;
                    IsOpenChildCombobox = false;
                    IsOpenRouteNameCombobox = false;
                    IsOpenDepartureCombobox = false;
                    IsOpenArrivalCombobox = false;
                }
                // There is no equality check here: assigning the current value again still raises
                // PropertyChanged, and closing an already-closed pop-up still notifies.
                _isOpenTimePicker = value;
                OnPropertyChanged("IsOpenTimePicker");
            }
        }

        /// <summary>
        /// 乗車日時ドットネットタイム表示制御
        /// 往路用
        /// </summary>
        public bool IsOpenTimePickerReturn
        {
            get { return _isOpenTimePickerReturn; }
            set
            {
                // Same closing rule as the other picker, which keeps the two time pickers from
                // ever being open together.
                if (value)
                {
                    IsOpenTimePicker = false;
                    IsOpenAdultCombobox = false;
                    IsOpenChildCombobox = false;
                    IsOpenRouteNameCombobox = false;
                    IsOpenDepartureCombobox = false;
                    IsOpenArrivalCombobox = false;
                }
                // Written after the other five are closed; raised on every assignment, whether or
                // not the value changed.
                _isOpenTimePickerReturn = value;
                OnPropertyChanged("IsOpenTimePickerReturn");
            }
        }

        /// <summary>
        /// 大人人数選択コンボボ制御
        /// </summary>
        public bool IsOpenAdultCombobox
        {
            get { return _isOpenAdultCombobox; }
            set
            {
                // For example, with the child list open, setting this to true sets
                // IsOpenChildCombobox to false first, raising its change, and only then records
                // and announces the adult list as open.
                if (value)
                {
                    IsOpenTimePicker = false;
                    IsOpenTimePickerReturn = false;
                    IsOpenChildCombobox = false;
                    IsOpenRouteNameCombobox = false;
                    IsOpenDepartureCombobox = false;
                    IsOpenArrivalCombobox = false;
                }
                // Setting false only clears this flag; it opens nothing else.
                _isOpenAdultCombobox = value;
                OnPropertyChanged("IsOpenAdultCombobox");
            }
        }

        /// <summary>
        /// 小人人数選択コンボボ制御
        /// </summary>
        public bool IsOpenChildCombobox
        {
            get { return _isOpenChildCombobox; }
            set
            {
                // Mirrors the adult list, closing it among the others, so the two people-count
                // lists cannot be open at once.
                if (value)
                {
                    IsOpenTimePicker = false;
                    IsOpenTimePickerReturn = false;
                    IsOpenAdultCombobox = false;
                    IsOpenRouteNameCombobox = false;
                    IsOpenDepartureCombobox = false;
                    IsOpenArrivalCombobox = false;
                }
                _isOpenChildCombobox = value;
                OnPropertyChanged("IsOpenChildCombobox");
            }
        }

        /// <summary>
        /// 経路選択コンボボ制御
        /// </summary>
        public bool IsOpenRouteNameCombobox
        {
            get { return _isOpenRouteNameCombobox; }
            set
            {
                // Opening the route list closes both station lists as well as the pickers and the
                // people lists.
                if (value)
                {
                    IsOpenTimePicker = false;
                    IsOpenTimePickerReturn = false;
                    IsOpenAdultCombobox = false;
                    IsOpenChildCombobox = false;
                    IsOpenDepartureCombobox = false;
                    IsOpenArrivalCombobox = false;
                }
                // Notification is raised even when the value is unchanged.
                _isOpenRouteNameCombobox = value;
                OnPropertyChanged("IsOpenRouteNameCombobox");
            }
        }

        /// <summary>
        /// 出発駅選択コンボボ制御
        /// </summary>
        public bool IsOpenDepartureCombobox
        {
            get { return _isOpenDepartureCombobox; }
            set
            {
                // The departure and arrival station lists exclude each other through this block
                // and the matching one in IsOpenArrivalCombobox.
                if (value)
                {
                    IsOpenTimePicker = false;
                    IsOpenTimePickerReturn = false;
                    IsOpenAdultCombobox = false;
                    IsOpenChildCombobox = false;
                    IsOpenRouteNameCombobox = false;
                    IsOpenArrivalCombobox = false;
                }
                _isOpenDepartureCombobox = value;
                OnPropertyChanged("IsOpenDepartureCombobox");
            }
        }

        /// <summary>
        /// 到着駅選択コンボボ制御
        /// </summary>
        public bool IsOpenArrivalCombobox
        {
            get { return _isOpenArrivalCombobox; }
            set
            {
                // Last of the six mutually exclusive pop-ups; it closes every other one before it
                // is marked open.
                if (value)
                {
                    IsOpenTimePicker = false;
                    IsOpenTimePickerReturn = false;
                    IsOpenAdultCombobox = false;
                    IsOpenChildCombobox = false;
                    IsOpenRouteNameCombobox = false;
                    IsOpenDepartureCombobox = false;
                }
                _isOpenArrivalCombobox = value;
                OnPropertyChanged("IsOpenArrivalCombobox");
            }
        }

        /// <summary>
        /// 乗車日時 タイトル制御
        /// </summary>
        public bool IsVisibleDepartureDateTitleLabel
        {
            get
            {
                // Hidden only for "2". RoundTripKbn's setter raises this name, so the binding
                // re-reads it after every real change of trip type.
                if (_roundTripKbn == "2")
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 乗車時刻 タイトル制御
        /// </summary>
        public bool IsVisibleDepartureTimeTitleLabel
        {
            get
            {
                // Same rule as the date title: visible unless the trip type is "2".
                if (_roundTripKbn == "2")
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 乗車時刻 Lavelの表示内容
        /// </summary>
        public string RideTimeText { get; set; }

        /// <summary>
        /// 乗車時刻 乗車日時ドットネットタイムのTime型の値を保持
        /// </summary>
        public TimeSpan RideTimePicker { get; set; }

        /// <summary>
        /// 乗車時刻の表示/発着制御用
        /// </summary>
        public TimeSpan RideTime { get; set; }

        // 乗車日時発着ボタンデザイン制御
        public bool IsSearchDepartureTime
        {
            get
            {
                return _isSearchDepartureTime;
            }
            set
            {
                // Only a real change raises notifications. The four button colors are raised
                // together with the flag because their getters read this field and would otherwise
                // keep their stale values.
                if (_isSearchDepartureTime != value)
                {
                    _isSearchDepartureTime = value;
                    OnPropertyChanged("IsSearchDepartureTime");
                    OnPropertyChanged("DepartureBtnTxColor");
                    OnPropertyChanged("DepartureBtnBdColor");
                    OnPropertyChanged("ArriveBtnBdColor");
                    OnPropertyChanged("ArriveBtnTxColor");
                }
            }
        }

        // 出発ボタンのデザイン制御
        public Color DepartureBtnBdColor
        {
            get
            {
                // True gives colorCustomGreen and false gives colorGray. The arrival pair below
                // uses the inverse, so only one of the two buttons is green at a time.
                if (_isSearchDepartureTime)
                {
                    // The color is looked up on every read, so the key must be defined in the
                    // application resources and the cast requires that the stored value is a
                    // Color.
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
                }
            }
        }

        public Color DepartureBtnTxColor
        {
            get
            {
                // Text color follows the same rule as the departure border.
                if (_isSearchDepartureTime)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
                }
            }
        }

        /// <summary>
        /// A plain auto-property: IsSearchDepartureTime's setter does not raise this name.
        /// </summary>
        public Color DepartureFrameBgColor { get; set; }


        // 到着ボタンのデザイン制御
        public Color ArriveBtnBdColor
        {
            get
            {
                // Inverse of the departure pair. With the flag at its default of false, this
                // returns colorCustomGreen while DepartureBtnBdColor returns colorGray.
                if (_isSearchDepartureTime)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
            }
        }

        public Color ArriveBtnTxColor
        {
            get
            {
                // Same inversion for the arrival text color.
                if (_isSearchDepartureTime)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
            }
        }

        /// <summary>
        /// Like DepartureFrameBgColor, this is not tied to the search flag and raises nothing when
        /// set.
        /// </summary>
        public Color ArriveFrameBgColor { get; set; }


        // 復路乗車日時発着ボタンデザイン制御
        public bool IsSearchDepartureTimeReturn
        {
            get
            {
                return _isSearchDepartureTimReturn;
            }
            set
            {
                // Same pattern as the outbound flag: no notification on an unchanged value, and
                // the four return-side button colors are raised with it.
                if (_isSearchDepartureTimReturn != value)
                {
                    _isSearchDepartureTimReturn = value;
                    OnPropertyChanged("IsSearchDepartureTimeReturn");
                    OnPropertyChanged("DepartureReturnBtnBdColor");
                    OnPropertyChanged("DepartureReturnBtnTxColor");
                    OnPropertyChanged("ArriveReturnBtnBdColor");
                    OnPropertyChanged("ArriveReturnBtnTxColor");
                }
            }
        }

        // 出発ボタンのデザイン制御
        public Color DepartureReturnBtnBdColor
        {
            get
            {
                // Green for a departure-time search on the return leg, gray otherwise.
                if (_isSearchDepartureTimReturn)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
                }
            }
        }

        public Color DepartureReturnBtnTxColor
        {
            get
            {
                // Return departure text color; same rule as its border.
                if (_isSearchDepartureTimReturn)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
                }
            }
        }


        // 到着ボタンのデザイン制御
        public Color ArriveReturnBtnBdColor
        {
            get
            {
                // Inverse of the return departure pair: gray when the flag is true, green when it
                // is false.
                if (_isSearchDepartureTimReturn)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
            }
        }

        public Color ArriveReturnBtnTxColor
        {
            get
            {
                // Return arrival text color, inverse of the return departure text.
                if (_isSearchDepartureTimReturn)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
            }
        }

        //大人コンボボ用データ
        public ObservableCollection<PeopleInfo> AdultItem { get; set; }

        //小人コンボボ用データ
        public ObservableCollection<PeopleInfo> ChildItem { get; set; }

        /// <summary>
        /// 選択された大人人数
        /// </summary>
        public PeopleInfo SelectedAdult
        {
            get
            {
                // Yields an item only when the index is non-negative, the list exists and the
                // index is inside it. The default index of -1, a null list, or index 3 against a
                // three-item list all return null. AdultIndex and AdultItem raise nothing when
                // set, so this value is not re-announced when either one changes.
                if (this.AdultIndex > -1 && this.AdultItem != null && this.AdultItem.Count > this.AdultIndex)
                {
                    return this.AdultItem[this.AdultIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// 選択された小人人数
        /// </summary>
        public PeopleInfo SelectedChild
        {
            get
            {
                // Same bounds rule for the child list. For example, ChildIndex 0 with a one-item
                // ChildItem returns that item, and ChildIndex 1 returns null.
                if (this.ChildIndex > -1 && this.ChildItem != null && this.ChildItem.Count > this.ChildIndex)
                {
                    return this.ChildItem[this.ChildIndex];
                }
                return null;
            }
        }


        /// <summary>
        /// 出発駅ボタンの文字色
        /// </summary>
        public Color DepartureStationButtonTextColor
        {
            get
            {
                // Black once the button text no longer equals the placeholder literal it starts
                // with, gray while it still does. Equals is called on the text itself, so the text
                // must not be null.
                if (!this.DepartureStationButtonText.Equals("駅名を入力してください"))
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorBlack"];
                }
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
            }
        }

        /// <summary>
        /// 到着駅ボタンの文字色
        /// </summary>
        public Color DestinationStationButtonTextColor
        {
            get
            {
                // Same placeholder test for the destination button; its text likewise starts as
                // that literal.
                if (!this.DestinationStationButtonText.Equals("駅名を入力してください"))
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorBlack"];
                }
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
            }
        }

        /// <summary>
        /// 経路選択コンボボ項目情報
        /// </summary>
        public ObservableCollection<RouteNameInfo> RouteItem
        {
            get { return _routeItem; }
            set
            {
                // The comparison is by reference: a new collection with the same items still
                // notifies, while adding or removing items in the current collection bypasses this
                // setter and relies on the ObservableCollection's own change events.
                if (value != _routeItem)
                {
                    _routeItem = value;
                    // Only "RouteItem" is raised. RouteSelectedValueText and RouteItemComboHeight
                    // are derived from this list but are not re-announced with it.
                    OnPropertyChanged("RouteItem");
                }
            }
        }

        /// <summary>
        /// 駅名選択コンボボ項目・コントローラ制御情報
        /// </summary>
        public ObservableCollection<StationNameInfo> StationNameItem
        {
            get { return _stationNameItem; }
            set
            {
                // One list serves both station pickers. Replacing it changes what both
                // DepartureStationSelectedIndex and DestinationStationSelectedIndex point to, yet
                // neither of their text properties is raised here.
                if (value != _stationNameItem)
                {
                    _stationNameItem = value;
                    OnPropertyChanged("StationNameItem");
                }
            }
        }

        /// <summary>
        /// 経路IDより取得した列車グループ番号
        /// </summary>
        public int TrainGroupNo { get; set; }

        /// <summary>
        /// 経路項目有効化設定
        /// </summary>
        public bool IsEnableDepartureStationNameItem { get; set; }

        /// <summary>
        /// 経路項目有効化設定
        /// </summary>
        public bool IsEnableDestinationStationNameItem { get; set; }

        /// <summary>
        /// 経路選択コンボボのコントローラ制御
        /// </summary>
        public int RouteSelectedIndex
        {
            get { return _routeSelectedIndex; }
            set
            {
                // The backing field starts at -1, meaning nothing is selected.
                // RouteSelectedValueText is raised together with the index so the shown route name
                // stays in step with it.
                if (value != _routeSelectedIndex)
                {
                    _routeSelectedIndex = value;
                    OnPropertyChanged("RouteSelectedIndex");
                    OnPropertyChanged("RouteSelectedValueText");
                }
            }
        }

        /// <summary>
        /// 経路選択コンボボの表示制御
        /// </summary>
        public string RouteSelectedValueText
        {
            get
            {
                // RouteItem?.Count is null when the list is null, and comparing an int with a null
                // int? gives false, so a missing list returns the empty string instead of
                // throwing. For example, index 1 with two routes returns the second RouteName, and
                // index 2 returns the empty string.
                if (this.RouteSelectedIndex >= 0 && this.RouteSelectedIndex < RouteItem?.Count)
                {
                    // The ! only quiets the nullable warning, since the bound check already proved
                    // that the list exists. If the item itself is null, ?. makes the result null
                    // rather than the empty string.
                    return this.RouteItem![this.RouteSelectedIndex]?.RouteName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary> 
        /// 出発駅選択コンボボのコントローラ制御
        /// </summary> 
        public int DepartureStationSelectedIndex
        {
            get { return _departureStationSelectedIndex; }
            set
            {
                // Raises the derived text with the index. The field starts at -1, so the text is
                // empty until a station is chosen.
                if (value != _departureStationSelectedIndex)
                {
                    _departureStationSelectedIndex = value;
                    OnPropertyChanged("DepartureStationSelectedIndex");
                    OnPropertyChanged("DepartureStationSelectedValueText");
                }
            }
        }

        /// <summary>
        /// 出発駅選択コンボボの表示制御
        /// </summary>
        public string DepartureStationSelectedValueText
        {
            get
            {
                // Same lifted-null bounds check as the route text, against the shared station
                // list.
                if (this.DepartureStationSelectedIndex >= 0 && this.DepartureStationSelectedIndex < StationNameItem?.Count)
                {
                    return this.StationNameItem![this.DepartureStationSelectedIndex]?.StationName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 到着駅選択コンボボのコントローラ制御
        /// </summary>
        public int DestinationStationSelectedIndex
        {
            get { return _destinationStationSelectedIndex; }
            set
            {
                // Same notification pairing as the departure index, over the same station list.
                if (value != _destinationStationSelectedIndex)
                {
                    _destinationStationSelectedIndex = value;
                    OnPropertyChanged("DestinationStationSelectedIndex");
                    OnPropertyChanged("DestinationStationSelectedValueText");
                }
            }
        }

        /// <summary>
        /// 到着駅選択コンボボの表示制御
        /// </summary>
        public string DestinationStationSelectedValueText
        {
            get
            {
                // An index at or past the end of StationNameItem, or a null list, returns the
                // empty string.
                if (this.DestinationStationSelectedIndex >= 0 && this.DestinationStationSelectedIndex < StationNameItem?.Count)
                {
                    return this.StationNameItem![this.DestinationStationSelectedIndex]?.StationName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 絞込み条件エリアの制御
        /// </summary>
        public bool IsVisibleSearchOption { get; set; }

        /// <summary>
        /// 検索オプションエリア、オプション画像
        /// </summary>
        public ImageSource SearchOptionImage { get; set; } = ImageSource.FromFile("search_options_v.png");

        /// <summary>
        /// 検索オプションエリア、新幹線利用表示制御
        /// </summary>
        public bool IsVisibleUseShinkansen { get; set; } = true;

        /// <summary>
        /// 検索オプションエリア、新幹線利用チェック状態
        /// </summary>
        public bool IsUseShinkansenChecked
        {
            get { return _isUseShinkansenChecked; }
            // Unlike the other option checkboxes, this setter has no equality check: every
            // assignment re-applies the Hayabusa/Komachi rule and raises both names.
            set
            {
                _isUseShinkansenChecked = value;
                if (_isUseShinkansenChecked)
                {
                    // Checking only re-enables the dependent option and leaves its checked state
                    // as it was.
                    this.IsEnableUseHayabusaKomachi = true;
                }
                else
                {
                    // Unchecking clears the dependent checkbox before disabling it. Each of those
                    // setters raises its own notifications only when its value actually changes.
                    IsUseHayabusaKomachiChecked = false;
                    this.IsEnableUseHayabusaKomachi = false;
                }
                OnPropertyChanged("IsUseShinkansenChecked");
                OnPropertyChanged("UseShinkansenCheckBoxColor");
            }
        }

        /// <summary>
        /// 検索オプションエリア、新幹線利用チェックボックスカラー
        /// </summary>
        public Color UseShinkansenCheckBoxColor
        {
            get
            {
                // Green when checked, gray otherwise, re-read after the setter raises this name.
                if (_isUseShinkansenChecked)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
            }
        }

        /// <summary>
        /// 検索オプションエリア、はやぶさ、こまち利用表示制御
        /// </summary>
        public bool IsVisibleUseHayabusaKomachi { get; set; } = true;

        /// <summary>
        /// 検索オプションエリア、はやぶさ、こまち利用チェック状態
        /// </summary>
        public bool IsUseHayabusaKomachiChecked
        {
            get { return _isUseHayabusaKomachiChecked; }
            set
            {
                // Guarded setter: repeating the current value raises nothing.
                if (_isUseHayabusaKomachiChecked != value)
                {
                    _isUseHayabusaKomachiChecked = value;
                    OnPropertyChanged("IsUseHayabusaKomachiChecked");
                    OnPropertyChanged("UseHayabusaKomachiCheckBoxColor");
                }
            }
        }

        /// <summary>
        /// 検索オプションエリア、はやぶさ、こまち利用活性制御
        /// </summary>
        public bool IsEnableUseHayabusaKomachi
        {
            get { return _isEnableUseHayabusaKomachi; }
            set
            {
                // Also raises UseHayabusaKomachiTxColor, because that text color is derived from
                // this enable flag.
                if (_isEnableUseHayabusaKomachi != value)
                {
                    _isEnableUseHayabusaKomachi = value;
                    OnPropertyChanged("IsEnableUseHayabusaKomachi");
                    OnPropertyChanged("UseHayabusaKomachiTxColor");
                }
            }
        }

        /// <summary>
        /// 検索オプションエリア、はやぶさ、こまち利用チェックボックスカラー
        /// </summary>
        public Color UseHayabusaKomachiCheckBoxColor
        {
            get
            {
                // Checkbox color tracks the checked state only, not whether the option is enabled.
                if (_isUseHayabusaKomachiChecked)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
            }
        }

        /// <summary>
        /// 検索オプションエリア、はやぶさ、こまち利用チェックボックスの文字色
        /// </summary>
        public Color UseHayabusaKomachiTxColor
        {
            get
            {
                // Black while the option is enabled, colorLightGray while it is disabled; for
                // example, after IsUseShinkansenChecked is set to false.
                if (_isEnableUseHayabusaKomachi)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorBlack"];
                }
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorLightGray"];
            }
        }


        /// <summary>
        /// 検索オプションエリア、 在来線利用表示制御
        /// </summary>
        public bool IsVisibleUseLimitedExpress { get; set; } = true;

        /// <summary>
        /// 検索オプションエリア、 在来線利用チェック状態
        /// </summary>
        public bool IsUseLimitedExpressChecked
        {
            get { return _isUseLimitedExpressChecked; }
            set
            {
                // Raises the check state together with the matching checkbox color; an unchanged
                // value raises neither.
                if (_isUseLimitedExpressChecked != value)
                {
                    _isUseLimitedExpressChecked = value;
                    OnPropertyChanged("IsUseLimitedExpressChecked");
                    OnPropertyChanged("UseLimitedExpressCheckBoxColor");
                }
            }
        }

        /// <summary>
        /// 検索オプションエリア、 在来線利用チェックボックスカラー
        /// </summary>
        public Color UseLimitedExpressCheckBoxColor
        {
            get
            {
                // Green when checked, gray otherwise.
                if (_isUseLimitedExpressChecked)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
            }
        }

        /// <summary>
        /// 検索オプションエリア、 普通・快速列車不可利用表示制御
        /// </summary>
        public bool IsVisibleFutsuKaisokuInVisible { get; set; } = true;

        /// <summary>
        /// 検索オプションエリア、 普通・快速列車不可利用チェック状態
        /// </summary>
        public bool IsFutsuKaisokuInVisibleChecked
        {
            get { return _isFutsuKaisokuInVisibleChecked; }
            set
            {
                // Same guarded pattern. The raised color name matches the
                // UseFutsuKaisokuInVisibleCheckBoxColor property exactly, which the binding needs
                // in order to refresh.
                if (_isFutsuKaisokuInVisibleChecked != value)
                {
                    _isFutsuKaisokuInVisibleChecked = value;
                    OnPropertyChanged("IsFutsuKaisokuInVisibleChecked");
                    OnPropertyChanged("UseFutsuKaisokuInVisibleCheckBoxColor");
                }
            }
        }

        /// <summary>
        /// 検索オプションエリア、 普通・快速列車不可利用チェックボックスカラー
        /// </summary>
        public Color UseFutsuKaisokuInVisibleCheckBoxColor
        {
            get
            {
                // Green when checked, gray otherwise.
                if (_isFutsuKaisokuInVisibleChecked)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
            }
        }

        /// <summary>
        /// 検索オプションエリア、 直通列車表示制御
        ///　直通運用利用
        /// </summary>
        public bool IsVisibleUseDirectTrain { get; set; } = true;

        /// <summary>
        /// 検索オプションエリア、 直通列車チェック状態
        ///　直通運用利用
        /// </summary>
        public bool IsUseDirectTrainChecked
        {
            get { return _isUseDirectTrainChecked; }
            set
            {
                // Guarded setter, paired with UseDirectTrainCheckBoxColor.
                if (_isUseDirectTrainChecked != value)
                {
                    _isUseDirectTrainChecked = value;
                    OnPropertyChanged("IsUseDirectTrainChecked");
                    OnPropertyChanged("UseDirectTrainCheckBoxColor");
                }
            }
        }

        /// <summary>
        /// 検索オプションエリア、 直通列車チェックボックスカラー
        ///　直通運用利用
        /// </summary>
        public Color UseDirectTrainCheckBoxColor
        {
            get
            {
                // Green when checked, gray otherwise.
                if (_isUseDirectTrainChecked)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
            }
        }

        /// <summary>
        /// 検索オプションエリア、 券売機限定表示制御
        /// </summary>
        public bool IsVisibleTicketOnlyPurchase { get; set; } = true;

        /// <summary>
        /// 検索オプションエリア、 券売機限定チェック状態
        /// </summary>
        public bool IsTicketOnlyPurchaseChecked
        {
            get { return _isTicketOnlyPurchaseChecked; }
            set
            {
                // Guarded setter, paired with TicketOnlyPurchaseCheckBoxColor.
                if (_isTicketOnlyPurchaseChecked != value)
                {
                    _isTicketOnlyPurchaseChecked = value;
                    OnPropertyChanged("IsTicketOnlyPurchaseChecked");
                    OnPropertyChanged("TicketOnlyPurchaseCheckBoxColor");
                }
            }
        }

        /// <summary>
        /// 検索オプションエリア、  券売機限定チェックボックスカラー
        /// </summary>
        public Color TicketOnlyPurchaseCheckBoxColor
        {
            get
            {
                // Green when checked, gray otherwise.
                if (_isTicketOnlyPurchaseChecked)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
            }
        }

        /// <summary>
        /// 検索ボタン, 活性非活性制御
        /// </summary>
        public bool IsEnableSearchButton { get; set; }

        /// <summary>
        /// 出発駅エラー制御
        /// </summary>
        public bool IsVisibleDepartureStationError { get; set; }

        /// <summary>
        /// 出発駅エラーメッセージ
        /// </summary>
        public string DepartureStationErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// 出発駅ボタンデザイン制御
        /// </summary>
        public Color DepartureStationButtonBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];

        /// <summary>
        /// 到着駅エラー制御
        /// </summary>
        public bool IsVisibleDestinationStationError { get; set; }

        /// <summary>
        /// 到着駅エラーメッセージ
        /// </summary>
        public string DestinationStationErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// 到着駅ボタンデザイン制御
        /// </summary>
        public Color DestinationStationButtonBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];

        /// <summary>
        /// 乗車日時エラー制御
        /// </summary>
        public bool IsVisibleGoingStartDateError { get; set; }

        /// <summary>
        /// 乗車日時エラーメッセージ
        /// </summary>
        public string GoingStartDateErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// 乗車日時グリッドデザイン制御
        /// </summary>
        public Color RideDateBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];

        /// <summary>
        /// 復路乗車日時エラー制御
        /// </summary>
        public bool IsVisibleReturnDateError { get; set; }

        /// <summary>
        /// 復路乗車日時エラーメッセージ
        /// </summary>
        public string ReturnDateErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// 復路乗車日時グリッドデザイン制御
        /// </summary>
        public Color RideDateReturnBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];

        /// <summary>
        /// 大人人数エラー制御
        /// </summary>
        public bool IsVisiblePeopleNumberError { get; set; }

        /// <summary>
        /// 大人人数エラーメッセージ
        /// </summary>
        public string PeopleNumberErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// 大人人数グリッドデザイン制御
        /// </summary>
        public Color AdultLabelBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];

        /// <summary>
        /// 小人人数グリッドデザイン制御
        /// </summary>
        public Color ChildLabelBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];

        /// <summary>
        /// 日付複数エラー制御
        /// </summary>
        public bool IsVisibleRideDateMultipleError { get; set; }

        /// <summary>
        /// 日付複数エラーメッセージ
        /// </summary>
        public string RideDateMultipleErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// 日付複数グリッドデザイン制御
        /// </summary>
        public Color RideDateMultipleBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];

        /// <summary>
        /// 経路名エラー制御
        /// </summary>
        public bool IsVisibleRouteNameError { get; set; }

        /// <summary>
        /// 経路名エラーメッセージ
        /// </summary>
        public string RouteNameErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// 経路名グリッドデザイン制御
        /// </summary>
        public Color RouteNameSelectedIndexBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];

        /// <summary>
        /// 出発駅・経路の整合性エラー制御
        /// </summary>
        public bool IsVisibleDepartureStationSelectRouteError { get; set; }

        /// <summary>
        /// 出発駅・経路の整合性エラーメッセージ
        /// </summary>
        public string DepartureStationSelectRouteErrorMassage { get; set; } = string.Empty;

        /// <summary>
        /// 出発駅なし・経路選択エラー制御
        /// </summary>
        public Color DepartureStationIndexBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];

        /// <summary>
        /// 到着駅・経路の整合性エラー制御
        /// </summary>
        public bool IsVisibleDestinationStationSelectRouteError { get; set; }

        /// <summary>
        /// 到着駅・経路の整合性エラーメッセージ
        /// </summary>
        public string DestinationStationSelectRouteErrorMassage { get; set; } = string.Empty;

        /// <summary>
        /// 到着駅なし・経路選択エラー制御
        /// </summary>
        public Color ArriveStationIndexBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];

        /// <summary>
        /// コンボボックスの高さ制御
        /// 経路選択
        /// </summary>
        public double RouteItemComboHeight
        {
            get
            {
                // A null list gives a height of 0.
                if (RouteItem != null)
                {
                    // The height grows by 50 per item up to seven items. Eight or more items are
                    // capped at 350, which equals seven rows.
                    if (RouteItem.Count > 7)
                    {
                        return 350;
                    }
                    else
                    {
                        // For example, 3 routes give 150 and 7 routes give 350.
                        return RouteItem.Count * 50;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// コンボボックスの高さ制御
        /// 駅名選択
        /// </summary>
        public double StationNameItemComboHeight
        {
            get
            {
                // Same sizing rule for the station list: null gives 0, five stations give 250, and
                // ten give 350.
                if (StationNameItem != null)
                {
                    if (StationNameItem.Count > 7)
                    {
                        return 350;
                    }
                    else
                    {
                        return StationNameItem.Count * 50;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// 片道・往復制御
        /// </summary>
        public string RoundTripKbn
        {
            get
            {
                return _roundTripKbn;
            }
            set
            {
                // Only a real change notifies. The names raised below cover every getter in this
                // class that reads _roundTripKbn: six trip-button colors, four title-label
                // visibilities and two return-grid visibilities.
                if (_roundTripKbn != value)
                {
                    _roundTripKbn = value;
                    OnPropertyChanged("RoundTripKbn");
                    OnPropertyChanged("OneWayBtnUnderColor");
                    OnPropertyChanged("RoundTripBtnUnderColor");
                    OnPropertyChanged("OneWayBtnTxColor");
                    OnPropertyChanged("OneWayBtnBgColor");
                    OnPropertyChanged("RoundTripBtnTxColor");
                    OnPropertyChanged("RoundTripBtnBgColor");
                    OnPropertyChanged("IsVisibleDepartureDateTitleLabel");
                    OnPropertyChanged("IsVisibleDepartureTimeTitleLabel");
                    OnPropertyChanged("IsVisibleDepartureDateReturnTitleLabel");
                    OnPropertyChanged("IsVisibleDepartureTimeReturnTitleLabel");

                    OnPropertyChanged("IsVisibleDepartureDateTitleLabel");
                    // The two return grids are shown only when the value is "2".
                    OnPropertyChanged("IsVisibleDateReturnGrid");
                    OnPropertyChanged("IsVisibleTimeReturnGrid");
                }
            }
        }

        /// <summary>
        /// 往復エリア
        /// </summary>
        public bool IsVisibleOneWayRoundTripButton { get; set; }

        /// <summary>
        /// 片道ボタン前景色
        /// </summary>
        public Color OneWayBtnUnderColor
        {
            get
            {
                // Green underline for "1"; gray for "2", null or any other value.
                if (_roundTripKbn == "1")
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
                }
            }
        }

        /// <summary>
        /// 往復ボタン前景色
        /// </summary>
        public Color RoundTripBtnUnderColor
        {
            get
            {
                // Green underline only for "2", so with "1" the one-way and round-trip underlines
                // swap colors.
                if (_roundTripKbn == "2")
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
                }
            }
        }

        /// <summary>
        /// 片道ボタン文字色
        /// </summary>
        public Color OneWayBtnTxColor
        {
            get
            {
                // With "1" the one-way button shows white text on a green background (see
                // OneWayBtnBgColor). Otherwise it shows gray text on white.
                if (_roundTripKbn == "1")
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
                }
            }
        }

        /// <summary>
        /// 片道ボタン背景色
        /// </summary>
        public Color OneWayBtnBgColor
        {
            get
            {
                // Green background only for "1", pairing with the white text above.
                if (_roundTripKbn == "1")
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];
                }
            }
        }

        public Color RoundTripBtnTxColor
        {
            get
            {
                // With "2" the round-trip button shows white text on green, while the one-way
                // button falls back to gray on white.
                if (_roundTripKbn == "2")
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
                }
            }
        }

        public Color RoundTripBtnBgColor
        {
            get
            {
                // Green background only for "2".
                if (_roundTripKbn == "2")
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];
                }
            }
        }

        /// <summary>
        /// 往路乗車日時エリア制御
        /// </summary>
        public bool IsVisibleTimeReturnGrid
        {
            get
            {
                // Visible only for "2". Together with the three getters below it, this is the
                // exact complement of the two outbound title labels: with "2" the return side
                // shows and the outbound titles hide, and with "1" or null the reverse holds.
                if (_roundTripKbn == "2")
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 復路乗車日エリア制御
        /// </summary>
        public bool IsVisibleDateReturnGrid
        {
            get
            {
                // Same "2"-only rule for the return date area.
                if (_roundTripKbn == "2")
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 往路乗車日 タイトル制御
        /// </summary>
        public bool IsVisibleDepartureDateReturnTitleLabel
        {
            get
            {
                // Return date title: shown only for "2".
                if (_roundTripKbn == "2")
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 往路乗車時刻 タイトル制御
        /// </summary>
        public bool IsVisibleDepartureTimeReturnTitleLabel
        {
            get
            {
                // Return time title: shown only for "2".
                if (_roundTripKbn == "2")
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 経由駅追加ボタン制御
        /// </summary>
        public bool IsVisibleAddTransitStationBtn { get; set; }

        /// <summary>
        /// 入替ボタン制御
        /// 左
        /// </summary>
        public bool IsVisibleLeftSwapButton { get; set; }

        /// <summary>
        /// 経由駅の駅名が「駅名」のときの文字色
        /// </summary>
        public Color TransitStColor1
        {
            get
            {
                // Black whenever the name differs from the literal placeholder "駅名", gray while it
                // matches. Equals is called on TransitStName1, so that name must not be null.
                if (!this.TransitStName1.Equals("駅名"))
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorBlack"];
                }
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
            }
        }

        /// <summary>
        /// 経由駅の駅名が「駅名」のときの文字色
        /// </summary>
        public Color TransitStColor2
        {
            get
            {
                // Same placeholder test for the second transit name.
                if (!this.TransitStName2.Equals("駅名"))
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorBlack"];
                }
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
            }
        }

        /// <summary>
        /// 経由駅の駅名が「駅名」のときの文字色
        /// </summary>
        public Color TransitStColor3
        {
            get
            {
                // Same placeholder test for the third transit name.
                if (!this.TransitStName3.Equals("駅名"))
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorBlack"];
                }
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
            }
        }

        /// <summary>
        /// 経由駅1の表示/非表示制御
        /// </summary>
        public bool IsVisibleTransitSt1 { get; set; }

        /// <summary>
        /// 経由駅2の表示/非表示制御
        /// </summary>
        public bool IsVisibleTransitSt2 { get; set; }

        /// <summary>
        /// 経由駅3の表示/非表示制御
        /// </summary>
        public bool IsVisibleTransitSt3 { get; set; }

        /// <summary>
        /// 経由駅の駅名
        /// </summary>
        public string TransitStName1 { get; set; } = string.Empty;

        /// <summary>
        /// The double 0 converts implicitly to an absolute GridLength of zero, so this row has no
        /// height until a caller assigns a larger one.
        /// </summary>
        public GridLength TransitSt1Height { get; set; } = 0;
        /// <summary>
        /// Starts at zero height, like the row above it.
        /// </summary>
        public GridLength TransitStation1UnderRow { get; set; } = 0;

        /// <summary>
        /// 経由駅の駅名
        /// </summary>
        public string TransitStName2 { get; set; } = string.Empty;

        /// <summary>
        /// Same zero-height default for the second transit row.
        /// </summary>
        public GridLength TransitSt2Height { get; set; } = 0;
        /// <summary>
        /// Zero-height default for the row under the second transit station.
        /// </summary>
        public GridLength TransitStation2UnderRow { get; set; } = 0;

        /// <summary>
        /// 経由駅の駅名
        /// </summary>
        public string TransitStName3 { get; set; } = string.Empty;

        /// <summary>
        /// Same zero-height default for the third transit row.
        /// </summary>
        public GridLength TransitSt3Height { get; set; } = 0;
        public GridLength TransitStation3UnderRow { get; set; } = 0;

        /// <summary>
        /// A fourth height pair with the same zero default. No transit name or visibility flag in
        /// this class is paired with it.
        /// </summary>
        public GridLength TransitSt4Height { get; set; } = 0;
        /// <summary>
        /// Zero-height default for the row under the fourth pair.
        /// </summary>
        public GridLength TransitStation4UnderRow { get; set; } = 0;

        /// <summary>
        /// 往路乗車時刻 Lavelの表示内容
        /// </summary>
        public string RideTimeTextReturn { get; set; }

        /// <summary>
        /// 往路乗車時刻 乗車日時ドットネットタイムのTime型の値を保持
        /// </summary>
        public TimeSpan RideTimePickerReturn { get; set; }

        /// <summary>
        /// 往路乗車時刻の表示/発着制御用
        /// </summary>
        public TimeSpan RideTimeReturn { get; set; }

        /// <summary>
        /// 障がい者ボタンの表示/非表示制御
        /// </summary>
        public bool IsVisibleShogaishaBtn { get; set; }

        /// <summary>
        /// 年月日時刻の表示制御
        /// </summary>
        public string RideDateAndMode { get; set; } = string.Empty;

        /// <summary>
        /// 乗車日時 選択した年月日の値を保持
        /// 乗車日時ドットネットタイム
        /// </summary>
        public DateTime RideDateTimeAndMode { get; set; } = DateTime.Today;

        /// <summary>
        /// 乗車日時ドットネットタイム時間設定（分）
        /// </summary>
        public int TimePickerMinInterval { get; set; } = 5;

        /// <summary>
        /// 大人人数選択コンボボ現在選択中の標識番号
        /// </summary>
        public int AdultIndex { get; set; } = -1;

        /// <summary>
        /// 小人人数選択コンボボ現在選択中の標識番号
        /// </summary>
        public int ChildIndex { get; set; } = -1;

        /// <summary>
        /// 出発駅ボタンの文字
        /// </summary>
        public string DepartureStationButtonText { get; set; } = "駅名を入力してください";

        /// <summary>
        /// 到着駅ボタンの文字
        /// </summary>
        public string DestinationStationButtonText { get; set; } = "駅名を入力してください";

        /// <summary>
        /// 出発駅ボタンの活性・非活性
        /// </summary>
        public bool DepartureStationButtonIsEnabled { get; set; } = true;

        /// <summary>
        /// 到着駅ボタンの活性・非活性
        /// </summary>
        public bool DestinationStationButtonIsEnabled { get; set; } = true;

        /// <summary>
        /// 経路名が選択されているかどうかの色情報
        /// </summary>
        public Color RouteSelectedNameColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];

        /// <summary>
        /// 経路選択コンボボのコントローラ制御
        /// </summary>
        private int _routeSelectedIndex = -1;

        /// <summary>
        /// 出発駅名が選択されているかどうかの色情報
        /// </summary>
        public Color DepartureStationNameColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];

        /// <summary>
        /// 出発駅選択コンボボのコントローラ制御
        /// </summary>
        private int _departureStationSelectedIndex = -1;

        /// <summary>
        /// 到着駅名が選択されているかどうかの色情報
        /// </summary>
        public Color DestinationStationNameColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];

        /// <summary>
        /// 到着駅選択コンボボのコントローラ制御
        /// </summary>
        private int _destinationStationSelectedIndex = -1;

        /// <summary>
        /// 経由駅1追加ボタン表示制御
        /// </summary>
        public bool IsVisibleAddTransitStationFirstBtn { get; set; } = true;

        /// <summary>
        /// 往路乗車日 Lavelの表示内容
        /// </summary>
        public string RideDateReturn { get; set; } = string.Empty;

        /// <summary>
        /// 選択した年月日の値を保持
        /// ドットネットタイム
        /// </summary>
        public DateTime RideDateTimeReturn { get; set; } = DateTime.Today;

        /// <summary>
        /// 列車検索ボタンの表示内容
        /// </summary>
        public string SearchButtonText { get; set; } = "列車を検索する";

        /// <summary>
        /// 複数1の値
        /// </summary>
        public string RideDateMultiple { get; set; } = string.Empty;

        /// <summary>
        /// 合計金額
        /// </summary>
        public string TotalPoint { get; set; } = string.Empty;

    }
}
