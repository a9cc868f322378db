/*
 * Runs one booking job, or one change made after a booking, and then books again on the same
 * running app, so that state left over by the first job would break the second. BookFromHome
 * chains SearchToSeatMap and TakeASeatAndConfirm. Each step goes through Go, which taps one key
 * and waits for text that marks the next screen. aQr switches the search to the QR tab and adds
 * the confirmation dialogs that path shows. The last test relies on the server keeping the first
 * booked seat taken.
 */
using Mopups.Services;
using Xunit;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;

namespace ZALTETOR.SPApp.Tests;

// Issues 16, 24: a booking, a refund, a date change or a seat change, then a new application on the same phone (PhoneHost).
[Collection("Application")]
public class ScreensStateTests : AppOnThePhone
{
    /// <summary>
    /// Used both as the text awaited on the route list and as the parameter suffix that First looks
    /// for.
    /// </summary>
    private const string Route = "RouteInformationDetailAreaViewEntity";

    /// <summary>Taps aKey as soon as the screen takes it, then waits until the screen shows aShown.</summary>
    private void Go(string aKey, string aShown)
    {
        Tap(aKey);
        // On failure, the message carries the whole screen text to show where the flow stopped.
        Assert.True(_phone.WaitFor(() => _phone.Look().Text.Contains(aShown), Wait), aShown + " on: " + _phone.Look().Text);
    }

    /// <summary>The number of the first route or product (by its parameter's end) that can be tapped.</summary>
    private string First(string aKind) => TargetNumber(t => t.Parameter?.EndsWith(aKind) == true && t.Element is VisualElement { IsEnabled: true });

    /// <summary>DSAJS102: 東京 → 仙台 tomorrow from 5:00; DSAJS105 (its QR tab): the first train; 107 (167): its first product and seat map (108).</summary>
    private void SearchToSeatMap(bool aQr = false)
    {
        // Tab page 2 is the reservation form; it is read on the UI thread.
        var form = _phone.Ui.Invoke(() => (ReservationPageViewModel)App.NavigationService.GetTabPageObject(2));
        _phone.Settle(1000);
        // The search is started only once the form is visible, its search button is enabled and no
        // popup is open.
        Assert.True(_phone.WaitFor(() => form.PageIsVisible && form.BindingEntity.IsEnableSearchButton && MopupService.Instance.PopupStack.Count == 0, Wait), _phone.Look().Text);
        // The date and time are set directly on the binding entity: tomorrow at 05:00.
        _phone.Ui.Invoke(() => (form.BindingEntity.RideDateTimeAndMode, form.BindingEntity.RideTime) = (DateTime.Today.AddDays(1), TimeSpan.FromHours(5)));
        Go("btnSearchTrain", Route);
        if (aQr)
        {
            Go("btnSelectQRTicketTabImage", Route);
        }
        // The QR path leads to the product screen DSAJS167 rather than DSAJS107; the trailing dot
        // is part of the awaited text.
        Go(First(Route), aQr ? "DSAJS167." : "DSAJS107.");
        Go(First("+WakuInfo"), "btnSeatSelection");
        // On the QR path an OK dialog comes before the seat map, which is marked by +Seki.
        Go("btnSeatSelection", aQr ? "OK" : "+Seki");
        if (aQr)
        {
            Go("OK", "+Seki");
        }
    }

    /// <summary>DSAJS108: the first seat the server has vacant.</summary>
    private string Vacant() => _phone.Ui.Invoke(() => _phone.Look().Targets.First(t => t.Element.BindingContext is SeatMapEntity.cSeats.Seki { strSeki: "2" }).Text);

    /// <summary>DSAJS108: a seat the server has vacant, then 112 (172) confirmed with the security code; returns the seat.</summary>
    private string TakeASeatAndConfirm(bool aQr = false)
    {
        string seat = Vacant();
        Go(seat, "btnNextOrDecision");
        Go("btnNextOrDecision", "セキュリティコード");
        Assert.Null(_phone.Do("type セキュリティコード 123"));
        // The QR confirmation asks はい once more before the completion screen.
        Go(aQr ? "ConfirmApplicationClicked" : "この内容で確定する", aQr ? "はい" : "BtnBackToHome");
        if (aQr)
        {
            Go("はい", "BtnBackToHome");
        }
        return seat;
    }

    private string BookFromHome(bool aQr = false)
    {
        Go("RegularReservation", "[DSAJS102]");
        SearchToSeatMap(aQr);
        return TakeASeatAndConfirm(aQr);
    }

    [Fact]
    public void AfterABookingAndTheApplicationListTheNewApplicationTabBooksAgain()
    {
        StartToTabs();
        BookFromHome();
        Go("BtnConfirm", "[DSAJS201]");
        // The tab switch is retried until the phone accepts it.
        Assert.True(_phone.WaitFor(() => _phone.Do("tab 2") == null, Wait));
        SearchToSeatMap();
        TakeASeatAndConfirm();
    }

    [Fact]
    public void AfterAQrRefundANewBookingIsCompleted()
    {
        StartToTabs();
        BookFromHome(true);
        Go("BtnConfirm", "[DSAJS201]");
        Go("予約番号", "Refund_Clicked");
        Go("Refund_Clicked", "ConfirmApplicationClicked");
        Go("ConfirmApplicationClicked", "BtnBackToHome");
        Go("BtnBackToHome", "RegularReservation");
        BookFromHome();
    }

    [Fact]
    public void AfterADateChangeAQrTicketIsBought()
    {
        StartToTabs();
        BookFromHome();
        Go("BtnConfirm", "[DSAJS201]");
        Go("予約番号", "ChangeReservationDetails");
        Go("ChangeReservationDetails", "btnChangeDateAndTime");
        Go("btnChangeDateAndTime", "btnSearchTrain");
        // Moves the ride date to the day after tomorrow on the date-change view model, so that the
        // search offers different trains.
        _phone.Ui.Invoke(() => ((DateTimeChangePageViewModel)_phone.Look().Top.BindingContext).BindingEntity.RideDateAndModeDateTime = DateTime.Today.AddDays(2));
        Go("btnSearchTrain", "きっぷ・座席の種類選択へ進む");
        Go(First(Route), "DSAJS107.");
        Go(First("+WakuInfo"), "btnSeatSelection");
        Go("btnSeatSelection", "+Seki");
        TakeASeatAndConfirm();
        Go("BtnBackToHome", "RegularReservation");
        BookFromHome(true);
    }

    [Fact]
    public void AfterASeatChangeAQrTicketIsBought()
    {
        StartToTabs();
        BookFromHome();
        Go("BtnConfirm", "[DSAJS201]");
        Go("予約番号", "ChangeReservationDetails");
        Go("ChangeReservationDetails", "btnChangeSeatPosition");
        Go("btnChangeSeatPosition", "+Seki");
        Go(Vacant(), "btnNextOrDecision");
        Go("btnNextOrDecision", "この内容で確定する");
        Go("この内容で確定する", "BtnBackToHome");
        Go("BtnBackToHome", "RegularReservation");
        BookFromHome(true);
    }

    [Fact]
    public void TheSeatBookedFirstIsTakenOnTheSeatMapOfTheNextBooking()
    {
        StartToTabs();
        string seat = BookFromHome();
        Go("BtnBackToHome", "RegularReservation");
        Go("RegularReservation", "[DSAJS102]");
        SearchToSeatMap();
        // The seat is found by the text returned from the first booking and must no longer be
        // enabled on the new seat map.
        Assert.False(_phone.Ui.Invoke(() => _phone.Look().Find(seat).Element is VisualElement { IsEnabled: true }));
    }
}
