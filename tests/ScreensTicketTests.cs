using Xunit;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS112;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS113;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS202;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS262;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS264;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS265;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS301;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS302;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS403;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS501;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS502;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS611;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.Tests;

// Screens DSAJS202, 203, 102 (日時変更), 109, 262, 264, 265, 301, 302, 402, 403, 501, 502, 611: each job in the
// app as the phone starts it, for a booking or a favourite the member made before (on the ApiServer).
[Collection("Application")]
public class ScreensTicketTests : AppOnThePhone
{
    private readonly string _tomorrow = DateTime.Today.AddDays(1).ToString("yyyyMMdd");
    private readonly string _today = DateTime.Today.ToString("yyyyMMdd");

    #region 予約・お気に入り（前もって取ったもの）

    /// <summary>
    /// A QR booking for a train of today: a QR ticket is issued on the ride day only, so the server's clock stands at
    /// noon (outside the night reception hours) while today's trains are still to come.
    /// </summary>
    private string BookQrForToday()
    {
        ApiServer.ApiHost.Clock = () => DateTime.Today.AddHours(12);
        return Book(_today, "1300", true).ReceiptInfo[0].PnrReference;
    }

    /// <summary>A favourite of the member 東京→仙台 on はやぶさ112 (AI-802); returns its id.</summary>
    private int AddFavorite(string aName) => Read<DtuSdfvrt>(Call("AI-802", new DtuSdfvrt
    {
        FavoriteDatas = new[]
        {
            new FavoriteData { FavoriteName = aName, Adults = 1, Childs = 0, JEkiCd = "1001", JEkiMei = "東京", KEkiCd = "1007", KEkiMei = "仙台",
                TrainName = "はやぶさ", TrainNo = 112, Joge = "1", DepartureTime = "1800", ArrivalTime = "1955", TravelClassType = "3" },
        },
    })).FavoriteDatas.Single(f => f.FavoriteName == aName).Id.Value;

    private List<FavoriteData> Favorites() => Read<DtuSdfvrt>(Call("AI-801")).FavoriteDatas?.ToList() ?? new List<FavoriteData>();

    #endregion

    /// <summary>Starts the app and opens the booking from the application list (DSAJS201), as the user taps its row.</summary>
    private void OpenFromTheApplicationList()
    {
        StartToTabs();
        Assert.Null(_phone.Do("tab 3"));
        Tap("予約番号");
    }

    #region DSAJS202 申込内容詳細 / DSAJS203 変更内容選択 / DSAJS102 日時変更 / DSAJS109 号車の変更

    [Fact]
    public void ABookingIsChangedToALaterTrainInAnotherCarAndTheChangeReplacesIt()
    {
        string pnr = Book(_tomorrow, "0900").ReceiptInfo[0].PnrReference;
        OpenFromTheApplicationList();
        Shown<UnusedTicketDetailsPageViewModel>(v => v.PageIsVisible && v.EntScreenData?.SelectedUnusedTicketDetailsSubscription?.RouteList != null);
        Assert.Contains(Read<DtaNAHtry>(Call("AI-426")).Reservations.Single().YoyakuNo, _phone.Look().Text);
        Assert.Contains("3号車", _phone.Look().Text);

        // 申込内容を変更する → 203 日時を変更 → 102 日時変更: the booked section, searched again from 13:00.
        Tap("ChangeReservationDetails");
        Tap("btnChangeDateAndTime");
        Shown<DateTimeChangePageViewModel>(v => v.BindingEntity.OneWayRoundTripDepartureStation == "東京");
        Assert.Null(_phone.Do($"type {TargetNumber(t => t.Element is TimePicker)} 13:00"));
        Tap("btnSearchTrain");
        var routes = Shown<RouteSearchResultPageViewModel>(v => v.EntityResultData?.EntityPaths?.Count > 0);
        Assert.All(routes.EntityResultData.EntityPaths, path => Assert.True(string.CompareOrdinal(path.DateTimeOfUse, _tomorrow + "130000") >= 0));

        // The first train and its first product (107), its seat map (108), another car (109) and a seat in it.
        Tap(TargetNumber(t => t.Parameter == typeof(RouteInformationDetailAreaViewEntity).FullName));
        Tap(TargetNumber(t => t.Element is Button { IsEnabled: true, BindingContext: RouteInformationAreaEntity.FacilityInfo.WakuInfo }));
        Tap("btnSeatSelection");
        Tap("btnCarChange");
        Tap("5号車");
        Shown<SeatMapPageViewModel>(v => v.EntScreenData?.SeatMapEntity?.cSeatss?.Count > 0 && _phone.Look().Text.Contains("5号車"));
        Tap(TargetNumber(t => t.Element is Button { IsEnabled: true, BindingContext: SeatMapEntity.cSeats.Seki }));
        Tap("btnNextOrDecision");

        // 112 takes the card's security code; 113 completes the change.
        Shown<ConfirmSubscriptionPageViewModel>(v => v.EntScreenData?.ConfirmSubscriptionList?.Count > 0);
        Assert.Null(_phone.Do("type セキュリティコード 123"));
        Tap("この内容で確定する");
        Shown<ReservationCompletePageViewModel>(v => v.EntScreenData.IsNormalView);
        var changed = Assert.Single(Read<DtaNAHtry>(Call("AI-426")).Reservations);
        Assert.NotEqual(pnr, changed.PnrRef);
        Assert.True(string.CompareOrdinal(changed.DateTimeOfUse, _tomorrow + "130000") >= 0);
    }

    #endregion

    #region DSAJS501 宛名入力 / DSAJS502 ご利用票兼領収書

    [Fact]
    public void TheReceiptOfABookingIsIssuedForTheTypedAddresseeAndShown()
    {
        Book(_tomorrow, "1000");
        OpenFromTheApplicationList();
        Tap("IssueAReceipt");
        Shown<ReceiptAddressInputPageViewModel>(v => v.PageIsVisible);

        // Half-width kana: the screen stays and shows its message under the line.
        Assert.Null(_phone.Do("type firstLineEntry ﾔﾏﾀﾞ"));
        Tap("issueReceipt");
        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains(Store<CommentSetting>().GetCommentStore("010135")), Wait), _phone.Look().Text);

        Assert.Null(_phone.Do("type firstLineEntry 株式会社サンプル"));
        Tap("issueReceipt", () => _phone.Look().Top?.BindingContext is ReceiptIssuePageViewModel);
        // DSAJS502 asks for the receipt of that addressee (AI-425) and shows its PDF.
        Shown<ReceiptIssuePageViewModel>(v => v.EntScreenData?.PdfDocumentStream != null);
        var receipt = Store<DtaTKRcpt>();
        Assert.Equal(("株式会社サンプル", "山田 太郎"), (receipt.CompanyName, receipt.Name));
        Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(receipt.Ryopdf)).Substring(0, 4));
    }

    #endregion

    #region DSAJS301 ICカード情報入力 / DSAJS302 ICカードと座席紐づけ

    [Fact]
    public void AnICCardChosenOn301IsLinkedToTheBookingOn302()
    {
        string pnr = Book(_tomorrow, "1100").ReceiptInfo[0].PnrReference;
        OpenFromTheApplicationList();
        Tap("CheckChangeICCard");
        Shown<IDiInformationInputPageViewModel>(v => v.PageIsVisible && v.EntScreenData?.IDiInfomationList?.Count > 0);

        // A new card without its number: the app's message.
        Assert.Null(_phone.Do("type ICカードを選択 2"));
        Tap("btnNextRelation");
        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains(Store<CommentSetting>().GetCommentStore("010202")), Wait), _phone.Look().Text);

        // The member's registered card (AI-114), linked to the seat on 302 and confirmed.
        Assert.Null(_phone.Do("type ICカードを選択 0"));
        Tap("btnNextRelation");
        string card = Read<DtuUser>(Call("AI-114")).SuicaCards[0].IDi;
        Assert.Equal(card, Shown<IDiInformationLinkPageViewModel>(v => v.PageIsVisible)
            .EntScreenData.ReservationList.Single().TrainTicketList.Single().SeatList.Single().SelectedICCardItemValue.ICCardNo);
        Tap("btnConfirm");
        Shown<UnusedTicketDetailsPageViewModel>();
        Assert.Equal("3", Read<DtaNAHtry>(Call("AI-426")).Reservations.Single(r => r.PnrRef == pnr).IdiTorokuJtKbn);
    }

    #endregion

    #region DSAJS611 QRチケット表示 / DSAJS262 QRチケット詳細 / DSAJS264・265 列車変更

    /// <summary>Home's 「QRチケットを表示」 for today's QR booking, past the notice about self check-in that DSAJS611 shows first.</summary>
    private ShowQRTicketPageViewModel ShowQrTicketFromHome()
    {
        StartToTabs();
        Tap("QRチケットを表示");
        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains("ご乗車の前に") || _phone.Look().Top?.BindingContext is ShowQRTicketPageViewModel, Wait), _phone.Look().Text);
        if (_phone.Look().Text.Contains("ご乗車の前に"))
        {
            Tap("閉じる");
        }
        return Shown<ShowQRTicketPageViewModel>(v => !string.IsNullOrEmpty(v.EntScreenData?.DispReservationtInfo?.QrCode));
    }

    [Fact]
    public void TheQrTicketIsShownAsItsQrDataAndChecksInWhereThePhoneIsAndOutAtTheArrival()
    {
        string pnr = BookQrForToday();
        var shown = ShowQrTicketFromHome().EntScreenData.DispReservationtInfo;
        // The image on the screen (ZXing.Net) reads back as the ticket's QR data.
        var png = ZALTETOR.SPApp.MOBILE.Views.DSAJS611.DataTemplate.TrainTicketTemplate.QrCodeImageConverter.ToPng(shown.QrCode);
        using var bitmap = SkiaSharp.SKBitmap.Decode(png);
        var read = new ZXing.QrCode.QRCodeReader().decode(new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(
            new ZXing.PlanarYUVLuminanceSource(bitmap.Pixels.Select(p => p.Red).ToArray(), bitmap.Width, bitmap.Height, 0, 0, bitmap.Width, bitmap.Height, false))),
            new Dictionary<ZXing.DecodeHintType, object> { { ZXing.DecodeHintType.CHARACTER_SET, "ISO-8859-1" } });
        Assert.Equal(shown.QrCode, read.Text);

        // At 東京 the app proposes entry there (AI-520 入場)…
        Assert.Null(_phone.Do("location 35.6812 139.7671"));
        Tap("入場・出場する");
        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains("乗車しますか？") && _phone.Look().Text.Contains("東京駅"), Wait), _phone.Look().Text);
        Tap("はい");
        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains("入場"), Wait), _phone.Look().Text);
        Tap("閉じる");
        // …and back on the QR ticket (which reads the booking again), at 仙台 exit there (AI-520 出場).
        Assert.Null(_phone.Do("location 38.2601 140.8822"));
        Tap("入場・出場する");
        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains("降車しますか？") && _phone.Look().Text.Contains("仙台駅"), Wait), _phone.Look().Text);
        Tap("はい");
        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains("出場"), Wait), _phone.Look().Text);

        var gate = Read<DtaNadtil>(Call("AI-421", new DtaRLInfo { ReceiptInfo = new[] { new ReceiptInfo { PnrReference = pnr } } })).QrNinshoKanri.First(q => q.KoteiSbt == 3);
        Assert.Equal(("02", "東京", "仙台"), (gate.NyuStatus, gate.NyujoEki, gate.ShutsujoEki));
    }

    [Fact]
    public void TheTrainOfAQrBookingInUseIsChangedToALaterTrainFromItsDetails()
    {
        string pnr = BookQrForToday();
        // The ticket was shown (AI-428) and passed the gate of 東京 (AI-520) before the change.
        string ticketNo = Read<DtaQrTicketInfo>(Call("AI-428", new DtaRLInfo { ReceiptInfo = new[] { new ReceiptInfo { PnrReference = pnr } } })).QrTicketInfo.First().QrTicketNo;
        Read<DtaWebCheckinOutResult>(Call("AI-520", new DtaWebCheckinOut
        {
            PnrReference = pnr, ShoriShubetsu = "01", ShoriEkiCd = "1001", QrDatas = new[] { new QrDataInfo { QrTicketNo = ticketNo } },
        }));
        ShowQrTicketFromHome();

        // 611's 詳細 opens 262 with the train and seat.
        Tap(ShowQRTicketPageViewModel.EVENT_PARAMETER_BTN_DETAIL);
        var detail = Shown<QRTicketDetailsPageViewModel>(v => v.PageIsVisible && v.EntScreenData?.SelectedQRTicketDetailsSubscription?.SelectedQRTicketRouteEntity != null);
        var section = detail.EntScreenData.SelectedQRTicketDetailsSubscription.SelectedQRTicketRouteEntity.SectionList.Single();
        Assert.Equal(("東京", "仙台", 3), (section.DepartEkiName, section.ArrivalEkiName, section.SeatList.Single().GoshaNo));

        // 予約内容を変更する (not shown for this booking: its command, as the button would run it; the app asks first,
        // for a booking in use) → 203 日時を変更 → the train change of 264.
        _phone.Ui.Invoke(() => detail.ExecuteCommand.Execute(QRTicketDetailsPageViewModel.EVT_PARAM_BTN_CHANGERESERVATIONDETAILS));
        Tap("はい");
        Tap("btnChangeDateAndTime");
        var change = Shown<QrTrainChangePageViewModel>(v => v.PageIsVisible && v.EntScreenData?.Any() == true);
        var booked = change.EntScreenData.First(e => e.IsVisibleSelectButton);
        _phone.Ui.Invoke(() => change.SelectButtonCommand.Execute(booked));

        // 265 lists the trains of the section (AI-307); a later one is picked and taken back to 264.
        var list = Shown<QrChangeTrainListPageViewModel>(v => v.PageIsVisible && v.EntScreenData?.TrainItemListEntScreenData?.Any() == true);
        var later = list.EntScreenData.TrainItemListEntScreenData.First(t => !t.IsDisabledTrainItem && t.HatsujikokuDateTime > booked.HatsujikokuDateTime);
        _phone.Ui.Invoke(() => list.TrainSelectButtonCommand.Execute(later));
        Tap(QrChangeTrainListPageViewModel.NEXT_BUTTON_CLICKED_PARAMETER);
        Shown<QrTrainChangePageViewModel>(v => v.PageIsVisible && v.EntScreenData?.Any(e => e.TrainMei == later.TrainMei) == true);
        // 次へ: the change searches that train (105) and goes on to its QR product (167).
        Tap(QrTrainChangePageViewModel.NEXT_BUTTON_CLICKED_PARAMETER);
        Shown<ZALTETOR.SPApp.MOBILE.Models.DSAJS167.QREquipmentCommodityPageViewModel>(v => v.PageIsVisible);
        Assert.Contains(later.TrainNo.ToString(), Store<DtaPHRslt>().Paths[0].Sections.Select(s => s.StrainTrainNumber));
    }

    #endregion

    #region DSAJS402 お気に入り詳細 / DSAJS403 よくつかう条件編集

    /// <summary>Opens the member's favourite on DSAJS402 from the favourites tab (DSAJS401).</summary>
    private void OpenFavorite()
    {
        StartToTabs();
        Assert.Null(_phone.Do("tab 1"));
        Tap("詳細確認");
    }

    [Fact]
    public void AFavouritesQuickPurchaseOffersItsOwnTrainOnTheDayPicked()
    {
        AddFavorite("通勤");
        OpenFavorite();
        Tap("BtnQuickPurchase");
        // 104: tomorrow; 107 then prices the favourite's own train (AI-202 of that train, AI-301).
        var day = DateTime.Today.AddDays(1);
        Tap(TargetNumber(t => (t.Element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault()?.CommandParameter
            is ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar.DayInfo d && d.Date == day));
        Tap("BtnDecision_Clicked");
        // The favourite names its class alone, so no facility of the train matches it for the quick path: the app's message first.
        string message = Store<CommentSetting>().GetCommentStore("018153");
        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains(message), Wait), _phone.Look().Text);
        Tap("閉じる");
        Shown<EquipmentCommodityPageViewModel>(v => v.EntScreenData?.RouteInformationAreaInfo != null);
        Assert.Contains("はやぶさ112号", _phone.Look().Text);
        Assert.Contains("18:00", _phone.Look().Text);
    }

    [Fact]
    public void AFavouriteIsDeletedAfterTheUserConfirms()
    {
        int id = AddFavorite("通勤（削除）");
        OpenFavorite();
        Tap("BtnDeleteFavorite");
        // The app asks first; the user answers はい.
        Tap("OkButton");
        Assert.True(_phone.WaitFor(() => Favorites().All(f => f.Id != id), Wait));
    }

    [Fact]
    public void AFavouriteNameEditedOn403IsSavedAndAnEmptyNameShowsTheAppsMessage()
    {
        int id = AddFavorite("通勤（編集）");
        OpenFavorite();
        Tap("BtnEdit");
        var vm = Shown<FavoriteConditionEditPageViewModel>(v => v.PageIsVisible && v.EditFavoriteData != null);

        _phone.Ui.Invoke(() =>
        {
            vm.EditFavoriteData.FavoriteName = string.Empty;
            vm.ViewModelSelfEvent("EntryFavoriteNameFocuse");
        });
        Assert.True(_phone.WaitFor(() => vm.EditFavoriteData.IsErrorFavoriteName && _phone.Look().Text.Contains(vm.EditFavoriteData.FavoriteNameErrorMessage), Wait));

        _phone.Ui.Invoke(() =>
        {
            vm.EditFavoriteData.FavoriteName = "出張";
            vm.ViewModelSelfEvent("EntryFavoriteNameFocuse");
        });
        Tap("BtnConfirm");
        Assert.True(_phone.WaitFor(() => Favorites().Single(f => f.Id == id).FavoriteName == "出張", Wait));
    }

    #endregion
}
