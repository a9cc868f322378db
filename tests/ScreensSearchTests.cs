using System.Reflection;
using System.Runtime.Serialization;
using Microsoft.Maui.Dispatching;
using Xunit;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Service.Navigation;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS007;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS103;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS104;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS106;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS109;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS110;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS111;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS114;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS007;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS103;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS104;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS106;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS109;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS110;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS111;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS114;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM;

namespace ZALTETOR.SPApp.Tests;

// Screens DSAJS007, 102-106, 109-111, 114 (issue 9): each job through its view model, shown on its page by the
// app's NavigationService, against the ApiServer started in-process on a loopback port.
[Collection("Application")]
public class ScreensSearchTests : IDisposable
{
    private readonly string _root = ApiServer.ApiHost.Start(0);
    private readonly List<Phone> _phones = new List<Phone>();

    public void Dispose()
    {
        _phones.ForEach(p => p.Dispose());
        ApiServer.ApiHost.Stop();
    }

    /// <summary>
    /// The app on a phone, as App sets it up: the data store with the app's answer types and settings
    /// (pointed at the ApiServer), the local DB with the station master of AI-002, and NavigationService.
    /// </summary>
    private sealed class Phone : IDisposable
    {
        private static readonly PhoneHost.UiThread Ui = new PhoneHost.UiThread();
        private readonly string _dataFolder = Directory.CreateTempSubdirectory("g09-").FullName;
        private string _dbPath => System.IO.Path.Combine(_dataFolder, "g09.db3");
        public readonly LocalDataStore Store = new LocalDataStore();
        public readonly LocalDataBase Db;
        public readonly NavigationService Navigation;

        public Phone(string aRoot)
        {
            Db = new LocalDataBase(_dbPath);
            var locator = new ViewModelLocator();
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS007", PageName = typeof(BasicConditionSettingPage), ViewModelName = typeof(BasicConditionSettingPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS102-2", PageName = typeof(DateTimeChangePage), ViewModelName = typeof(DateTimeChangePageViewModel), subId = 1 });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS103", PageName = typeof(StationNameSearchPage), ViewModelName = typeof(StationNameSearchPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS104", PageName = typeof(DateSettingPage), ViewModelName = typeof(DateSettingPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS105", PageName = typeof(RouteSearchResultPage), ViewModelName = typeof(RouteSearchResultPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS109", PageName = typeof(SelectCarPage), ViewModelName = typeof(SelectCarPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS110", PageName = typeof(SeatTypeSelectionPage), ViewModelName = typeof(SeatTypeSelectionPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS111", PageName = typeof(InputAdultHolidayClubMembershipNumberPage), ViewModelName = typeof(InputAdultHolidayClubMembershipNumberPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS114", PageName = typeof(EarlyReservationPage), ViewModelName = typeof(EarlyReservationGuidePageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS106", PageName = typeof(AdvanceSubscriptionGuidePage), ViewModelName = typeof(AdvanceSubscriptionGuidePageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS107", PageName = typeof(EquipmentCommodityPage), ViewModelName = typeof(EquipmentCommodityPageViewModel) });
            Navigation = new NavigationService(locator);
            Navigation.SetService<ILocalDataStore>(Store);
            Navigation.SetService<ILocalDataBase>(Db);
            Navigation.SetService<IWebCommunicationControler>(new WebCommunicationControler(Store));
            Navigation.SetService<ILogService>(new LogService());
            // The phone's part: its UI thread (MAUI's dispatcher), file system and preferences, and the
            // services behind DependencyService (user folders, permissions...).
            DispatcherProvider.SetCurrent(Ui);
            PhoneHost.DeviceEssentials.Install(_dataFolder, Ui, _ => { });
            PhoneHost.DeviceServices.Register(_dataFolder, _ => { });
            // The app's own resources (colours, styles), as its App.xaml merges them.
            Application.Current = new Application();
            Application.Current.Resources.MergedDictionaries.Add(new ZALTETOR.SPApp.MOBILE.Main.AppResources());
            // The app's tab container, as the splash leaves it: screens are pushed above it. The
            // window the phone opens for the app: a pushed screen starts its work when it appears.
            var tabs = new TabbedPage();
            for (int i = 0; i < 5; i++)
            {
                tabs.Children.Add(new NavigationPage(new ContentPage()));
            }
            Application.Current.MainPage = new NavigationPage(tabs);
            ((IApplication)Application.Current).CreateWindow(null);

            // The answer types the app keeps by key (as App.DataSettingsProcess registers them).
            MethodInfo add = typeof(ILocalDataStore).GetMethod(nameof(ILocalDataStore.AddDataAndKeyStore));
            foreach (Type type in typeof(DtcIfdata).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition
                && t.GetConstructor(Type.EmptyTypes) != null && t.GetCustomAttribute<DataContractAttribute>() != null))
            {
                add.MakeGenericMethod(type).Invoke(Store, new[] { Activator.CreateInstance(type) });
            }
            // The app's own connection settings, pointed at the ApiServer on this machine.
            string ini = System.IO.Path.GetTempFileName();
            File.WriteAllLines(ini, File.ReadAllLines(System.IO.Path.Combine(AppContext.BaseDirectory, EkinetSetting.SETTING_FILE_NAME))
                .Select(l => l.StartsWith("LoginURL=") ? "LoginURL=" + aRoot : l));
            Store.SetDataStore(new EkinetSetting(ini));

            // The common information the splash screen fetches first (AI-001): app and URL settings.
            new WebCommunicationControler(Store).CallWebApiToResponseAsync(Constant.WebApiIdCollection["AI-001"]);
            Store.GetDataStore<AppSettings>().RegisterAppSettingStore(Store.GetDataStore<DtcMdparam>());
            Store.GetDataStore<UrlSetting>().RegisterUrlSettingsStore(Store.GetDataStore<DtcMdparam>());

            // The masters the splash screen fetches with AI-002 and keeps in the local DB.
            Store.SetDataStore(Db.LocaMasterDateCheck());
            new WebCommunicationControler(Store).CallWebApiToResponseAsync(Constant.WebApiIdCollection["AI-002"]);
            Db.LocaMasterDateSync<EkekimstData, Appekekimst>(Store.GetDataStore<DtmEkekimst>().DataList.ToList());
            Db.LocaMasterDateSync<EkrosenData, Appekrosen>(Store.GetDataStore<DtmEkrosen>().DataList.ToList());
            Db.LocaMasterDateSync<EkrknysnData, Appekrknysn>(Store.GetDataStore<DtmEkrknysn>().DataList.ToList());
            Db.LocaMasterDateSync<DaterelationData, Daterelation>(Store.GetDataStore<DtmDaterelation>().DataList.ToList());
            Db.LocaMasterDateSync<KiwaridispData, Kiwaridisp>(Store.GetDataStore<DtmKiwaridisp>().DataList.ToList());
        }

        /// <summary>
        /// Opens the screen of TViewModel and waits until it has shown its data.
        /// </summary>
        public async Task<TViewModel> OpenAsync<TViewModel>(Func<TViewModel, bool> aShown) where TViewModel : ViewModelBase
        {
            await Navigation.NavigateModalViewAsync<TViewModel>();
            var vm = Assert.IsType<TViewModel>(Top.BindingContext);
            await WaitUntilAsync(() => aShown(vm));
            return vm;
        }

        /// <summary>
        /// The screen on top.
        /// </summary>
        public Page Top => Application.Current.MainPage.Navigation.NavigationStack.Last();

        public void Dispose()
        {
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            try
            {
                Directory.Delete(_dataFolder, true);
            }
            catch (IOException)
            {
                // a screen of the test may still write its files
            }
        }
    }

    private Phone StartPhone()
    {
        var phone = new Phone(_root);
        _phones.Add(phone);
        return phone;
    }

    /// <summary>
    /// A tap on a button, as a finger would: the app ignores a tap while the previous one still runs.
    /// </summary>
    private static async Task TapAsync(ViewModelBase aVm, string aKey)
    {
        aVm.ExecuteCommand.Execute(aKey);
        await Task.Delay(200);
    }

    private static async Task WaitUntilAsync(Func<bool> aCondition)
    {
        for (int i = 0; i < 200 && !aCondition(); i++)
        {
            await Task.Delay(50);
        }
        Assert.True(aCondition());
    }

    #region DSAJS103 駅名検索

    /// <summary>
    /// Opens the station search as DSAJS102's departure button does.
    /// </summary>
    private static Task<StationNameSearchPageViewModel> OpenStationSearchAsync(Phone aPhone)
    {
        var screen = aPhone.Store.GetDataStore<DtaScrStt>();
        screen.StationReturnCategory = EnumProccessor.EnumToString(eStationReturnCategory.DepartureStation);
        screen.TransitionParent = "DSAJS102";
        return aPhone.OpenAsync<StationNameSearchPageViewModel>(vm => vm.BindingEntity.StationNameSelectionLayout_IsVisible);
    }

    [Fact]
    public async Task StationSearchFindsTheTypedPartOfANameAndReturnsThePickedStation()
    {
        var phone = StartPhone();
        var vm = await OpenStationSearchAsync(phone);

        vm.BindingEntity.InputStationName = "仙";
        await TapAsync(vm, "btnSearch");
        await WaitUntilAsync(() => vm.BindingEntity.StationDataListView_IsVisible);
        var sendai = Assert.Single(vm.BindingEntity.StationDataList, s => s.StationName == "仙台");

        vm.StationSelectCommand.Execute(sendai);
        var screen = phone.Store.GetDataStore<DtaScrStt>();
        await WaitUntilAsync(() => screen.TransitionParent == "DSAJS103");
        Assert.Equal(("1007", "仙台"), (screen.StationCode, screen.StationName));
    }

    [Fact]
    public async Task StationSearchWithAnEmptyOrUnknownNameShowsTheAppsMessage()
    {
        var vm = await OpenStationSearchAsync(StartPhone());

        vm.BindingEntity.InputStationName = " ";
        await TapAsync(vm, "btnSearch");
        await WaitUntilAsync(() => vm.BindingEntity.NoDataLabel_IsVisible);
        Assert.Equal(StationNameSearchPageViewModel.MSG_NO_INPUT, vm.BindingEntity.NoDataLabel_Text);

        vm.BindingEntity.InputStationName = "ニューヨーク";
        await TapAsync(vm, "btnSearch");
        await WaitUntilAsync(() => vm.BindingEntity.NoDataLabel_Text == StationNameSearchPageViewModel.MSG_NO_DATA);
        Assert.False(vm.BindingEntity.StationDataListView_IsVisible);
        Assert.Empty(vm.BindingEntity.StationDataList);
    }

    #endregion

    #region DSAJS007 基本設定

    [Fact]
    public async Task BasicSettingsConfirmedOnDSAJS007AreThereAfterARestart()
    {
        var received = new List<string>();
        ApiServer.ApiHost.Log = line => { lock (received) received.Add(line); };
        try
        {
            var phone = StartPhone();
            phone.Store.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS008";
            var vm = await phone.OpenAsync<BasicConditionSettingPageViewModel>(v => v.ScrollIsVisible);
            bool guide = vm.EntScreenData.GuideNotice;

            // The user turns the guide notice switch over (two-way binding) and confirms.
            vm.EntScreenData.GuideNotice = !guide;
            await TapAsync(vm, "Confirm");
            await WaitUntilAsync(() => { lock (received) return received.Any(l => l.Contains("AI-116")); });

            // A restart: a new app with an empty data store reads the settings again (AI-115).
            var again = StartPhone();
            again.Store.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS008";
            var reopened = await again.OpenAsync<BasicConditionSettingPageViewModel>(v => v.ScrollIsVisible);
            Assert.Equal(!guide, reopened.EntScreenData.GuideNotice);
        }
        finally
        {
            ApiServer.ApiHost.Log = null;
        }
    }

    #endregion

    #region DSAJS105 経路検索結果

    [Fact]
    public async Task RouteSearchShowsTheServersTrainsBetweenTheStationsAfterTheTimeAndGoesOnToTheTicket()
    {
        var phone = StartPhone();
        // The search conditions DSAJS102 stores before it opens the results: 東京 → 仙台, 1 adult, tomorrow from 8:00.
        string from = DateTime.Today.AddDays(1).AddHours(8).ToString("yyyyMMddHHmmss");
        phone.Store.SetDataStore(new DtaPHCond { Adult = 1, Child = 0, JEkiCd = "1001", JEkiMei = "東京", KEkiCd = "1007", KEkiMei = "仙台", JousyaTimeOfUse = from, HcKbn = "0", KansenFlg = true, ZairaiFlg = true, TicketOnlyFlg = false, KiboCnt = 3 });
        var screen = phone.Store.GetDataStore<DtaScrStt>();
        screen.OperationMode = "1";
        screen.RoundTripKbn = "1";
        screen.TransitionParent = "DSAJS102";

        var vm = await phone.OpenAsync<RouteSearchResultPageViewModel>(v => v.EntityResultData?.EntityPaths?.Count > 0);
        Assert.All(vm.EntityResultData.EntityPaths, path =>
        {
            Assert.Equal(("東京", "仙台"), (path.Sections.First().DepStation, path.Sections.Last().DestStation));
            Assert.True(string.CompareOrdinal(path.DateTimeOfUse, from) >= 0);
        });

        // 「きっぷ・座席の種類選択へ進む」 of the first route opens the next screen (DSAJS107), which prices the
        // picked train (AI-301).
        var received = new List<string>();
        ApiServer.ApiHost.Log = line => { lock (received) received.Add(line); };
        try
        {
            // The button sits in the card's route area, which a guidance message replaces.
            var picked = vm.EntityResultData.EntityPaths.First(path => path.IsVisiableRouteInformationArea && path.IsVisiableTicket);
            Assert.Equal("きっぷ・座席の種類選択へ進む", picked.ProceedToTicketText);
            vm.TicketCommand.Execute(picked);
            await WaitUntilAsync(() => { lock (received) return received.Any(l => l.Contains("AI-301")); });
            Assert.Equal(picked.Sections[0].StrainTrainNumber, phone.Store.GetDataStore<DtaTRList>().Sections[0].TrainNo.ToString());
            // A one-way ride hands its search over as the outbound leg (what 107 and 108 read).
            Assert.Equal("1001", phone.Store.GetDataStore<DtaOBCond>().Obcond?.JEkiCd);
            Assert.NotNull(phone.Store.GetDataStore<DtaOBRslt>().Obrslt);
            // and DSAJS107 opens on them.
            await WaitUntilAsync(() => phone.Top.BindingContext is EquipmentCommodityPageViewModel);
        }
        finally
        {
            ApiServer.ApiHost.Log = null;
        }
    }

    #endregion

    #region DSAJS114 早期予約のご案内

    [Fact]
    public async Task EarlyReservationGuideContinuesTheApplicationAsAnEarlyReservation()
    {
        var phone = StartPhone();
        phone.Store.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS005";
        var vm = await phone.OpenAsync<EarlyReservationGuidePageViewModel>(v => v.PageIsVisible);

        await TapAsync(vm, "ContinueApply");
        var screen = phone.Store.GetDataStore<DtaScrStt>();
        await WaitUntilAsync(() => screen.TransitionParent == "DSAJS114");
        Assert.Equal(EnumProccessor.EnumToString(eReservationKbn.EarlyReservation), screen.ReservationKbn);
    }

    #endregion

    #region DSAJS104 乗車日選択

    [Fact]
    public async Task DateSettingReturnsTheBoardingDatePickedOnTheCalendar()
    {
        var phone = StartPhone();
        // As DSAJS102's boarding-date button opens it for a new application.
        var screen = phone.Store.GetDataStore<DtaScrStt>();
        screen.OperationMode = "1";
        screen.TransitionParent = "DSAJS102";
        screen.CalenderSelect = EnumProccessor.EnumToString(eCalendarSelection.BoardingDateOutbound);
        var vm = await phone.OpenAsync<DateSettingPageViewModel>(v => v.EntScreenData?.MonthInfoList?.GetAllDayInfoList().Any(d => d.IsEnabled) == true);

        // The finger on a day of the calendar: the day turns selected and tells the screen.
        var day = vm.EntScreenData.MonthInfoList.GetAllDayInfoList().Where(d => d.IsEnabled).Skip(1).First();
        day.IsSelected = true;
        vm.DaySelectChangedCommand.Execute(day);
        await TapAsync(vm, DateSettingPageViewModel.BTN_PARAM_DECISION);

        await WaitUntilAsync(() => screen.TransitionParent == "DSAJS104");
        Assert.Equal(day.Date.ToString("yyyyMMdd"), screen.SelectRideDate);
    }

    #endregion

    #region DSAJS102 日時変更

    [Fact]
    public async Task DateTimeChangeSearchesTheBookedSectionAgainAtTheNewTime()
    {
        var phone = StartPhone();
        // The booked reservation DSAJS203 changes: 東京 → 仙台, 1 adult, tomorrow 8:00.
        string day = DateTime.Today.AddDays(1).ToString("yyyyMMdd");
        phone.Store.GetDataStore<DtaNadtil>().Reservations = new[]
        {
            new NADtilReservation { KiboNo = 1, OfukuKbn = "1", DepartEki = "東京", DepartEkiCd = "1001", ArrivalEki = "仙台", ArrivalEkiCd = "1007",
                DateTimeOfUse = day + "080000", NumOfPassengers = new NumOfPassengers { AdultCnt = 1 } },
        };
        var screen = phone.Store.GetDataStore<DtaScrStt>();
        screen.OperationMode = "5";
        screen.TransitionParent = "DSAJS203";
        var vm = await phone.OpenAsync<DateTimeChangePageViewModel>(v => !string.IsNullOrEmpty(v.BindingEntity.RideDateAndMode));
        Assert.Equal(("東京", "仙台"), (vm.BindingEntity.OneWayRoundTripDepartureStation, vm.BindingEntity.OneWayRoundTripDestinationStation));

        vm.BindingEntity.RideTimePicker = new TimeSpan(10, 0, 0);
        await TapAsync(vm, "btnSearchTrain");
        await WaitUntilAsync(() => phone.Top.BindingContext is RouteSearchResultPageViewModel);
        var condition = phone.Store.GetDataStore<DtaPHCond>();
        Assert.Equal(("1001", "1007", day + "100000", 1), (condition.JEkiCd, condition.KEkiCd, condition.JousyaTimeOfUse, condition.Adult));
    }

    #endregion

    #region DSAJS111 大人の休日倶楽部会員番号入力

    [Fact]
    public async Task HolidayClubNumberOfTheWrongLengthShowsTheAppsMessageAndAGoodOneIsKeptForTheCheck()
    {
        var phone = StartPhone();
        // A new application of 2 adults, reached from the confirmation screen.
        var screen = phone.Store.GetDataStore<DtaScrStt>();
        screen.OperationMode = "1";
        screen.ReservationKbn = "0";
        screen.TransitionParent = "DSAJS112";
        var booking = phone.Store.GetDataStore<DtaRSRslt>();
        booking.NumOfPassengers = new NumOfPassengers { AdultCnt = 2 };
        booking.RouteInfos = new[] { new RSRsltRouteInfo { OfukuKbn = "1", Sections = new[] { new RSRsltSection { DepartYYMMDD = DateTime.Today.AddDays(1).ToString("yyyyMMdd") } } } };
        var vm = await phone.OpenAsync<InputAdultHolidayClubMembershipNumberPageViewModel>(v => v.PageIsVisible);
        Assert.True(vm.BindingEntity.IsVisibleTwo);

        vm.BindingEntity.EntryFieldTextOne = "1234567";
        vm.BindingEntity.EntryFieldTextTwo = "12345";
        await TapAsync(vm, "AdvanceToNext");
        Assert.True(vm.BindingEntity.IsVisibleErrorTwo);
        Assert.False(vm.BindingEntity.IsVisibleErrorOne);
        Assert.Equal(string.Format(phone.Store.GetDataStore<CommentSetting>().GetCommentStore("010079"), "2人目"), vm.BindingEntity.TextErrorTwo);

        // Good numbers go on to the membership check with the confirmation screen (AI-306 there).
        vm.BindingEntity.EntryFieldTextTwo = "7654321";
        await TapAsync(vm, "AdvanceToNext");
        await WaitUntilAsync(() => screen.TransitionParent == "DSAJS111");
        Assert.False(vm.BindingEntity.IsVisibleErrorTwo);
        Assert.Equal(new[] { "1234567", "7654321" }, phone.Store.GetDataStore<DtaOKKchk>().OtokyuKaiinNos.Select(x => x.OtokyuKaiinNo));
    }

    #endregion

    #region DSAJS106 事前受付・夜間受付のご案内

    [Fact]
    public async Task SubscriptionGuideShowsTheNightReceptionGuideAndContinuesToTheTicketChoice()
    {
        var phone = StartPhone();
        // A route picked at night on DSAJS105: a night reservation of an e-ticket.
        var screen = phone.Store.GetDataStore<DtaScrStt>();
        screen.OperationMode = "1";
        screen.ReservationKbn = EnumProccessor.EnumToString(eReservationKbn.NightReservation);
        screen.TicketType = "0";
        screen.TransitionParent = "DSAJS105";
        var vm = await phone.OpenAsync<AdvanceSubscriptionGuidePageViewModel>(v => v.GuideView != null);
        Assert.IsType<NightReceptionPage>(vm.GuideView);

        await TapAsync(vm, "ContinueApply");
        await WaitUntilAsync(() => screen.TransitionParent == "DSAJS106");
    }

    #endregion

    #region DSAJS109 号車の変更

    [Fact]
    public async Task CarChoiceListsTheTrainsCarsAndKeepsThePickedCarForTheSeatMap()
    {
        var phone = StartPhone();
        // As the seat map (DSAJS108) opens it: はやぶさ100 from 東京 tomorrow, reserved seats.
        var screen = phone.Store.GetDataStore<DtaScrStt>();
        screen.OperationMode = "1";
        screen.TransitionParent = "DSAJS108";
        phone.Store.GetDataStore<DtaIQStmp>().Trains = new[]
        {
            new IQStmpTrain { TrainNo = 100, TrainName = "はやぶさ", Joge = "1", JekiCd = "1001", KekiCd = "1007", Josha = DateTime.Today.AddDays(1).ToString("yyyyMMdd") + "0600", SetsubiSbt = "3", GoshaNo = 1 },
        };
        var vm = await phone.OpenAsync<SelectCarPageViewModel>(v => v.EntScreenData?.RouteTrains?.Count > 0);

        var car = vm.EntScreenData.RouteTrains.Last(c => c.STMapList != null && c.IsEnabledCarSelection);
        Assert.NotEqual(1, car.STMapList.GoshaNo);
        vm.CarSelectionCommand.Execute(car);
        await WaitUntilAsync(() => screen.TransitionParent == "DSAJS109");
        Assert.Equal(car.STMapList.GoshaNo, phone.Store.GetDataStore<DtaIQStmp>().Trains[0].GoshaNo);
    }

    #endregion

    #region DSAJS110 座席種別の選択

    [Fact]
    public async Task SeatTypeChoiceOffersOnePassengerTheSeatOptionsOfTheTrain()
    {
        var phone = StartPhone();
        // As DSAJS105 and DSAJS107 leave it for an advance application (事前申込, ReservationKbn 1):
        // one adult, はやぶさ100 東京→仙台 tomorrow, reserved seats.
        var last = new Lastsearchcond();
        foreach (var column in typeof(Lastsearchcond).GetProperties().Where(p => p.PropertyType == typeof(string)))
        {
            column.SetValue(last, "");
        }
        (last.Opmode, last.Adultcnt, last.Childcnt) = ("1", "1", "0");
        phone.Db.SetDataTable(new List<Lastsearchcond> { last });
        var screen = phone.Store.GetDataStore<DtaScrStt>();
        screen.OperationMode = "1";
        screen.ReservationKbn = "1";
        screen.RoundTripKbn = "1";
        screen.OrderHope = "1";
        screen.TransitionParent = "DSAJS107";
        phone.Store.GetDataStore<DtaFOBTlt>().Fobtlt = new DtaTRList { Adult = 1, Child = 0 };
        string ride = DateTime.Today.AddDays(1).ToString("yyyyMMdd");
        phone.Store.GetDataStore<DtaOBCond>().Obcond = new DtaPHCond { JEkiMei = "東京", KEkiMei = "仙台", JEkiCd = "1001", KEkiCd = "1007" };
        phone.Store.GetDataStore<DtaOBRslt>().Obrslt = new DtaPHRslt();
        phone.Store.GetDataStore<DtaFOBItm>().Fobitm = new DtaItems
        {
            DateTimeOfUse = ride + "0600",
            DateTimeOfArrival = ride + "0731",
            ExTickets = new[] { new ItemsExTicket() },
            Sections = new[]
            {
                new ItemsSection
                {
                    JEkkiCd = "1001", KEkiCd = "1007", Joge = "1", TrainName = "はやぶさ", TrainNo = 100,
                    DateTimeOfUse = ride + "0600", DateTimeOfArrival = ride + "0731",
                    Facilities = new[] { new ItemsFacility { SeShubetu = "3" } },
                },
            },
        };
        var vm = await phone.OpenAsync<SeatTypeSelectionPageViewModel>(v => v.EntScreenData?.BoundingRosenArea1 != null);

        // The seat request (AI-305) names the train, and one passenger is offered 「おまかせ」 (chosen),
        // window or aisle, not the group options.
        Assert.Equal(100, phone.Store.GetDataStore<DtaIQStmp>().Trains.Single().TrainNo);
        var area = vm.EntScreenData.BoundingRosenArea1;
        Assert.True(area.LeaveItButtonIsVisible && area.LeaveItButtonIsSelected);
        Assert.True(area.WindowSideButtonIsVisible && area.PassageSideButtonIsVisible);
        Assert.False(area.LimitedAdjacentButtonIsVisible);

        // 「申込内容を確認する」 writes the seat request of the booking (DtaRSRute) for the confirmation (DSAJS112;
        // that screen is not in this test's phone, so the app stops at opening it).
        await TapAsync(vm, SeatTypeSelectionPageViewModel.EVENT_PARAMETER_BTN_CONFIRM);
        await WaitUntilAsync(() => screen.TransitionParent == "DSAJS110");
        var request = phone.Store.GetDataStore<DtaRSRute>();
        Assert.Equal(1, request.NumOfPassengers.AdultCnt);
        Assert.Equal(("1001", "1007"), (request.RouteInfos.Single().departEkiCd, request.RouteInfos.Single().ArrivalEkiCd));
    }

    #endregion
}
