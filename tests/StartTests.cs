using Mopups.Services;
using PhoneHost;
using Xunit;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Main;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS001;
using DtaSVDate = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaSVDate;
using DtaScrStt = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt;

namespace ZALTETOR.SPApp.Tests;

// The start (issue 7): MauiProgram and App started as the phone starts them (PhoneHost), the splash screen
// running its start-up calls against the ApiServer on a loopback port.
[Collection("Application")]
public class StartTests : IDisposable
{
    private readonly Phone _phone = new Phone(Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid()));

    public void Dispose()
    {
        _phone.Dispose();
        MopupService.Instance.PopAllAsync();
    }

    /// <summary>Starts the app with its connection settings pointed at <paramref name="root"/>.</summary>
    private void StartApp(string root)
    {
        string ini = Path.GetTempFileName();
        File.WriteAllLines(ini, File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, EkinetSetting.SETTING_FILE_NAME))
            .Select(l => l.StartsWith("LoginURL=") ? "LoginURL=" + root : l));
        _phone.Start(MauiProgram.CreateMauiApp, app => ((App)app).localDataStore.SetDataStore(new EkinetSetting(ini)));
    }

    [Fact]
    public void SplashRunsTheStartCallsAndOpensTheMainTabs()
    {
        StartApp(ApiServer.ApiHost.Start(0));
        try
        {
            // A new phone has not chosen biometric sign-in yet: the app asks once.
            Assert.True(_phone.WaitFor(() => _phone.Look().Find("いいえ") != null, TimeSpan.FromSeconds(30)));
            Assert.Null(_phone.Do("tap いいえ"));

            Assert.True(_phone.WaitFor(() => _phone.App.MainPage is NavigationPage { RootPage: ZALTETOR.SPApp.MOBILE.Main.Views.MainPage }, TimeSpan.FromSeconds(60)));
            var app = (App)_phone.App;
            Assert.NotEmpty(app.localDataStore.GetDataStore<DtaSVDate>().SvDate);                 // AI-006
            Assert.NotEmpty(app.localDataBase.GetDataTable<Appekekimst>());                        // AI-002: stations in the local DB
            Assert.Equal(5, _phone.Look().Tabs.Children.Count);

            // The new-application tab chosen directly searches as Home's 新幹線・特急列車の予約 does. A finger reaches the
            // tab bar once Home's start-up calls are done (they set the normal mode "0" under a covering indicator).
            var scrStt = () => app.localDataStore.GetDataStore<DtaScrStt>();
            Assert.True(_phone.WaitFor(() => scrStt().OperationMode == "0" && MopupService.Instance.PopupStack.Count == 0 && _phone.Look().Tabs.IsEnabled, TimeSpan.FromSeconds(30)));
            Assert.Null(_phone.Do("tab 2"));
            var reservation = _phone.Ui.Invoke(() => (ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102.ReservationPageViewModel)app.NavigationService.GetTabPageObject(2));
            Assert.True(_phone.WaitFor(() => MopupService.Instance.PopupStack.Count == 0 && reservation.PageIsVisible && reservation.BindingEntity.IsEnableSearchButton, TimeSpan.FromSeconds(30)));
            Assert.Equal("1", scrStt().OperationMode);
        }
        finally
        {
            ApiServer.ApiHost.Stop();
        }
    }

    [Fact]
    public void WithTheServerDownTheSplashShowsTheCommunicationErrorDialog()
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        StartApp($"http://127.0.0.1:{port}/");

        Assert.True(_phone.WaitFor(() => MopupService.Instance.PopupStack.LastOrDefault() is CommonErrorConfirmationPage, TimeSpan.FromSeconds(60)));
        Assert.IsType<SplashPage>(_phone.App.MainPage);
        Assert.Contains("再試行", _phone.Look().Text);
    }
}
