using Mopups.Services;
using Xunit;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.Tests;

// Texts and totals the screens show: the app started as the phone starts it (PhoneHost), against the ApiServer.
[Collection("Application")]
public class ScreensTextTests : AppOnThePhone
{
    /// <summary>Taps <paramref name="aKey"/> (CommandParameter, name or text) once the screen offers it.</summary>
    private new void Tap(string aKey)
    {
        Assert.True(_phone.WaitFor(() => _phone.Look().Find(aKey)?.Element is VisualElement { IsEnabled: true } && MopupService.Instance.PopupStack.Count == 0, Wait), aKey + " on: " + _phone.Look().Text);
        _phone.Settle();
        Assert.Null(_phone.Do("tap " + aKey));
    }

    [Fact]
    public void TheRefundOf202ShowsTheRefundTotalAndFeeOn112()
    {
        ApiServer.ApiHost.Clock = () => DateTime.Today.AddHours(12);
        StartToTabs();

        // A new one-way ride 東京 → 仙台 tomorrow for one adult, as DSAJS102's search leaves it for DSAJS105.
        Open<RouteSearchResultPageViewModel>(() =>
        {
            App.localDataStore.SetDataStore(new DtaPHCond
            {
                Adult = 1, JEkiCd = "1001", JEkiMei = "東京", KEkiCd = "1007", KEkiMei = "仙台", HcKbn = "0",
                JousyaTimeOfUse = DateTime.Today.AddDays(1).ToString("yyyyMMdd") + "050000", KansenFlg = true, ZairaiFlg = true, KiboCnt = 3,
            });
            var screen = Store<DtaScrStt>();
            (screen.BusinessKbn, screen.ReservationKbn, screen.OperationMode, screen.RoundTripKbn, screen.TransitionParent) = ("1", "0", "1", "1", "DSAJS102");
        });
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
