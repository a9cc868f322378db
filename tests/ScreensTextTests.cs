using Mopups.Services;
using PhoneHost;
using Xunit;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Main;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Path = System.IO.Path;

namespace ZALTETOR.SPApp.Tests;

// Texts and totals the screens show (issue 17): the app started as the phone starts it (PhoneHost), against the ApiServer.
[Collection("Application")]
public class ScreensTextTests : IDisposable
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(60);
    private readonly Phone _phone = new Phone(Path.Combine(Path.GetTempPath(), "text-" + Guid.NewGuid()));
    private readonly string _root = ApiServer.ApiHost.Start(0);

    public void Dispose()
    {
        _phone.Dispose();
        MopupService.Instance.PopAllAsync();
        ApiServer.ApiHost.Stop();
        ApiServer.ApiHost.Clock = () => DateTime.Now;
    }

    /// <summary>Taps <paramref name="aKey"/> (CommandParameter, name or text) once the screen offers it.</summary>
    private void Tap(string aKey)
    {
        Assert.True(_phone.WaitFor(() => _phone.Look().Find(aKey)?.Element is VisualElement { IsEnabled: true } && MopupService.Instance.PopupStack.Count == 0, Wait), aKey + " on: " + _phone.Look().Text);
        _phone.Settle();
        Assert.Null(_phone.Do("tap " + aKey));
    }

    [Fact]
    public void TheRefundOf202ShowsTheRefundTotalAndFeeOn112()
    {
        ApiServer.ApiHost.Clock = () => DateTime.Today.AddHours(12);
        string ini = Path.GetTempFileName();
        File.WriteAllLines(ini, File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, EkinetSetting.SETTING_FILE_NAME))
            .Select(l => l.StartsWith("LoginURL=") ? "LoginURL=" + _root : l));
        _phone.Start(MauiProgram.CreateMauiApp, app => ((App)app).localDataStore.SetDataStore(new EkinetSetting(ini)));
        Assert.True(_phone.WaitFor(() => _phone.Look().Find("いいえ") != null, Wait));
        Assert.Null(_phone.Do("tap いいえ"));
        var app = (App)_phone.App;
        Assert.True(_phone.WaitFor(() => app.localDataStore.GetDataStore<DtaScrStt>().OperationMode == "0" && MopupService.Instance.PopupStack.Count == 0 && _phone.Look().Tabs.IsEnabled, Wait));

        // A new one-way ride 東京 → 仙台 tomorrow for one adult, as DSAJS102's search leaves it for DSAJS105.
        app.localDataStore.SetDataStore(new DtaPHCond
        {
            Adult = 1, JEkiCd = "1001", JEkiMei = "東京", KEkiCd = "1007", KEkiMei = "仙台", HcKbn = "0",
            JousyaTimeOfUse = DateTime.Today.AddDays(1).ToString("yyyyMMdd") + "050000", KansenFlg = true, ZairaiFlg = true, KiboCnt = 3,
        });
        var screen = app.localDataStore.GetDataStore<DtaScrStt>();
        (screen.BusinessKbn, screen.ReservationKbn, screen.OperationMode, screen.RoundTripKbn, screen.TransitionParent) = ("1", "0", "1", "1", "DSAJS102");
        _phone.Ui.Invoke(() => app.NavigationService.NavigateModalViewAsync<RouteSearchResultPageViewModel>());
        // Booked and paid (105 → 107 → 108 → 112 → 113), then opened from the application list (201 → 202) and refunded.
        foreach (string key in new[] { "きっぷ・座席の種類選択へ進む", "円", "btnSeatSelection", "btnAutoSelect", "btnNextOrDecision" })
        {
            Tap(key);
        }
        Assert.True(_phone.WaitFor(() => _phone.Look().Find("セキュリティコード") != null, Wait));
        Assert.Null(_phone.Do("type セキュリティコード 123"));
        foreach (string key in new[] { "この内容で確定する", "BtnConfirm", "予約番号", "Refund" })
        {
            Tap(key);
        }

        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains("払いもどしの内容"), Wait), _phone.Look().Text);
        Assert.Matches("払戻金額 [1-9][0-9,]*円", _phone.Look().Text);
        Assert.Matches("払戻手数料 [1-9][0-9,]*円", _phone.Look().Text);
    }
}
