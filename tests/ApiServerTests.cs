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

    public void Dispose() => ApiHost.Stop();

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
        var listed = Read<DtaNAHtry>(Call("AI-426")).Reservations.Select(r => r.PnrRef).ToList();
        Assert.Contains(earlier, listed);
        Assert.DoesNotContain(named.ReservationInfo.PnrReference, listed);
    }

    private DtaPHRslt Search(string hhmm) => Read<DtaPHRslt>(Call("AI-202", new DtaPHCond
    {
        JEkiCd = "1001", KEkiCd = "1007", JousyaTimeOfUse = day + hhmm, Adult = 1, Child = 0, HcKbn = "0",
    }));

    private SeatMap SeatMap(ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path path) => Read<DtaSTMap>(Call("AI-302", new DtaIQStmp
    {
        Trains = new[] { new IQStmpTrain { JekiCd = "1001", KekiCd = "1007", TrainNo = int.Parse(path.Sections[0].StrainTrainNumber), Josha = day, GoshaNo = 3 } },
    })).SeatMaps[0];

    private DtaRSRute Route(ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path path, int row) => new DtaRSRute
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
                        DepartYYMMDD = day, JEkiCd = "1001", KEkiCd = "1007",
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
