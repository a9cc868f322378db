using Mopups.Services;
using Xunit;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS601;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.Tests;

// The QR-ticket screens: DSAJS167 (product), 172 (final confirmation), 173 (completion) and 601
// (distribution), each through its view model in the app as MauiProgram and App start it on the phone
// (PhoneHost), against the ApiServer started in-process on a loopback port.
[Collection("Application")]
public class ScreensQrTests : AppOnThePhone
{
    /// <summary>An API call the way the app's screens make it (the app's own controller and data store).</summary>
    private void Call(string aApiKey)
        => Assert.Equal(0, new WebCommunicationControler(App.localDataStore).CallWebApiToResponseAsync(Constant.WebApiIdCollection[aApiKey]).result);

    /// <summary>Waits for a dialog of the app (not the busy indicator) that offers <paramref name="aButton"/>.</summary>
    private bool DialogOffers(string aButton, int aSeconds = 10)
        => _phone.WaitFor(() => MopupService.Instance.PopupStack.LastOrDefault() is ZALTETOR.SPApp.MOBILE.Common.PopUp.PopUpAlertDlog && _phone.Look().Find(aButton) != null, TimeSpan.FromSeconds(aSeconds));

    /// <summary>
    /// What the route search result (105) leaves for its QR tab: the search (AI-202) for two adults, the
    /// picked route as the train list of a QR reservation, and the screen state of a new application.
    /// </summary>
    private void SearchAsTheQrTabLeavesIt()
    {
        _phone.Ui.Invoke(() =>
        {
            var cond = new DtaPHCond { JEkiCd = "1001", JEkiMei = "東京", KEkiCd = "1007", KEkiMei = "仙台", JousyaTimeOfUse = DateTime.Today.AddDays(1).ToString("yyyyMMdd") + "0900", Adult = 2, Child = 0, HcKbn = "0" };
            App.localDataStore.SetDataStore(cond);
            Call("AI-202");
            var path = Store<DtaPHRslt>().Paths[0];
            App.localDataStore.SetDataStore(new DtaOBCond { Obcond = cond });
            App.localDataStore.SetDataStore(new DtaOBRslt { Obrslt = Store<DtaPHRslt>() });
            App.localDataStore.SetDataStore(new DtaTRList
            {
                Adult = 2, Child = 0, KeiroNo = path.KeiroNo, STrainCnt = path.Sections.Length, TicketOnlyFlg = false, QrReserveFlg = true, KaishiFlg = true,
                Sections = path.Sections.Select((s, i) => new TRListSection
                {
                    RosenNo = i + 1, TrainNo = int.Parse(s.StrainTrainNumber), DateTimeOfUse = s.DateTimeOfUse, DateTimeOfArrival = s.DateTimeOfArrival,
                    JEkiCd = s.StrainFromStationId, KEkiCd = s.StrainToStationId,
                }).ToArray(),
            });
            var screen = Store<DtaScrStt>();
            (screen.TransitionParent, screen.OperationMode, screen.BusinessKbn, screen.ReservationKbn, screen.RoundTripKbn, screen.JizenYakanDspFlg) = ("DSAJS105", "1", "1", "0", "1", "0");
        });
    }

    /// <summary>
    /// DSAJS102's search (東京 → 仙台 tomorrow from 9:00, two adults, a new one-way application) shown on
    /// DSAJS105, whose QRチケット tab is chosen and then 「きっぷ・座席の種類選択へ進む」 of the first route.
    /// </summary>
    private void ChooseFirstTrainOnTheQrTab()
    {
        _phone.Ui.Invoke(() =>
        {
            App.localDataStore.SetDataStore(new DtaPHCond
            {
                Adult = 2, Child = 0, JEkiCd = "1001", JEkiMei = "東京", KEkiCd = "1007", KEkiMei = "仙台", HcKbn = "0",
                JousyaTimeOfUse = DateTime.Today.AddDays(1).ToString("yyyyMMdd") + "090000", KansenFlg = true, ZairaiFlg = true, TicketOnlyFlg = false, KiboCnt = 3,
            });
            var screen = Store<DtaScrStt>();
            (screen.TransitionParent, screen.OperationMode, screen.BusinessKbn, screen.ReservationKbn, screen.RoundTripKbn) = ("DSAJS102", "1", "1", "0", "1");
        });
        Open<ZALTETOR.SPApp.MOBILE.Models.DSAJS105.RouteSearchResultPageViewModel>();
        var routes = Shown<ZALTETOR.SPApp.MOBILE.Models.DSAJS105.RouteSearchResultPageViewModel>(v => v.EntityResultData?.EntityPaths?.Count > 0);
        Tap("btnSelectQRTicketTabImage");
        Assert.True(_phone.WaitFor(() => routes.EntityQRData.IsSelectQRTab, TimeSpan.FromSeconds(10)));
        // The app ignores a tap while the previous one still counts.
        _phone.Settle(1000);
        Tap("きっぷ・座席の種類選択へ進む");
    }

    /// <summary>Opens a screen as the screen before it does (it replaces the page the user was on).</summary>
    private void Open<TViewModel>() where TViewModel : class
    {
        _phone.Ui.Invoke(() =>
        {
            // The page the user came from, on the tab the new application runs in.
            var tabs = (TabbedPage)((NavigationPage)App.MainPage).RootPage;
            tabs.Navigation.PushAsync(new ContentPageBase(), false);
            _ = App.NavigationService.NavigateChangeModalViewAsync<TViewModel>();
        });
    }

    /// <summary>
    /// What the seat map (108) leaves for 172 after the user took its seat: the QR route of the train the
    /// estimate (AI-301, done by 167) priced, for the reserved seats of the product.
    /// </summary>
    private void SeatAsTheSeatMapLeavesIt()
    {
        _phone.Ui.Invoke(() =>
        {
            Call("AI-301");
            var items = Store<DtaItems>();
            var section = items.Sections[0];
            string day = items.DateTimeOfUse.Substring(0, 8), from = items.DateTimeOfUse.Substring(8, 4), to = items.DateTimeOfArrival.Substring(8, 4);
            App.localDataStore.SetDataStore(new DtaRSRute
            {
                QrTicketFlg = "1",
                NumOfPassengers = new NumOfPassengers { AdultCnt = 2, ChildCnt = 0 },
                RouteInfos = new[]
                {
                    new RouteInfo
                    {
                        OfukuKbn = "1", DesiredOrder = 1, SKeiroNo = Store<DtaTRList>().KeiroNo, DepartEki = "東京", ArrivalEki = "仙台", departEkiCd = "1001", ArrivalEkiCd = "1007",
                        DepartYYMMDD = day, departTHHMM = from, ArrivalTHHMM = to, RequiredTMM = items.TimeRequired, StrainCnt = 1, EkTei = items.ExTickets[0].EkTei,
                        Sections = new[]
                        {
                            new RSRuteSection
                            {
                                RosenNo = 1, FromStationName = "東京", ToStationName = "仙台", DepartYYMMDD = day, DepartTHHMM = from, ArrivalTHHMM = to, JEkiCd = "1001", KEkiCd = "1007", TrainKbn = section.TrainKbn,
                                HcTrain = new RSRuteHcTrain { Train = new RSRuteTrain { TrainNo = section.TrainNo ?? 0, TrainName = section.TrainName, Joge = section.Joge }, SeatRequest = new SeatRequest { Facility = new RSRuteFacility { SetsubiSbt = "3" } } },
                            },
                        },
                        Tickets = new[] { new RSRuteTicket { RosenNoB = 1, RosenNoE = 1, JEkiCd = "1001", KEkiCd = "1007", DepartGuideDsp = "東京", ArriveGuideDsp = "仙台", JoshaSbt = "1" } },
                        ExTickets = new[] { new RSRuteExTicket { RosenNoB = 1, RosenNoE = 1, EkTei = items.ExTickets[0].EkTei, HakkenKbn = "4", RyoWB = "020" } },
                    },
                },
            });
            var screen = Store<DtaScrStt>();
            (screen.TransitionParent, screen.TicketType) = ("DSAJS108", "4");
        });
    }

    /// <summary>Buys the QR ticket on 172 and returns 173 as it shows the completion.</summary>
    private QRReservationCompletePageViewModel BuyOn172()
    {
        SearchAsTheQrTabLeavesIt();
        SeatAsTheSeatMapLeavesIt();
        Open<QRConfirmSubscriptionPageViewModel>();
        var confirm = Shown<QRConfirmSubscriptionPageViewModel>(v => v.ChildView?.BindingContext is ZALTETOR.SPApp.MOBILE.Models.DSAJS172.NormalApply.NormalApplyViewModel);
        // The member's card, its security code, then 「この内容で確定する」 and the caution's 「はい」.
        var apply = (ZALTETOR.SPApp.MOBILE.Models.DSAJS172.NormalApply.NormalApplyViewModel)confirm.ChildView.BindingContext;
        Tap(apply.NormalApplyEntity.PaymentWayList[0].CreditNoText);
        Assert.Null(_phone.Do("type セキュリティコード 123"));
        Tap("この内容で確定する");
        Assert.True(DialogOffers("はい"), _phone.Look().Text);
        Tap("はい");
        return Shown<QRReservationCompletePageViewModel>(v => v.ChildView != null);
    }

    [Fact]
    public void ProductScreenOffersTheQrSeatAndGoesOnToTheSeatMap()
    {
        StartToTabs();
        // A new application for a train on sale opens 167 itself (no advance-reception guide, 106).
        ChooseFirstTrainOnTheQrTab();
        var vm = Shown<QREquipmentCommodityPageViewModel>(v => v.EntScreenData?.RouteInformationAreaInfo?.Count > 0);

        // The reserved-seat product of the route (AI-301's QR price), picked as a finger would.
        var route = vm.EntScreenData.RouteInformationAreaInfo[0];
        var frame = route.HazaFacility.Waku1;
        Assert.NotNull(frame.WakuCommand);
        Assert.EndsWith("円", frame.TextForFeeLable);
        Tap(TargetNumber(t => (t.Element as BindableObject)?.BindingContext == frame));
        Assert.True(_phone.WaitFor(() => frame.IsSelected, TimeSpan.FromSeconds(10)));
        // The discount notice of the QR product (ご注意事項) is confirmed, then the button to go on is shown.
        if (DialogOffers("OK", 3))
        {
            Tap("OK");
        }
        Assert.True(_phone.WaitFor(() => vm.EntScreenData.IsVisiableBtnSeatSelection, TimeSpan.FromSeconds(10)), _phone.Look().Text);

        Tap("btnSeatSelection");
        // 「QRチケットのお席指定」の案内を閉じると座席表（108）へ。
        Assert.True(DialogOffers("OK"), _phone.Look().Text);
        Tap("OK");
        Shown<ZALTETOR.SPApp.MOBILE.Models.DSAJS108.SeatMapPageViewModel>();
        Assert.Equal("DSAJS167", Store<DtaScrStt>().TransitionParent);
    }

    [Fact]
    public void ConfirmationBuysTheQrTicketAndTheServerHoldsItPaid()
    {
        StartToTabs();
        var complete = BuyOn172();

        Assert.Contains("申込が完了しました", _phone.Look().Text);
        string pnr = Store<DtaRLInfo>().ReceiptInfo[0].PnrReference;
        // The server's own record of the booking (AI-421): paid, a QR ticket, for two.
        _phone.Ui.Invoke(() =>
        {
            App.localDataStore.SetDataStore(new DtaRLInfo { ReceiptInfo = new[] { new ReceiptInfo { PnrReference = pnr } } });
            Call("AI-421");
        });
        var detail = Store<DtaNadtil>();
        Assert.Equal(pnr, detail.PnrRef);
        Assert.True(detail.Reservations[0].KippuQr);
        Assert.True(detail.Payments[0].KessaiFlg);
        Assert.Equal(2, detail.Passengers.Length);
        // The QR tickets themselves are issued on the ride day only (AI-428).
        Assert.Null(detail.QrNinshoKanri);
    }

    [Fact]
    public void DistributionSharesTheFellowPassengersQrTicket()
    {
        StartToTabs();
        BuyOn172();
        Tap("BtnDistributionQRTicket");
        var vm = Shown<QRDistributionPageViewModel>(v => v.EntScreenData?.FellowDistributionEntity?.Count > 0);

        // One entry for the one fellow passenger; 「スマホへ転送」 gets that passenger's QR ticket (AI-429).
        var fellow = Assert.Single(vm.EntScreenData.FellowDistributionEntity);
        _phone.Ui.Invoke(() => vm.ShareOnClickedCommand.Execute(fellow.ListIndex));
        Assert.True(_phone.WaitFor(() => !string.IsNullOrEmpty(Store<DtaQrChrst>().PdfData), TimeSpan.FromSeconds(30)));
        Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(Store<DtaQrChrst>().PdfData)).Substring(0, 4));
    }

    [Fact]
    public void RefundOfTheBoughtTicketRunsToItsCompletionView()
    {
        StartToTabs();
        BuyOn172();
        // As the QR ticket details (262) start a refund of the booking just bought.
        _phone.Ui.Invoke(() =>
        {
            string pnr = Store<DtaRLInfo>().ReceiptInfo[0].PnrReference;
            App.localDataStore.SetDataStore(new DtaRLInfo { ReceiptInfo = new[] { new ReceiptInfo { PnrReference = pnr } } });
            Call("AI-421");
            var screen = Store<DtaScrStt>();
            (screen.TransitionParent, screen.OperationMode, screen.BusinessKbn, screen.ReservationKbn, screen.TicketType) = ("DSAJS262", "5", "5", "0", "1");
        });
        Open<QRConfirmSubscriptionPageViewModel>();
        Shown<QRConfirmSubscriptionPageViewModel>(v => v.ChildView?.BindingContext is ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Refund.RefundViewModel);

        Tap("ConfirmApplicationClicked");
        if (DialogOffers("はい", 3))
        {
            Tap("はい");
        }
        Shown<QRReservationCompletePageViewModel>(v => v.ChildView?.BindingContext is ZALTETOR.SPApp.MOBILE.Models.DSAJS173.RefundView.RefundViewModel);
        Assert.Contains("払戻が完了しました", _phone.Look().Text);
    }

    [Fact]
    public void ARouteWithoutAQrProductStopsWithTheAppsMessage()
    {
        StartToTabs();
        SearchAsTheQrTabLeavesIt();
        _phone.Ui.Invoke(() => Store<DtaTRList>().QrReserveFlg = false);
        Open<QREquipmentCommodityPageViewModel>();
        // 167 checks AI-301's answer for a QR product and, finding none, shows the common error dialog.
        Assert.True(_phone.WaitFor(() => MopupService.Instance.PopupStack.LastOrDefault() is ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS001.CommonErrorConfirmationPage, TimeSpan.FromSeconds(30)), _phone.Look().Text);
    }
}
