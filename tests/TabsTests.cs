using Mopups.Services;
using Xunit;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS006;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS008;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS201;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS401;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS008;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using NumOfPassengers = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.NumOfPassengers;
using Reservation = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Reservation;

namespace ZALTETOR.SPApp.Tests;

// Part 004's five tabs and the menu: the app started as the phone starts it, each tab's view model talking
// to the ApiServer on a loopback port; then a rule the application list rests on.
[Collection("Application")]
public class TabsTests : AppOnThePhone
{
    /// <summary>The member's two favourites, registered (AI-802) as another device of the member would before the app starts.</summary>
    private void AddFavorites()
    {
        Call("AI-802", new DtuSdfvrt
        {
            FavoriteDatas = new[]
            {
                new FavoriteData { FavoriteName = "通勤", Adults = 1, Childs = 0, JEkiCd = "1001", JEkiMei = "東京", KEkiCd = "1007", KEkiMei = "仙台",
                    TrainName = "やまびこ", TrainNo = 51, DepartureTime = "0900", ArrivalTime = "1032", TravelClassType = "3" },
                new FavoriteData { FavoriteName = "帰省", Adults = 1, Childs = 0, JEkiCd = "1001", JEkiMei = "東京", KEkiCd = "1104", KEkiMei = "新潟",
                    TrainName = "やまびこ", TrainNo = 51, DepartureTime = "0900", ArrivalTime = "1032", TravelClassType = "3" },
            },
        });
    }

    /// <summary>The view model of tab <paramref name="index"/>, or null while the tabs are being made anew.</summary>
    private T Tab<T>(int index) where T : class => _phone.Ui.Invoke(() =>
    {
        try
        {
            return App.NavigationService.GetTabPageObject(index) as T;
        }
        catch (Exception)
        {
            return null;
        }
    });

    private void ShowTab(int index)
    {
        Assert.Null(_phone.Do("tab " + index));
        // The tab bar stays disabled for half a second after a change.
        Assert.True(_phone.WaitFor(() => _phone.Look().Tabs.IsEnabled && MopupService.Instance.PopupStack.Count == 0, Wait));
    }

    [Fact]
    public void HomeShowsTheFavouritesFromTheServerAndItsButtonReachesTheFavouritesTab()
    {
        AddFavorites();
        StartToTabs();

        // AI-801: Home shows the member's favourites in their order, at most MaxtMenuViewFavoritesListNum (5) of them.
        var home = Tab<HomePageViewModel>(0);
        Assert.True(_phone.WaitFor(() => home.BindingFavoriteEntity?.GroupEntity?.Count > 0, Wait));
        var favorites = Store<DtuSdfvrt>().FavoriteDatas.OrderBy(f => f.FavoriteOrder).ToList();
        Assert.Equal(favorites.Take(5).Select(f => f.FavoriteName), home.BindingFavoriteEntity.GroupEntity.Select(g => g.FavoriteGroup_Name));
        Assert.Contains(home.BindingFavoriteEntity.GroupEntity, g => g.FavoriteGroup_Name == "通勤" && g.FavoriteGroup_DateTime == "09:00→10:32");

        Tap("GoFavorite");
        Assert.True(_phone.WaitFor(() => _phone.Look().Tabs.CurrentPage == _phone.Look().Tabs.Children[1], Wait));
    }

    [Fact]
    public void FavouritesTabListsTheMembersFavouritesInTheirOrder()
    {
        AddFavorites();
        StartToTabs();

        ShowTab(1);
        var favorites = Tab<FavoritePageViewModel>(1);
        Assert.True(_phone.WaitFor(() => favorites.EntScreeData?.TrainList?.Any(t => t.FavoriteName == "帰省") == true, Wait));  // AI-801
        var names = favorites.EntScreeData.TrainList.Select(t => t.FavoriteName).ToList();
        Assert.True(names.IndexOf("通勤") < names.IndexOf("帰省"));
        Assert.Equal("東京→新潟", favorites.EntScreeData.TrainList.First(t => t.FavoriteName == "帰省").StationName);
    }

    [Fact]
    public void HomeAndTheApplicationListTabShowTheBookingAndTheListSwitchesToTheUsedOnes()
    {
        Book(DateTime.Today.AddDays(1).ToString("yyyyMMdd"), "0900");
        string number = Read<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaNAHtry>(Call("AI-426")).Reservations.Single().YoyakuNo;
        StartToTabs();
        // Home's 次のご予約 (AI-426).
        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains(number), Wait), _phone.Look().Text);

        ShowTab(3);
        var list = Tab<ReservationListPageViewModel>(3);
        Assert.True(_phone.WaitFor(() => list.PageIsVisible && _phone.Look().Text.Contains(number), Wait));  // AI-420
        Assert.Equal(1, list.ListEntity.ItineraryBeingApplied_AllCount);
        Assert.True(list.ListEntity.IsVisible_ItineraryBeingApplied_List);

        Tap("btnEndAndExpand");
        Assert.True(_phone.WaitFor(() => list.HeaderEntity.EndAndExpand_SelectionLineDisplay_IsVisible && !list.ListEntity.IsVisible_ItineraryBeingApplied_List, Wait));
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
        Tap("btnIndividual");
        Assert.True(_phone.WaitFor(() => notices.BindingEntity.IsSelectedIndividualButton && !notices.BindingEntity.IsVisibleAllUserButtonBadge, Wait));
        Assert.Contains("会員情報の確認のお願い", notices.IndividualHtml);                                      // AI-604
    }

    [Fact]
    public void MenuButtonOpensTheMainMenuItsLicenceAndLogsOutBackToTheSplash()
    {
        StartToTabs();
        var home = Tab<HomePageViewModel>(0);

        Tap("MenuButton");
        var menu = Shown<MainMenuPageViewModel>();
        Tap("btnlicense");
        Assert.True(_phone.WaitFor(() => menu.VisibleLicense, Wait));
        Assert.Contains("MIT License", menu.BindingEntity.licensetext);
        Tap("btnBackPage");
        Assert.True(_phone.WaitFor(() => menu.visibleMenu, Wait));

        // Logout (AI-005/AI-152, the member ID sign-out) ends in the splash, which builds the tabs anew.
        Tap("btnLogOut");
        Tap("はい");
        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains("ログアウトしました"), Wait), _phone.Look().Text);
        Tap("OK");
        Assert.True(_phone.WaitFor(() => Tab<HomePageViewModel>(0) is { } again && again != home
            && _phone.App.MainPage is NavigationPage { RootPage: ZALTETOR.SPApp.MOBILE.Main.Views.MainPage }, Wait), _phone.Look().Text);
    }

    // ---- a rule the application list rests on ----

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
    public void PushNoticeTabTellsItsAreaAndBothLabelsThatTheyChanged()
    {
        StartToTabs();
        ShowTab(4);
        var notices = Tab<NotificationPageViewModel>(4);
        Assert.True(_phone.WaitFor(() => notices.PageIsVisible, Wait));
        var entity = notices.BindingEntity;
        var changed = new List<string>();
        _phone.Ui.Invoke(() => entity.PropertyChanged += (s, e) => changed.Add(e.PropertyName));

        // The views bound to the push tab's area and labels hear of the change as soon as the tab is chosen.
        Tap("btnPushNotice");
        Assert.True(_phone.WaitFor(() => entity.IsSelectedPushNoticeButton, Wait));
        Assert.Equal(new[] { true, true, true }, _phone.Ui.Invoke(() => new[]
        {
            changed.Contains(nameof(entity.IsVisibleReservationGuidanceArea)),
            changed.Contains(nameof(entity.IsVisibleReservationInformationLabel)),
            changed.Contains(nameof(entity.IsVisibleGuidanceInformationLabel)),
        }));
    }
}
