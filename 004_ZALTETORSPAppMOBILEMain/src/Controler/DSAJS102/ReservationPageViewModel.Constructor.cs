/*
 * Backs a ticket search screen: the constructor binds button names and event keys to handler
 * methods through the base class's command tables, and InitializeAsync builds the model and the
 * binding entity before publishing them to the view. TabAppearing switches the sub-view named in
 * Preferences under "subviewid", and TabDisappearing closes any open picker or combobox. The
 * remaining methods read and write shared objects in localDataStore: SetDtcIfdata logs a search
 * made on this screen, DataSetDtaPHCond builds the purchase condition from the linking app's
 * parameters, and SetEastJapanDtcIfdata logs that linked search. SetEastJapanDtcIfdata parses the
 * JousyaTimeOfUse value that DataSetDtaPHCond stores, so that value must be in place before it
 * runs.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DB;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS102;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.JavaScript;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Serialization;
using Syncfusion.Maui.Buttons;
using static ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102.ReservationPageModel;
using static ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102.ReservationPageViewModel;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102
{
    /// <summary>
    /// 乗車券ビュー画面ViewModel
    /// </summary>
    public partial class ReservationPageViewModel : TopViewModelBase
    {
        #region 変数
        /// <summary>
        /// ManualRetriesWaitMilliseconds用のIDテーブル
        /// </summary>
        private Dictionary<string, int> WebApiRetryIdTbl = new Dictionary<string, int>
        {
           { "AI-006", 2006 },
           { "AI-605", 2605 },
           { "AI-510", 2510 }
        };

        /// <summary>
        /// 営業日
        /// </summary>
        private string _businessDate = string.Empty;

        /// <summary>
        /// 乗車日（文字列）
        /// </summary>
        private string _rideDateString = string.Empty;

        /// <summary>
        /// 繁忙期日付一覧
        /// </summary>
        private List<Daterelation> _busySeasonDataList = new List<Daterelation>();

        /// <summary>
        /// 閑散期日付一覧
        /// </summary>
        private List<Daterelation> _lowSeasonDataList = new List<Daterelation>();

        private string _oldTransitionParent = string.Empty;

        /// <summary>
        /// View変更用リスト
        /// </summary>
        public Dictionary<string, object> _viewList = new Dictionary<string, object>
        {
            { "0", new ReservationNewView() },
            { "1", new ReservationTicketlessView() },
            { "2", new ReservationUsepointsView() },
            { "3", new ReservationSoukiView() },
        };

        /// <summary>
        /// THGNADDATE.HEADDTIMEが月初めのリスト
        /// </summary>
        private List<DateTime> _listDays = new List<DateTime>();

        /// <summary>
        /// One star unit: a Grid row or column using it takes a proportional share of the space
        /// left after fixed-size rows or columns.
        /// </summary>
        private GridLength _starHeight = new GridLength(1, GridUnitType.Star);

        private int _margin = 10;

        private string _openTimePicker = string.Empty;

        #endregion

        #region プロパティ

        /// <summary>
		/// Binding変数クラス
		/// </summary>
		public ReservationPageEntity BindingEntity
        {
            // Returns the backing field, which InitializeAsync fills directly before assigning it
            // back through this property.
            get => _bindingEntity;
            set
            {
                _bindingEntity = value;
                // Notifying on the property name makes bindings re-read every value of the new
                // entity at once, rather than one field at a time.
                OnPropertyChanged(nameof(BindingEntity));
            }
        }

        /// <summary>
        /// comboboxのイベントハンドラ用コマンド
        /// </summary>
        public ICommand ComboboxSelectionCommand { get; private set; }

        /// <summary>
        /// The getter builds a new Command wrapping TimePicker_OK on every read.
        /// </summary>
        public ICommand OkCommand => new Command(TimePicker_OK);

        /// <summary>
        /// The getter builds a new Command wrapping TimePicker_Cancel on every read.
        /// </summary>
        public ICommand CancelCommand => new Command(TimePicker_Cancel);

        public Microsoft.Maui.Controls.View DisplayedView
        {
            get => _displayedView;
            set
            {
                _displayedView = value;
                // Raising PropertyChanged is what makes the bound content area show the newly
                // assigned view.
                OnPropertyChanged(nameof(DisplayedView));
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Initializes a new instance of the <see cref="ReservationPageViewModel"/> class.
        /// </summary>
        /// <param name="navigationService">Navigation service object for transition</param>
        public ReservationPageViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            // InitializeAsync passes this ID on to ReservationPageModel, so it must be set before
            // that call.
            ViewModelScreenId = "DSAJS102";
            PageIsVisible = false;

            // タイムピッカーボタン押下メソッド設定(ボタンメソッド)
            AddCommandFunctionTable("BtnTimePicker", BtnTimePicker_OnClickerd);
            // タイムピッカーボタン押下メソッド設定(ボタンメソッド)
            AddCommandFunctionTable("BtnTimePickerReturn", BtnTimePickerReturn_OnClickerd);

            // 駅名入れ替え押下メソッド設定
            AddCommandFunctionTableBtn("btnSwapStationName", BtnSwapStationName_OnClicked);

            // 出発検索押下メソッド設定
            AddCommandFunctionTableBtn("btnTimeConditionsSearchDeparture", BtnTimeConditionsSearchDeparture_OnClicked);

            // 到着検索押下メソッド設定
            AddCommandFunctionTableBtn("btnTimeConditionsSearchArrival", BtnTimeConditionsSearchArrival_OnClicked);

            // 乗車日押下メソッド設定
            AddCommandFunctionTableBtn("btnBoardingDate", ExecButtonFunction(BtnBoardingDate_OnClicked));

            // 大人・子ども押下メソッド設定
            AddCommandFunctionTableBtn("btnAdultOrChildren", BtnAdultOrChildren_OnClicked);

            // 探索オプション押下メソッド設定
            AddCommandFunctionTableBtn("btnSearchOption", BtnSearchOption_OnClicked);

            // 新幹線を利用する押下メソッド設定
            AddCommandFunctionTableBtn("btnUseShinkansen", BtnUseShinkansen_OnClicked);

            // はやぶさ・こまち を利用する押下メソッド設定
            AddCommandFunctionTableBtn("btnUseHayabusaKomachi", BtnUseHayabusaKomachi_OnClicked);

            // 特急を利用する押下メソッド設定
            AddCommandFunctionTableBtn("btnUseLimitedExpress", BtnUseLimitedExpress_OnClicked);

            // 特急を利用するヘルプ押下メソッド設定
            AddCommandFunctionTableBtn("btnUseLimitedExpressHelp", BtnUseLimitedExpressHelp_OnClicked);

            // 直通列車のみを検索する押下メソッド設定
            AddCommandFunctionTableBtn("btnUseDirectTrain", BtnUseDirectTrain_OnClicked);

            // 普通回り快速を含まないルート押下メソッド設定
            AddCommandFunctionTableBtn("btnFutsuKaisokuInVisible", BtnFutsuKaisokuInVisible_OnClicked);

            // 列車を探す押下メソッド設定
            AddCommandFunctionTableBtn("btnSearchTrain", ExecButtonFunction(BtnSearchTrain_OnClicked));

            // 障がい者団体用の手続き押下メソッド設定
            AddCommandFunctionTableBtn("btnShogaisha", BtnShogaisha_OnClicked);

            // TOP押下メソッド設定
            AddCommandFunctionTableBtn("btnBackHOME", ExecButtonFunction(BtnBackHOME_OnClicked));

            // チケットレス乗車券購入ページに遷移押下メソッド設定
            AddCommandFunctionTableBtn("btnTicketOnlyPurchase", BtnTicketOnlyPurchase_OnClicked);

            // コンボボックスのイベントハンドラーメソッド設定
            AddCommandFunctionTable(DSAJS102_STRING_ROUTE_ITEM, SelectedRouteNameIndex);
            // Station combobox entries are keyed by constants, not by literal button names, and
            // get their own index handlers.
            AddCommandFunctionTable(DSAJS102_STRING_DEPARTURE_STATION_ITEM, SelectedDepartureStationNameIndex);
            AddCommandFunctionTable(DSAJS102_STRING_ARRIVE_STATION_ITEM, SelectedArriveStationNameIndex);
            // The people combobox is handled when focus leaves it, not on each selection.
            AddCommandFunctionTable(DSAJS102_STRING_PEOPLE_ITEM, AdultChildComboBoxFocusout);

            // Single command bound to every combobox's selection event; Bindable_SelectionChanged
            // dispatches from there.
            ComboboxSelectionCommand = new Command(Bindable_SelectionChanged);

            // 片道押下メソッド設定
            AddCommandFunctionTableBtn("btnOneWay", BtnOneWay_OnClicked);

            // 往復押下メソッド設定
            AddCommandFunctionTableBtn("btnRoundTrip", BtnRoundTrip_OnClicked);

            // 「発」ボタン押下メソッド設定(駅名検索画面へ遷移)
            AddCommandFunctionTableBtn("btnDepartureStation", ExecButtonFunction(BtnDepartureStation_OnClicked));

            // 「着」ボタン押下メソッド設定(駅名検索画面へ遷移)
            AddCommandFunctionTableBtn("btnDestinationStation", ExecButtonFunction(BtnDestinationStation_OnClicked));

            // 「経由駅を追加」押下メソッド設定(日本発着連絡特例経由駅入力)
            AddCommandFunctionTableBtn("btnAddTransitStation", BtnAddTransitStation_OnClicked);

            // 「経由駅1ボタン」押下メソッド設定
            AddCommandFunctionTableBtn("btnTransitStation1", ExecButtonFunction(BtnTransitStation1_OnClicked));

            // 「経由駅2ボタン」押下メソッド設定
            AddCommandFunctionTableBtn("btnTransitStation2", ExecButtonFunction(BtnTransitStation2_OnClicked));

            // 「経由駅3ボタン」押下メソッド設定
            AddCommandFunctionTableBtn("btnTransitStation3", ExecButtonFunction(BtnTransitStation3_OnClicked));

            // 経由駅1取消ボタン押下メソッド設定
            AddCommandFunctionTableBtn("btnTransitStation1Cancel", BtnTransitStation1Cancel_OnClicked);

            // 経由駅2取消ボタン押下メソッド設定
            AddCommandFunctionTableBtn("btnTransitStation2Cancel", BtnTransitStation2Cancel_OnClicked);

            // 経由駅3取消ボタン押下メソッド設定
            AddCommandFunctionTableBtn("btnTransitStation3Cancel", BtnTransitStation3Cancel_OnClicked);

            // 復路乗車日押下メソッド設定
            AddCommandFunctionTableBtn("btnRoundTripBoardingDate", ExecButtonFunction(BtnRoundTripBoardingDate_OnClicked));

            // 復路出発検索押下メソッド設定
            AddCommandFunctionTableBtn("btnTimeConditionsSearchReturnDeparture", BtnTimeConditionsSearchReturnDeparture_OnClicked);

            // 復路到着検索押下メソッド設定
            AddCommandFunctionTableBtn("btnTimeConditionsSearchReturnArrival", BtnTimeConditionsSearchReturnArrival_OnClicked);

            // 「複数乗車日指定」押下メソッド設定
            AddCommandFunctionTableBtn("btnMultipleBoardingDays", BtnMultipleBoardingDays_OnClicked);

            // 営業日取得イベントメソッドセット
            AddCommandFunctionTable(EVENT_CALL_API_SERVER_BUSINESS_DATE_ACQUISITION_PROCESS, CallApiServerBusinessDateAcquisition);

            // ポイント残高取得イベントメソッドセット
            AddCommandFunctionTable(EVENT_CALL_API_POINT_BALANCE_ACQUISITION_PROCESS, CallApiPointBalanceAcquisitionProcess);

            // ビュー更新イベントメソッドセット
            AddCommandFunctionTable(EVENT_UPDATE_VIEW, UpdateView);

            // 経路検索結果画面遷移イベントメソッドセット
            AddCommandFunctionTable(EVENT_MOVE_105_PROCCESS, MoveRouteSearchResultPage);

            // システム取得イベントあと処理イベントメソッドセット(営業日取得)
            AddCommandFunctionTable(EVENT_CB_AFTER_SERVER_BUSINESS_DATE, CallBackGetServerBusinessDate);

            // システム取得イベントあと処理イベントメソッドセット(ポイント残高照会取得)
            AddCommandFunctionTable(EVENT_CB_AFTER_POINT_BALANCE_ACQUISITION, CallBackPointBalanceAcquisition);
        }
        #endregion

        #region Event
        /// <summary>
		/// 初期表示処理
		/// </summary>
		/// <param name="navigationData">Navigation parameter</param>
		/// <returns>Asynchronous task</returns>
		public override Task InitializeAsync(object navigationData)
        {
            // インスタンス初期化
            _modelInstance = new ReservationPageModel(this, ViewModelScreenId);
            // Writing the field rather than the property avoids raising a change notification for
            // an entity that is still empty.
            _bindingEntity = new ReservationPageEntity();

            // Must run after the entity is created, because it fills in that new instance.
            InitEntityProccess();

            // Assigning through the property raises a single notification once the entity holds
            // its initial values.
            BindingEntity = _bindingEntity;

            // ページのタブのタイトルをセット
            _tabTitleEntity.TitleName = "検索条件入力";
            // All three right-side title labels are hidden on this screen.
            _tabTitleEntity.IsVisibleTitleRightActiveSortLabel = false;
            _tabTitleEntity.IsVisibleTitleRightInactiveCompleteLabel = false;
            _tabTitleEntity.IsVisibleTitleRightInactiveSortLabel = false;
            // Assigning back through TabTitleEntity publishes the title changes to the bound tab
            // header.
            TabTitleEntity = _tabTitleEntity;

            // The base initialization runs last, after the model, entity and title are ready.
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 表示時、パラメーター受取
        /// </summary>
        public override void TabAppearing(object sender, EventArgs eventArgs)
        {
            // Reset on each appearance, so whatever checks it sees this appearance as not part of
            // initialization.
            _initProcess = false;
            // Nothing here removes the key, so the same sub-view is chosen again on every
            // appearance while it stays stored.
            if (Preferences.ContainsKey("subviewid"))
            {
                // ContainsKey was checked first, so the empty-string default is not reached in the
                // normal case.
                ChangeView(Preferences.Get("subviewid", string.Empty));
            }

            base.TabAppearing(sender, eventArgs);
        }

        /// <summary>
        /// 非表示時に開いてるcomboboxを閉じる
        /// </summary>
        public override void TabDisappearing(object sender, EventArgs eventArgs)
        {
            // The base handler runs first; the popups are closed afterwards.
            base.TabDisappearing(sender, eventArgs);
            // Closing popups on leave keeps a picker or list from still being open when the tab is
            // shown again.
            CloseAllCombobox();
        }
        /// <summary>
        /// 開いてるcomboboxを閉じる
        /// </summary>
        public void CloseAllCombobox()
        {
            // BindingEntity stays null until InitializeAsync assigns it, so this guard lets the
            // method run before initialization.
            if (BindingEntity != null)
            {
                // Each flag is cleared without checking it first; setting an already closed popup
                // to false has no visible effect.
                BindingEntity.IsOpenTimePicker = false;
                BindingEntity.IsOpenTimePickerReturn = false;
                BindingEntity.IsOpenAdultCombobox = false;
                BindingEntity.IsOpenChildCombobox = false;
                BindingEntity.IsOpenRouteNameCombobox = false;
                BindingEntity.IsOpenDepartureCombobox = false;
                BindingEntity.IsOpenArrivalCombobox = false;
            }
        }
        #endregion

        #region 操作ログ・検索条件設定
        /// <summary>
        /// 検索ボタン押下時の操作ログを設定する
        /// </summary>
        /// <param name="oldTransitionParent">遷移元画面</param>
        private void SetDtcIfdata(string oldTransitionParent = null)
        {
            // A new log object is built on each search, so no values carry over from an earlier
            // search on this screen.
            OperationLog operationLog = new OperationLog();
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Millisecond precision separates searches started in quick succession.
            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            // Null when the caller passes no previous screen, since that is the parameter's
            // default.
            operationLog.PrevScreenName = oldTransitionParent;
            operationLog.ScreenName = "DSAJS102";
            operationLog.NextScreenName = "DSAJS105";
            operationLog.OperationName = OPE_LOG_DSAJS102_SEARCH_BUTTON;
            // Logs the search button's current caption, which is bound and can differ between
            // modes.
            operationLog.Param01 = _bindingEntity.SearchButtonText;
            operationLog.Param02 = scrStt.OperationMode;
            operationLog.Param03 = scrStt.ReservationKbn;
            operationLog.Param04 = scrStt.BusinessKbn;
            operationLog.Param05 = scrStt.OrderHope;
            operationLog.Param06 = scrStt.RoundTripKbn;

            // 経路名
            if (scrStt.OperationMode != EnumProccessor.EnumToString(eOperationMode.Ticketless) && !_bindingEntity.RouteSelectedIndex.Equals(-1))
            {
                // Only a selected route has a name; the station-based search (no route list) logs
                // an empty route name, like the station checks below.
                operationLog.Param07 = _bindingEntity.RouteItem[_bindingEntity.RouteSelectedIndex].RouteName;
            }
            else
            {
                // Ticketless mode and an unselected route both log an empty route name.
                operationLog.Param07 = string.Empty;
            }

            // 出発駅
            if (!_bindingEntity.DepartureStationSelectedIndex.Equals(-1))
            {
                // A selected combobox index takes precedence over the station-search button text.
                operationLog.Param08 = _bindingEntity.StationNameItem[_bindingEntity.DepartureStationSelectedIndex].StationName;
            }
            else if (!_bindingEntity.DepartureStationButtonText.Equals("駅名を入力してください"))
            {
                // The placeholder caption means no station has been chosen. If neither case holds,
                // Param08 keeps whatever value OperationLog gives it on creation.
                operationLog.Param08 = _bindingEntity.DepartureStationButtonText;
            }

            // 到着駅
            if (!_bindingEntity.DestinationStationSelectedIndex.Equals(-1))
            {
                // Same precedence as the departure station: selected index first, then button
                // text.
                operationLog.Param09 = _bindingEntity.StationNameItem[_bindingEntity.DestinationStationSelectedIndex].StationName;
            }
            else if (!_bindingEntity.DestinationStationButtonText.Equals("駅名を入力してください"))
            {
                // If neither branch applies, Param09 keeps the value OperationLog gives it on
                // creation.
                operationLog.Param09 = _bindingEntity.DestinationStationButtonText;
            }

            // 乗車日
            if (scrStt.OperationMode == EnumProccessor.EnumToString(eOperationMode.Usepoints))
            {
                // Points mode holds several ride dates in one comma-separated string; logging
                // "A,B" gives "A|B".
                operationLog.Param10 = _bindingEntity.RideDateMultiple.Replace(",", "|");
            }
            else
            {
                // Other modes log the single ride date, passed as yyyyMMdd together with the local
                // Daterelation table for weekday and holiday wording.
                operationLog.Param10 = Functions.EditDateWordingWeekdayHoliday(localDataBase.GetDataTable<Daterelation>(), _bindingEntity.RideDateTimeAndMode.ToString("yyyyMMdd"));
            }

            operationLog.Param11 = _bindingEntity.RideTime.ToString("hh\\:mm");
            // Logs which way the time condition applies: departure or arrival.
            operationLog.Param12 = _bindingEntity.IsSearchDepartureTime ? "出発" : "到着";
            // The adult and child combobox indices are logged as they stand.
            operationLog.Param13 = _bindingEntity.AdultIndex.ToString();
            operationLog.Param14 = _bindingEntity.ChildIndex.ToString();

            // 復路乗車日時
            if (scrStt.RoundTripKbn != "1")
            {
                // Return date and time are logged for every RoundTripKbn except "1"; with "1",
                // both fields are empty.
                operationLog.Param15 = Functions.EditDateWordingWeekdayHoliday(localDataBase.GetDataTable<Daterelation>(), _bindingEntity.RideDateTimeReturn.ToString("yyyyMMdd"));
                operationLog.Param16 = _bindingEntity.RideTimeReturn.ToString("hh\\:mm");
            }
            else
            {
                operationLog.Param15 = string.Empty;
                operationLog.Param16 = string.Empty;
            }

            // 輸送状況
            if (scrStt.OperationMode == "5")
            {
                // Transport status is read from the stored DtaNadtil only when the operation mode
                // is "5".
                DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();
                operationLog.Param17 = nadtil.YusoStatus;
            }
            else
            {
                operationLog.Param17 = string.Empty;
            }

            // 列車グループ名
            if (IsSouki())
            {
                int routeIndex = _bindingEntity.RouteSelectedIndex;
                // Takes the train group name from the currently selected route item.
                operationLog.Param18 = _bindingEntity.RouteItem[routeIndex].TrainGroupName;
            }
            else
            {
                operationLog.Param18 = string.Empty;
            }

            // Only OperationLog is replaced; the other contents of the stored DtcIfdata are
            // written back unchanged.
            DtcIfdata ifdata = localDataStore.GetDataStore<DtcIfdata>();
            ifdata.OperationLog = operationLog;
            // Writing back is what makes the new log visible to later readers of the store.
            localDataStore.SetDataStore<DtcIfdata>(ifdata);
        }

        /// <summary>
        /// 連携パラメータから購入条件を設定する
        /// </summary>
        /// <param name="aDepartureResult">出発駅</param>
        /// <param name="aArrivalResult">到着駅</param>
        private void DataSetDtaPHCond(StationResultData aDepartureResult, StationResultData aArrivalResult)
        {
            // Starts from the stored condition, so any field not assigned below keeps its earlier
            // value.
            DtaPHCond phCond = localDataStore.GetDataStore<DtaPHCond>();

            string GetEastParmValue(string name)
            {
                // Looks up a named parameter in the stored DtaEastPr and reads the store again on
                // each call; every name asked for must be present in EastParms.
                return localDataStore.GetDataStore<DtaEastPr>().EastParms.FirstOrDefault(x => x.Name == name).Value;
            }

            // Round-trip type is cleared, so the condition describes a one-way search.
            phCond.RoundTripType = null;
            phCond.TicketOnlyFlg = false;
            // Adult and child counts arrive as strings and are converted with Functions.ToInt.
            phCond.Adult = Functions.ToInt(GetEastParmValue(DTA_EASTPR_PARAMETER_ADULT));
            phCond.Child = Functions.ToInt(GetEastParmValue(DTA_EASTPR_PARAMETER_CHILD));
            // Joins year, month, day, hour and minute parameters, then appends START_KBN_NORMAL;
            // SetEastJapanDtcIfdata later parses the result with the pattern yyyyMMddHHmmss.
            phCond.JousyaTimeOfUse = GetEastParmValue(DTA_EASTPR_PARAMETER_JOUSYAYYYY)
                + GetEastParmValue(DTA_EASTPR_PARAMETER_JOUSYAMM)
                + GetEastParmValue(DTA_EASTPR_PARAMETER_JOUSYADD)
                + GetEastParmValue(DTA_EASTPR_PARAMETER_HATSUJIHH)
                + GetEastParmValue(DTA_EASTPR_PARAMETER_HATSUJIMM)
                + START_KBN_NORMAL;
            // Missing station codes and names become empty strings, so no null reaches the stored
            // condition.
            phCond.JEkiCd = aDepartureResult.Code ?? string.Empty;
            phCond.JEkiMei = aDepartureResult.Name ?? string.Empty;
            phCond.KEkiCd = aArrivalResult.Code ?? string.Empty;
            phCond.KEkiMei = aArrivalResult.Name ?? string.Empty;
            // From here on, kinds, flags and counts are fixed values for this linked search rather
            // than values read from the parameters.
            phCond.HcKbn = "0";
            phCond.SerchKbn = "2";
            phCond.ZtTrainFlg = false;
            phCond.ZtTrainCnt = 0;
            phCond.TokaiKansenFlg = false;
            phCond.KansenFlg = true;
            phCond.KosokuJogaiFlg = false;
            phCond.ZairaiFlg = true;
            phCond.LocalJogaiFlg = false;
            // One requested train, matching the single train set up at the end of this method.
            phCond.KiboCnt = 1;
            phCond.MuryoKbn = null;
            phCond.HankanShitei = null;
            phCond.JiYoyakuShitei = null;
            if (CheckCreditCard())
            {
                // Set only when CheckCreditCard succeeds; otherwise WbSbt keeps whatever value the
                // stored condition already held.
                phCond.WbSbt = "1";
            }
            // The settlement day and held-ticket information are cleared so that no earlier
            // purchase's values remain.
            phCond.SyokaiKessaiDay = null;
            phCond.MochiInf = null;
            phCond.KaitashiFlg = false;
            phCond.KaishiFlg = false;
            phCond.LocalFlg = false;

            // 直通区間
            phCond.DirectSections = new DirectSection[] { new DirectSection() };
            // A single direct section, numbered 1, spans the same stations as the whole trip.
            phCond.DirectSections[0].TuBan = 1;
            phCond.DirectSections[0].DsdepartekiCd = aDepartureResult.Code ?? string.Empty;
            phCond.DirectSections[0].DsarrivalekiCd = aArrivalResult.Code ?? string.Empty;
            // The section's flags repeat the top-level values set above; if those change, these
            // need to change with them.
            phCond.DirectSections[0].KansenFlg = true;
            phCond.DirectSections[0].KosokuJogaiFlg = false;
            phCond.DirectSections[0].ZairaiFlg = true;
            phCond.DirectSections[0].LocalJogaiFlg = false;

            // 列車
            phCond.DirectSections[0].Trains = new PHCondTrain[] { new PHCondTrain() };
            // Direction, train name and train number all come from the linking parameters.
            phCond.DirectSections[0].Trains[0].Joge = GetEastParmValue(DTA_EASTPR_PARAMETER_JOGE);
            phCond.DirectSections[0].Trains[0].TrainName = GetEastParmValue(DTA_EASTPR_PARAMETER_TRAINKANA);
            // The train number is converted from its string parameter with Functions.ToInt.
            phCond.DirectSections[0].Trains[0].TrainNo = Functions.ToInt(GetEastParmValue(DTA_EASTPR_PARAMETER_TRAINNO));

            // Saves the condition so that later steps, including SetEastJapanDtcIfdata, read these
            // values.
            localDataStore.SetDataStore<DtaPHCond>(phCond);
        }

        /// <summary>
        /// 他アプリ連携時の操作ログを設定する
        /// </summary>
        private void SetEastJapanDtcIfdata()
        {
            DtcIfdata ifdata = localDataStore.GetDataStore<DtcIfdata>();
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
            // The condition read here must already hold the values written by DataSetDtaPHCond.
            DtaPHCond phCond = localDataStore.GetDataStore<DtaPHCond>();

            // An existing log object is reused, so fields not assigned below, such as Param17 and
            // Param18, keep their earlier values.
            if (ifdata.OperationLog == null)
            {
                ifdata.OperationLog = new OperationLog();
            }

            ifdata.OperationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            // The previous screen is fixed, not passed in as it is in SetDtcIfdata.
            ifdata.OperationLog.PrevScreenName = "DSAJS005";
            ifdata.OperationLog.ScreenName = "DSAJS102";
            ifdata.OperationLog.NextScreenName = "DSAJS105";
            ifdata.OperationLog.OperationName = OPE_LOG_DSAJS102_EAST_JAPAN_APP;
            // Param01 holds a fixed constant here instead of a button caption.
            ifdata.OperationLog.Param01 = OPE_LOG_DSAJS102_EAST_JAPAN_APP_NOT_SHOW;
            ifdata.OperationLog.Param02 = scrStt.OperationMode;
            ifdata.OperationLog.Param03 = scrStt.ReservationKbn;
            ifdata.OperationLog.Param04 = scrStt.BusinessKbn;
            ifdata.OperationLog.Param05 = scrStt.OrderHope;
            ifdata.OperationLog.Param06 = scrStt.RoundTripKbn;
            // A linked search has no route selection, so the route name is logged empty.
            ifdata.OperationLog.Param07 = string.Empty;
            // Station names come from the stored condition, not from the screen's controls.
            ifdata.OperationLog.Param08 = phCond.JEkiMei;
            ifdata.OperationLog.Param09 = phCond.KEkiMei;

            // With a null format provider the current culture is used; any string that does not
            // match the 14-digit pattern raises FormatException.
            DateTime jousyaDateTime = DateTime.ParseExact(phCond.JousyaTimeOfUse, "yyyyMMddHHmmss", null);
            ifdata.OperationLog.Param10 = Functions.DateToSpecialString(jousyaDateTime);
            // HH gives a 24-hour value, so an afternoon start time is logged as 13 or later.
            ifdata.OperationLog.Param11 = jousyaDateTime.ToString("HH\\:mm");
            // Linked searches are always logged as departure-time searches.
            ifdata.OperationLog.Param12 = "出発";
            // Counts are logged from the parsed condition, not from the combobox indices that
            // SetDtcIfdata uses.
            ifdata.OperationLog.Param13 = phCond.Adult.ToString();
            ifdata.OperationLog.Param14 = phCond.Child.ToString();
            // No return leg is logged, consistent with the one-way condition built in
            // DataSetDtaPHCond.
            ifdata.OperationLog.Param15 = string.Empty;
            ifdata.OperationLog.Param16 = string.Empty;

            // Writes the updated log back so that it is kept in the shared store.
            localDataStore.SetDataStore<DtcIfdata>(ifdata);
        }
        #endregion
    }
}
