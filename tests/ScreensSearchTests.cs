/*
 * Drives the search-side screens end to end on the simulated phone. Each test first calls
 * StartToTabs. It then either taps its way from Home, or fills the app's stores inside Open so
 * that the screen under test opens on that data. Shown<T> is how the tests get a screen's view
 * model once a condition on it holds. The asserts check both what the screen shows
 * (_phone.Look().Text) and what the view models and stores hold afterwards. Every
 * Assert.Null(_phone.Do(...)) treats a null reply as the phone command having been carried out.
 */
using Xunit;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS007;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS103;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS104;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS106;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS110;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS111;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS114;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS106;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.Tests;

// Screens DSAJS007, 102-106, 110, 111, 114 (109 is in ScreensTicketTests' change of a booking): each job in
// the app as the phone starts it, each screen reached from the app's start, or opened through App's NavigationService
// as the screen before it opens it.
[Collection("Application")]
public class ScreensSearchTests : AppOnThePhone
{
    /// <summary>
    /// Computed once per test instance in the yyyyMMdd form the server uses, so it can be used
    /// as-is for DepartYYMMDD or prefixed to an HHmm time.
    /// </summary>
    private readonly string _tomorrow = DateTime.Today.AddDays(1).ToString("yyyyMMdd");

    #region DSAJS102 新規申込 / DSAJS103 駅名検索 / DSAJS104 乗車日選択 / DSAJS105 経路検索結果

    [Fact]
    public void ANewApplicationSearchesTheStationAndDayPickedOn103And104AndListsTheServersTrains()
    {
        StartToTabs();
        Tap("RegularReservation");
        // The member's usual section (basic settings, AI-115).
        Assert.True(_phone.WaitFor(() => _phone.Look().Find("btnDepartureStation")?.Text == "東京", Wait), _phone.Look().Text);

        // Opens the station search; the typed character filters the candidates, and the station is
        // then tapped by its text.
        Tap("btnDestinationStation");
        Shown<StationNameSearchPageViewModel>();
        Assert.Null(_phone.Do("type 駅名を入力してください 新"));
        Tap("新潟");
        Assert.True(_phone.WaitFor(() => _phone.Look().Find("btnDestinationStation")?.Text == "新潟", Wait), _phone.Look().Text);

        // The day after tomorrow on the calendar, from 8:00.
        var day = DateTime.Today.AddDays(2);
        Tap("btnBoardingDate");
        // Calendar cells are plain views with a tap gesture, not buttons, so the cell is found by
        // the DayInfo carried as its first TapGestureRecognizer's CommandParameter.
        Tap(TargetNumber(t => (t.Element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault()?.CommandParameter is DayInfo d && d.Date == day));
        Tap("BtnDecision_Clicked");
        // The label is matched without leading zeros, e.g. the 2nd of March must appear as 3月2日.
        Assert.True(_phone.WaitFor(() => _phone.Look().Find("btnBoardingDate")?.Text.Contains($"{day.Month}月{day.Day}日") == true, Wait), _phone.Look().Text);
        Tap("BtnTimePicker");
        // The time picker has no fixed key, so it is addressed by the target number of the first
        // TimePicker on the screen.
        Assert.Null(_phone.Do($"type {TargetNumber(t => t.Element is TimePicker)} 08:00"));
        Tap("OK");

        Tap("btnSearchTrain");
        // The condition demands at least one path, because Assert.All below passes on an empty
        // list and would otherwise prove nothing.
        var routes = Shown<RouteSearchResultPageViewModel>(v => v.EntityResultData?.EntityPaths?.Count > 0);
        Assert.All(routes.EntityResultData.EntityPaths, path =>
        {
            // Only the ends of each path are compared, so paths with a change of train in between
            // still pass.
            Assert.Equal(("東京", "新潟"), (path.Sections.First().DepStation, path.Sections.Last().DestStation));
            // Both strings are fixed-width yyyyMMddHHmmss, so an ordinal compare orders them as
            // times. For example, day+"093000" against day+"080000" is positive, which means the
            // departure is at or after 08:00.
            Assert.InRange(string.CompareOrdinal(path.DateTimeOfUse, day.ToString("yyyyMMdd") + "080000"), 0, int.MaxValue);
            // Bounds the result from above: a path on a later day passes the check before this one
            // but fails here.
            Assert.StartsWith(day.ToString("yyyyMMdd"), path.DateTimeOfUse);
        });
    }

    #endregion

    #region DSAJS007 基本設定

    [Fact]
    public void BasicSettingsConfirmedOnDSAJS007AreReadBackFromTheServer()
    {
        StartToTabs();
        Tap("MenuButton");
        Tap("btnAppSetting");
        // ScrollIsVisible is awaited so that the settings have been loaded before the switch value
        // is read.
        var vm = Shown<BasicConditionSettingPageViewModel>(v => v.ScrollIsVisible);
        bool guide = vm.EntScreenData.GuideNotice;

        // The user turns the guide notice switch over (two-way binding) and confirms (AI-116).
        _phone.Ui.Invoke(() => vm.EntScreenData.GuideNotice = !guide);
        Tap("Confirm");
        Tap("OK");
        // Opened again, the screen reads the member's settings from the server.
        Tap("btnAppSetting");
        // v != vm requires a new view model instance, so the value checked is the one read back,
        // not the object edited above.
        Assert.Equal(!guide, Shown<BasicConditionSettingPageViewModel>(v => v != vm && v.ScrollIsVisible).EntScreenData.GuideNotice);
    }

    #endregion

    #region DSAJS114 早期予約のご案内

    [Fact]
    public void EarlyReservationGuideContinuesTheApplicationAsAnEarlyReservation()
    {
        StartToTabs();
        // Home's 早期予約の申込 (hidden by this server's settings, see the README).
        _phone.Ui.Invoke(() => ((ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005.HomePageViewModel)App.NavigationService.GetTabPageObject(0)).ExecuteCommand.Execute("SokiReservation"));
        Shown<EarlyReservationGuidePageViewModel>(v => v.PageIsVisible);

        Tap("ContinueApply");
        // Both the store's TransitionParent and the page on top must match before the reservation
        // kind is checked.
        Assert.True(_phone.WaitFor(() => Store<DtaScrStt>().TransitionParent == "DSAJS114" && _phone.Look().Top is ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS102.ReservationPage, Wait), _phone.Look().Text);
        // ReservationKbn holds the string form of the enum, so the expected value goes through the
        // same EnumProccessor conversion.
        Assert.Equal(EnumProccessor.EnumToString(eReservationKbn.EarlyReservation), Store<DtaScrStt>().ReservationKbn);
    }

    #endregion

    #region DSAJS111 大人の休日倶楽部会員番号入力

    [Fact]
    public void HolidayClubNumberOfTheWrongLengthShowsTheAppsMessageAndAGoodOneIsKeptForTheCheck()
    {
        StartToTabs();
        // A new application of 2 adults, reached from the confirmation screen.
        var vm = Open<InputAdultHolidayClubMembershipNumberPageViewModel>(() =>
        {
            // Two adults make the screen show a second entry field, and IsVisibleTwo is awaited so
            // that it exists before it is filled.
            var screen = Store<DtaScrStt>();
            (screen.OperationMode, screen.ReservationKbn, screen.TransitionParent) = ("1", "0", "DSAJS112");
            var booking = Store<DtaRSRslt>();
            booking.NumOfPassengers = new NumOfPassengers { AdultCnt = 2 };
            booking.RouteInfos = new[] { new RSRsltRouteInfo { OfukuKbn = "1", Sections = new[] { new RSRsltSection { DepartYYMMDD = _tomorrow } } } };
        }, v => v.PageIsVisible && v.BindingEntity.IsVisibleTwo);

        // The first number has seven digits and the second only five, so exactly one field is
        // wrong.
        _phone.Ui.Invoke(() => (vm.BindingEntity.EntryFieldTextOne, vm.BindingEntity.EntryFieldTextTwo) = ("1234567", "12345"));
        Tap("AdvanceToNext");
        // The message template is filled with 2人目, so it names the second passenger;
        // IsVisibleErrorOne stays false for the good first number.
        string message = string.Format(Store<CommentSetting>().GetCommentStore("010079"), "2人目");
        Assert.True(_phone.WaitFor(() => vm.BindingEntity.IsVisibleErrorTwo && _phone.Look().Text.Contains(message), Wait));
        Assert.False(vm.BindingEntity.IsVisibleErrorOne);

        // Good numbers go on to the membership check with the confirmation screen (AI-306 there).
        _phone.Ui.Invoke(() => vm.BindingEntity.EntryFieldTextTwo = "7654321");
        Tap("AdvanceToNext");
        Assert.True(_phone.WaitFor(() => Store<DtaScrStt>().TransitionParent == "DSAJS111", Wait));
        // Both numbers are kept in entry order for the membership check.
        Assert.Equal(new[] { "1234567", "7654321" }, Store<DtaOKKchk>().OtokyuKaiinNos.Select(x => x.OtokyuKaiinNo));
    }

    #endregion

    #region DSAJS106 事前受付・夜間受付のご案内

    [Fact]
    public void SubscriptionGuideShowsTheNightReceptionGuideAndContinuesToTheTicketChoice()
    {
        StartToTabs();
        // A route picked at night on DSAJS105: a night reservation of an e-ticket.
        var vm = Open<AdvanceSubscriptionGuidePageViewModel>(() =>
        {
            var screen = Store<DtaScrStt>();
            (screen.OperationMode, screen.TicketType, screen.TransitionParent) = ("1", "0", "DSAJS105");
            screen.ReservationKbn = EnumProccessor.EnumToString(eReservationKbn.NightReservation);
        }, v => v.GuideView != null);
        // Because the reservation kind is set to night reservation, NightReceptionPage is expected
        // as the guide.
        Assert.IsType<NightReceptionPage>(vm.GuideView);

        Tap("ContinueApply");
        Assert.True(_phone.WaitFor(() => Store<DtaScrStt>().TransitionParent == "DSAJS106", Wait));
    }

    #endregion

    #region DSAJS110 座席種別の選択

    [Fact]
    public void SeatTypeChoiceOffersOnePassengerTheSeatOptionsOfTheTrain()
    {
        StartToTabs();
        // As DSAJS105 and DSAJS107 leave it for an advance application (事前申込, ReservationKbn 1):
        // one adult, はやぶさ100 東京→仙台 tomorrow, reserved seats.
        var vm = Open<SeatTypeSelectionPageViewModel>(() =>
        {
            var last = new Lastsearchcond();
            // Every string column of the row is set to "" first, so that no column is left null.
            // After that, only the mode and the passenger counts are given real values.
            foreach (var column in typeof(Lastsearchcond).GetProperties().Where(p => p.PropertyType == typeof(string)))
            {
                column.SetValue(last, "");
            }
            (last.Opmode, last.Adultcnt, last.Childcnt) = ("1", "1", "0");
            // The row is written as the local database's last-search condition, which the seat
            // screen reads alongside the stores below.
            App.localDataBase.SetDataTable(new List<Lastsearchcond> { last });
            var screen = Store<DtaScrStt>();
            (screen.OperationMode, screen.ReservationKbn, screen.RoundTripKbn, screen.OrderHope, screen.TransitionParent) = ("1", "1", "1", "1", "DSAJS107");
            Store<DtaFOBTlt>().Fobtlt = new DtaTRList { Adult = 1, Child = 0 };
            Store<DtaOBCond>().Obcond = new DtaPHCond { JEkiMei = "東京", KEkiMei = "仙台", JEkiCd = "1001", KEkiCd = "1007" };
            Store<DtaOBRslt>().Obrslt = new DtaPHRslt();
            Store<DtaFOBItm>().Fobitm = new DtaItems
            {
                DateTimeOfUse = _tomorrow + "0600",
                DateTimeOfArrival = _tomorrow + "0731",
                ExTickets = new[] { new ItemsExTicket() },
                Sections = new[]
                {
                    new ItemsSection
                    {
                        // A single section with a single facility is given, so the seat request
                        // can only name train 100.
                        JEkkiCd = "1001", KEkiCd = "1007", Joge = "1", TrainName = "はやぶさ", TrainNo = 100,
                        DateTimeOfUse = _tomorrow + "0600", DateTimeOfArrival = _tomorrow + "0731",
                        Facilities = new[] { new ItemsFacility { SeShubetu = "3" } },
                    },
                },
            };
        }, v => v.EntScreenData?.BoundingRosenArea1 != null);

        // The seat request (AI-305) names the train, and one passenger is offered 「おまかせ」 (chosen),
        // window or aisle, not the group options.
        Assert.Equal(100, Store<DtaIQStmp>().Trains.Single().TrainNo);
        var area = vm.EntScreenData.BoundingRosenArea1;
        // For one passenger the "leave it" option is both offered and preselected, while the
        // adjacent-seats option for groups is hidden.
        Assert.True(area.LeaveItButtonIsVisible && area.LeaveItButtonIsSelected);
        Assert.True(area.WindowSideButtonIsVisible && area.PassageSideButtonIsVisible);
        Assert.False(area.LimitedAdjacentButtonIsVisible);

        // 「申込内容を確認する」 writes the seat request of the booking (DtaRSRute) for the confirmation (DSAJS112).
        Tap(SeatTypeSelectionPageViewModel.EVENT_PARAMETER_BTN_CONFIRM, () => Store<DtaScrStt>().TransitionParent == "DSAJS110");
        var request = Store<DtaRSRute>();
        Assert.Equal(1, request.NumOfPassengers.AdultCnt);
        // The stations of the request are checked by code, matching the 1001/1007 pair given to
        // the search condition.
        Assert.Equal(("1001", "1007"), (request.RouteInfos.Single().departEkiCd, request.RouteInfos.Single().ArrivalEkiCd));
    }

    #endregion
}
