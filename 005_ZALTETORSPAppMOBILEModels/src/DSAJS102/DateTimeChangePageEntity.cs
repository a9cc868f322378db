/*
 * Holds the bindable state of a date and time change screen for a .NET MAUI page: trip type,
 * outbound and return dates and times, via stations, search options, and the station and route
 * pickers. Each property with a backing field has a setter that, when the value changes, raises
 * PropertyChanged for itself and for the read-only properties computed from that field, such as
 * button colours, margins, images and selected-item texts. Colours are looked up by key in the
 * application resource dictionary each time a getter runs. Auto-properties raise nothing, so a
 * view sees new values in them only when it reads them again. The selected-item texts read the
 * current list at the moment they are evaluated, so assign a list before assigning the index that
 * points into it.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS102
{
    /// <summary>
    /// 画面エンティティクラス
    /// </summary>
    public class DateTimeChangePageEntity : INotifyPropertyChanged
    {
        #region プロパティの実装

        /// <summary>
        /// Null until a binding or other handler subscribes, which is why OnPropertyChanged invokes
        /// it with the null-conditional operator.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every call in this class passes nameof(...) explicitly, so the CallerMemberName default
        /// is never used here. Derived read-only properties have no setter of their own, so the
        /// setters of the fields they read raise them by name through this method.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>時間選択ピッカー</summary>
        private bool _isOpenTimePicker;
        /// <summary>
        /// The outbound and return time pickers are kept exclusive: opening one closes the other.
        /// Neither this setter nor its mirror checks for an unchanged value, so every assignment
        /// raises PropertyChanged, even when the state stays the same.
        /// </summary>
        public bool IsOpenTimePicker
        {
            get { return _isOpenTimePicker; }
            set
            {
                // Closing the return picker goes through its setter, which does nothing extra for
                // false, so the calls do not recurse. Setting this to true raises
                // IsOpenTimePickerReturn (now false) first and IsOpenTimePicker (now true) second.
                // Assigning false leaves the other picker as it is.
                if (value) { IsOpenTimePickerReturn = false; }

                _isOpenTimePicker = value;
                OnPropertyChanged(nameof(IsOpenTimePicker));
            }
        }

        private bool _isOpenTimePickerReturn;
        /// <summary>
        /// Mirror of IsOpenTimePicker: opening the return picker closes the outbound picker.
        /// Opening the departure combobox also closes only the outbound picker, never this one.
        /// </summary>
        public bool IsOpenTimePickerReturn
        {
            get { return _isOpenTimePickerReturn; }
            set
            {
                if (value) { IsOpenTimePicker = false; }

                _isOpenTimePickerReturn = value;
                OnPropertyChanged(nameof(IsOpenTimePickerReturn));
            }
        }

        /// <summary>
        /// 往復区分
        /// </summary>
        private string _roundTripKbn;
        /// <summary>
        /// The trip-type code drives the six button colours below. "1" marks the one-way button as
        /// selected, "2" marks the round-trip button, and any other value, including null, shows
        /// both buttons in their unselected colours.
        /// </summary>
        public string RoundTripKbn
        {
            get { return _roundTripKbn; }
            set
            {
                // Because of this guard, assigning the same code again raises nothing. The six
                // colour getters read _roundTripKbn directly and have no setters, so they are
                // raised here to refresh their bindings.
                if (_roundTripKbn != value)
                {
                    _roundTripKbn = value;
                    OnPropertyChanged(nameof(RoundTripKbn));
                    OnPropertyChanged(nameof(OneWayBtnUnderColor));
                    OnPropertyChanged(nameof(RoundTripBtnUnderColor));
                    OnPropertyChanged(nameof(OneWayBtnTxColor));
                    OnPropertyChanged(nameof(OneWayBtnBgColor));
                    OnPropertyChanged(nameof(RoundTripBtnTxColor));
                    OnPropertyChanged(nameof(RoundTripBtnBgColor));
                }
            }
        }

        /// <summary>
        /// [ボタン]片道の色
        /// </summary>
        public Color OneWayBtnUnderColor
        {
            // These colour getters do not cache: each read looks up Application.Current.Resources
            // by key, so Application.Current must already be set when a binding evaluates them.
            // Example: with RoundTripKbn "1", this underline is green and RoundTripBtnUnderColor
            // is gray.
            get { return _roundTripKbn == "1" ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"]; }
        }

        /// <summary>
        /// [ボタン]往復の色
        /// </summary>
        public Color RoundTripBtnUnderColor
        {
            get { return _roundTripKbn == "2" ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"]; }
        }

        /// <summary>
        /// [ボタン]片道の文字色
        /// </summary>
        public Color OneWayBtnTxColor
        {
            // A selected one-way button shows white text on a green background (see
            // OneWayBtnBgColor). An unselected one shows gray text on white.
            get { return _roundTripKbn == "1" ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"]; }
        }

        /// <summary>
        /// [ボタン]片道の背景色
        /// </summary>
        public Color OneWayBtnBgColor
        {
            get { return _roundTripKbn == "1" ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"]; }
        }

        /// <summary>
        /// [ボタン]往復の文字色
        /// </summary>
        public Color RoundTripBtnTxColor
        {
            // Same scheme as the one-way button, keyed on "2": white text on green when round-trip
            // is selected, gray on white otherwise. Exactly one button is green only when the code
            // is "1" or "2".
            get { return _roundTripKbn == "2" ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"]; }
        }

        /// <summary>
        /// [ボタン]往復の背景色
        /// </summary>
        public Color RoundTripBtnBgColor
        {
            get { return _roundTripKbn == "2" ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"]; }
        }

        /// <summary>
        /// [ボタン]往復ボタンを表示
        /// </summary>
        public bool IsVisibleOneWayRoundTripButton { set; get; }

        /// <summary>
        /// [JRe POINT]表示
        /// </summary>
        public bool IsVisibleJRePoint { set; get; }

        /// <summary>
        /// [JRe POINT]文言
        /// </summary>
        public string? JRePointText { set; get; }

        /// <summary>
        /// [JRe POINT]ルート名表示
        /// </summary>
        public bool IsVisbleJRePointRouteName { set; get; }

        /// <summary>
        /// [新幹線のみ]ルート名
        /// </summary>
        public string? JRePointRouteName { set; get; }

        /// <summary>
        /// [新幹線のみ]ルート名コード
        /// </summary>
        public string JRePointRouteNameCode { get; set; }

        /// <summary>
        /// [新幹線のみ]ルート名指定席フリー区分
        /// </summary>
        public string JRePointRouteNameFreeKbn { get; set; }

        /// <summary>
        /// [JRe POINT]出発駅表示
        /// </summary>
        public bool IsVisbleJRePointDepartureStation { set; get; }

        /// <summary>
        /// [JRe POINT]出発駅名
        /// </summary>
        public string? JRePointDepartureStation { set; get; }

        /// <summary>
        /// [JRe POINT]出発駅名コード
        /// </summary>
        public string JRePointDepartureStationCode { get; set; }

        /// <summary>
        /// [JRe POINT]到着駅表示
        /// </summary>
        public bool IsVisbleJRePointDestinationStation { set; get; }
        /// <summary>
        /// [JRe POINT]到着駅名
        /// </summary>
        public string? JRePointDestinationStation { set; get; }

        /// <summary>
        /// [JRe POINT]到着駅名コード
        /// </summary>
        public string JRePointDestinationStationCode { get; set; }

        /// <summary>
        /// [列車検索・座席照会画面]往復駅名表示
        /// </summary>
        public bool IsVisivleOneWayRoundTripDepartureStation { set; get; }

        /// <summary>
        /// [列車検索・座席照会画面]往復駅名
        /// </summary>
        public string? OneWayRoundTripDepartureStation { set; get; }

        /// <summary>
        /// [列車検索・座席照会画面]往復駅名
        /// </summary>
        public string? OneWayRoundTripDepartureStationCode { get; set; }

        /// <summary>
        /// [中継駅] 中継駅の表示有無
        /// </summary>
        public bool IsVisibleViastationLayout { get; set; }

        /// <summary>[中継駅1]中継駅1が表示されている時だけ、テキストの下に表示されてる間隔を10開ける</summary>
        public int IsVisibleVia1Margin
        {
            // The margin is 10 when the matching via station is shown and 0 otherwise. It reads
            // the backing field, so it refreshes only because IsVisibleViaStation1's setter raises
            // it alongside its own name.
            get { return _isVisibleViaStatin1 ? 10 : 0; }
        }

        /// <summary>[中継駅2]中継駅2が表示されている時だけ、テキストの下に表示されてる間隔を10開ける</summary>
        public int IsVisibleVia2Margin
        {
            get { return _isVisibleViaStatin2 ? 10 : 0; }
        }

        /// <summary>[中継駅3]中継駅3が表示されている時だけ、テキストの下に表示されてる間隔を10開ける</summary>
        public int IsVisibleVia3Margin
        {
            get { return _isVisibleViaStatin3 ? 10 : 0; }
        }

        /// <summary>[中継駅1]中継駅1が表示されるべき条件</summary>
        private bool _isVisibleViaStatin1;
        /// <summary>
        /// Each via-station flag raises its own margin property together with itself. Example:
        /// changing IsVisibleViaStation1 from false to true moves IsVisibleVia1Margin from 0 to 10
        /// in the same step. Assigning an unchanged value raises nothing.
        /// </summary>
        public bool IsVisibleViaStation1
        {
            get { return _isVisibleViaStatin1; }
            set 
            {
                if (_isVisibleViaStatin1 != value)
                {
                    _isVisibleViaStatin1 = value;
                    OnPropertyChanged(nameof(IsVisibleViaStation1));
                    OnPropertyChanged(nameof(IsVisibleVia1Margin));
                }
            }
        }

        private bool _isVisibleViaStatin2;
        /// <summary>[中継駅2]中継駅2が表示されるべき条件</summary>
        public bool IsVisibleViaStation2
        {
            // Same pattern as via station 1, paired with IsVisibleVia2Margin.
            get { return _isVisibleViaStatin2; }
            set 
            {
                if (_isVisibleViaStatin2 != value)
                {
                    _isVisibleViaStatin2 = value;
                    OnPropertyChanged(nameof(IsVisibleViaStation2));
                    OnPropertyChanged(nameof(IsVisibleVia2Margin));
                }
            }
        }

        private bool _isVisibleViaStatin3;

        /// <summary>[中継駅3]中継駅3が表示されるべき条件</summary>
        public bool IsVisibleViaStation3
        {
            // Same pattern as via station 1, paired with IsVisibleVia3Margin.
            get { return _isVisibleViaStatin3; }
            set
            {
                if (_isVisibleViaStatin3 != value)
                {
                    _isVisibleViaStatin3 = value;
                    OnPropertyChanged(nameof(IsVisibleViaStation3));
                    OnPropertyChanged(nameof(IsVisibleVia3Margin));
                }
            }
        }

        /// <summary>[中継駅1]駅名表示</summary>
        public string? ViaStation1 { set; get; }

        /// <summary>[中継駅2]駅名表示</summary>
        public string? ViaStation2 { set; get; }

        /// <summary>[中継駅3]駅名表示</summary>
        public string? ViaStation3 { set; get; }

        /// <summary>[中継駅1]駅名コード</summary>
        public string ViaStation1Code { set; get; }

        /// <summary>[中継駅2]駅名コード</summary>
        public string ViaStation2Code { set; get; }

        /// <summary>[中継駅3]駅名コード</summary>
        public string ViaStation3Code { set; get; }

        /// <summary>
        /// [列車検索・座席照会画面]往復駅名表示
        /// </summary>
        public bool IsVisibleOneWayRoundTripDestinationStation { set; get; }

        /// <summary>
        /// [列車検索・座席照会画面]往復駅名
        /// </summary>
        public string? OneWayRoundTripDestinationStation { set; get; }

        /// <summary>
        /// [列車検索・座席照会画面]往復駅名
        /// </summary>
        public string? OneWayRoundTripDestinationStationCode { set; get; }

        /// <summary>
        /// [往路]乗車日 出発日タイトルラベル
        /// </summary>
        public bool IsVisibleDepartureDateTitleLabel { get; set; }
        
        /// <summary>
        /// [復路]乗車日 出発日タイトルラベル
        /// </summary>
        public bool IsVisibleDepartureDateReturnTitleLabel { get; set; }

        /// <summary>
        /// 往路のみ
        /// </summary>
        private bool _outboundOnly;
        /// <summary>
        /// When true, the outbound date becomes read-only through IsEnableRideDateAndMode, and both
        /// date fields turn light gray unless the outbound error colour applies first. Assigning an
        /// unchanged value raises nothing.
        /// </summary>
        public bool OutboundOnly
        {
            get { return _outboundOnly; }
            set 
            {
                if (_outboundOnly != value)
                {
                    // The outbound date colour, its edit flag and the return date colour are all
                    // computed from this field, so all are raised here.
                    _outboundOnly = value;
                    OnPropertyChanged(nameof(OutboundOnly));
                    OnPropertyChanged(nameof(RideDateBGColor));
                    OnPropertyChanged(nameof(RideDateReturnBGColor));
                    OnPropertyChanged(nameof(IsEnableRideDateAndMode)); 
                }
            }
        }

        /// <summary>[往路]乗車日背景色</summary>
        public Color RideDateBGColor
        {
            // Precedence: the outbound date error gives pink; otherwise OutboundOnly, or
            // IsEnabledSoukiCombBox being false, gives light gray; otherwise white. Example: no
            // error, OutboundOnly false and IsEnabledSoukiCombBox false gives light gray. Three
            // setters raise this property: OutboundOnly, IsVisibleGoingStartDateError and
            // IsEnabledSoukiCombBox.
            get
            {
                if (_isVisibleGoingStartDateError)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["inputErrorBgColorLightPink"];
                }
                else if (_outboundOnly || !IsEnabledSoukiCombBox)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorLightGray"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];
                }
            }
        }

        /// <summary>
        /// [往路]乗車日
        /// </summary>
        public string? RideDateAndMode { get; set; }

        /// <summary>
        /// [往路]乗車日の編集可否
        /// </summary>
        public bool IsEnableRideDateAndMode
        {
            // Always the negation of OutboundOnly. Its only change notification comes from
            // OutboundOnly's setter.
            get { return !OutboundOnly; }
        }

        /// <summary>
        /// [往路]乗車日 Time
        /// </summary>
        public DateTime RideDateAndModeDateTime { get; set; }

        /// <summary>
        /// 開始日エラーメッセージ表示用
        /// </summary>
        private bool _isVisibleGoingStartDateError;

        /// <summary>[往路]開始日付エラーメッセージ表示用</summary>
        public bool IsVisibleGoingStartDateError
        {
            get { return _isVisibleGoingStartDateError; }
            set
            {
                // Setting the flag re-raises RideDateBGColor, so the field turns pink. Clearing it
                // falls back to gray or white as RideDateBGColor decides.
                // GoingStartDateErrorMessage is an auto-property, so assigning the message raises
                // nothing by itself.
                if (_isVisibleGoingStartDateError != value)
                {
                    _isVisibleGoingStartDateError = value;
                    OnPropertyChanged(nameof(IsVisibleGoingStartDateError));
                    OnPropertyChanged(nameof(RideDateBGColor));
                }
            }
        }

        /// <summary>[往路]開始日エラーのエラーメッセージ</summary>
        public string? GoingStartDateErrorMessage { set; get; }

        /// <summary>[往路]乗車日Time</summary>
        public string? RideTimeText { get; set; }

        /// <summary>
        /// [往路]乗車日 出発時刻タイトルラベル
        /// </summary>
        public bool IsVisibleDepartureTimeTitleLabel { get; set; }

        /// <summary>
        /// [復路]乗車日 出発時刻タイトルラベル
        /// </summary>
        public bool IsVisibleDepartureTimeReturnTitleLabel { get; set; }

        /// <summary>[往路]TimePicker</summary>
        public TimeSpan RideTimePicker { get; set; }

        /// <summary>[往路]乗車時刻TimeSpan</summary>
        public TimeSpan RideTime { get; set; }

        /// <summary>[往路]乗車時刻背景色</summary>
        public Color RideTimeBgColor { get; set; }

        /// <summary>[往路]乗車時刻編集可否</summary>
        public bool IsEnableRideTime { get; set; }

        /// <summary>
        /// Starts false, so before any assignment the outbound arrive button is green and the
        /// departure button is gray.
        /// </summary>
        private bool _isSearchDepartureTim;

        /// <summary>[往路]出発・到着切り替え　出発ボタンが押されているか</summary>
        public bool IsSearchDepartureTime
        {
            get { return _isSearchDepartureTim; }
            set
            {
                // One flag drives both halves of the outbound departure/arrive toggle, and the
                // departure and arrive colours are always opposite. All four are raised here so
                // both buttons repaint together. DepartureFrameBgColor and ArriveFrameBgColor are
                // plain auto-properties and do not follow this flag.
                if (_isSearchDepartureTim != value)
                {
                    _isSearchDepartureTim = value;
                    OnPropertyChanged(nameof(IsSearchDepartureTime));
                    OnPropertyChanged(nameof(DepartureBtnTxColor));
                    OnPropertyChanged(nameof(DepartureBtnBdColor));
                    OnPropertyChanged(nameof(ArriveBtnBdColor));
                    OnPropertyChanged(nameof(ArriveBtnTxColor));
                }
            }
        }

        /// <summary>
        /// [往路]出発・到着切り替え　出発ボタン　外枠色
        /// </summary>
        public Color DepartureBtnBdColor
        {
            // Border and text use the same choice: green when departure is selected, gray when
            // arrive is.
            get { return _isSearchDepartureTim ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"]; }
        }

        /// <summary>
        /// [往路]出発・到着切り替え　出発ボタン　文字色
        /// </summary>
        public Color DepartureBtnTxColor
        {
            get { return _isSearchDepartureTim ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"]; }
        }

        /// <summary>
        /// [往路]出発・到着切り替え　出発ボタン　外枠の背景色
        /// </summary>
        public Color DepartureFrameBgColor { get; set; }

        /// <summary>
        /// [往路]出発・到着切り替え　到着ボタン　外枠色
        /// </summary>
        public Color ArriveBtnBdColor
        {
            // The inverse of the departure colours. Example: with the flag true, both arrive
            // colours are gray; with false, both are green.
            get { return _isSearchDepartureTim ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"]; }
        }

        /// <summary>
        /// [往路]出発・到着切り替え　到着ボタン　文字色
        /// </summary>
        public Color ArriveBtnTxColor
        {
            get { return _isSearchDepartureTim ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"]; }
        }

        /// <summary>
        /// [往路]出発・到着切り替え　到着ボタン 外枠の背景色
        /// </summary>
        public Color ArriveFrameBgColor { get; set; }

        /// <summary>
        /// [復路]乗車日グリッドの表示
        /// </summary>
        public bool IsVisibleDateReturnGrid { get; set; }

        /// <summary>
        /// 復路日付エラーメッセージ表示用
        /// </summary>
        private bool _isVisibleReturnDateError;

        /// <summary>[復路]乗車日背景色</summary>
        public Color RideDateReturnBGColor
        {
            // The precedence is reversed from RideDateBGColor: OutboundOnly is tested before the
            // return error. With both true, the return field is light gray, not pink. It reads the
            // OutboundOnly property, which returns the same backing field.
            get
            {
                if (OutboundOnly)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorLightGray"];
                }
                else if (_isVisibleReturnDateError)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["inputErrorBgColorLightPink"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];
                }
            }
        }

        /// <summary>
        /// [復路]乗車日
        /// </summary>
        public string? RideDateReturn { get; set; }

        /// <summary>
        /// [復路]乗車日 Time
        /// </summary>
        public DateTime RideDateReturnTime { get; set; }

        /// <summary>[復路]日付エラーメッセージ表示用</summary>
        public bool IsVisibleReturnDateError
        {
            get { return _isVisibleReturnDateError; }
            set
            {
                // Re-raises RideDateReturnBGColor, but pink appears only while OutboundOnly is
                // false. ReturnDateErrorMessage is an auto-property and raises nothing.
                if (_isVisibleReturnDateError != value)
                {
                    _isVisibleReturnDateError = value;
                    OnPropertyChanged(nameof(IsVisibleReturnDateError));
                    OnPropertyChanged(nameof(RideDateReturnBGColor));
                }
            }
        }

        /// <summary>[復路]日付エラーのエラーメッセージ</summary>
        public string? ReturnDateErrorMessage { set; get; }

        /// <summary>
        /// [復路]乗車時刻グリッドの表示
        /// </summary>
        public bool IsVisibleTimeReturnGrid { get; set; }

        /// <summary>[復路]乗車時刻</summary>
        public string? RideTimeTextReturn { get; set; }

        /// <summary>[復路]TimePicker</summary>
        public TimeSpan RideTimePickerReturn { get; set; }

        /// <summary>[復路]乗車時刻TimeSpan</summary>
        public TimeSpan RideTimeReturn { get; set; }

        /// <summary>
        /// Starts false, so the return arrive button is green until the return departure flag is
        /// set.
        /// </summary>
        private bool _isSearchDepartureTimReturn;

        /// <summary>[復路]出発・到着切り替え　出発ボタンが押されているか</summary>
        public bool IsSearchDepartureTimeReturn
        {
            get { return _isSearchDepartureTimReturn; }
            set
            {
                // Same toggle pattern as the outbound one, with its own flag. Changing
                // IsSearchDepartureTime does not affect these four colours.
                if (_isSearchDepartureTimReturn != value)
                {
                    _isSearchDepartureTimReturn = value;
                    OnPropertyChanged(nameof(IsSearchDepartureTimeReturn));
                    OnPropertyChanged(nameof(DepartureReturnBtnBdColor));
                    OnPropertyChanged(nameof(DepartureReturnBtnTxColor));
                    OnPropertyChanged(nameof(ArriveReturnBtnBdColor));
                    OnPropertyChanged(nameof(ArriveReturnBtnTxColor));
                }
            }
        }

        /// <summary>
        /// [復路]出発・到着切り替え　出発ボタン　外枠色
        /// </summary>
        public Color DepartureReturnBtnBdColor
        {
            // Green when the return departure button is selected, gray otherwise. Border and text
            // match.
            get { return _isSearchDepartureTimReturn ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"]; }
        }

        /// <summary>
        /// [復路]出発・到着切り替え　出発ボタン　文字色
        /// </summary>
        public Color DepartureReturnBtnTxColor
        {
            get { return _isSearchDepartureTimReturn ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"]; }
        }

        /// <summary>
        /// [復路]出発・到着切り替え　到着ボタン　外枠色
        /// </summary>
        public Color ArriveReturnBtnBdColor
        {
            // The inverse of the return departure colours: gray while departure is selected, green
            // otherwise.
            get { return _isSearchDepartureTimReturn ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"]; }
        }

        /// <summary>
        /// [復路]出発・到着切り替え　到着ボタン　文字色
        /// </summary>
        public Color ArriveReturnBtnTxColor
        {
            get { return _isSearchDepartureTimReturn ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"]; }
        }

        /// <summary>大人</summary>
        public string? Adult { get; set; }

        /// <summary>大人の人数</summary>
        public int AdultNum { get; set; }

        /// <summary>子供</summary>
        public string? Child { get; set; }

        /// <summary>子供の人数</summary>
        public int ChildNum { get; set; }

        /// <summary>
        /// [往路]検索オプション
        /// 開閉状態を表す
        /// </summary>
        private bool _isSearchOptionOpen;

        /// <summary>
        /// Starts false, and so does the HayabusaKomachi enable flag, so that option is disabled
        /// until Shinkansen is checked through the setter.
        /// </summary>
        private bool _isUseShinkansenChecked;
        /// <summary>
        /// [往路] [検索オプション]　新幹線を使う
        /// </summary>
        public bool IsUseShinkansenChecked
        {
            get { return _isUseShinkansenChecked; }
            set
            {
                // Checking Shinkansen enables the HayabusaKomachi option but does not check it.
                // Unchecking first clears the HayabusaKomachi check, then disables it. The guard
                // means an initial assignment of false does not run the else branch, because the
                // field is already false.
                if (_isUseShinkansenChecked != value)
                {
                    _isUseShinkansenChecked = value;
                    // The field is updated before the branch, and the nested setters raise their
                    // own notifications before IsUseShinkansenChecked's own. Example: going from
                    // true to false with HayabusaKomachi checked raises
                    // IsUseHayabusaKomachiChecked, UseHayabusaKomachiCheckBoxColor,
                    // IsEnableUseHayabusaKomachi and UseHayabusaKomachiTxColor, and then
                    // IsUseShinkansenChecked and UseShinkansenCheckBoxColor.
                    if (_isUseShinkansenChecked)
                    {
                        IsEnableUseHayabusaKomachi = true;
                    }
                    else
                    {
                        IsUseHayabusaKomachiChecked = false;
                        IsEnableUseHayabusaKomachi = false;
                    }
                    OnPropertyChanged(nameof(IsUseShinkansenChecked));
                    OnPropertyChanged(nameof(UseShinkansenCheckBoxColor));
                }
            }
        }
        
        /// <summary>
        /// The checkbox flags all start false, so every option border starts gray.
        /// </summary>
        private bool _isUseHayabusaKomachiChecked;
        private bool _isEnableUseHayabusaKomachi;
        private bool _isUseLimitedExpressChecked;
        private bool _isFutsuKaisokuInVisibleChecked;
        private bool _isUseDirectTrainChecked;

        /// <summary>
        /// [往路] [検索オプション]　新幹線を使う　チェックボックスの外枠の色
        /// true : (緑)
        /// false : (灰色)
        /// </summary>
        public Color UseShinkansenCheckBoxColor
        {
            // Green border while Shinkansen is checked, gray otherwise. It refreshes through
            // IsUseShinkansenChecked's setter.
            get 
            {return _isUseShinkansenChecked ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];        }
        }

        /// <summary>
        /// [往路] [検索オプション]　はやぶさ・こまちを使う
        /// </summary>
        public bool IsUseHayabusaKomachiChecked
        {
            get { return _isUseHayabusaKomachiChecked; }
            set
            {
                // The coupling with IsUseShinkansenChecked runs one way: this setter itself does
                // not read the enable flag or the Shinkansen flag. It raises only the check state
                // and its border colour.
                if (_isUseHayabusaKomachiChecked != value)
                {
                    _isUseHayabusaKomachiChecked = value;
                    OnPropertyChanged(nameof(IsUseHayabusaKomachiChecked));
                    OnPropertyChanged(nameof(UseHayabusaKomachiCheckBoxColor));
                }
            }
        }

        /// <summary>
        /// [往路] [検索オプション]　はやぶさ・こまちを使う
        /// 編集可否
        /// </summary>
        public bool IsEnableUseHayabusaKomachi
        {
            get { return _isEnableUseHayabusaKomachi; }
            set
            {
                // The enable flag drives the label colour, not the border. It is raised with
                // UseHayabusaKomachiTxColor so the text greys out or darkens together with the
                // control's enabled state.
                if (_isEnableUseHayabusaKomachi != value)
                {
                    _isEnableUseHayabusaKomachi = value;
                    OnPropertyChanged(nameof(IsEnableUseHayabusaKomachi));
                    OnPropertyChanged(nameof(UseHayabusaKomachiTxColor));
                }
            }
        }

        /// <summary>
        /// [往路] [検索オプション]　はやぶさ・こまちを使う　チェックボックスの外枠の色
        /// true : (緑)
        /// false : (灰色)
        /// </summary>
        public Color UseHayabusaKomachiCheckBoxColor
        {
            get{ return _isUseHayabusaKomachiChecked ?  (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"]; }
        }

        /// <summary>
        /// [往路] [検索オプション]　はやぶさ・こまちを使う　文字色
        /// </summary>
        public Color UseHayabusaKomachiTxColor
        {
            // Black text when enabled, light gray when disabled. With the defaults (enable flag
            // false) the label starts light gray.
            get { return _isEnableUseHayabusaKomachi ?  (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorBlack"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorLightGray"]; }
        }

        /// <summary>
        /// [往路] [検索オプション]　特急を使う
        /// </summary>
        public bool IsUseLimitedExpressChecked
        {
            get { return _isUseLimitedExpressChecked; }
            set
            {
                // Same checkbox pattern as the other options: the check state and its border
                // colour are raised together, green when checked and gray when not. This option is
                // independent of the Shinkansen coupling.
                if (_isUseLimitedExpressChecked != value)
                {
                    _isUseLimitedExpressChecked = value;
                    OnPropertyChanged(nameof(IsUseLimitedExpressChecked));
                    OnPropertyChanged(nameof(UseLimitedExpressCheckBoxColor));
                }
            }
        }

        /// <summary>
        /// [往路] [検索オプション]　特急を使う　チェックボックスの外枠の色
        /// true : (緑)
        /// false : (灰色)
        /// </summary>
        public Color UseLimitedExpressCheckBoxColor
        {
            get { return _isUseLimitedExpressChecked ?  (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"]; }
        }

        /// <summary>
        /// [往路] [検索オプション] 普通回数券除外
        /// </summary>
        public bool IsFutsuKaisokuInVisibleChecked
        {
            get { return _isFutsuKaisokuInVisibleChecked; }
            set
            {
                // Same checkbox pattern: the check state and UseFutsuKaisokuInVisibleCheckBoxColor
                // change together.
                if (_isFutsuKaisokuInVisibleChecked != value)
                {
                    _isFutsuKaisokuInVisibleChecked = value;
                    OnPropertyChanged(nameof(IsFutsuKaisokuInVisibleChecked));
                    OnPropertyChanged(nameof(UseFutsuKaisokuInVisibleCheckBoxColor));
                }
            }
        }

        /// <summary>
        /// [往路] [検索オプション]　普通回数券除外
        /// true : (緑)
        /// false : (灰色)
        /// </summary>
        public Color UseFutsuKaisokuInVisibleCheckBoxColor
        {
            get { return _isFutsuKaisokuInVisibleChecked ?  (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"]; }
        }

        /// <summary>
        /// [往路] [検索オプション]　直通列車を優先する
        /// </summary>
        public bool IsUseDirectTrainChecked
        {
            get { return _isUseDirectTrainChecked; }
            set
            {
                // Same checkbox pattern: the check state and UseDirectTrainCheckBoxColor change
                // together.
                if (_isUseDirectTrainChecked != value)
                {
                    _isUseDirectTrainChecked = value;
                    OnPropertyChanged(nameof(IsUseDirectTrainChecked));
                    OnPropertyChanged(nameof(UseDirectTrainCheckBoxColor));
                }
            }
        }

        /// <summary>
        /// [往路] [検索オプション]　直通列車を優先する　チェックボックスの外枠の色
        /// true : (緑)
        /// false : (灰色)
        /// </summary>
        public Color UseDirectTrainCheckBoxColor
        {
            get { return _isUseDirectTrainChecked ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"]; }
        }

        /// <summary>
        /// 列車検索ボタンの押下可否
        /// </summary>
        private bool _isEnableSearchButton = true;
        /// <summary>
        /// Starts true, so the search button is enabled before any assignment. No other property
        /// here depends on it, so only its own name is raised.
        /// </summary>
        public bool IsEnableSearchButton
        {
            get { return _isEnableSearchButton; }
            set
            {
                if(_isEnableSearchButton != value)
                {
                    _isEnableSearchButton = value;
                    OnPropertyChanged(nameof(IsEnableSearchButton));
                }
            }
        }

        /// <summary>
        /// [往路] [検索オプション]　券売機で切符を受け取る
        /// </summary>
        private bool _isTicketOnlyPurchaseChecked;
        public bool IsTicketOnlyPurchaseChecked
        {
            get { return _isTicketOnlyPurchaseChecked; }
            set
            {
                // The check state and its border colour are raised together. The setter does not
                // consult IsEnableTicketOnlyPurchase; that flag only changes the label colour.
                if (_isTicketOnlyPurchaseChecked != value)
                {
                    _isTicketOnlyPurchaseChecked = value;
                    OnPropertyChanged(nameof(IsTicketOnlyPurchaseChecked));
                    OnPropertyChanged(nameof(TicketOnlyPurchaseCheckBoxColor));
                }
            }
        }

        /// <summary>
        /// [往路] [検索オプション]　券売機で切符を受け取る　チェックボックスの外枠の色
        /// true : (緑)
        /// false : (灰色)
        /// </summary>
        public Color TicketOnlyPurchaseCheckBoxColor
        {
            get { return _isTicketOnlyPurchaseChecked ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"]; }
        }

        /// <summary>
        /// Starts true, so the "ticket only purchase" label is black until the option is disabled.
        /// </summary>
        private bool _isEnableTicketOnlyPurchase = true;
        /// <summary>
        /// [往路] [検索オプション]　「券売機で切符を受け取る」編集可否
        /// </summary>
        public bool IsEnableTicketOnlyPurchase
        {
            get { return _isEnableTicketOnlyPurchase; }
            set
            {
                // Raises TicketOnlyPurchaseTxColor with the enable flag: black when enabled, light
                // gray when disabled.
                if (_isEnableTicketOnlyPurchase != value)
                {
                    _isEnableTicketOnlyPurchase = value;
                    OnPropertyChanged(nameof(IsEnableTicketOnlyPurchase));
                    OnPropertyChanged(nameof(TicketOnlyPurchaseTxColor));
                }
            }
        }

        /// <summary>
        /// [往路] [検索オプション]　「券売機で切符を受け取る」文字色
        /// </summary>
        public Color TicketOnlyPurchaseTxColor
        {
            get { return _isEnableTicketOnlyPurchase ? (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorBlack"] : (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorLightGray"]; }
        }

        /// <summary>[往路]「窓・通路を指定する」 エラーの時</summary>
        public bool IsVisibleSearchOption { get; set; } = true;

        /// <summary>
        /// [往路]　「検索オプション」開閉状態
        /// </summary>
        public bool IsSearchOptionOpen
        {
            // Unlike most setters here, this one has no equality guard, so every assignment raises
            // both IsSearchOptionOpen and SearchOptionImage, even when the state is unchanged.
            get { return _isSearchOptionOpen; }
            set
            {
                _isSearchOptionOpen = value;
                OnPropertyChanged(nameof(IsSearchOptionOpen));
                OnPropertyChanged(nameof(SearchOptionImage));
            }
        }

        /// <summary>
        /// [往路]　「検索オプション」の折りたたみ状態の表示画像
        /// </summary>
        public string? SearchOptionImage
        {
            get
            {
                // An open panel gives "search_options.png" and a collapsed one gives
                // "search_options_v.png". The getter reads the property, which returns the same
                // backing field.
                if(IsSearchOptionOpen)
                {
                    return "search_options.png";
                }

                return "search_options_v.png";
            }
        }

        /// <summary>
        /// [往路・列車検索座席照会]列車検索ボタンの文言
        /// </summary>
        public string SearchButtonText { set; get; } = "列車を検索する";

        /// <summary>
        /// [往路]　「検索オプション」　「新幹線を使う」の表示、非表示
        /// 検索オプションの契約が順方向のみの場合は非表示
        /// </summary>
        public bool IsVisibleUseShinkansen { get; set; } = true;

        /// <summary>
        /// [往路]　「検索オプション」　「はやぶさ・こまちを使う」
        /// 検索オプションの契約が順方向のみの場合は非表示
        /// </summary>
        public bool IsVisibleUseHayabusaKomachi { get; set; } = true;

        /// <summary>
        /// [往路]　「検索オプション」　「特急を使う」
        /// 検索オプションの契約が順方向のみの場合は非表示
        /// </summary>
        public bool IsVisibleUseLimitedExpress { get; set; } = true;

        /// <summary>
        /// [往路]　「検索オプション」　「普通回数券を除外」
        /// 検索オプションの契約が順方向のみの場合は非表示
        /// </summary>
        public bool IsVisibleFutsuKaisokuInVisible { get; set; } = true;

        /// <summary>
        /// [往路]　「検索オプション」　「直通列車を優先する」
        /// 検索オプションの契約が順方向のみの場合は非表示
        /// </summary>
        public bool IsVisibleUseDirectTrain { get; set; } = true;

        /// <summary>
        /// [往路]　「検索オプション」　「券売機で切符を受け取る」
        /// 検索オプションの契約が順方向券売機のみの場合は非表示。往路のみ設定できる項目
        /// </summary>
        public bool IsVisibleTicketOnlyPurchase { get; set; } = true;

        /// <summary>
        /// [乗車日変更]画面のタイトルの文言
        /// </summary>
        public string TitleText { set; get; } = "日時変更";

        /// <summary>
        /// [往路]乗車駅の選択状況を判別するためのちゃん値
        /// 発駅指定の状態から発駅を指定していない状態になることはない
        /// ユーザーが入力操作中の状況に使う変数
        /// </summary>
        private int _departureStationSelectedIndex = -1;

        /// <summary>
        /// [中継ルート指定]ルート選択用
        /// </summary>
        private int _routeSelectedIndex = -1;

        #region 発駅指定 指定欄のエラー
        /// <summary>
        /// [往路]発駅指定のエラーメッセージ
        /// </summary>
        public string? DestinationStationErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// [往路]発駅選択がエラーの場合、「列車検索」ボタンの背景色
        /// </summary>
        public Color DestinationStationButtonBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorLightGray"];

        /// <summary>
        /// [往路]発駅指定がエラーの場合、「列車検索」ボタンの編集可否
        /// </summary>
        public bool IsEnableDestinationStationButton { get; set; }

        /// <summary>
        /// [往路]発駅指定がエラーの場合、「列車検索」ボタンのテキストの色
        /// </summary>
        public Color DestinationStationButtonTextColor
        {
            // Gray when OneWayRoundTripDestinationStation exactly equals the prompt literal, black
            // for any other value, including null and empty. The station name is an auto-property
            // and nothing raises this colour, so a binding shows a new colour only when it
            // re-reads.
            get 
            {
                if (OneWayRoundTripDestinationStation == "駅名を入力してください")
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorBlack"];
                }
            }

        }

        /// <summary>
        /// [往路]「発駅」のエラーメッセージ表示
        /// </summary>
        public bool IsVisibleDestinationStationError { get; set; }

        /// <summary>[中継ルート指定]ルートコンボボックス 選択されたルート名文字の色</summary>
        public Color RouteSelectedNameColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];

        /// <summary>出発駅名文字の色</summary>
        public Color DepartureStationNameColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];

        /// <summary>到着駅名文字の色</summary>
        public Color DestinationStationNameColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorGray"];

        /// <summary>ルート名選択欄の背景色</summary>
        public Color RouteNameSelectedIndexBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];

        /// <summary>出発駅選択欄の背景色</summary>
        public Color DepartureStationIndexBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];

        /// <summary>到着駅選択欄の背景色</summary>
        public Color ArriveStationIndexBGColor { get; set; } = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];

        #endregion

        /// <summary>
        /// [往路]出発駅のコンボボックスの開閉状態に利用
        /// </summary>
        private bool _isOpenDepartureCombobox;
        /// <summary>
        /// Opening the departure combobox closes the outbound time picker but leaves the return
        /// picker untouched. There is no equality guard, so every assignment raises
        /// PropertyChanged.
        /// </summary>
        public bool IsOpenDepartureCombobox
        {
            get { return _isOpenDepartureCombobox; }
            set
            {
                if (value) { IsOpenTimePicker = false; }

                _isOpenDepartureCombobox = value;
                OnPropertyChanged(nameof(IsOpenDepartureCombobox));
            }
        }

        /// <summary>
        /// [往路]出発駅コンボボックスの表示非表示
        /// </summary>
        public bool IsVisibleDepartureStationCombobox { get; set; }

        /// <summary>
        /// Height is the item count times 80, read from the current list on each get. Example: 3
        /// stations give 240; a null list gives 0. It is raised only when StationNameItem is
        /// replaced, not when items are added to or removed from the same collection.
        /// </summary>
        public double StationNameICollectionHeight

        {
            get
            {
                if (StationNameItem != null)
                {
                    //覇権よりスタイルより要素数80を掛けた高さを返す
                    return StationNameItem.Count * 80;
                }
                return 0;

            }
        }

        /// <summary>
        /// [往路]出発駅リストボックスの中身
        /// </summary>
        private ObservableCollection<DateTimeChangePageViewModel.StationNameInfo>? _stationNameItem;
        public ObservableCollection<DateTimeChangePageViewModel.StationNameInfo>? StationNameItem
        {
            get { return _stationNameItem; }
            set
            {
                // Compares references: assigning the same collection instance raises nothing, even
                // if its contents changed. Replacing the list raises the height but not
                // SelectValueText or the other index-based texts, so assign the list before
                // setting the indexes that point into it.
                if (value != _stationNameItem)
                {
                    _stationNameItem = value;
                    OnPropertyChanged(nameof(StationNameItem));
                    OnPropertyChanged(nameof(StationNameICollectionHeight));
                }
            }
        }

        /// <summary>
        /// Example: with index 1 and three stations, this returns the second item's StationName. A
        /// null element yields null through the ?. operator. When StationNameItem is null, the
        /// lifted comparison with a null Count is false, so the else branch runs.
        /// </summary>
        public string? SelectValueText
        {
            get
            {
                // A negative index counts as "no selection". An index past the end, or a null
                // StationNameItem, also gives an empty string.
                if (DepartureStationSelectedIndex >= 0 && DepartureStationSelectedIndex < StationNameItem?.Count)
                {
                    return StationNameItem[DepartureStationSelectedIndex]?.StationName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Starts at -1, which yields an empty SelectValueText. The setter stores any value without
        /// a range check; out-of-range values simply yield empty text.
        /// </summary>
        public int DepartureStationSelectedIndex
        {
            get { return _departureStationSelectedIndex; }
            set
            {
                if (value != _departureStationSelectedIndex)
                {
                    _departureStationSelectedIndex = value;
                    OnPropertyChanged(nameof(DepartureStationSelectedIndex));
                    OnPropertyChanged(nameof(SelectValueText));
                }
            }
        }

        public int TimePickerMinInterval { get; set; } = 5;

        /// <summary>
        /// [中継ルート指定]　スイッチの表示
        /// </summary>
        public bool IsVisibleArriveFrame { get; set; } = true;

        /// <summary>[往路・列車検索座席照会]列車ルート変更グリッドのトレインルート指定コンボボックス（ID_007）の表示条件</summary>
        public int TrainGroupNo { get; set; }

        /// <summary>
        /// [中継ルート指定]  0: 指定された場合(ルート名が選択された場合) 1: 指定されていない場合
        /// </summary>
        public int RouteSelectedIndex
        {
            // Used by RouteSelectedValueText as an index into RouteItem, with the same bounds
            // rules as the station lookups: a negative index, one past the end, or a null list
            // gives empty text. It starts at -1.
            get { return _routeSelectedIndex; }
            set
            {
                if (value != _routeSelectedIndex)
                {
                    _routeSelectedIndex = value;
                    OnPropertyChanged(nameof(RouteSelectedIndex));
                    OnPropertyChanged(nameof(RouteSelectedValueText));
                }
            }
        }

        /// <summary>
        /// Example: with two routes and index 0, this returns the first route's RouteName. A null
        /// element yields null.
        /// </summary>
        public string? RouteSelectedValueText
        {
            get
            {
                if (RouteSelectedIndex >= 0 && RouteSelectedIndex < RouteItem?.Count)
                {
                    return RouteItem[RouteSelectedIndex]?.RouteName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        #region 列車ルート指定
        /// <summary>[往路・列車検索座席照会]列車に乗る（ID_012）の表示条件</summary>
        public bool IsVisbleRouteNameForSouki { get; set; }

        /// <summary>
        /// Starts true, so by itself it does not grey the outbound date in RideDateBGColor.
        /// </summary>
        private bool _IsEnabledSoukiCombBox = true;
        /// <summary>[往路・列車検索座席照会]列車に乗る（ID_012）の編集可能/不可能</summary>
        public bool IsEnabledSoukiCombBox
        {
            get { return _IsEnabledSoukiCombBox; }
            set
            {
                // Raises RideDateBGColor, because that getter reads this flag when choosing light
                // gray over white.
                if (_IsEnabledSoukiCombBox != value)
                {
                    _IsEnabledSoukiCombBox = value;
                    OnPropertyChanged(nameof(IsEnabledSoukiCombBox));
                    OnPropertyChanged(nameof(RideDateBGColor));
                }
            }
        }

        /// <summary>[往路・列車検索座席照会]列車に乗るの指定ルート名（ID_012）</summary>
        public string? RouteNameForSouki { get; set; }

        /// <summary>[往路・列車検索座席照会]列車に乗るの指定ルート名（ID_012）のコード</summary>
        public string? RouteNameCodeForSouki { get; set; }

        /// <summary>
        /// [中継ルート指定]ルートコンボボックスのリストボックスの中身
        /// </summary>
        private ObservableCollection<DateTimeChangePageViewModel.RouteNameInfo>? _routeItem;
        public ObservableCollection<DateTimeChangePageViewModel.RouteNameInfo>? RouteItem
        {
            get { return _routeItem; }
            set
            {
                // Reference comparison, as with StationNameItem. Replacing the route list raises
                // only RouteItem, not RouteSelectedValueText, so assign RouteItem before setting
                // RouteSelectedIndex.
                if (value != _routeItem)
                {
                    _routeItem = value;
                    OnPropertyChanged(nameof(RouteItem));
                }
            }
        }

        /// <summary>[往路・列車検索座席照会]列車に乗る（ID_026）の表示条件</summary>
        public bool IsVisibleDepartureStationComboboxForSouki { get; set; }

        /// <summary>[往路・列車検索座席照会]列車に乗る（ID_026）の指定出発駅名</summary>
        public string? DepartureStationForSouki { get; set; }

        /// <summary>[往路・列車検索座席照会]列車に乗る（ID_026）の指定出発駅コード</summary>
        public string? DepartureStationCodeForSouki { get; set; }

        /// <summary>[往路・列車検索座席照会]列車に乗る（ID_027）の表示条件</summary>
        public bool IsVisbleDestinationStationForSouki { get; set; }

        /// <summary>[往路・列車検索座席照会]列車に乗る（ID_027）の指定発駅名</summary>
        public string? DestinationStationForSouki { get; set; }

        /// <summary>[往路・列車検索座席照会]列車に乗る（ID_027）の指定発駅コード</summary>
        public string? DestinationStationCodeForSouki { get; set; }
        #endregion

        #region 行き先指定
        /// <summary>[往路・列車検索座席照会]途中下車（ID_042）の表示条件</summary>
        public bool IsVisbleReplacementStationEreaForSouki { get; set; }

        /// <summary>[往路・列車検索座席照会]途中下車（ID_043）の表示条件</summary>
        public bool IsVisbleReplacementStationForSouki { get; set; }

        /// <summary>
        /// [往路]出発駅リストボックスのInfo
        /// </summary>
        public ObservableCollection<DateTimeChangePageViewModel.StationNameInfo>? StationNameInfo
        {
            // A separate collection from StationNameItem. None of the selected-text getters in
            // this class read it; it raises only its own name.
            get { return _stationNameInfo; }
            set
            {
                if (value != _stationNameInfo)
                {
                    _stationNameInfo = value;
                    OnPropertyChanged(nameof(StationNameInfo));
                }
            }
        }

        private ObservableCollection<DateTimeChangePageViewModel.StationNameInfo>? _stationNameInfo;

        /// <summary>
        /// [中継ルート指定]下車駅リストボックスのIndex
        /// </summary>
        private int _destinationStationSelectedIndex = -1;
        /// <summary>
        /// Starts at -1. Changing it raises DestinationStationForSoukiSelectedValueText, which
        /// resolves the index against StationNameItem, not StationNameInfo.
        /// </summary>
        public int DestinationStationSelectedIndex
        {
            get { return _destinationStationSelectedIndex; }
            set
            {
                if (value != _destinationStationSelectedIndex)
                {
                    _destinationStationSelectedIndex = value;
                    OnPropertyChanged(nameof(DestinationStationSelectedIndex));
                    OnPropertyChanged(nameof(DestinationStationForSoukiSelectedValueText));
                }
            }
        }

        public string? DestinationStationForSoukiSelectedValueText
        {
            get
            {
                // The same bounds rules as SelectValueText: negative, past the end, or a null list
                // gives empty text, and a null element gives null.
                if (DestinationStationSelectedIndex >= 0 && DestinationStationSelectedIndex < StationNameItem?.Count)
                {
                    return StationNameItem[DestinationStationSelectedIndex]?.StationName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// The backing field is declared after this property and starts at -1. Changing the index
        /// raises DepartureStationForSoukiSelectedValueText.
        /// </summary>
        public int DepartureStationForSoukiSelectedIndex
        {
            get { return _departureStationForSoukiSelectedIndex; }
            set
            {
                if (value != _departureStationForSoukiSelectedIndex)
                {
                    _departureStationForSoukiSelectedIndex = value;
                    OnPropertyChanged(nameof(DepartureStationForSoukiSelectedIndex));
                    OnPropertyChanged(nameof(DepartureStationForSoukiSelectedValueText));
                }
            }
        }

        /// <summary>[往路・列車検索座席照会]出発駅検索の出発駅選択状況を判別するための値</summary>
        private int _departureStationForSoukiSelectedIndex = -1;

        public string? DepartureStationForSoukiSelectedValueText
        {
            get
            {
                // Looks up the same StationNameItem list as SelectValueText, so when the two
                // indexes are equal the two texts are equal.
                if (DepartureStationForSoukiSelectedIndex >= 0 && DepartureStationForSoukiSelectedIndex < StationNameItem?.Count)
                {
                    return StationNameItem[DepartureStationForSoukiSelectedIndex]?.StationName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion

        #region 列車に乗る指定のエラー

        /// <summary>エラー時「指定列車検索」ボタンのテキスト</summary>
        public string? DepartureStationButtonText { get; set; }

        /// <summary>エラー時「指定列車検索」ボタンの編集可否</summary>
        public bool IsEnableDepartureStationNameItem { get; set; }

        /// <summary>「列車検索に失敗」ボタンのテキスト</summary>
        public string? DestinationStationButtonText { get; set; }

        /// <summary>「列車検索に失敗」ボタンの編集可否</summary>
        public bool IsEnableDestinationStationNameItem { get; set; }

        /// <summary>[往路・列車検索座席照会]出発駅名のエラーメッセージ（ID_026）</summary>
        public string? DepartureStationErrorMessageForSouki { get; set; } = string.Empty;

        /// <summary>[往路・列車検索座席照会]発駅名のエラーメッセージ（ID_027）</summary>
        public string? DestinationStationErrorMessageForsouki { get; set; } = string.Empty;

        /// <summary>[往路・列車検索座席照会]「ルート名のエラーメッセージ（ID_012）</summary>
        public string? RouteNameErrorMessageForsouki { get; set; } = string.Empty;

        /// <summary>[往路]「ルート名」エラーメッセージ表示（画面上部）</summary>
        public bool IsVisibleRouteNameError { get; set; }

        /// <summary>[往路]「出発駅(指定出発列車のを含む)」(列車ルート指定グリッド)エラーメッセージ表示（画面上部）</summary>
        public bool IsVisibleDepartureStationSelectRouteError { get; set; }

        /// <summary>[往路]「着駅(指定出発列車のを含む)」(列車ルート指定グリッド)エラーメッセージ表示（画面上部）</summary>
        public bool IsVisibleDestinationStationSelectRouteError { get; set; }
        #endregion
    }
    #endregion
}
