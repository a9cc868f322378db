using System.Net.Http;
using System.Text;
using Mopups.Services;
using PhoneHost;
using Xunit;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Main;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS006;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS008;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS201;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS401;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS008;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using NumOfPassengers = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.NumOfPassengers;
using Reservation = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Reservation;

namespace ZALTETOR.SPApp.Tests;

// Part 004's five tabs and the menu (issue 8): the app started as the phone starts it (PhoneHost), each tab's view
// model talking to the ApiServer on a loopback port; then the rules the tabs rest on.
/// <summary>One ApiServer for the tab tests, with the member's two favourites registered (AI-802) as another
/// device of the member would; it runs until the last test is done, so no app of an earlier test loses it.</summary>
public sealed class TabsServer : IDisposable
{
    public string Root { get; } = ApiServer.ApiHost.Start(0);

    public TabsServer()
    {
        AddFavorite("通勤", "1001", "東京", "1007", "仙台");
        AddFavorite("帰省", "1001", "東京", "1104", "新潟");
    }

    public void Dispose() => ApiServer.ApiHost.Stop();

    private void AddFavorite(string name, string from, string fromName, string to, string toName)
    {
        string body = "{\"apiId\":\"AI-802\",\"params\":[{\"type\":\"ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU.DtuSdfvrt\",\"data\":{\"favoriteDatas\":[{"
            + $"\"favoriteName\":\"{name}\",\"adults\":1,\"childs\":0,\"jEkiCd\":\"{from}\",\"jEkiMei\":\"{fromName}\",\"kEkiCd\":\"{to}\",\"kEkiMei\":\"{toName}\","
            + "\"trainName\":\"やまびこ\",\"trainNo\":51,\"departureTime\":\"0900\",\"arrivalTime\":\"1032\",\"travelClassType\":\"3\"}]}}]}";
        using var client = new HttpClient();
        var answer = client.PostAsync(Root + "api/AI-802", new StringContent(body, Encoding.UTF8, "application/json")).Result;
        Assert.True(answer.IsSuccessStatusCode);
        Assert.Contains("\"status\":0", answer.Content.ReadAsStringAsync().Result);
    }
}

[Collection("Application")]
public class TabsTests : IClassFixture<TabsServer>, IDisposable
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(60);
    private readonly Phone _phone = new Phone(Path.Combine(Path.GetTempPath(), "tabs-" + Guid.NewGuid()));
    private readonly string _root;

    public TabsTests(TabsServer server)
    {
        _root = server.Root;
        MopupService.Instance.PopAllAsync().Wait();
    }

    public void Dispose()
    {
        _phone.Dispose();
        MopupService.Instance.PopAllAsync();
    }

    /// <summary>Starts the app against the ApiServer and waits for the main tabs.</summary>
    private App StartToTabs()
    {
        string ini = Path.GetTempFileName();
        File.WriteAllLines(ini, File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, EkinetSetting.SETTING_FILE_NAME))
            .Select(l => l.StartsWith("LoginURL=") ? "LoginURL=" + _root : l));
        _phone.Start(MauiProgram.CreateMauiApp, app => ((App)app).localDataStore.SetDataStore(new EkinetSetting(ini)));
        // A new phone has not chosen biometric sign-in yet: the app asks once.
        Assert.True(_phone.WaitFor(() => MopupService.Instance.PopupStack.Count > 0 && _phone.Look().Find("いいえ") != null, Wait));
        Assert.Equal((string)null, _phone.Do("tap いいえ"));
        Assert.True(_phone.WaitFor(() => _phone.App.MainPage is NavigationPage { RootPage: ZALTETOR.SPApp.MOBILE.Main.Views.MainPage }, Wait));
        return (App)_phone.App;
    }

    /// <summary>The view model of tab <paramref name="index"/>, or null while the tabs are being made anew.</summary>
    private T Tab<T>(int index) where T : class => _phone.Ui.Invoke(() =>
    {
        try
        {
            return ((App)_phone.App).NavigationService.GetTabPageObject(index) as T;
        }
        catch (Exception)
        {
            return null;
        }
    });

    private void ShowTab(int index)
    {
        // A pop-up (the activity indicator of Home's start-up calls) covers the tab bar.
        Assert.True(_phone.WaitFor(() => _phone.Look().Tabs.IsEnabled && MopupService.Instance.PopupStack.Count == 0, Wait));
        Assert.Equal((string)null, _phone.Do("tab " + index));
        // The tab bar stays disabled for half a second after a change.
        Thread.Sleep(700);
        Assert.True(_phone.WaitFor(() => _phone.Look().Tabs.IsEnabled, Wait));
    }

    [Fact]
    public void HomeShowsTheFavouritesFromTheServerAndItsButtonReachesTheFavouritesTab()
    {
        var app = StartToTabs();

        // AI-801: Home shows the member's favourites in their order, at most MaxtMenuViewFavoritesListNum (5) of them.
        var home = Tab<HomePageViewModel>(0);
        Assert.True(_phone.WaitFor(() => home.BindingFavoriteEntity?.GroupEntity?.Count > 0, Wait));
        var favorites = app.localDataStore.GetDataStore<DtuSdfvrt>().FavoriteDatas.OrderBy(f => f.FavoriteOrder).ToList();
        Assert.Equal(favorites.Take(5).Select(f => f.FavoriteName), home.BindingFavoriteEntity.GroupEntity.Select(g => g.FavoriteGroup_Name));
        Assert.Contains(home.BindingFavoriteEntity.GroupEntity, g => g.FavoriteGroup_Name == "通勤" && g.FavoriteGroup_DateTime == "09:00→10:32");

        Assert.Equal((string)null, _phone.Do("tap GoFavorite"));
        Assert.True(_phone.WaitFor(() => _phone.Look().Tabs.CurrentPage == _phone.Look().Tabs.Children[1], Wait));
    }

    [Fact]
    public void FavouritesTabListsTheMembersFavouritesInTheirOrder()
    {
        StartToTabs();

        ShowTab(1);
        var favorites = Tab<FavoritePageViewModel>(1);
        Assert.True(_phone.WaitFor(() => favorites.EntScreeData?.TrainList?.Any(t => t.FavoriteName == "帰省") == true, Wait));  // AI-801
        var names = favorites.EntScreeData.TrainList.Select(t => t.FavoriteName).ToList();
        Assert.True(names.IndexOf("通勤") < names.IndexOf("帰省"));
        Assert.Equal("東京→新潟", favorites.EntScreeData.TrainList.First(t => t.FavoriteName == "帰省").StationName);
    }

    [Fact]
    public void NewApplicationSearchesTrainsFromTheMembersDefaultStations()
    {
        StartToTabs();
        Assert.True(_phone.WaitFor(() => _phone.Look().Targets.Any(t => t.Parameter == "RegularReservation"), Wait));

        Assert.Equal((string)null, _phone.Do("tap RegularReservation"));
        var reservation = Tab<ReservationPageViewModel>(2);
        Assert.True(_phone.WaitFor(() => reservation?.DisplayedView is ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS102.ReservationNewView
            && reservation.PageIsVisible && reservation.BindingEntity.DepartureStationButtonText == "東京", Wait));         // basic settings (AI-115)
        Assert.Equal("仙台", reservation.BindingEntity.DestinationStationButtonText);

        Thread.Sleep(700);
        Assert.Equal((string)null, _phone.Do("tap btnSearchTrain"));
        Assert.True(_phone.WaitFor(() => _phone.Look().Top is ZALTETOR.SPApp.MOBILE.Views.DSAJS105.RouteSearchResultPage, Wait), _phone.Look().Text);
    }

    [Fact]
    public void ApplicationListTabListsTheApplicationsAndSwitchesToTheUsedOnes()
    {
        StartToTabs();
        ShowTab(3);
        var list = Tab<ReservationListPageViewModel>(3);
        Assert.True(_phone.WaitFor(() => list.PageIsVisible, Wait));                                     // AI-420
        int rows = list.ItineraryBeingAppliedList.Sum(month => month.Count);
        Assert.Equal(list.ListEntity.ItineraryBeingApplied_AllCount, rows);
        Assert.Equal(rows == 0, list.ListEntity.IsVisible_ItineraryBeingApplied_AllNone);
        Assert.Equal(rows > 0, list.ListEntity.IsVisible_ItineraryBeingApplied_List);

        Assert.Equal((string)null, _phone.Do("tap btnEndAndExpand"));
        Assert.True(list.HeaderEntity.EndAndExpand_SelectionLineDisplay_IsVisible);
        Assert.False(list.ListEntity.IsVisible_ItineraryBeingApplied_List);
        Assert.Equal(list.ListEntity.RideCancelledItinerary_AllCount > 0, list.ListEntity.IsVisible_RideCancelledItinerary_List);
    }

    [Fact]
    public void NoticesTabShowsTheNoticesAndMarksTheShownKindRead()
    {
        StartToTabs();
        ShowTab(4);
        var notices = Tab<NotificationPageViewModel>(4);
        Assert.True(_phone.WaitFor(() => notices.PageIsVisible && !string.IsNullOrEmpty(notices.AllUserHtml), Wait));   // AI-601
        Assert.Contains("年末年始の列車運行について", notices.AllUserHtml);
        Assert.True(notices.BindingEntity.IsVisibleAllUserButtonBadge);

        // Turning to the member's own notices marks the broadcast ones, just shown, as read on the server.
        Assert.Equal((string)null, _phone.Do("tap btnIndividual"));
        Assert.True(_phone.WaitFor(() => notices.BindingEntity.IsSelectedIndividualButton && !notices.BindingEntity.IsVisibleAllUserButtonBadge, Wait));
        Assert.Contains("会員情報の確認のお願い", notices.IndividualHtml);                                      // AI-604
    }

    [Fact]
    public void MenuButtonOpensTheMainMenuItsLicenceAndLogsOutBackToTheSplash()
    {
        StartToTabs();
        var home = Tab<HomePageViewModel>(0);
        Assert.True(_phone.WaitFor(() => _phone.Look().Targets.Any(t => t.Parameter == "MenuButton"), Wait), _phone.Look().Text);

        Assert.Equal((string)null, _phone.Do("tap MenuButton"));
        Assert.True(_phone.WaitFor(() => _phone.Look().Top is MainMenuPage, Wait));
        var menu = (MainMenuPageViewModel)_phone.Look().Top.BindingContext;
        Assert.Equal((string)null, _phone.Do("tap btnlicense"));
        Assert.True(menu.VisibleLicense);
        Assert.Contains("MIT License", menu.BindingEntity.licensetext);
        Assert.Equal((string)null, _phone.Do("tap btnBackPage"));
        Assert.True(menu.visibleMenu);

        // Logout (AI-005/AI-152, the member ID sign-out) ends in the splash, which builds the tabs anew.
        Assert.Equal((string)null, _phone.Do("tap btnLogOut"));
        Assert.True(_phone.WaitFor(() => _phone.Look().Find("はい") != null, Wait));
        Assert.Equal((string)null, _phone.Do("tap はい"));
        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains("ログアウトしました"), Wait), _phone.Look().Text);
        Assert.Equal((string)null, _phone.Do("tap OK"));
        Assert.True(_phone.WaitFor(() => Tab<HomePageViewModel>(0) is { } again && again != home
            && _phone.App.MainPage is NavigationPage { RootPage: ZALTETOR.SPApp.MOBILE.Main.Views.MainPage }, Wait), _phone.Look().Text);
    }

    // ---- the rules the tabs rest on ----

    [Fact]
    public void ApplicationHistoryKeepsRefundsAndUnboardedPurchasesOutOfTheList()
    {
        var edit = new BoardingCancellationHistoryInformationEdit();
        Reservation Make(string no, int kippuKbn, string ukeJt, string when) => new Reservation
        {
            YoyakuNo = no, KippuKbn = kippuKbn, UkeJt = ukeJt, ReqUkeNo = "R" + no, DateOfUse = when.Substring(0, 8), TimeOfUse = when.Substring(8),
            DateTimeOfUse = when, DateTimeOfArrival = when, NumOfPassengers = new NumOfPassengers { AdultCnt = 1 },
        };
        edit.MakeListData(new[] { Make("3", 0, "", "20260102090000"), Make("1", 1, "", "20260101090000"), Make("2", 0, "01", "20260101100000"), Make("4", 0, "", "20260101110000") }, null, false);
        edit.DeleteFlagSetting();

        // The refund (KippuKbn bit 0) and the prior purchase (UkeJt 01) are dropped; the rest is in use-date order.
        Assert.Equal(new[] { "4", "3" }, edit.GetReservationsList(false).Select(r => r.YoyakuNo));
    }

    [Fact]
    public void HomeShowsTheFirstReservationThatIsNeitherRefundedNorAnUnfinishedApplication()
    {
        var store = new ZALTETOR.SPApp.MOBILE.Common.DataStore.LocalDataStore();
        var home = new HomePageViewModel(null) { localDataStore = store };
        Reservation Make(int kippuKbn, string ukeJt) => new Reservation { KippuKbn = kippuKbn, UkeJt = ukeJt };

        store.SetDataStore(new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaNAHtry { Reservations = Array.Empty<Reservation>() });
        Assert.Equal(-1, home.ExclusionSetReservationHistoryInformation());          // none: "ご予約はありません"

        // A refund (KippuKbn bit 0) and applications in state 01/02 are marked deleted and skipped.
        var reservations = new[] { Make(1, ""), Make(0, "02"), Make(0, "01"), Make(0, "03") };
        store.SetDataStore(new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaNAHtry { Reservations = reservations });
        Assert.Equal(3, home.ExclusionSetReservationHistoryInformation());
        Assert.Equal(new bool?[] { true, true, true, null }, reservations.Select(r => r.DelFlg));

        store.SetDataStore(new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaNAHtry { Reservations = new[] { Make(1, "") } });
        Assert.Equal(-2, home.ExclusionSetReservationHistoryInformation());          // nothing left to show
    }
}
