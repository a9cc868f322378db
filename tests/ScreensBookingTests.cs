using Xunit;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS112;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS113;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.Tests;

// Screens DSAJS107, 108, 112, 113: the booking, the app started as the phone starts it (PhoneHost),
// talking to the ApiServer on a loopback port; then the rules the booking rests on.
[Collection("Application")]
public class ScreensBookingTests : AppOnThePhone
{
    /// <summary>
    /// DSAJS102's search (東京 → 仙台 tomorrow from 5:00, a new one-way application) shown on DSAJS105, whose
    /// 「きっぷ・座席の種類選択へ進む」 of the first route opens DSAJS107; waits until 107 shows its products.
    /// </summary>
    private EquipmentCommodityPageViewModel ChooseFirstTrain(int aAdults)
    {
        _phone.Settle(1500);
        var routes = Open<RouteSearchResultPageViewModel>(() =>
        {
            App.localDataStore.SetDataStore(new DtaPHCond
            {
                Adult = aAdults, Child = 0, JEkiCd = "1001", JEkiMei = "東京", KEkiCd = "1007", KEkiMei = "仙台", HcKbn = "0",
                JousyaTimeOfUse = DateTime.Today.AddDays(1).ToString("yyyyMMdd") + "050000", KansenFlg = true, ZairaiFlg = true, TicketOnlyFlg = false, KiboCnt = 3,
            });
            var screen = Store<DtaScrStt>();
            // 新規申し込み (Home) of a one-way ride (DSAJS102).
            screen.BusinessKbn = "1";
            screen.ReservationKbn = "0";
            screen.OperationMode = "1";
            screen.RoundTripKbn = "1";
            screen.TransitionParent = "DSAJS102";
        }, v => v.EntityResultData?.EntityPaths?.Count > 0);
        _phone.Ui.Invoke(() => routes.TicketCommand.Execute(routes.EntityResultData.EntityPaths.First(path => path.IsVisiableTicket)));
        var products = Shown<EquipmentCommodityPageViewModel>(v => v.EntScreenData?.RouteInformationAreaInfo != null);
        _phone.Settle();
        return products;
    }

    private Page Top => _phone.App.MainPage.Navigation.NavigationStack.Last();

    /// <summary>Whether the button (by CommandParameter, name or text) is on the screen and can be tapped.</summary>
    private bool CanTap(string aKey)
    {
        return _phone.Ui.Invoke(() => _phone.Look().Find(aKey)?.Element is VisualElement { IsEnabled: true });
    }

    /// <summary>DSAJS107: taps the first product frame (its price) that can be chosen.</summary>
    private void ChooseFirstProduct(EquipmentCommodityPageViewModel aVm)
    {
        Tap(TargetNumber(t => t.Element is Button { IsEnabled: true, BindingContext: RouteInformationAreaEntity.FacilityInfo.WakuInfo }));
        Assert.True(_phone.WaitFor(() => CanTap("btnSeatSelection"), Wait));
    }

    /// <summary>DSAJS107 → 「座席を選択する」 → DSAJS108 with the car's seats from the server.</summary>
    private SeatMapPageViewModel OpenSeatMap()
    {
        Tap("btnSeatSelection");
        var map = Shown<SeatMapPageViewModel>(v => v.EntScreenData?.SeatMapEntity?.cSeatss?.Count > 0);
        _phone.Settle();
        return map;
    }

    private static List<SeatMapEntity.cSeats.Seki> SeatsOf(SeatMapPageViewModel aMap)
    {
        return aMap.EntScreenData.SeatMapEntity.cSeatss.SelectMany(b => new[] { b.aSeki, b.bSeki, b.cSeki, b.dSeki, b.eSeki, b.fSeki }).ToList();
    }

    /// <summary>DSAJS108: taps the first aCount vacant seats (strSeki "2"; "1" is taken) and returns their texts ("1A"...).</summary>
    private List<string> ChooseVacantSeats(SeatMapPageViewModel aMap, int aCount)
    {
        var seats = SeatsOf(aMap).Where(x => x.strSeki == "2").Take(aCount).ToList();
        Assert.Equal(aCount, seats.Count);
        foreach (var seki in seats)
        {
            // The seat's button shows its number and letter, e.g. 「1A」.
            Assert.Null(_phone.Do("tap " + seki.strSeatText));
            _phone.Settle(300);
        }
        return seats.Select(x => x.strSeatText).ToList();
    }

    /// <summary>DSAJS108 「決定」 → DSAJS112 showing the booking that AI-401 made.</summary>
    private ConfirmSubscriptionPageViewModel Decide()
    {
        Assert.True(CanTap("btnNextOrDecision"));
        Tap("btnNextOrDecision");
        var confirmation = Shown<ConfirmSubscriptionPageViewModel>(v => v.EntScreenData?.ConfirmSubscriptionList?.Count > 0);
        _phone.Settle();
        return confirmation;
    }

    /// <summary>From the tabs to DSAJS112 with two adults on two chosen seats; returns the seats' texts.</summary>
    private List<string> BookTwoSeatsUpToTheConfirmation()
    {
        var products = ChooseFirstTrain(2);
        ChooseFirstProduct(products);
        var seats = ChooseVacantSeats(OpenSeatMap(), 2);
        Decide();
        return seats;
    }

    /// <summary>DSAJS112 「この内容で確定する」 with the card's security code → DSAJS113.</summary>
    private ReservationCompletePageViewModel ConfirmWithSecurityCode()
    {
        Assert.Null(_phone.Do("type セキュリティコード 123"));
        Tap("この内容で確定する");
        var completion = Shown<ReservationCompletePageViewModel>(v => v.EntScreenData?.IsNormalView == true);
        _phone.Settle();
        return completion;
    }

    #region DSAJS107 設備・商品選択

    [Fact]
    public void ProductSelectionPricesTheChosenTrainAndOffersTheSeatMapOnceAProductIsChosen()
    {
        StartToTabs();
        var vm = ChooseFirstTrain(2);
        string shown = _phone.Look().Text;
        Assert.Contains("東京", shown);
        Assert.Contains("仙台", shown);
        Assert.Contains("大人2名", shown);
        // The chosen train with its seat kinds and their prices (AI-301).
        Assert.Contains("はやぶさ", shown);
        Assert.Contains("指定席", shown);
        Assert.Matches(@"[0-9,]+円", shown);
        // Nothing chosen yet: no total, and the seat selection cannot be opened.
        Assert.DoesNotContain("合計", shown);
        Assert.False(CanTap("btnSeatSelection"));

        ChooseFirstProduct(vm);
        Assert.Matches(@"合計[0-9,]+円", _phone.Look().Text);

        // 「戻る」 goes back to the search result (DSAJS105), which shows its routes again.
        Tap("btnBack");
        Shown<RouteSearchResultPageViewModel>(v => v.EntityResultData?.EntityPaths?.Count > 0);
    }

    #endregion

    #region DSAJS108 座席表

    [Fact]
    public void SeatMapShowsTheServersSeatsAndTakesAsManySeatsAsPassengers()
    {
        StartToTabs();
        ChooseFirstProduct(ChooseFirstTrain(2));
        var map = OpenSeatMap();
        string shown = _phone.Look().Text;
        Assert.Contains("指定が必要な座席数：2", shown);
        // The server's car: some seats taken ("1"), most vacant ("2").
        var seats = SeatsOf(map);
        Assert.Contains(seats, x => x.strSeki == "1");
        Assert.Contains(seats, x => x.strSeki == "2");
        Assert.False(CanTap(seats.First(x => x.strSeki == "1").strSeatText));
        Assert.True(CanTap(seats.First(x => x.strSeki == "2").strSeatText));
        Assert.False(CanTap("btnNextOrDecision"));

        ChooseVacantSeats(map, 2);
        // Two passengers, two seats: a third one is not taken.
        var third = SeatsOf(map).First(x => x.strSeki == "2" && !x.IsSelected);
        Assert.Null(_phone.Do("tap " + third.strSeatText));
        _phone.Settle(300);
        Assert.False(third.IsSelected);
        Assert.Equal(2, SeatsOf(map).Count(x => x.IsSelected));
        Assert.True(CanTap("btnNextOrDecision"));
    }

    #endregion

    #region DSAJS112 申込内容確認

    [Fact]
    public void ConfirmationShowsTheChosenSeatsAndTheTotalToPay()
    {
        StartToTabs();
        var seats = BookTwoSeatsUpToTheConfirmation();
        string shown = _phone.Look().Text;
        Assert.Contains("大人2名", shown);
        Assert.Contains("はやぶさ", shown);
        foreach (string seat in seats)
        {
            // "1A" is shown as 「1番」「A席」.
            Assert.Matches($"{seat[..^1]}番\\s+{seat[^1]}席", shown);
        }
        Assert.Contains("合計", shown);
        Assert.True(CanTap("この内容で確定する"));
    }

    [Fact]
    public void ConfirmingWithoutTheSecurityCodeShowsTheAppsMessageAndStays()
    {
        StartToTabs();
        BookTwoSeatsUpToTheConfirmation();
        Tap("この内容で確定する");
        _phone.Settle();
        string message = Store<CommentSetting>().GetCommentStore("018049");
        Assert.False(string.IsNullOrEmpty(message));
        Assert.DoesNotContain("[018049]", message);
        Assert.Contains(message, _phone.Look().Text);
        Assert.IsType<ConfirmSubscriptionPageViewModel>(Top.BindingContext);
        Assert.True(CanTap("この内容で確定する"));
    }

    #endregion

    #region DSAJS113 予約完了

    [Fact]
    public void CompletionShowsTheServersReservationNumberAndTheRide()
    {
        StartToTabs();
        var seats = BookTwoSeatsUpToTheConfirmation();
        ConfirmWithSecurityCode();
        string shown = _phone.Look().Text;
        Assert.Contains("予約が完了しました", shown);
        Assert.Matches("予約番号：E[0-9]+", shown);
        Assert.Contains("東京", shown);
        Assert.Contains("仙台", shown);
        Assert.Matches($"{seats[0][..^1]}番\\s+{seats[0][^1]}席", shown);
    }

    [Fact]
    public void TwoSeatsChosenAreThenTakenOnTheServer()
    {
        StartToTabs();
        var seats = BookTwoSeatsUpToTheConfirmation();
        ConfirmWithSecurityCode();
        Tap("ホームに戻る");

        // The same train again: the seat map the server gives now has both seats taken.
        ChooseFirstProduct(ChooseFirstTrain(1));
        var map = OpenSeatMap();
        Assert.All(seats, seat => Assert.Equal("1", SeatsOf(map).Single(x => x.strSeatText == seat).strSeki));
    }

    #endregion

    #region DSAJS107 お気に入りのかんたん購入

    [Fact]
    public void AFavouritesQuickPurchaseGoesOnToTheSeatMapAndBooks()
    {
        StartToTabs();
        // Home's 新幹線・特急列車の予約: 東京 → 仙台 tomorrow from 5:00, its first train, product and a seat, confirmed.
        Tap("RegularReservation");
        var form = _phone.Ui.Invoke(() => (ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102.ReservationPageViewModel)App.NavigationService.GetTabPageObject(2));
        Assert.True(_phone.WaitFor(() => form.PageIsVisible && form.BindingEntity.IsEnableSearchButton && Mopups.Services.MopupService.Instance.PopupStack.Count == 0, Wait), _phone.Look().Text);
        _phone.Ui.Invoke(() => (form.BindingEntity.RideDateTimeAndMode, form.BindingEntity.RideTime) = (DateTime.Today.AddDays(1), TimeSpan.FromHours(5)));
        Tap("btnSearchTrain");
        Shown<RouteSearchResultPageViewModel>(v => v.EntityResultData?.EntityPaths?.Count > 0);
        Tap(TargetNumber(t => t.Parameter == typeof(RouteInformationDetailAreaViewEntity).FullName));
        ChooseFirstProduct(Shown<EquipmentCommodityPageViewModel>(v => v.EntScreenData?.RouteInformationAreaInfo != null));
        ChooseVacantSeats(OpenSeatMap(), 1);
        Decide();
        ConfirmWithSecurityCode();
        Tap("BtnFavorite");
        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains("お気に入りに登録済み"), Wait));

        // Home's かんたん購入 of that favourite on the day after tomorrow: its train and product are taken, and the seat map opens.
        Tap("BtnBackToHome");
        Tap("かんたん購入");
        var day = DateTime.Today.AddDays(2);
        Tap(TargetNumber(t => (t.Element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault()?.CommandParameter
            is ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar.DayInfo d && d.Date == day));
        Tap("BtnDecision_Clicked");
        var map = Shown<SeatMapPageViewModel>(v => v.EntScreenData?.SeatMapEntity?.cSeatss?.Count > 0);
        _phone.Settle();
        ChooseVacantSeats(map, 1);
        Decide();
        ConfirmWithSecurityCode();
        Assert.Matches("予約番号：E[0-9]+", _phone.Look().Text);
    }

    #endregion
}
