using System.Text.RegularExpressions;
using Mopups.Services;
using Xunit;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using NumOfPassengers = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.NumOfPassengers;

namespace ZALTETOR.SPApp.Tests;

// Screens DSAJS402/403 and the IC card pop-up, and the changes of 108/172/302, tried by finger
// on the app as the phone starts it (PhoneHost), against the ApiServer on a loopback port.
[Collection("Application")]
public class ScreensCardsTests : AppOnThePhone
{
    public ScreensCardsTests()
    {
        MopupService.Instance.PopAllAsync().Wait();
        // Noon, outside the night reception hours.
        ApiServer.ApiHost.Clock = () => DateTime.Today.AddHours(12);
    }

    private bool Shows(string aText) => _phone.Look().Text.Contains(aText);

    /// <summary>The match of aPattern on the screen, once it is shown.</summary>
    private Match Shown(string aPattern)
    {
        Match match = null;
        Assert.True(_phone.WaitFor(() => (match = Regex.Match(_phone.Look().Text, aPattern)).Success, Wait), aPattern);
        return match;
    }

    /// <summary>Runs the finger command as soon as its target is shown and enabled, and the app is quiet.</summary>
    private void Do(string aCommand)
    {
        string answer = null;
        for (var end = DateTime.UtcNow + Wait; DateTime.UtcNow < end; Thread.Sleep(200))
        {
            _phone.Settle();
            if ((answer = _phone.Do(aCommand)) == null)
            {
                return;
            }
        }
        Assert.Fail(answer);
    }

    /// <summary>
    /// A paid booking (AI-400, WEB-002) 東京→仙台 of aAdults on train aTrainNo, aDays from today, opened from the
    /// application list (DSAJS201) of the started app.
    /// </summary>
    private void OpenBooking(int aAdults, int aDays, int aTrainNo, bool aQr)
    {
        var info = Read<DtaRLInfo>(Call("AI-400", new DtaRSRute
        {
            QrTicketFlg = aQr ? "1" : "0",
            NumOfPassengers = new NumOfPassengers { AdultCnt = aAdults },
            RouteInfos = new[]
            {
                new RouteInfo
                {
                    OfukuKbn = "1",
                    Sections = new[] { new RSRuteSection { RosenNo = 1, DepartYYMMDD = DateTime.Today.AddDays(aDays).ToString("yyyyMMdd"), JEkiCd = "1001", KEkiCd = "1007", HcTrain = new RSRuteHcTrain { Train = new RSRuteTrain { TrainNo = aTrainNo } } } },
                },
            },
        }));
        Assert.Equal(0, Call("WEB-002", info).Status);
        StartToTabs();
        Do("tab 3");
        // The list writes the number as 「予約番号：E100001」.
        Do("tap 予約番号：E" + info.ReservationInfo.ReservedNumber);
    }

    /// <summary>DSAJS102's search, 105's QR tab and its first train, 167's first product, then its seat map (108).</summary>
    private void SearchToTheQrSeatMap()
    {
        Do("tap btnSearchTrain");
        Do("tap btnSelectQRTicketTabImage");
        Do("tap " + Shown(@"\[(\d+)\] \(button\) .*\(\S+RouteInformationDetailAreaViewEntity\)").Groups[1].Value);
        Do("tap " + Shown(@"\[(\d+)\] \(tap area\) +\(\S+WakuInfo\)").Groups[1].Value);
        Do("tap btnSeatSelection");
        Do("tap OK");
    }

    /// <summary>DSAJS108: taps the last vacant seat of the car and returns it as 202 and 262 write it (「16番E席」).</summary>
    private string ChooseLastVacantSeat()
    {
        var seat = Shown(@"(?s).*\[(\d+)\] \(button\) (\d+)([A-E])  \(\S+Seki\)\r?\n");
        Do("tap " + seat.Groups[1].Value);
        return seat.Groups[2].Value + "番" + seat.Groups[3].Value + "席";
    }

    [Fact]
    public void AFavouritesICCardIsPickedFromTheMembersCardsOn403AndSaved()
    {
        // An e-ticket favourite without IC card (AI-802), and the member's registered card (AI-114).
        Assert.Equal(0, Call("AI-802", new DtuSdfvrt
        {
            FavoriteDatas = new[]
            {
                new FavoriteData { FavoriteName = "IC通勤", Adults = 1, Childs = 0, JEkiCd = "1001", JEkiMei = "東京", KEkiCd = "1007", KEkiMei = "仙台",
                    TrainName = "はやぶさ112号", TrainNo = 112, DepartureTime = "1800", ArrivalTime = "1955", TravelClassType = "3", KippuKbn = "2" },
            },
        }).Status);
        var card = Read<DtuUser>(Call("AI-114")).SuicaCards[0];

        StartToTabs();
        Do("tab 1");

        // お気に入り → 詳細確認 of that favourite (DSAJS402) → 編集 (DSAJS403): its IC card row is empty.
        Assert.True(_phone.WaitFor(() => Shows("IC通勤"), Wait));
        var text = _phone.Look().Text;
        Do("tap " + Regex.Match(text.Substring(text.IndexOf("IC通勤")), @"\[(\d+)\] \(tap area\) 詳細確認").Groups[1].Value);
        Do("tap BtnEdit");
        Assert.True(_phone.WaitFor(() => Shows("IDi情報を選択"), Wait));

        // The row opens the member's cards (SelectFromIDiListPopUpPage); the card picked shows in the row.
        Do("tap IDi情報を選択");
        Assert.True(_phone.WaitFor(() => MopupService.Instance.PopupStack.Count > 0, Wait));
        Do("tap " + card.Aisho);
        Assert.True(_phone.WaitFor(() => Shows(card.Aisho + " | JE"), Wait));

        Do("tap BtnConfirm");
        Assert.True(_phone.WaitFor(() => Read<DtuSdfvrt>(Call("AI-801")).FavoriteDatas.Any(f => f.FavoriteName == "IC通勤" && f.Idi == card.IDi), Wait));
    }

    [Fact]
    public void EachICCardOfAFavouriteRegisteredOn202ShowsItsOwnNicknameOn402()
    {
        // Another device of the member registers a family card and links the two cards to the second and third of three
        // seats (AI-111, AI-409); the first seat has no card yet.
        Assert.Equal(0, Call("AI-111", new DtaICList { SuicaCards = new[] { new ICListSuicaCard { Idi = "JE33A524040100123", Aisho = "家族用", JininKbn = "1" } } }).Status);
        var card = Read<DtuUser>(Call("AI-114")).SuicaCards[0];
        OpenBooking(3, 1, 102, false);
        Shown(@"(?s)\[DSAJS202\].*FavoriteRegister");
        var booking = Store<DtaNadtil>();
        Assert.Equal(0, Call("AI-409", new DtaICAtch
        {
            HimozukeKbn = true,
            Passengers = new[] { new ICAtchPassenger { JininKbn = "1", JininNo = 2, Idi = card.IDi }, new ICAtchPassenger { JininKbn = "1", JininNo = 3, Idi = "JE33A524040100123" } },
        }, new DtaRLInfo { ReservationInfo = new ReservationInfo { PnrReference = booking.PnrRef, ReservedNumber = booking.YoyakuNo } }).Status);

        // The booking opened again is registered as a favourite (202 keeps each seat's card in its own field); 402 shows
        // each card under its own nickname.
        Do("back");
        Do("tap 予約番号");
        Shown(@"(?s)\[DSAJS202\].*JE33A524040100123");
        Do("tap FavoriteRegister");
        Shown("お気に入り登録しました");
        Do("back");
        Do("tab 1");
        Do("tap 詳細確認");
        Shown(@"(?s)\[DSAJS402\].*\s" + card.Aisho + @"\s+" + card.IDi + @"\s+家族用\s+JE33A524040100123\s");
    }

    [Fact]
    public void ASeatChosenOn108ForASeatChangeIsBookedAnd202ShowsIt()
    {
        OpenBooking(1, 1, 102, false);
        Do("tap ChangeReservationDetails");
        Do("tap btnChangeSeatPosition");
        string seat = ChooseLastVacantSeat();
        Do("tap btnNextOrDecision");
        Do("tap BtnConfirmContent_OnClicked");
        Assert.True(_phone.WaitFor(() => Shows("予約が完了しました"), Wait));
        Do("tap BtnConfirm");
        Do("tap 予約番号");
        Assert.True(_phone.WaitFor(() => Shows(seat), Wait));
    }

    [Fact]
    public void AQrTicketsTrainChangeMovesTheBookingToTheTrainAndSeatOf108()
    {
        OpenBooking(1, 1, 106, true);
        Do("tap ChangeReservationDetails_Clicked");
        Do("tap btnChangeDateAndTime");
        Do("type " + Shown(@"\[(\d+)\] <time").Groups[1].Value + " 14:00");
        SearchToTheQrSeatMap();
        string seat = ChooseLastVacantSeat();
        Do("tap btnNextOrDecision");
        Do("type セキュリティコード 123");
        Do("tap ConfirmApplicationClicked");
        Do("tap BtnConfirm");
        Do("tap 予約番号");
        Assert.True(_phone.WaitFor(() => Shows("はやぶさ108号") && Shows(seat), Wait));
    }

    [Fact]
    public void ANewQrApplicationsSeatChangedOn172IsTheSeatBooked()
    {
        StartToTabs();
        Do("tab 2");
        SearchToTheQrSeatMap();
        // The first vacant seat, then 172's 「座席を変更」 opens 108 again to change it for the last one.
        Do("tap " + Shown(@"\[(\d+)\] \(button\) \d+[A-E]  \(\S+Seki\)\r?\n").Groups[1].Value);
        Do("tap btnNextOrDecision");
        Do("tap 座席を変更");
        Assert.True(_phone.WaitFor(() => Shows("btnUnchangeSeat"), Wait), _phone.Look().Text);
        string seat = ChooseLastVacantSeat();
        Do("tap btnNextOrDecision");
        Do("type セキュリティコード 123");
        Do("tap ConfirmApplicationClicked");
        Do("tap はい");
        Do("tap BtnConfirm");
        Do("tap 予約番号");
        Assert.True(_phone.WaitFor(() => Shows(seat), Wait));
    }

    [Fact]
    public void TwoSeatsKeepTheirOwnICCardsWhen302IsOpenedAgain()
    {
        OpenBooking(2, 1, 102, false);
        Do("tap CheckChangeICCard");
        // The member's card is on the first row; the second passenger's card is typed on the second.
        Do("type " + Shown(@"(?s).*\[(\d+)\] <entry """">  #txtICCardNo").Groups[1].Value + " JE33A524040100123");
        Do("tap btnNextRelation");
        Do("tap btnConfirm");
        // Back on 202, each seat shows its card under it: the member's card with its 愛称, the typed one by its number.
        var card = Read<DtuUser>(Call("AI-114")).SuicaCards[0];
        Shown(@"(?s)\[DSAJS202\].*席\s+" + card.Aisho + @"\s+" + card.IDi + @"\s");
        Shown(@"(?s)\[DSAJS202\].*席\s+JE33A524040100123\s");
        Do("tap CheckChangeICCard");
        Assert.True(_phone.WaitFor(() => Regex.Matches(_phone.Look().Text, @"<picker : ""(.+?)"".*#CmdICCardList").Select(m => m.Groups[1].Value).Distinct().Count() == 2, Wait));
    }
}
