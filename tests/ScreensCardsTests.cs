using System.Text;
using System.Text.RegularExpressions;
using Mopups.Services;
using Newtonsoft.Json.Linq;
using PhoneHost;
using Xunit;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Main;

namespace ZALTETOR.SPApp.Tests;

// Screens DSAJS402/403 and the IC card pop-up (issue 12), tried by finger on the app as the phone starts it
// (PhoneHost), against the ApiServer on a loopback port.
[Collection("Application")]
public class ScreensCardsTests : IDisposable
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(60);
    private static readonly HttpClient http = new HttpClient();
    private readonly string _root = ApiServer.ApiHost.Start(0);
    private readonly Phone _phone = new Phone(Path.Combine(Path.GetTempPath(), "cards-" + Guid.NewGuid()));

    public ScreensCardsTests()
    {
        MopupService.Instance.PopAllAsync().Wait();
    }

    public void Dispose()
    {
        _phone.Dispose();
        MopupService.Instance.PopAllAsync();
        ApiServer.ApiHost.Stop();
    }

    private JObject Call(string apiId, string paramsJson = "[]")
    {
        var body = new StringContent("{\"apiId\":\"" + apiId + "\",\"params\":" + paramsJson + "}", Encoding.UTF8, "application/json");
        var answer = JObject.Parse(http.PostAsync(_root + "api/" + apiId, body).Result.Content.ReadAsStringAsync().Result);
        Assert.Equal(0, (int)answer["status"]);
        return answer;
    }

    private bool Shows(string aText) => _phone.Look().Text.Contains(aText);

    /// <summary>Taps <paramref name="aKey"/> as soon as it is shown and enabled.</summary>
    private void Tap(string aKey)
    {
        string answer = null;
        for (var end = DateTime.UtcNow + Wait; DateTime.UtcNow < end; Thread.Sleep(200))
        {
            if ((answer = _phone.Do("tap " + aKey)) == null)
            {
                return;
            }
        }
        Assert.Fail(answer);
    }

    [Fact]
    public void AFavouritesICCardIsPickedFromTheMembersCardsOn403AndSaved()
    {
        // An e-ticket favourite without IC card (AI-802), and the member's registered card (AI-114).
        Call("AI-802", "[{\"type\":\"ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU.DtuSdfvrt\",\"data\":{\"favoriteDatas\":[{"
            + "\"favoriteName\":\"IC通勤\",\"adults\":1,\"childs\":0,\"jEkiCd\":\"1001\",\"jEkiMei\":\"東京\",\"kEkiCd\":\"1007\",\"kEkiMei\":\"仙台\","
            + "\"trainName\":\"はやぶさ112号\",\"trainNo\":112,\"departureTime\":\"1800\",\"arrivalTime\":\"1955\",\"travelClassType\":\"3\",\"kippuKbn\":\"2\"}]}}]");
        var card = Call("AI-114")["params"].Single(p => ((string)p["type"]).EndsWith(".DtuUser"))["data"]["suicaCards"][0];

        string ini = Path.GetTempFileName();
        File.WriteAllLines(ini, File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, EkinetSetting.SETTING_FILE_NAME))
            .Select(l => l.StartsWith("LoginURL=") ? "LoginURL=" + _root : l));
        _phone.Start(MauiProgram.CreateMauiApp, app => ((App)app).localDataStore.SetDataStore(new EkinetSetting(ini)));
        Tap("いいえ");
        Assert.True(_phone.WaitFor(() => MopupService.Instance.PopupStack.Count == 0 && _phone.Look().Tabs?.IsEnabled == true, Wait));
        Assert.Null(_phone.Do("tab 1"));

        // お気に入り → 詳細確認 of that favourite (DSAJS402) → 編集 (DSAJS403): its IC card row is empty.
        Assert.True(_phone.WaitFor(() => Shows("IC通勤"), Wait));
        var text = _phone.Look().Text;
        Tap(Regex.Match(text.Substring(text.IndexOf("IC通勤")), @"\[(\d+)\] \(tap area\) 詳細確認").Groups[1].Value);
        Tap("BtnEdit");
        Assert.True(_phone.WaitFor(() => Shows("IDi情報を選択"), Wait));

        // The row opens the member's cards (SelectFromIDiListPopUpPage); the card picked shows in the row.
        Tap("IDi情報を選択");
        Assert.True(_phone.WaitFor(() => MopupService.Instance.PopupStack.Count > 0, Wait));
        Tap((string)card["aisho"]);
        Assert.True(_phone.WaitFor(() => Shows((string)card["aisho"] + " | JE"), Wait));

        Tap("BtnConfirm");
        Assert.True(_phone.WaitFor(() => Call("AI-801")["params"][0]["data"]["favoriteDatas"]
            .Any(f => (string)f["favoriteName"] == "IC通勤" && (string)f["idi"] == (string)card["idi"]), Wait));
    }
}
