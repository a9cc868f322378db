using System.Text;
using ApiServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Xunit;

namespace ZALTETOR.SPApp.Tests;

// The rules of the ApiServer stand-in that the booking jobs rest on, through HTTP on loopback with the envelope.
public class ApiServerTests : IDisposable
{
    private static readonly HttpClient http = new HttpClient();
    private readonly string root = ApiHost.Start(0);
    private readonly string day = DateTime.Today.AddDays(1).ToString("yyyyMMdd");

    public void Dispose()
    {
        ApiHost.Clock = () => DateTime.Now;
        ApiHost.Stop();
    }

    [Fact]
    public void RouteSearchAnswersOnlyTrainsBetweenTheStationsAfterTheTime()
    {
        var paths = Search("1300").Paths;

        Assert.NotEmpty(paths);
        Assert.All(paths, p =>
        {
            Assert.True(string.CompareOrdinal(p.DateTimeOfUse, day + "130000") >= 0, p.DateTimeOfUse);
            Assert.Equal("1001", p.Sections[0].StrainFromStationId);
            Assert.Equal("1007", p.Sections[^1].StrainToStationId);
        });
        Assert.Equal(day + "140000", paths[0].DateTimeOfUse);
        // distances in 100 m units (東京-仙台 352 km), no transport disruption reported (null)
        Assert.Equal(3520, paths[0].SalesKm);
        Assert.Null(paths[0].Sections[0].YusoStatus);
    }

    [Fact]
    public void AQuickPurchaseSearchFindsTheFavouritesOwnTrain()
    {
        // as 402's かんたん購入: the chosen date + QuickJousyaTimeOfUse, the favourite's train in directSections
        var paths = Read<DtaPHRslt>(Call("AI-202", new DtaPHCond
        {
            JEkiCd = "1001", KEkiCd = "1007", JousyaTimeOfUse = day + "0000", Adult = 1, Child = 0, HcKbn = "0", SerchKbn = "2",
            DirectSections = new[] { new DirectSection { TuBan = 1, DsdepartekiCd = "1001", DsarrivalekiCd = "1007", Trains = new[] { new PHCondTrain { TrainNo = 112, Joge = "1" } } } },
        })).Paths;

        var path = Assert.Single(paths);
        Assert.Equal(("112", day + "180000"), (path.Sections[0].StrainTrainNumber, path.DateTimeOfUse));
    }

    [Fact]
    public void ABookedSeatIsNoLongerFreeAndCannotBeBookedTwice()
    {
        var path = Search("0900").Paths[0];
        int row = SeatMap(path).Seats.First(s => s.ASeki == "2").BlockNo;

        Assert.Equal("0", Call("AI-400", Route(path, row)).Ans);
        Assert.Equal("1", SeatMap(path).Seats.Single(s => s.BlockNo == row).ASeki);

        var again = Call("AI-400", Route(path, row));
        Assert.Equal("3", again.Ans);
        Assert.NotEmpty(again.ErrorDetails);
        Assert.Empty(again.Params);
    }

    [Fact]
    public void ABookingAppearsInTheListAndTheDetail()
    {
        var path = Search("0900").Paths[1];
        int row = SeatMap(path).Seats.First(s => s.ASeki == "2").BlockNo;
        var receipt = Read<DtaRLInfo>(Call("AI-400", Route(path, row)));
        Assert.Equal("0", Call("WEB-002", receipt, new DtaPYDtil { AdditionalInfo = new AdditionalInfo { CardCnt = "CARD000000001234" } }).Ans);

        string pnr = receipt.ReceiptInfo[0].PnrReference;
        var listed = Assert.Single(Read<DtaNAHtry>(Call("AI-426")).Reservations, r => r.PnrRef == pnr);
        Assert.True(listed.KessaiFlg);
        Assert.Equal(path.DateTimeOfUse, listed.DateTimeOfUse);

        var detail = Read<DtaNadtil>(Call("AI-421", new DtaRLInfo { ReceiptInfo = new[] { new ReceiptInfo { PnrReference = pnr } } }));
        Assert.Equal(pnr, detail.PnrRef);
        // an ordinary booking (no early-reservation status), paid: its receipt can be issued
        Assert.Null(detail.SokiyoyakuStatus);
        Assert.True(detail.Payments[0].RyoFlg);
        var seat = Assert.Single(detail.Reservations[0].Sections[0].Seats);
        Assert.Equal((3, row, "A"), (seat.GsNo, seat.BlockNo, seat.Retsu));
    }

    [Fact]
    public void AnOperationActsOnTheReservationTheScreenNamesNotOnAnEarlierReceipt()
    {
        var paths = Search("0900").Paths;
        string earlier = Read<DtaRLInfo>(Call("AI-401", Route(paths[2], SeatMap(paths[2]).Seats.First(s => s.ASeki == "2").BlockNo))).ReceiptInfo[0].PnrReference;
        var named = Read<DtaRLInfo>(Call("AI-400", Route(paths[3], SeatMap(paths[3]).Seats.First(s => s.ASeki == "2").BlockNo)));
        Assert.Equal("0", Call("WEB-002", named, new DtaPYDtil { AdditionalInfo = new AdditionalInfo { CardCnt = "CARD000000001234" } }).Ans);

        // the data store still holds the earlier receipt; the refund screen puts the reservation in reservationInfo
        var refund = Call("AI-423", new DtaRLInfo { ReceiptInfo = new[] { new ReceiptInfo { PnrReference = earlier } }, ReservationInfo = named.ReservationInfo });

        Assert.Equal("0", refund.Ans);
        // one adult: the refund and the fee a person (kbn "1", "4"), the refund total is the adults' refund
        var amounts = Read<DtaRfrslt>(refund);
        Assert.Equal(new[] { "1", "4" }, amounts.RefundSections.Select(r => r.HaraimodoshiKbn));
        Assert.Equal(amounts.TotalGaku.TotalModoshi, amounts.RefundSections[0].KingakuPoint * amounts.RefundSections[0].Ninzu);
        var listed = Read<DtaNAHtry>(Call("AI-426")).Reservations.Select(r => r.PnrRef).ToList();
        Assert.Contains(earlier, listed);
        Assert.DoesNotContain(named.ReservationInfo.PnrReference, listed);
    }

    [Fact]
    public void ARideChangeReservationAnswersTheTotalsOfTheBookingItChanges()
    {
        var paths = Search("0900").Paths;
        var first = Call("AI-400", Route(paths[0], SeatMap(paths[0]).Seats.First(s => s.ASeki == "2").BlockNo));
        int total = Read<DtaRSRslt>(first).TotalRyokin.TotalShiharai;

        // 112 in a ride change: AI-400 for the new train, the booking being changed in DtaRLInfo
        var answer = Call("AI-400", Route(paths[1], SeatMap(paths[1]).Seats.First(s => s.ASeki == "2").BlockNo), Read<DtaRLInfo>(first));
        var change = Read<DtaRCRslt>(answer);
        Assert.Equal((total, 1, 0), (change.TotalPriceOfBefore.BefTotal, change.RefundNumber.RefundAdult, change.UnitFee.TesuAdult));

        // its payment (113) replaces the old booking: only the new one is left
        Assert.Equal("0", Call("WEB-002", Read<DtaRLInfo>(answer), new DtaPYDtil { AdditionalInfo = new AdditionalInfo { CardCnt = "CARD000000001234" } }).Ans);
        Assert.Equal(Read<DtaRLInfo>(answer).ReceiptInfo[0].PnrReference, Assert.Single(Read<DtaNAHtry>(Call("AI-426")).Reservations).PnrRef);
    }

    [Fact]
    public void ATrainChangeMovesTheBookingToTheTrainOfTheLastSeatMap()
    {
        var paths = Search("0900").Paths;
        var receipt = Read<DtaRLInfo>(Call("AI-400", Route(paths[0], SeatMap(paths[0]).Seats.First(s => s.ASeki == "2").BlockNo)));
        // 264 → 105 → 108 of the later train, then 172 sends AI-422 "3101" with the seats only
        int row = SeatMap(paths[2]).Seats.First(s => s.ASeki == "2").BlockNo;
        receipt.OpCode = "3101";
        var seats = new DtaRCSeat { RouteInfos = new[] { new RCSeatRouteInfo { OfukuKbn = "1", Sections = new[] { new RCSeatSection
        {
            RosenNo = 1, HcTrain = new RCSeatHcTrain { GoshaNo = 3, SeatSelections = new[] { new RCSeatSeatSelection { GoshaNo = 3, BlockNo = row, ASeki = true } } },
        } } } } };
        Assert.Equal("0", Call("AI-422", receipt, seats).Ans);

        var section = Read<DtaNadtil>(Call("AI-421", receipt)).Reservations[0].Sections[0];
        Assert.Equal((paths[2].Sections[0].StrainTrainNumber, row), (section.ReshaNo.ToString(), section.Seats[0].BlockNo));
    }

    [Fact]
    public void AQrTicketIsIssuedOnTheRideDayAndPassesTheGatesOfItsRoute()
    {
        // late in the evening of the server's day: a train still runs today
        string today = DateTime.Today.ToString("yyyyMMdd");
        ApiHost.Clock = () => DateTime.Today.AddHours(21).AddMinutes(30);
        var receipt = BuyQr(Search("2130", today).Paths[0], today);
        var tomorrow = BuyQr(Search("0900").Paths[4], day);

        Assert.Equal(("3", "0428"), Pair(Call("AI-428", tomorrow)));
        // no QR records before the tickets are issued (262/611 then ask AI-428 for them)
        Assert.Null(Read<DtaNadtil>(Call("AI-421", receipt)).QrNinshoKanri);
        var ticket = Read<DtaQrTicketInfo>(Call("AI-428", receipt)).QrTicketInfo.Single();
        Assert.Equal(22, ticket.QrTicketNo.Length);
        Assert.Matches("^([0-9A-F]{2})+$", ticket.QrData);

        DtcIfdata Gate(string kind, string station, float speed = 0) => Call("AI-520", new DtaWebCheckinOut
        {
            PnrReference = receipt.ReceiptInfo[0].PnrReference, ShoriShubetsu = kind, ShoriEkiCd = station, Speed = speed,
            QrDatas = new[] { new QrDataInfo { IsSelf = true, QrTicketNo = ticket.QrTicketNo, QrData = ticket.QrData } },
        });
        QrNinshoKanri GateRow() => Read<DtaNadtil>(Call("AI-421", receipt)).QrNinshoKanri.Single(q => q.KoteiSbt == 3);

        Assert.Equal(-580, Gate("01", "1001", 60).Status);
        Assert.Equal(("3", "0521"), Pair(Gate("01", "1007")));
        Assert.Equal(("00", "00"), (GateRow().NyuStatus, GateRow().UsedStatus));
        Assert.Equal("0", Gate("01", "1001").Ans);
        Assert.Equal(("01", "10", "東京"), (GateRow().NyuStatus, GateRow().UsedStatus, GateRow().NyujoEki));
        Assert.Equal("01", Read<DtaNadtil>(Call("AI-421", receipt)).Passengers[0].Eachpassenger.Single().NyuStatus);
        Assert.Equal("0", Gate("02", "1007").Ans);
        Assert.Equal(("02", "20", "仙台"), (GateRow().NyuStatus, GateRow().UsedStatus, GateRow().ShutsujoEki));
    }

    private DtaRLInfo BuyQr(ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path path, string aDay)
    {
        var route = Route(path, SeatMap(path, aDay).Seats.First(s => s.ASeki == "2").BlockNo, aDay);
        route.QrTicketFlg = "1";
        var receipt = Read<DtaRLInfo>(Call("AI-400", route));
        Assert.Equal("0", Call("WEB-002", receipt, new DtaPYDtil { AdditionalInfo = new AdditionalInfo { CardCnt = "CARD000000001234" } }).Ans);
        return receipt;
    }

    private static (string, string) Pair(DtcIfdata answer) => (answer.Ans, answer.AnsCode);

    private DtaPHRslt Search(string hhmm, string aDay = null) => Read<DtaPHRslt>(Call("AI-202", new DtaPHCond
    {
        JEkiCd = "1001", KEkiCd = "1007", JousyaTimeOfUse = (aDay ?? day) + hhmm, Adult = 1, Child = 0, HcKbn = "0",
    }));

    private SeatMap SeatMap(ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path path, string aDay = null) => Read<DtaSTMap>(Call("AI-302", new DtaIQStmp
    {
        Trains = new[] { new IQStmpTrain { JekiCd = "1001", KekiCd = "1007", TrainNo = int.Parse(path.Sections[0].StrainTrainNumber), Josha = aDay ?? day, GoshaNo = 3 } },
    })).SeatMaps[0];

    private DtaRSRute Route(ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path path, int row, string aDay = null) => new DtaRSRute
    {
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
                        DepartYYMMDD = aDay ?? day, JEkiCd = "1001", KEkiCd = "1007",
                        HcTrain = new RSRuteHcTrain
                        {
                            Train = new RSRuteTrain { TrainNo = int.Parse(path.Sections[0].StrainTrainNumber) },
                            SeatSelection = new[] { new SeatSelection { GoshaNo = 3, BlockNo = row, ASeki = true } },
                        },
                    },
                },
            },
        },
    };

    private DtcIfdata Call(string apiId, params object[] data)
    {
        var envelope = new DtcIfdata
        {
            ApiId = apiId,
            Params = data.Select(d => new Param { Type = d.GetType().FullName, Data = d }).ToArray(),
        };
        var content = new StringContent(JsonConvert.SerializeObject(envelope), Encoding.UTF8, "application/json");
        var response = http.PostAsync(root + "api/" + apiId, content).GetAwaiter().GetResult();
        Assert.Equal("application/json", response.Content.Headers.ContentType?.MediaType);
        return JsonConvert.DeserializeObject<DtcIfdata>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
    }

    private static T Read<T>(DtcIfdata answer)
    {
        Assert.True(answer.Status == 0, answer.ErrorDetails);
        var param = Assert.Single(answer.Params, p => p.Type == typeof(T).FullName);
        return ((JToken)param.Data).ToObject<T>();
    }
}
