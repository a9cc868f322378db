using System.Text;
using Mopups.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Path = System.IO.Path;
using PhoneHost;
using Xunit;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Main;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS001;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.Tests;

/// <summary>
/// A test of the app as the phone starts it (PhoneHost: MauiProgram, App, the splash), against the ApiServer on a
/// loopback port; the phone is switched off and the server stopped at the end.
/// </summary>
public abstract class AppOnThePhone : IDisposable
{
    protected static readonly TimeSpan Wait = TimeSpan.FromSeconds(60);
    protected readonly Phone _phone = new Phone(Path.Combine(Path.GetTempPath(), "app-" + Guid.NewGuid()));
    protected readonly string _root = ApiServer.ApiHost.Start(0);
    private static readonly HttpClient http = new HttpClient();

    public void Dispose()
    {
        // What the app still does (its server calls, the dialogs it then opens) ends before the phone is switched off.
        _phone.Settle();
        _phone.Dispose();
        MopupService.Instance.PopAllAsync();
        ApiServer.ApiHost.Clock = () => DateTime.Now;
        ApiServer.ApiHost.Stop();
    }

    protected App App => (App)_phone.App;

    protected T Store<T>() where T : class => App.localDataStore.GetDataStore<T>();

    /// <summary>
    /// A paid booking of one adult 東京→仙台 on aDay, in car 3, made before the test (a QR ticket booking when aQr).
    /// </summary>
    protected DtaRLInfo Book(string aDay, string aHhmm, bool aQr = false)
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
        Assert.Equal("0", Call("WEB-002", receipt, new DtaPYDtil { AdditionalInfo = new AdditionalInfo { CardCnt = "CARD000000001234" } }).Ans);
        return receipt;
    }

    /// <summary>A call to the ApiServer with the app's envelope, as another device of the member makes it.</summary>
    protected DtcIfdata Call(string apiId, params object[] data)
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

    protected static T Read<T>(DtcIfdata answer)
    {
        Assert.True(answer.Status == 0, answer.ErrorDetails);
        return ((JToken)Assert.Single(answer.Params, p => p.Type == typeof(T).FullName).Data).ToObject<T>();
    }

    /// <summary>Starts the app with its connection settings pointed at <paramref name="aRoot"/>.</summary>
    protected void StartApp(string aRoot)
    {
        string ini = Path.GetTempFileName();
        File.WriteAllLines(ini, File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, EkinetSetting.SETTING_FILE_NAME))
            .Select(l => l.StartsWith("LoginURL=") ? "LoginURL=" + aRoot : l));
        _phone.Start(MauiProgram.CreateMauiApp, app => ((App)app).localDataStore.SetDataStore(new EkinetSetting(ini)));
    }

    /// <summary>
    /// Starts the app against the ApiServer; a new phone is asked once about biometric sign-in. Returns once the
    /// tabs are shown and Home's start-up calls (they set the normal mode under a covering indicator) are done.
    /// </summary>
    protected void StartToTabs()
    {
        StartApp(_root);
        Tap("いいえ");
        Assert.True(_phone.WaitFor(() => App.MainPage is NavigationPage { RootPage: ZALTETOR.SPApp.MOBILE.Main.Views.MainPage }
            && Store<DtaScrStt>().OperationMode == "0" && MopupService.Instance.PopupStack.Count == 0 && _phone.Look().Tabs.IsEnabled, Wait), _phone.Look().Text);
    }

    /// <summary>
    /// Taps the target (number, name, CommandParameter or text) as soon as it is shown and can be tapped, once the app
    /// is done with the last tap (it ignores a tap while one still runs).
    /// </summary>
    protected void Tap(string aTarget)
    {
        _phone.Settle(500);
        Assert.True(_phone.WaitFor(() => _phone.Do("tap " + aTarget) == null, Wait), aTarget + " on: " + _phone.Look().Text);
    }

    /// <summary>Taps the target again while the screen ignores it (a screen may take no tap for a while after the last), until <paramref name="aDone"/> holds.</summary>
    protected void Tap(string aTarget, Func<bool> aDone)
    {
        var end = DateTime.UtcNow + Wait;
        do
        {
            _phone.Do("tap " + aTarget);
        }
        while (!_phone.WaitFor(aDone, TimeSpan.FromSeconds(2)) && DateTime.UtcNow < end);
        Assert.True(_phone.Ui.Invoke(aDone), aTarget + " on: " + _phone.Look().Text);
    }

    /// <summary>The number of the first target on the screen that <paramref name="aWhich"/> picks, once there is one.</summary>
    protected string TargetNumber(Func<Target, bool> aWhich)
    {
        Target target = null;
        Assert.True(_phone.WaitFor(() => (target = _phone.Look().Targets.FirstOrDefault(aWhich)) != null, Wait), _phone.Look().Text);
        return target.Number.ToString();
    }

    /// <summary>The view model of the page on top, once it is a <typeparamref name="T"/> that shows what <paramref name="aShown"/> asks.</summary>
    protected T Shown<T>(Func<T, bool> aShown = null) where T : class
    {
        T vm = null;
        Assert.True(_phone.WaitFor(() => (vm = _phone.Look().Top?.BindingContext as T) != null && (aShown == null || aShown(vm)), Wait), _phone.Look().Text);
        return vm;
    }

    /// <summary>Opens the screen of <typeparamref name="T"/> through App's NavigationService, after <paramref name="aLeft"/> has set what the screen before it leaves.</summary>
    protected T Open<T>(Action aLeft, Func<T, bool> aShown = null) where T : ZALTETOR.SPApp.MOBILE.Common.Base.ViewModelBase
    {
        _phone.Ui.Invoke(() =>
        {
            aLeft();
            _ = App.NavigationService.NavigateModalViewAsync<T>();
        });
        return Shown(aShown);
    }
}

// The start: MauiProgram and App started as the phone starts them (PhoneHost), the splash screen
// running its start-up calls against the ApiServer on a loopback port.
[Collection("Application")]
public class StartTests : AppOnThePhone
{
    [Fact]
    public void SplashRunsTheStartCallsAndOpensTheMainTabs()
    {
        StartToTabs();
        Assert.NotEmpty(Store<DtaSVDate>().SvDate);                                  // AI-006
        Assert.NotEmpty(App.localDataBase.GetDataTable<Appekekimst>());              // AI-002: stations in the local DB
        Assert.Equal(5, _phone.Look().Tabs.Children.Count);

        // The new-application tab chosen directly searches as Home's 新幹線・特急列車の予約 does.
        Assert.Null(_phone.Do("tab 2"));
        var reservation = _phone.Ui.Invoke(() => (ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102.ReservationPageViewModel)App.NavigationService.GetTabPageObject(2));
        Assert.True(_phone.WaitFor(() => MopupService.Instance.PopupStack.Count == 0 && reservation.PageIsVisible && reservation.BindingEntity.IsEnableSearchButton, Wait));
        Assert.Equal("1", Store<DtaScrStt>().OperationMode);
    }

    [Fact]
    public void WithTheServerDownTheSplashShowsTheCommunicationErrorDialog()
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        StartApp($"http://127.0.0.1:{port}/");

        Assert.True(_phone.WaitFor(() => MopupService.Instance.PopupStack.LastOrDefault() is CommonErrorConfirmationPage, Wait));
        Assert.IsType<SplashPage>(_phone.App.MainPage);
        Assert.Contains("再試行", _phone.Look().Text);
    }
}
