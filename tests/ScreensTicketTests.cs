using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Microsoft.Maui.Dispatching;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Service.Navigation;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS202;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS262;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS264;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS265;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS611;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS301;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS302;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS402;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS403;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS501;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS502;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS202;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS301;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS302;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS402;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS403;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS501;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS502;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using NumOfPassengers = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.NumOfPassengers;

namespace ZALTETOR.SPApp.Tests;

// Screens DSAJS202, 203, 262, 264, 265, 301, 302, 402, 403, 501, 502, 611 (issue 12): each job through its view
// model, shown on its page by the app's NavigationService, against the ApiServer started in-process on a loopback
// port, for a booking made earlier.
[Collection("Application")]
public class ScreensTicketTests : IDisposable
{
    private static readonly HttpClient http = new HttpClient();
    private readonly string _root = ApiServer.ApiHost.Start(0);
    private readonly List<Phone> _phones = new List<Phone>();

    public void Dispose()
    {
        _phones.ForEach(p => p.Dispose());
        Mopups.Services.MopupService.Instance.PopAllAsync();
        ApiServer.ApiHost.Clock = () => DateTime.Now;
        ApiServer.ApiHost.Stop();
    }

    /// <summary>
    /// The app on a phone, as App sets it up: the data store with the app's answer types and settings
    /// (pointed at the ApiServer), the local DB and NavigationService with the screens of this issue.
    /// </summary>
    private sealed class Phone : IDisposable
    {
        private static readonly PhoneHost.UiThread Ui = new PhoneHost.UiThread();
        private readonly string _dataFolder = Directory.CreateTempSubdirectory("g12-").FullName;
        public readonly LocalDataStore Store = new LocalDataStore();
        public readonly LocalDataBase Db;
        public readonly NavigationService Navigation;

        public Phone(string aRoot)
        {
            Db = new LocalDataBase(System.IO.Path.Combine(_dataFolder, "g12.db3"));
            var locator = new ViewModelLocator();
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS202", PageName = typeof(UnusedTicketDetailsPage), ViewModelName = typeof(UnusedTicketDetailsPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS203", PageName = typeof(ZALTETOR.SPApp.MOBILE.Views.DSAJS203.SelectChangeContentPage), ViewModelName = typeof(ZALTETOR.SPApp.MOBILE.Models.DSAJS203.SelectChangeContentPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS262", PageName = typeof(ZALTETOR.SPApp.MOBILE.Views.DSAJS262.QRTicketDetailsPage), ViewModelName = typeof(QRTicketDetailsPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS264", PageName = typeof(ZALTETOR.SPApp.MOBILE.Views.DSAJS264.QrTrainChangePage), ViewModelName = typeof(QrTrainChangePageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS265", PageName = typeof(ZALTETOR.SPApp.MOBILE.Views.DSAJS265.QrChangeTrainListPage), ViewModelName = typeof(QrChangeTrainListPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS611", PageName = typeof(ZALTETOR.SPApp.MOBILE.Views.DSAJS611.ShowQRTicketPage), ViewModelName = typeof(ShowQRTicketPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS611-008", subId = 8, PageName = typeof(ZALTETOR.SPApp.MOBILE.Views.DSAJS611.ShowQRTicketPermissionPage), ViewModelName = typeof(ShowQRTicketPermissionPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS167", PageName = typeof(ZALTETOR.SPApp.MOBILE.Views.DSAJS167.QREquipmentCommodityPage), ViewModelName = typeof(ZALTETOR.SPApp.MOBILE.Models.DSAJS167.QREquipmentCommodityPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS105", PageName = typeof(ZALTETOR.SPApp.MOBILE.Views.DSAJS105.RouteSearchResultPage), ViewModelName = typeof(ZALTETOR.SPApp.MOBILE.Models.DSAJS105.RouteSearchResultPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS301", PageName = typeof(IDiInformationInputPage), ViewModelName = typeof(IDiInformationInputPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS302", PageName = typeof(IDiInformationLinkPage), ViewModelName = typeof(IDiInformationLinkPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS402", PageName = typeof(FavoriteDetailPage), ViewModelName = typeof(FavoriteDetailPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS403", PageName = typeof(FavoriteConditionEditPage), ViewModelName = typeof(FavoriteConditionEditPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS501", PageName = typeof(ReceiptAddressInputPage), ViewModelName = typeof(ReceiptAddressInputPageViewModel) });
            locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "DSAJS502", PageName = typeof(ReceiptIssuePage), ViewModelName = typeof(ReceiptIssuePageViewModel) });
            Navigation = new NavigationService(locator);
            Navigation.SetService<ILocalDataStore>(Store);
            Navigation.SetService<ILocalDataBase>(Db);
            Navigation.SetService<IWebCommunicationControler>(new WebCommunicationControler(Store));
            Navigation.SetService<ILogService>(new LogService());
            // The phone's part: its UI thread, file system, preferences and device services.
            DispatcherProvider.SetCurrent(Ui);
            PhoneHost.DeviceEssentials.Install(_dataFolder, Ui, _ => { });
            PhoneHost.DeviceServices.Register(_dataFolder, _ => { });
            Navigation.SetService<ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation.IGeolocationController>(
                new ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation.GeolocationController(Navigation, Db, Store, new LogService()));
            DependencyService.Register<ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Pdf.IPdfService, ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Pdf.PdfService>();
            // The app's resources (App.xaml: colours, styles and converters the screens look up).
            Application.Current = new Application { Resources = new ZALTETOR.SPApp.MOBILE.Main.AppResources() };
            // The tab host the app shows after the splash (MainPage in a NavigationPage); screens are pushed on it.
            Application.Current.MainPage = new NavigationPage(new TabbedPage { Children = { new ContentPage { Title = "ホーム" } } });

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
            Store.SetDataStore(new CommentSetting());
            Store.SetDataStore(new AppSettings());
            Store.SetDataStore(new UrlSetting());

            // The common information the splash screen fetches with AI-001 (app and URL settings).
            new WebCommunicationControler(Store).CallWebApiToResponseAsync(Constant.WebApiIdCollection["AI-001"]);
            Store.GetDataStore<AppSettings>().RegisterAppSettingStore(Store.GetDataStore<DtcMdparam>());
            Store.GetDataStore<UrlSetting>().RegisterUrlSettingsStore(Store.GetDataStore<DtcMdparam>());
        }

        /// <summary>
        /// What the ticket detail screen holds when it opens a booking: its detail (AI-421).
        /// </summary>
        public void OpenBooking(string aPnr)
        {
            Store.SetDataStore(new DtaRLInfo { ReceiptInfo = new[] { new ReceiptInfo { PnrReference = aPnr } } });
            new WebCommunicationControler(Store).CallWebApiToResponseAsync(Constant.WebApiIdCollection["AI-421"]);
            Assert.Equal(aPnr, Store.GetDataStore<DtaNadtil>().PnrRef);
            var screen = Store.GetDataStore<DtaScrStt>();
            screen.TransitionParent = "DSAJS202";
        }

        /// <summary>
        /// Opens the screen of TViewModel and waits until it has shown its data.
        /// </summary>
        public async Task<TViewModel> OpenAsync<TViewModel>(Func<TViewModel, bool> aShown) where TViewModel : ViewModelBase
        {
            await Navigation.NavigateModalViewAsync<TViewModel>();
            ((IApplication)Application.Current).CreateWindow(null);
            var vm = Assert.IsType<TViewModel>(Top);
            await WaitUntilAsync(() => aShown(vm));
            return vm;
        }

        /// <summary>The view model of the page on top.</summary>
        public object Top => ((NavigationPage)Application.Current.MainPage).CurrentPage.BindingContext;

        public void Dispose()
        {
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Directory.Delete(_dataFolder, true);
        }
    }

    private Phone StartPhone()
    {
        var phone = new Phone(_root);
        _phones.Add(phone);
        return phone;
    }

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

    #region 予約（前もって取ったもの）

    private readonly string _day = DateTime.Today.AddDays(1).ToString("yyyyMMdd");

    /// <summary>
    /// A paid booking of one adult 東京→仙台 tomorrow, made before the test (the booking screens' job).
    /// </summary>
    private string Book(string aHhmm) => Book(_day, aHhmm, false);

    /// <summary>
    /// A paid booking of one adult 東京→仙台 on aDay, a QR ticket booking when aQr.
    /// </summary>
    private string Book(string aDay, string aHhmm, bool aQr)
    {
        var path = Read<DtaPHRslt>(Call("AI-202", new DtaPHCond
        {
            JEkiCd = "1001", KEkiCd = "1007", JousyaTimeOfUse = aDay + aHhmm, Adult = 1, Child = 0, HcKbn = "0",
        })).Paths[0];
        int trainNo = int.Parse(path.Sections[0].StrainTrainNumber);
        var seatMap = Read<DtaSTMap>(Call("AI-302", new DtaIQStmp
        {
            Trains = new[] { new IQStmpTrain { JekiCd = "1001", KekiCd = "1007", TrainNo = trainNo, Josha = aDay, GoshaNo = 3 } },
        })).SeatMaps[0];
        int row = seatMap.Seats.First(s => s.ASeki == "2").BlockNo;
        var receipt = Read<DtaRLInfo>(Call("AI-400", new DtaRSRute
        {
            QrTicketFlg = aQr ? "1" : null,
            NumOfPassengers = new NumOfPassengers { AdultCnt = 1 },
            RouteInfos = new[]
            {
                new RouteInfo
                {
                    OfukuKbn = "1",
                    Sections = new[]
                    {
                        new RSRuteSection
                        {
                            DepartYYMMDD = aDay, JEkiCd = "1001", KEkiCd = "1007",
                            HcTrain = new RSRuteHcTrain
                            {
                                Train = new RSRuteTrain { TrainNo = trainNo },
                                SeatSelection = new[] { new SeatSelection { GoshaNo = 3, BlockNo = row, ASeki = true } },
                            },
                        },
                    },
                },
            },
        }));
        string card = Read<DtuCredit>(Call("AI-114")).CreditCards[0].CardCnt;
        Assert.Equal("0", Call("WEB-002", receipt, new DtaPYDtil { AdditionalInfo = new AdditionalInfo { CardCnt = card } }).Ans);
        return receipt.ReceiptInfo[0].PnrReference;
    }

    private DtcIfdata Call(string apiId, params object[] data)
    {
        var envelope = new DtcIfdata
        {
            ApiId = apiId,
            Params = data.Select(d => new Param { Type = d.GetType().FullName, Data = d }).ToArray(),
        };
        var content = new StringContent(JsonConvert.SerializeObject(envelope), Encoding.UTF8, "application/json");
        var response = http.PostAsync(_root + "api/" + apiId, content).GetAwaiter().GetResult();
        return JsonConvert.DeserializeObject<DtcIfdata>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
    }

    private static T Read<T>(DtcIfdata answer)
    {
        Assert.True(answer.Status == 0, answer.ErrorDetails);
        return ((JToken)Assert.Single(answer.Params, p => p.Type == typeof(T).FullName).Data).ToObject<T>();
    }

    #endregion

    #region DSAJS501 宛名入力 / DSAJS502 ご利用票兼領収書

    private static Task<ReceiptAddressInputPageViewModel> OpenReceiptAddressAsync(Phone aPhone)
        => aPhone.OpenAsync<ReceiptAddressInputPageViewModel>(vm => vm.PageIsVisible && vm.EntReceiptAddressInputPage != null);

    [Fact]
    public async Task TheReceiptOfABookingIsIssuedForTheTypedAddresseeAndShown()
    {
        var phone = StartPhone();
        phone.OpenBooking(Book("0900"));
        var vm = await OpenReceiptAddressAsync(phone);

        vm.EntReceiptAddressInputPage.FirstLineInputText = "株式会社サンプル";
        vm.EntReceiptAddressInputPage.SecondLineInputText = "山田太郎";
        vm.CheckInputText();
        Assert.True(vm.EntReceiptAddressInputPage.IssueButtonEnabled);
        await TapAsync(vm, "issueReceipt");

        // DSAJS502 asks for the receipt of that addressee (AI-425) and shows its PDF.
        var receipt = phone.Store.GetDataStore<DtaTKRcpt>();
        await WaitUntilAsync(() => !string.IsNullOrEmpty(phone.Store.GetDataStore<DtaTKRcpt>().Ryopdf));
        receipt = phone.Store.GetDataStore<DtaTKRcpt>();
        Assert.Equal(("株式会社サンプル", "山田太郎"), (receipt.CompanyName, receipt.Name));
        Assert.StartsWith("%PDF", Encoding.ASCII.GetString(Convert.FromBase64String(receipt.Ryopdf)).Substring(0, 4));
        await WaitUntilAsync(() => phone.Top is ReceiptIssuePageViewModel);
        var issue = (ReceiptIssuePageViewModel)phone.Top;
        Assert.NotNull(issue.EntScreenData.PdfDocumentStream);
    }

    [Fact]
    public async Task AnEmptyOrUnusableAddresseeShowsTheAppsMessage()
    {
        var phone = StartPhone();
        phone.OpenBooking(Book("1000"));
        var vm = await OpenReceiptAddressAsync(phone);

        // Both lines blank: the issue button is off.
        vm.EntReceiptAddressInputPage.FirstLineInputText = string.Empty;
        vm.EntReceiptAddressInputPage.SecondLineInputText = string.Empty;
        vm.CheckInputText();
        Assert.False(vm.EntReceiptAddressInputPage.IssueButtonEnabled);

        // Half-width kana: the screen stays and shows its message under the line.
        vm.EntReceiptAddressInputPage.FirstLineInputText = "ﾔﾏﾀﾞ";
        vm.CheckInputText();
        await TapAsync(vm, "issueReceipt");
        Assert.True(vm.EntReceiptAddressInputPage.IsVisibleErrorOne);
        Assert.Equal(phone.Store.GetDataStore<CommentSetting>().GetCommentStore("010135"), vm.EntReceiptAddressInputPage.FirstRowError);
        Assert.Same(vm, phone.Top);
    }

    #endregion

    #region DSAJS202 申込内容詳細

    [Fact]
    public async Task ABookingMadeEarlierOpensFromTheApplicationListWithItsDetailsAndItsChangeChoice()
    {
        var phone = StartPhone();
        string pnr = Book("1100");
        var booked = Read<DtaNAHtry>(Call("AI-426")).Reservations.Single(r => r.PnrRef == pnr);

        RowOfTheApplicationListTapped(phone, pnr, _day);
        var vm = await phone.OpenAsync<UnusedTicketDetailsPageViewModel>(v => v.PageIsVisible && v.EntScreenData?.SelectedUnusedTicketDetailsSubscription?.RouteList != null);

        Assert.Contains(booked.YoyakuNo, vm.EntScreenData.ReservationOrReceptionNumText);
        var section = vm.EntScreenData.SelectedUnusedTicketDetailsSubscription.RouteList.Single().SectionList.Single();
        Assert.Equal(("東京", "仙台"), (section.DepartEkiName, section.ArrivalEkiName));

        // Change: the choice of what to change (DSAJS203) opens for it.
        await TapAsync(vm, "ChangeReservationDetails");
        await WaitUntilAsync(() => phone.Top is ZALTETOR.SPApp.MOBILE.Models.DSAJS203.SelectChangeContentPageViewModel change && change.PageIsVisible);
    }

    /// <summary>
    /// What the application list (DSAJS201 ReservationListPageViewModel.SelectApplicationHistory_OnClicked) sets
    /// when the row of a booking is tapped, before it opens 202 (or 262 for a QR booking).
    /// </summary>
    private static void RowOfTheApplicationListTapped(Phone aPhone, string aPnr, string aDay)
    {
        var screen = aPhone.Store.GetDataStore<DtaScrStt>();
        screen.OperationMode = "0";
        screen.TransitionParent = "DSAJS201";
        screen.SyosaiSeniId = "DSAJS201";
        aPhone.Store.SetDataStore(new DtaRLInfo { ReceiptInfo = new[] { new ReceiptInfo { PnrReference = aPnr, DateOfUse = aDay } } });
    }

    #endregion

    #region DSAJS262 QRチケット詳細 / DSAJS611 QRチケット表示 / DSAJS264・265 列車変更

    /// <summary>
    /// The QR tests run on the ride day (a QR ticket is issued on that day only) while today's trains are still
    /// to come: the server's clock stands at noon (outside the night reception hours).
    /// </summary>
    private readonly string _today = DateTime.Today.ToString("yyyyMMdd");

    private string BookQrForToday()
    {
        ApiServer.ApiHost.Clock = () => DateTime.Today.AddHours(12);
        return Book(_today, "1300", true);
    }

    private static Task<QRTicketDetailsPageViewModel> OpenQrBookingAsync(Phone aPhone)
        => aPhone.OpenAsync<QRTicketDetailsPageViewModel>(v => v.PageIsVisible && v.EntScreenData?.SelectedQRTicketDetailsSubscription?.SelectedQRTicketRouteEntity != null);

    [Fact]
    public async Task AQrBookingOpensFromTheApplicationListWithItsTrainAndSeat()
    {
        var phone = StartPhone();
        string pnr = BookQrForToday();
        RowOfTheApplicationListTapped(phone, pnr, _today);
        var vm = await OpenQrBookingAsync(phone);

        var booked = Read<DtaNAHtry>(Call("AI-426")).Reservations.Single(r => r.PnrRef == pnr);
        Assert.Contains(booked.YoyakuNo, vm.EntScreenData.ReservationOrReceptionNumText);
        var section = vm.EntScreenData.SelectedQRTicketDetailsSubscription.SelectedQRTicketRouteEntity.SectionList.Single();
        Assert.Equal(("東京", "仙台"), (section.DepartEkiName, section.ArrivalEkiName));
        Assert.Equal(3, section.SeatList.Single().GoshaNo);
    }

    /// <summary>
    /// Opens the QR ticket of a booking as Home's 「QRチケットを表示」 does (HomePageViewModel.ShowQRTicketButton), past the
    /// notice about self check-in that the screen shows first.
    /// </summary>
    private static async Task<ShowQRTicketPageViewModel> ShowQrTicketAsync(Phone aPhone, string aPnr)
    {
        var screen = aPhone.Store.GetDataStore<DtaScrStt>();
        screen.OperationMode = "0";
        screen.TransitionParent = "DSAJS005";
        screen.SyosaiSeniId = "DSAJS005";
        aPhone.Store.SetDataStore(new DtaRLInfo { ReceiptInfo = new[] { new ReceiptInfo { PnrReference = aPnr } } });
        await aPhone.Navigation.NavigateChangeModalViewAsync<ShowQRTicketPageViewModel>();
        ((IApplication)Application.Current).CreateWindow(null);

        // A phone that has not turned the notice off sees it first, over the ticket.
        await WaitUntilAsync(() => ModalTop(aPhone) is ShowQRTicketPermissionPageViewModel || aPhone.Top is ShowQRTicketPageViewModel);
        if (ModalTop(aPhone) is ShowQRTicketPermissionPageViewModel notice)
        {
            await TapAsync(notice, ShowQRTicketPermissionPageViewModel.EVENT_PARAMETER_BTN_CLOSE);
        }
        await WaitUntilAsync(() => aPhone.Top is ShowQRTicketPageViewModel qr && !string.IsNullOrEmpty(qr.EntScreenData?.DispReservationtInfo?.QrCode));
        return (ShowQRTicketPageViewModel)aPhone.Top;
    }

    private static object ModalTop(Phone aPhone) => Application.Current.MainPage.Navigation.ModalStack.LastOrDefault()?.BindingContext;

    [Fact]
    public async Task TheQrTicketOfTodaysBookingIsShownAsTheQrCodeOfItsQrData()
    {
        var phone = StartPhone();
        var vm = await ShowQrTicketAsync(phone, BookQrForToday());

        var shown = vm.EntScreenData.DispReservationtInfo;
        Assert.True(shown.IsVisibleQRTicket);
        // The image on the screen (ZXing.Net) reads back as the ticket's QR data.
        var png = ZALTETOR.SPApp.MOBILE.Views.DSAJS611.DataTemplate.TrainTicketTemplate.QrCodeImageConverter.ToPng(shown.QrCode);
        using var bitmap = SkiaSharp.SKBitmap.Decode(png);
        var pixels = bitmap.Pixels.Select(p => p.Red).ToArray();
        var read = new ZXing.QrCode.QRCodeReader().decode(new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(
            new ZXing.PlanarYUVLuminanceSource(pixels, bitmap.Width, bitmap.Height, 0, 0, bitmap.Width, bitmap.Height, false))),
            new Dictionary<ZXing.DecodeHintType, object> { { ZXing.DecodeHintType.CHARACTER_SET, "ISO-8859-1" } });
        Assert.Equal(shown.QrCode, read.Text);
    }

    [Fact]
    public async Task TheQrTicketChecksInAtTheStationWhereThePhoneIsAndOutAtTheArrival()
    {
        await Mopups.Services.MopupService.Instance.PopAllAsync();
        string pnr = BookQrForToday();
        // The app as a new user starts it on the phone (PhoneHost), Home shows today's booking.
        using var phone = new PhoneHost.Phone(Directory.CreateTempSubdirectory("g12-app-").FullName);
        string ini = System.IO.Path.GetTempFileName();
        File.WriteAllLines(ini, File.ReadAllLines(System.IO.Path.Combine(AppContext.BaseDirectory, EkinetSetting.SETTING_FILE_NAME))
            .Select(l => l.StartsWith("LoginURL=") ? "LoginURL=" + _root : l));
        phone.Start(ZALTETOR.SPApp.MOBILE.Main.MauiProgram.CreateMauiApp, app => ((ZALTETOR.SPApp.MOBILE.Main.App)app).localDataStore.SetDataStore(new EkinetSetting(ini)));
        bool Shows(params string[] aTexts) => phone.WaitFor(() => aTexts.Any(PhoneHost.Screen.Read(phone.App).Text.Contains), TimeSpan.FromSeconds(30));
        void Tap(string aTarget) => Assert.True(phone.WaitFor(() => PhoneHost.Screen.Read(phone.App).Find(aTarget) != null, TimeSpan.FromSeconds(30))
            && phone.Do("tap " + aTarget) == null, aTarget + " on: " + phone.Look().Text);
        Tap("いいえ");
        Tap("QRチケットを表示");
        Assert.True(Shows("入場・出場する", "ご乗車の前に"), phone.Look().Text);
        if (phone.Look().Text.Contains("ご乗車の前に"))
        {
            Tap("閉じる");
        }

        // At 東京 the app proposes entry there (AI-520 入場)…
        PhoneHost.DeviceServices.Position = new Microsoft.Maui.Devices.Sensors.Location(35.6812, 139.7671);
        Tap("入場・出場する");
        Assert.True(Shows("乗車しますか？") && Shows("東京駅"), phone.Look().Text);
        Tap("はい");
        Assert.True(Shows("入場"), phone.Look().Text);
        Tap("閉じる");
        // …and back on the QR ticket (which reads the booking again), at 仙台 exit there (AI-520 出場).
        Assert.True(Shows("入場・出場する"), phone.Look().Text);
        phone.Settle(1000);
        PhoneHost.DeviceServices.Position = new Microsoft.Maui.Devices.Sensors.Location(38.2601, 140.8822);
        Tap("入場・出場する");
        Assert.True(Shows("降車しますか？") && Shows("仙台駅"), phone.Look().Text);
        Tap("はい");
        Assert.True(Shows("出場"), phone.Look().Text);

        var gate = Read<DtaNadtil>(Call("AI-421", new DtaRLInfo { ReceiptInfo = new[] { new ReceiptInfo { PnrReference = pnr } } })).QrNinshoKanri.First(q => q.KoteiSbt == 3);
        Assert.Equal(("02", "東京", "仙台"), (gate.NyuStatus, gate.NyujoEki, gate.ShutsujoEki));
        Mopups.Services.MopupService.Instance.PopAllAsync();
    }

    [Fact]
    public async Task TheQrTicketScreenClosesAndOpensTheBookingsDetails()
    {
        var phone = StartPhone();
        var vm = await ShowQrTicketAsync(phone, BookQrForToday());

        await TapAsync(vm, ShowQRTicketPageViewModel.EVENT_PARAMETER_BTN_DETAIL);
        await WaitUntilAsync(() => phone.Top is QRTicketDetailsPageViewModel detail && detail.PageIsVisible);
    }

    [Fact]
    public async Task TheTrainOfAQrBookingInUseIsChangedToALaterTrain()
    {
        var phone = StartPhone();
        string pnr = BookQrForToday();
        // The ticket was shown (AI-428) and passed the gate of 東京 (AI-520) before the change.
        var receipt = new DtaRLInfo { ReceiptInfo = new[] { new ReceiptInfo { PnrReference = pnr } } };
        string ticketNo = Read<DtaQrTicketInfo>(Call("AI-428", receipt)).QrTicketInfo.First().QrTicketNo;
        Read<DtaWebCheckinOutResult>(Call("AI-520", new DtaWebCheckinOut
        {
            PnrReference = pnr, ShoriShubetsu = "01", ShoriEkiCd = "1001", QrDatas = new[] { new QrDataInfo { QrTicketNo = ticketNo } },
        }));
        RowOfTheApplicationListTapped(phone, pnr, _today);
        var detail = await OpenQrBookingAsync(phone);

        // 予約内容を変更する (the app asks first, for a booking in use) → 203 日時を変更 → the train change of 264.
        await TapAsync(detail, QRTicketDetailsPageViewModel.EVT_PARAM_BTN_CHANGERESERVATIONDETAILS);
        await WaitUntilAsync(() => Mopups.Services.MopupService.Instance.PopupStack.Any());
        var yes = Mopups.Services.MopupService.Instance.PopupStack.Last().FindByName<Button>("CancelButton");
        Assert.Equal("はい", yes.Text);
        ((IButtonController)yes).SendClicked();
        await WaitUntilAsync(() => phone.Top is ZALTETOR.SPApp.MOBILE.Models.DSAJS203.SelectChangeContentPageViewModel c && c.PageIsVisible);
        await TapAsync((ViewModelBase)phone.Top, "btnChangeDateAndTime");
        await WaitUntilAsync(() => phone.Top is QrTrainChangePageViewModel c && c.PageIsVisible && c.EntScreenData?.Any() == true);
        var change = (QrTrainChangePageViewModel)phone.Top;
        var booked = change.EntScreenData.First(e => e.IsVisibleSelectButton);
        change.SelectButtonCommand.Execute(booked);

        // 265 lists the trains of the section (AI-307); a later one is picked and taken back to 264.
        await WaitUntilAsync(() => phone.Top is QrChangeTrainListPageViewModel l && l.PageIsVisible && l.EntScreenData?.TrainItemListEntScreenData?.Any() == true);
        var list = (QrChangeTrainListPageViewModel)phone.Top;
        var later = list.EntScreenData.TrainItemListEntScreenData.First(t => !t.IsDisabledTrainItem && t.HatsujikokuDateTime > booked.HatsujikokuDateTime);
        list.TrainSelectButtonCommand.Execute(later);
        await TapAsync(list, QrChangeTrainListPageViewModel.NEXT_BUTTON_CLICKED_PARAMETER);
        await WaitUntilAsync(() => phone.Top is QrTrainChangePageViewModel c && c.PageIsVisible && c.EntScreenData?.Any(e => e.TrainMei == later.TrainMei) == true);
        // 次へ: the change searches that train (105) and goes on to its QR product (167).
        await TapAsync((ViewModelBase)phone.Top, QrTrainChangePageViewModel.NEXT_BUTTON_CLICKED_PARAMETER);
        await WaitUntilAsync(() => phone.Top is ZALTETOR.SPApp.MOBILE.Models.DSAJS167.QREquipmentCommodityPageViewModel q && q.PageIsVisible);
        Assert.Contains(later.TrainNo.ToString(), phone.Store.GetDataStore<DtaPHRslt>().Paths[0].Sections.Select(s => s.StrainTrainNumber));
    }

    #endregion

    #region DSAJS301 ICカード情報入力 / DSAJS302 ICカードと座席紐づけ

    /// <summary>
    /// Opens the IC card input for a booking opened from the application list, as 202 「ICカードを変更する」 does.
    /// </summary>
    private static async Task<IDiInformationInputPageViewModel> OpenICCardInputAsync(Phone aPhone, string aPnr)
    {
        aPhone.OpenBooking(aPnr);
        var screen = aPhone.Store.GetDataStore<DtaScrStt>();
        screen.OperationMode = "0";
        screen.TransitionParent = "DSAJS202";
        return await aPhone.OpenAsync<IDiInformationInputPageViewModel>(v => v.PageIsVisible && v.EntScreenData?.IDiInfomationList?.Count > 0);
    }

    [Fact]
    public async Task AnEmptyICCardNumberShowsTheAppsMessage()
    {
        var phone = StartPhone();
        var vm = await OpenICCardInputAsync(phone, Book("1200"));

        var card = vm.EntScreenData.IDiInfomationList[0];
        card.SelectedICCardItem = card.ICCardList.First(i => i.IsNewRegistItem);
        card.ICCardNo = string.Empty;
        await TapAsync(vm, "btnNextRelation");

        await WaitUntilAsync(() => card.IsErrorICCardNo);
        Assert.Equal(phone.Store.GetDataStore<CommentSetting>().GetCommentStore("010202"), card.ICCardNoErrorMessage);
        Assert.Same(vm, phone.Top);
    }

    [Fact]
    public async Task AnICCardEnteredOn301IsLinkedToTheBookingOn302()
    {
        var phone = StartPhone();
        string pnr = Book("1300");
        string idi = MemberICCard();
        var vm = await OpenICCardInputAsync(phone, pnr);

        // The member's registered card, preselected by the row's picker.
        var card = vm.EntScreenData.IDiInfomationList[0];
        Assert.Equal(idi, card.SelectedICCardItem?.ICCardNo);
        await TapAsync(vm, "btnNextRelation");

        await WaitUntilAsync(() => phone.Top is IDiInformationLinkPageViewModel link && link.PageIsVisible);
        var linkVm = (IDiInformationLinkPageViewModel)phone.Top;
        var seat = linkVm.EntScreenData.ReservationList.Single().TrainTicketList.Single().SeatList.Single();
        Assert.Equal(idi, seat.SelectedICCardItemValue.ICCardNo);
        await TapAsync(linkVm, "btnConfirm");

        // The booking now carries the card (AI-426 of the server: "3" IC card registered).
        await WaitUntilAsync(() => Read<DtaNAHtry>(Call("AI-426")).Reservations.Single(r => r.PnrRef == pnr).IdiTorokuJtKbn == "3");
    }

    /// <summary>The member's registered IC card (AI-114 of the server).</summary>
    private string MemberICCard() => Read<DtuUser>(Call("AI-114")).SuicaCards[0].IDi;

    #endregion

    #region DSAJS402 お気に入り詳細 / DSAJS403 よくつかう条件編集

    /// <summary>
    /// A favourite registered before the test (AI-802), opened as the favourites list (DSAJS401) opens it.
    /// </summary>
    private async Task<(Phone, FavoriteDetailPageViewModel, int)> OpenFavoriteAsync(string aName)
    {
        var saved = Read<DtuSdfvrt>(Call("AI-802", new DtuSdfvrt
        {
            FavoriteDatas = new[] { new FavoriteData { FavoriteName = aName, Adults = 1, Childs = 0, JEkiCd = "1001", JEkiMei = "東京", KEkiCd = "1007", KEkiMei = "仙台" } },
        }));
        int id = saved.FavoriteDatas.Single(f => f.FavoriteName == aName).Id.Value;
        var phone = StartPhone();
        // The favourites list (DSAJS401) holds them (AI-801) when a row is tapped.
        new WebCommunicationControler(phone.Store).CallWebApiToResponseAsync(Constant.WebApiIdCollection["AI-801"]);
        var screen = phone.Store.GetDataStore<DtaScrStt>();
        screen.FavoritNo = id;
        screen.TransitionParent = "DSAJS401";
        screen.SyosaiSeniId = "DSAJS401";
        var vm = await phone.OpenAsync<FavoriteDetailPageViewModel>(v => v.PageIsVisible && v.FavoriteData?.FavoriteName == aName);
        return (phone, vm, id);
    }

    private List<FavoriteData> Favorites() => Read<DtuSdfvrt>(Call("AI-801")).FavoriteDatas?.ToList() ?? new List<FavoriteData>();

    [Fact]
    public async Task AFavouriteOpensAndIsDeletedAfterTheUserConfirms()
    {
        var (phone, vm, id) = await OpenFavoriteAsync("通勤（削除）");
        Assert.Equal(("東京", "仙台"), (vm.FavoriteData.DepartureName, vm.FavoriteData.ArrivalName));

        await TapAsync(vm, "BtnDeleteFavorite");
        // The app asks first; the user answers はい.
        await WaitUntilAsync(() => Mopups.Services.MopupService.Instance.PopupStack.Any());
        var ask = Mopups.Services.MopupService.Instance.PopupStack.Last();
        ((IButtonController)ask.FindByName<Button>("OkButton")).SendClicked();

        await WaitUntilAsync(() => Favorites().All(f => f.Id != id));
    }

    [Fact]
    public async Task AFavouriteNameEditedOn403IsSavedAndAnEmptyNameShowsTheAppsMessage()
    {
        var (phone, detail, id) = await OpenFavoriteAsync("通勤（編集）");
        await TapAsync(detail, "BtnEdit");
        await WaitUntilAsync(() => phone.Top is FavoriteConditionEditPageViewModel edit && edit.PageIsVisible && edit.EditFavoriteData != null);
        var vm = (FavoriteConditionEditPageViewModel)phone.Top;

        vm.EditFavoriteData.FavoriteName = string.Empty;
        vm.ViewModelSelfEvent("EntryFavoriteNameFocuse");
        await WaitUntilAsync(() => vm.EditFavoriteData.IsErrorFavoriteName);
        Assert.False(string.IsNullOrEmpty(vm.EditFavoriteData.FavoriteNameErrorMessage));

        vm.EditFavoriteData.FavoriteName = "出張";
        vm.ViewModelSelfEvent("EntryFavoriteNameFocuse");
        await TapAsync(vm, "BtnConfirm");
        await WaitUntilAsync(() => Mopups.Services.MopupService.Instance.PopupStack.Any());
        ((IButtonController)Mopups.Services.MopupService.Instance.PopupStack.Last().FindByName<Button>("OkButton")).SendClicked();
        await WaitUntilAsync(() => Favorites().Single(f => f.Id == id).FavoriteName == "出張");
    }

    #endregion
}
