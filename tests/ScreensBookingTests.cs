using Mopups.Services;
using PhoneHost;
using Xunit;
using Xunit.Abstractions;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Main;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS112;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS113;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Path = System.IO.Path;

namespace ZALTETOR.SPApp.Tests;

// Screens DSAJS107, 108, 112, 113 (issue 10): the booking, the app started as the phone starts it (PhoneHost),
// talking to the ApiServer on a loopback port; then the rules the booking rests on.
[Collection("Application")]
public class ScreensBookingTests : IDisposable
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(60);
    private readonly Phone _phone = new Phone(Path.Combine(Path.GetTempPath(), "booking-" + Guid.NewGuid()));
    private readonly string _root = ApiServer.ApiHost.Start(0);
    private readonly ITestOutputHelper _out;

    public ScreensBookingTests(ITestOutputHelper aOut)
    {
        _out = aOut;
    }

    public void Dispose()
    {
        MopupService.Instance.PopAllAsync();
        ApiServer.ApiHost.Stop();
    }

    /// <summary>Starts the app against the ApiServer and waits for the main tabs.</summary>
    private App StartToTabs()
    {
        string ini = Path.GetTempFileName();
        File.WriteAllLines(ini, File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, EkinetSetting.SETTING_FILE_NAME))
            .Select(l => l.StartsWith("LoginURL=") ? "LoginURL=" + _root : l));
        _phone.Start(MauiProgram.CreateMauiApp, app => ((App)app).localDataStore.SetDataStore(new EkinetSetting(ini)));
        Assert.True(_phone.WaitFor(() => MopupService.Instance.PopupStack.Count > 0, Wait));
        Assert.Null(_phone.Do("tap いいえ"));
        Assert.True(_phone.WaitFor(() => _phone.App.MainPage is NavigationPage { RootPage: ZALTETOR.SPApp.MOBILE.Main.Views.MainPage }, Wait));
        return (App)_phone.App;
    }

    private void Step(string aCommand)
    {
        _phone.Settle();
        _out.WriteLine("> " + aCommand);
        string answer = _phone.Do(aCommand);
        _phone.Settle();
        _out.WriteLine(answer ?? "");
        _out.WriteLine(_phone.Look().Text);
    }

    /// <summary>
    /// The state DSAJS105 leaves when a train of its results is chosen: the search conditions (DTA-PHCOND),
    /// the search result (AI-202, kept as the outbound result DTA-OBRSLT), the chosen train (DTA-TRLIST) and the
    /// screen state of a new one-way application; then DSAJS105 opens DSAJS107.
    /// </summary>
    private void ChooseFirstTrain(App aApp, int aAdults)
    {
        // Home finishes its own start (it resets the screen state) before the user goes on.
        _phone.Settle(1500);
        var store = aApp.localDataStore;
        var screen = store.GetDataStore<DtaScrStt>();
        screen.BusinessKbn = "1";
        screen.ReservationKbn = "0";
        screen.OperationMode = "1";
        screen.RoundTripKbn = "1";
        screen.TransitionParent = "DSAJS105";
        var condition = new DtaPHCond
        {
            Adult = aAdults, Child = 0, JEkiCd = "1001", JEkiMei = "東京", KEkiCd = "1007", KEkiMei = "仙台",
            JousyaTimeOfUse = DateTime.Today.AddDays(1).ToString("yyyyMMdd") + "050000", SerchKbn = "1", KansenFlg = true, ZairaiFlg = true, KiboCnt = 1,
        };
        store.SetDataStore(condition);
        store.SetDataStore(new DtcIfdata());
        Assert.Equal(0, new WebCommunicationControler(store).CallWebApiToResponseAsync(Constant.WebApiIdCollection["AI-202"]).result);
        var result = store.GetDataStore<DtaPHRslt>();
        store.SetDataStore(new DtaOBRslt { Obrslt = result });
        var path = result.Paths[0];
        store.SetDataStore(new DtaTRList
        {
            Adult = aAdults, Child = 0, KeiroNo = path.KeiroNo, STrainCnt = path.Sections.Length, MochiInf = path.MochiInf,
            Sections = path.Sections.Select(x => new TRListSection
            {
                RosenNo = x.SectionNumber, TrainNo = int.Parse(x.StrainTrainNumber), TrainName = x.StrainTrainName, Joge = x.StrainIsInbound,
                DateTimeOfUse = x.DateTimeOfUse, DateTimeOfArrival = x.DateTimeOfArrival, JEkiCd = x.StrainFromStationId, KEkiCd = x.StrainToStationId,
            }).ToArray(),
        });
        screen.RosenNo = path.Sections[0].SectionNumber;
        _phone.Ui.Invoke(() => aApp.NavigationService.NavigateModalViewAsync<EquipmentCommodityPageViewModel>());
        _phone.Settle();
    }

    [Fact]
    public void Explore()
    {
        var app = StartToTabs();
        ChooseFirstTrain(app, 2);
        var items = app.localDataStore.GetDataStore<DtaItems>();
        _out.WriteLine($"mode={app.localDataStore.GetDataStore<DtaScrStt>().OperationMode} sections={items.Sections?.Length} fac={items.Sections?[0].Facilities?.Length} ex={items.ExTickets?.Length}");
        Step("show");
        var vm = (EquipmentCommodityPageViewModel)Top.BindingContext;
        var waku = FirstWaku(vm);
        _out.WriteLine($"waku {waku?.seShubetu} {waku?.WakuNo} {waku?.WakuIsEnabled}");
        _phone.Ui.Invoke(() => vm.WakuCommand.Execute(waku));
        Step("show");
        Step("tap 座席指定へ進む");
    }

    private Page Top => _phone.App.MainPage.Navigation.NavigationStack.Last();

    /// <summary>The first frame (seat kind and product) that can be chosen on DSAJS107.</summary>
    private static RouteInformationAreaEntity.FacilityInfo.WakuInfo FirstWaku(EquipmentCommodityPageViewModel aVm)
    {
        var area = aVm.EntScreenData.RouteInformationAreaInfo.First(x => x.RozaFacility != null || x.HazaFacility != null);
        foreach (var facility in new[] { area.RozaFacility, area.HazaFacility, area.AzaFacility, area.FreeFacility })
        {
            if (facility == null) continue;
            var wakus = new[] { facility.WakuForHorizontal, facility.Waku1, facility.Waku2, facility.Waku3, facility.Waku4, facility.Waku5, facility.Waku6, facility.Waku7 };
            var waku = wakus.FirstOrDefault(w => w != null && w.WakuIsEnabled);
            if (waku != null) return waku;
        }
        return null;
    }
}
