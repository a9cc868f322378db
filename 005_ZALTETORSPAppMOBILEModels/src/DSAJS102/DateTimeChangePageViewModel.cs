/*
 * View model that changes the date and time of an existing reservation. InitializeAsync creates
 * the model, then InitialProcessingStartAsync requests the server business date. That callback
 * raises SelfEvent_ScreenDisplay, which copies stations and passenger counts from the first
 * reservation in DtaNadtil and sets fixed search defaults. The boarding-date button hands off to
 * DSAJS104 through DtaScrStt, and OnFocused reads the chosen date back. The search button builds a
 * DtaPHCond, stores it and opens the route search results. Every navigation first sets
 * DtaScrStt.TransitionParent to this screen's ID, the same field OnFocused checks on return.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS104;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS102
{
    /// <summary>
    /// 日時変更画面 ViewModel
    /// 申込済みの予約（DTA-NADTIL）の乗車区間・人数はそのままに、乗車日・時刻を変えて列車を検索し直す
    /// </summary>
    public class DateTimeChangePageViewModel : BusinessViewModel
    {
        #region 定数宣言

        /// <summary>画面ID</summary>
        public const string DSAJS102_SCREEN_ID = "DSAJS102";

        /// <summary>画面開始時イベント</summary>
        public const string SELFEVENT_SCREEN_DISPLAY = "SelfEvent_ScreenDisplay";

        /// <summary>乗車日未選択時の文言</summary>
        public const string MSG_NO_RIDE_DATE = "乗車日を選択してください";

        #endregion

        #region 内部クラス

        /// <summary>
        /// 路線情報
        /// </summary>
        public class RouteNameInfo
        {
            public string RouteCode { get; set; }

            public string RouteName { get; set; }

            public string TrainGroupName { get; set; }

            public string RouteFree { get; set; }
        }

        /// <summary>
        /// 駅名情報
        /// </summary>
        public class StationNameInfo
        {
            public string StationCode { get; set; }

            public string StationName { get; set; }
        }

        #endregion

        #region メンバー変数宣言

        /// <summary>モデルクラスインスタンス</summary>
        private DateTimeChangePageModel _modelInstance;

        /// <summary>画面エンティティ</summary>
        private DateTimeChangePageEntity _bindingEntity = new DateTimeChangePageEntity();

        #endregion

        #region プロパティ

        /// <summary>
        /// 画面エンティティ
        /// </summary>
        public DateTimeChangePageEntity BindingEntity
        {
            get => _bindingEntity;
            set
            {
                _bindingEntity = value;
                // Raises PropertyChanged even when the same instance is assigned again. The
                // handlers below change _bindingEntity in place, then reassign it to push the
                // changes to the screen.
                OnPropertyChanged(nameof(BindingEntity));
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DateTimeChangePageViewModel(INavigationService navigationService) : base(navigationService, true)
        {
            // ボタン押下時の処理を登録
            AddCommandFunctionTableBtn("btnBack", ExecButtonFunction(BtnBack_OnClicked));
            AddCommandFunctionTableBtn("btnBoardingDate", ExecButtonFunction(BtnBoardingDate_OnClicked));
            AddCommandFunctionTableBtn("btnTimeConditionsSearchDeparture", ExecButtonFunction(BtnDepartureTime_OnClicked));
            AddCommandFunctionTableBtn("btnTimeConditionsSearchArrival", ExecButtonFunction(BtnArrivalTime_OnClicked));
            AddCommandFunctionTableBtn("btnSearchTrain", ExecButtonFunction(BtnSearchTrain_OnClicked));

            // 非同期処理の登録
            AddCommandFunctionTable(SELFEVENT_SCREEN_DISPLAY, SelfEvent_ScreenDisplay);

            // 画面ID保持
            ViewModelScreenId = DSAJS102_SCREEN_ID;
        }

        #endregion

        #region public・protected メソッド

        /// <summary>
        /// ModelInitialize処理
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            // The model must exist before InitialProcessingStartAsync uses it. It is created with
            // the ViewModelScreenId set in the constructor.
            _modelInstance = new DateTimeChangePageModel(this, ViewModelScreenId);
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// ViewModel画面初期表示前処理
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            // 「AI-006」サーバ業務日付取得後に画面を表示する
            _modelInstance.CallGetServerBusinessDate(CallBackGetServerBusinessDate);
            // The screen is filled only later, from the AI-006 callback, not here.
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// 利用日選択画面（DSAJS104）から戻った時の処理
        /// </summary>
        public override void OnFocused()
        {
            base.OnFocused();

            // A return from DSAJS104 counts only if TransitionParent matches and SelectRideDate is
            // non-empty. Any other return leaves the current date untouched.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            if (dtaScrStt.TransitionParent == "DSAJS104" && !string.IsNullOrEmpty(dtaScrStt.SelectRideDate))
            {
                // 複数日が返ることはないが、先頭の日付を乗車日とする
                _bindingEntity.RideDateAndModeDateTime = DateTime.ParseExact(dtaScrStt.SelectRideDate.Split(',')[0], "yyyyMMdd", null);
                _bindingEntity.RideDateAndMode = _bindingEntity.RideDateAndModeDateTime.ToString("yyyy/MM/dd");
                // A valid date clears any earlier "no ride date" error set by the search button.
                _bindingEntity.IsVisibleGoingStartDateError = false;
                _bindingEntity.GoingStartDateErrorMessage = string.Empty;
                BindingEntity = _bindingEntity;
            }
        }

        /// <summary>
        /// 携帯端末バックボタン押下処理
        /// </summary>
        public override bool OnBackKeyPressed()
        {
            // Acts only while the page is visible. The back handler is queued on the dispatcher
            // and not awaited, so the base call returns before navigation finishes.
            if (PageIsVisible)
            {
                Microsoft.Maui.Controls.Application.Current?.Dispatcher.Dispatch(async () => await BtnBack_OnClicked());
            }
            return base.OnBackKeyPressed();
        }

        /// <summary>
        /// 検索条件（DTA-PHCOND）の作成
        /// </summary>
        /// <returns>検索条件（乗車日未選択はnull）</returns>
        public DtaPHCond CreateSearchCondition()
        {
            // The display text, not the DateTime, decides whether a ride date was chosen. Only the
            // reservation or DSAJS104 fill it.
            if (string.IsNullOrEmpty(_bindingEntity.RideDateAndMode))
            {
                return null;
            }

            DtaPHCond condition = new DtaPHCond();
            condition.Adult = _bindingEntity.AdultNum;
            condition.Child = _bindingEntity.ChildNum;
            condition.JEkiCd = _bindingEntity.OneWayRoundTripDepartureStationCode;
            condition.JEkiMei = _bindingEntity.OneWayRoundTripDepartureStation;
            condition.KEkiCd = _bindingEntity.OneWayRoundTripDestinationStationCode;
            condition.KEkiMei = _bindingEntity.OneWayRoundTripDestinationStation;
            // Appends the time as TimeSpan custom format hhmmss, giving a 14-character value. For
            // example, a RideTimePicker of 9:05 appends "090500" after the eight date digits.
            condition.JousyaTimeOfUse = _bindingEntity.RideDateAndModeDateTime.ToString("yyyyMMdd") + _bindingEntity.RideTimePicker.ToString("hhmmss");
            // HcKbn is "0" when searching by departure time and "1" when searching by arrival
            // time.
            condition.HcKbn = _bindingEntity.IsSearchDepartureTime ? "0" : "1";
            condition.TicketOnlyFlg = false;
            condition.KansenFlg = _bindingEntity.IsUseShinkansenChecked;
            condition.ZairaiFlg = _bindingEntity.IsUseLimitedExpressChecked;
            return condition;
        }

        /// <summary>
        /// 破棄
        /// </summary>
        public override void Dispose()
        {
            // Disposes the model before the base, and nulls it so a second Dispose call skips it.
            _modelInstance?.Dispose();
            _modelInstance = null;
            base.Dispose();
        }

        #endregion

        #region private メソッド

        /// <summary>
        /// 「AI-006」完了時
        /// </summary>
        private void CallBackGetServerBusinessDate()
        {
            // Runs the SelfEvent_ScreenDisplay handler registered in the constructor.
            ViewModelSelfEvent(SELFEVENT_SCREEN_DISPLAY);
        }

        /// <summary>
        /// 画面表示処理：変更元の予約内容を表示する
        /// </summary>
        private async Task SelfEvent_ScreenDisplay()
        {
            // Closes the busy indicator opened for the AI-006 request before filling the screen.
            _modelInstance.ReqDoClosePopUpActivityIndicator();

            // 変更元の予約（第1希望・往路）
            NADtilReservation reservation = localDataStore.GetDataStore<DtaNadtil>().Reservations?
                .OrderBy(res => res.KiboNo).ThenBy(res => res.OfukuKbn).FirstOrDefault();
            // The query above sorts by KiboNo, then OfukuKbn, and takes the first row. If
            // Reservations is null or empty, reservation is null: stations and counts keep their
            // defaults, but the fixed defaults below are still applied.
            if (reservation != null)
            {
                _bindingEntity.IsVisivleOneWayRoundTripDepartureStation = true;
                _bindingEntity.OneWayRoundTripDepartureStation = reservation.DepartEki;
                _bindingEntity.OneWayRoundTripDepartureStationCode = reservation.DepartEkiCd;
                _bindingEntity.IsVisibleOneWayRoundTripDestinationStation = true;
                _bindingEntity.OneWayRoundTripDestinationStation = reservation.ArrivalEki;
                _bindingEntity.OneWayRoundTripDestinationStationCode = reservation.ArrivalEkiCd;
                // A missing NumOfPassengers gives counts of 0 instead of throwing.
                _bindingEntity.AdultNum = reservation.NumOfPassengers?.AdultCnt ?? 0;
                _bindingEntity.ChildNum = reservation.NumOfPassengers?.ChildCnt ?? 0;

                // The date and time need at least 12 characters, yyyyMMdd followed by two hour and
                // two minute digits. For example, characters 8 to 11 of "1430" give a
                // RideTimePicker of 14:30:00. A null or shorter value leaves the date empty, so a
                // later search reports that no ride date was chosen.
                if (reservation.DateTimeOfUse?.Length >= 12)
                {
                    _bindingEntity.RideDateAndModeDateTime = DateTime.ParseExact(reservation.DateTimeOfUse.Substring(0, 8), "yyyyMMdd", null);
                    _bindingEntity.RideDateAndMode = _bindingEntity.RideDateAndModeDateTime.ToString("yyyy/MM/dd");
                    _bindingEntity.RideTimePicker = new TimeSpan(int.Parse(reservation.DateTimeOfUse.Substring(8, 2)), int.Parse(reservation.DateTimeOfUse.Substring(10, 2)), 0);
                }
            }
            // These labels show 0 when no reservation was found.
            _bindingEntity.Adult = $"大人{_bindingEntity.AdultNum}人";
            _bindingEntity.Child = $"子供{_bindingEntity.ChildNum}人";
            // This fixed value is copied into DtaScrStt.RoundTripKbn when searching.
            _bindingEntity.RoundTripKbn = "1";
            _bindingEntity.IsSearchDepartureTime = true;
            _bindingEntity.IsUseShinkansenChecked = true;
            _bindingEntity.IsUseLimitedExpressChecked = true;
            _bindingEntity.IsEnableRideTime = true;
            _bindingEntity.IsEnableSearchButton = true;
            BindingEntity = _bindingEntity;

            InitializeCommunicationCompleted(false, false);
            await Task.Delay(1);
        }

        /// <summary>
        /// 乗車日ボタン押下処理（利用日選択画面へ）
        /// </summary>
        private async Task BtnBoardingDate_OnClicked()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            dtaScrStt.TransitionParent = DSAJS102_SCREEN_ID;
            dtaScrStt.CalenderSelect = eCalendarSelection.BoardingDateOutbound.EnumToString();
            // Passes the current date, or null when none is set (detected by DateTime's default
            // value), together with this screen as the origin.
            dtaScrStt.SelectRideDate = _bindingEntity.RideDateAndModeDateTime == default ? null : _bindingEntity.RideDateAndModeDateTime.ToString("yyyyMMdd");
            localDataStore.SetDataStore(dtaScrStt);

            await navigationService.NavigateModalViewAsync<DateSettingPageViewModel>();
        }

        /// <summary>
        /// 出発時刻指定ボタン押下処理
        /// </summary>
        private async Task BtnDepartureTime_OnClicked()
        {
            // Only the flag changes and BindingEntity is not reassigned, so no PropertyChanged
            // fires. CreateSearchCondition reads the choice at search time.
            _bindingEntity.IsSearchDepartureTime = true;
            await Task.Delay(1);
        }

        /// <summary>
        /// 到着時刻指定ボタン押下処理
        /// </summary>
        private async Task BtnArrivalTime_OnClicked()
        {
            _bindingEntity.IsSearchDepartureTime = false;
            await Task.Delay(1);
        }

        /// <summary>
        /// 列車を検索するボタン押下処理（経路検索結果画面へ）
        /// </summary>
        private async Task BtnSearchTrain_OnClicked()
        {
            // A null condition means no ride date was chosen, so an inline error is shown and the
            // screen does not navigate.
            DtaPHCond condition = CreateSearchCondition();
            if (condition == null)
            {
                _bindingEntity.GoingStartDateErrorMessage = MSG_NO_RIDE_DATE;
                _bindingEntity.IsVisibleGoingStartDateError = true;
                BindingEntity = _bindingEntity;
                return;
            }
            // The condition is stored before navigating, so it is in place when the results screen
            // opens.
            localDataStore.SetDataStore(condition);

            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            dtaScrStt.TransitionParent = DSAJS102_SCREEN_ID;
            dtaScrStt.RoundTripKbn = _bindingEntity.RoundTripKbn;   //片道・往復区分
            localDataStore.SetDataStore(dtaScrStt);

            await navigationService.NavigateModalViewAsync<RouteSearchResultPageViewModel>();
        }

        /// <summary>
        /// 戻るボタン押下処理
        /// </summary>
        private async Task BtnBack_OnClicked()
        {
            // The back button also records this screen as TransitionParent before closing the
            // modal.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            dtaScrStt.TransitionParent = DSAJS102_SCREEN_ID;
            localDataStore.SetDataStore(dtaScrStt);

            await navigationService.PopModalAsync(true);
        }

        #endregion
    }
}
