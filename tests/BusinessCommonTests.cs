/*
 * Drives WebCommunicationControler against an in-process HttpListener that answers with canned
 * JSON. The tests check the posted envelope, how answer Params are written back into
 * LocalDataStore, and how delays, HTTP errors and service refusals map to result codes. Others
 * check Functions' date parsing and arithmetic, the service-hours check and card expiry against
 * AppSettings built from a DtcMdparam, as well as enum codes and comment texts. One theory starts
 * ApiServer.ApiHost, books a ticket and has its payment refused over HTTP, then runs the whole
 * MAUI app in PhoneHost.Phone and taps through to the cancellation. ApiHost's static Clock and the
 * MopupService popup stack are shared state, so that theory restores them in finally.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.Tests;

// Part 002 (BusinessCommon): the server controller against a loopback listener, and the shared rules.
public class BusinessCommonTests
{
    #region WebCommunicationControler

    [Fact]
    public void ControllerSendsTheEnvelopeAndStoresTheAnswerParamsBack()
    {
        string received = null;
        using var server = new LoopbackServer(async context =>
        {
            received = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
            var answer = new DtcIfdata
            {
                ApiId = "AI-421",
                Params = new[] { new Param { Type = typeof(DtaNadtil).FullName, Data = new DtaNadtil { PnrRef = "PNR0001", KiboNo = 2 } } },
            };
            await Reply(context, HttpStatusCode.OK, JsonConvert.SerializeObject(answer));
        });
        var store = NewStore(server.Url, 5);
        // These seeded values show up in the posted JSON. The operation log goes out under
        // "operationLog", and the stored DtaRLInfo goes out as a Param typed by its full name.
        store.SetDataStore(new DtcIfdata { OperationLog = new OperationLog { ScreenName = "DSAJS202" } });
        store.GetDataStore<DtaRLInfo>().OpCode = "3101";

        var result = new WebCommunicationControler(store).CallWebApiToResponseAsync(Constant.WebApiIdCollection["AI-421"]);

        Assert.Equal(WebCommunicationControlerResult.SRC_OK, result.result);
        // The envelope is sent with camelCase names ("apiId", "params", "data"), so the lookups
        // use those names and not the C# property names.
        var sent = JObject.Parse(received);
        Assert.Equal("AI-421", (string)sent["apiId"]);
        Assert.Equal("DSAJS202", (string)sent["operationLog"]["screenName"]);
        var rlInfo = sent["params"].Single(p => (string)p["type"] == typeof(DtaRLInfo).FullName);
        Assert.Equal("3101", (string)rlInfo["data"]["opCode"]);
        Assert.Equal("PNR0001", store.GetDataStore<DtaNadtil>().PnrRef);
        Assert.Equal("AI-421", store.GetDataStore<DtcIfdata>().ApiId);
        Assert.Null(store.GetDataStore<DtcIfdata>().Params);
    }

    [Fact]
    public void ControllerMapsTimeoutsAndFailuresToTheCodesTheScreensCheck()
    {
        // The handler waits 4000 ms against a 1-second store timeout, so the call ends as
        // RESULT_TIMEOUT. The late reply goes nowhere.
        using var slow = new LoopbackServer(async context =>
        {
            await Task.Delay(4000);
            await Reply(context, HttpStatusCode.OK, "{}");
        });
        var store = NewStore(slow.Url, 1);
        Assert.Equal(WebCommunicationControler.RESULT_TIMEOUT, new WebCommunicationControler(store).CallWebApiToResponseAsync(Constant.WebApiIdCollection["AI-006"]).result);

        var status = HttpStatusCode.InternalServerError;
        string body = "{}";
        using var failing = new LoopbackServer(context => Reply(context, status, body));
        store = NewStore(failing.Url, 5);
        var controler = new WebCommunicationControler(store);
        var result = controler.CallWebApiToResponseAsync(Constant.WebApiIdCollection["AI-006"]);
        // An HTTP 500 maps to RESULT_SERVER_ERROR, and the status code travels back in the result.
        Assert.Equal((WebCommunicationControler.RESULT_SERVER_ERROR, HttpStatusCode.InternalServerError), (result.result, result.HttpStatusCode));

        status = HttpStatusCode.OK;
        body = JsonConvert.SerializeObject(new DtcIfdata { Status = 1, Ans = "3", ApiId = "AI-006", Params = new[] { new Param { Type = typeof(DtaSVDate).FullName, Data = new DtaSVDate { SvDate = "20250101120000" } } } });
        Assert.Equal(WebCommunicationControler.RESULT_SERVICE_ERROR, controler.CallWebApiToResponseAsync(Constant.WebApiIdCollection["AI-006"]).result);
        Assert.Equal("3", store.GetDataStore<DtcIfdata>().Ans);
        Assert.Null(store.GetDataStore<DtaSVDate>().SvDate);
    }

    /// <summary>
    /// Writes a temporary setting file that EkinetSetting reads: the root URL (ending in "/" so
    /// "api/AI-421" joins onto it), the timeout in seconds and the two API paths. It then registers
    /// one empty instance of each data type the tests read back.
    /// </summary>
    private static LocalDataStore NewStore(string aRootUrl, int aTimeoutSeconds)
    {
        string ini = System.IO.Path.GetTempFileName();
        File.WriteAllText(ini, "LoginURL=" + aRootUrl + "\nTimeout=" + aTimeoutSeconds + "\nAI-421=api/AI-421\nAI-006=api/AI-006\n");
        var store = new LocalDataStore();
        store.SetDataStore(new EkinetSetting(ini));
        store.AddDataAndKeyStore(new DtcIfdata());
        store.AddDataAndKeyStore(new DtaRLInfo());
        store.AddDataAndKeyStore(new DtaNadtil());
        store.AddDataAndKeyStore(new DtaSVDate());
        return store;
    }

    /// <summary>
    /// Close sends the response; until then the client keeps waiting for the end of the body.
    /// </summary>
    private static async Task Reply(HttpListenerContext aContext, HttpStatusCode aStatus, string aBody)
    {
        aContext.Response.StatusCode = (int)aStatus;
        aContext.Response.ContentType = "application/json; charset=utf-8";
        byte[] bytes = Encoding.UTF8.GetBytes(aBody);
        await aContext.Response.OutputStream.WriteAsync(bytes);
        aContext.Response.Close();
    }

    /// <summary>
    /// A listener on a free loopback port that answers every request with the handler.
    /// </summary>
    private sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public string Url { get; }

        public LoopbackServer(Func<HttpListenerContext, Task> aHandler)
        {
            // Binding a TcpListener to port 0 lets the system pick a free port. The probe is
            // stopped again so that HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // HttpListener prefixes must end in "/".
            Url = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            // The accept loop runs in the background, and each request gets its own task, so a
            // slow handler does not hold up the next request.
            _ = Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        // GetContextAsync throws once Dispose closes the listener, and the catch
                        // ends the loop.
                        context = await _listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    _ = Task.Run(async () =>
                    {
                        // Exceptions thrown by a handler are dropped so they cannot bring down the
                        // test run.
                        try { await aHandler(context); } catch (Exception) { }
                    });
                }
            });
        }

        public void Dispose()
        {
            // Closing the listener makes the pending GetContextAsync fail, which stops the accept
            // loop.
            _listener.Close();
        }
    }

    #endregion

    #region Functions

    [Fact]
    public void DatesParseFromTheServerFormatsAndMoveByMonthsAndDays()
    {
        // Fourteen digits read as yyyyMMddHHmmss, twelve as yyyyMMddHHmm and eight as yyyyMMdd. An
        // empty string gives DateTime.MinValue, and "0530" reads as 5 h 30 min.
        Assert.Equal(new DateTime(2025, 3, 1, 9, 30, 15), "20250301093015".StringToDateTime());
        Assert.Equal(new DateTime(2025, 3, 1, 9, 30, 0), Functions.StringToDateTime("202503010930"));
        Assert.Equal(new DateTime(2025, 3, 1), Functions.StringToDateTime("20250301"));
        Assert.Equal(DateTime.MinValue, Functions.StringToDateTime(""));
        Assert.Equal(new TimeSpan(5, 30, 0), Functions.StringToTimeSpan("0530"));

        // months then days, back or forward; three arguments move by days only
        Assert.Equal("20250131", "20250301".BusinessRelatedDateCalculation(PastOrFutureFlag.Past, 1, 1));
        // From 20250301, going back one month gives 20250201 and one more day gives 20250131.
        // Going forward gives 20250401, then 20250402. The days-only call lands on 20250228
        // because 2025 has no 29 February.
        Assert.Equal("20250402", "20250301".BusinessRelatedDateCalculation(PastOrFutureFlag.Future, 1, 1));
        Assert.Equal("20250228", "20250301".BusinessRelatedDateCalculation(PastOrFutureFlag.Past, 1));
    }

    [Fact]
    public void ClosingTimeFollowsTheServiceHoursAcrossMidnight()
    {
        // An empty string means open. With 05:30-23:30, 05:30:00 is open and 05:29:59 is closed,
        // and 23:30:00 is already closed, so the start is inclusive and the end exclusive.
        var settings = Settings(("ServiceStartTime", "0530"), ("ServiceEndTime", "2330"));
        Assert.Equal(string.Empty, Functions.CheckClosingTime("20250301053000", settings));
        Assert.NotEqual(string.Empty, Functions.CheckClosingTime("20250301052959", settings));
        Assert.NotEqual(string.Empty, Functions.CheckClosingTime("20250301233000", settings));

        // A start later than the end is read as a window across midnight: 01:30 falls inside
        // 22:00-02:00 and noon does not.
        var overnight = Settings(("ServiceStartTime", "2200"), ("ServiceEndTime", "0200"));
        Assert.Equal(string.Empty, Functions.CheckClosingTime("20250302013000", overnight));
        Assert.NotEqual(string.Empty, Functions.CheckClosingTime("20250302120000", overnight));

        // With no service hours registered, CheckClosingTime gives empty (open), while a direct
        // lookup of a missing name throws.
        Assert.Equal(string.Empty, Functions.CheckClosingTime("20250302120000", Settings()));
        Assert.Throws<CommonNotFoundAppSettingException>(() => Settings().GetAppSettingData("ServiceStartTime"));
    }

    [Fact]
    public void CardIsValidUntilTheLastDayOfItsExpiryMonth()
    {
        // YY 25 and MM 2 make the card valid through 20250228 and expired on 20250301. A card
        // number that is not in CreditCards gives false even on an earlier date.
        var credit = new DtuCredit { CreditCards = new[] { new CreditCard { CardCnt = "4111111111111111", YukokigenYY = 25, YukokigenMM = 2 } } };
        Assert.True(Functions.CheckCreditCardExpirationDate(null, "20250228", credit, "4111111111111111"));
        Assert.False(Functions.CheckCreditCardExpirationDate(null, "20250301", credit, "4111111111111111"));
        Assert.False(Functions.CheckCreditCardExpirationDate(null, "20250101", credit, "5555555555554444"));
    }

    /// <summary>
    /// Each pair becomes one AppSettingDto. With no arguments the settings hold no names at all.
    /// </summary>
    private static AppSettings Settings(params (string Name, string Value)[] aValues)
    {
        var settings = new AppSettings();
        settings.RegisterAppSettingStore(new DtcMdparam { AppSettings = aValues.Select(x => new AppSettingDto { Name = x.Name, Value = x.Value }).ToList() });
        return settings;
    }

    #endregion

    [Theory]
    [InlineData("1", "ConfirmApplicationClicked")]
    [InlineData(null, "BtnConfirmContent_OnClicked")]
    public void ABookingWhosePaymentWasRefusedIsCancelledFromItsDetails(string aQr, string aConfirm)
    {
        // A QR or e-ticket booking for tomorrow whose payment the server refused (wrong security code): unpaid, within its deadline.
        string root = ApiServer.ApiHost.Start(0), day = DateTime.Today.AddDays(1).ToString("yyyyMMdd");
        // Pinning the server clock to noon today keeps tomorrow's booking within its deadline
        // whatever time the test runs.
        ApiServer.ApiHost.Clock = () => DateTime.Today.AddHours(12);
        // A fresh temporary folder for each run keeps the phone's stored data from carrying over
        // between runs.
        var phone = new PhoneHost.Phone(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pay-" + Guid.NewGuid()));
        try
        {
            var section = new RSRuteSection { DepartYYMMDD = day, JEkiCd = "1001", KEkiCd = "1007", HcTrain = new RSRuteHcTrain { Train = new RSRuteTrain { TrainNo = 110 } } };
            // The DtaRLInfo Param that AI-400 answers with is sent on to WEB-002 unchanged.
            // Security code 999 makes the server refuse the payment, so Ans is not "0".
            var receipt = Post(root, "AI-400", new DtaRSRute { QrTicketFlg = aQr, NumOfPassengers = new() { AdultCnt = 1 }, RouteInfos = new[] { new RouteInfo { Sections = new[] { section } } } })
                .Params.Single(p => p.Type == typeof(DtaRLInfo).FullName);
            Assert.NotEqual("0", Post(root, "WEB-002", receipt, new DtaPYDtil { AdditionalInfo = new AdditionalInfo { SecCode = "999" } }).Ans);

            string ini = System.IO.Path.GetTempFileName();
            // Copies the shipped setting file with LoginURL pointed at the test ApiHost. It is set
            // into the app's store on start so the app talks to this server.
            File.WriteAllLines(ini, File.ReadAllLines(System.IO.Path.Combine(AppContext.BaseDirectory, EkinetSetting.SETTING_FILE_NAME)).Select(l => l.StartsWith("LoginURL=") ? "LoginURL=" + root : l));
            phone.Start(ZALTETOR.SPApp.MOBILE.Main.MauiProgram.CreateMauiApp, app => ((ZALTETOR.SPApp.MOBILE.Main.App)app).localDataStore.SetDataStore(new EkinetSetting(ini)));
            // 申込一覧 → the booking (262, 202) → 「申込を取消する」 → 172's (112's) cancel → 「この内容で確定する」.
            foreach (string tap in new[] { "いいえ", "tab 3", "予約番号", "申込を取消する", aConfirm })
            {
                // A "tab" step waits until the tabs are enabled and no popup is open; any other
                // step waits until its label is on screen. On failure the message holds the screen
                // text.
                Assert.True(phone.WaitFor(() => tap.StartsWith("tab") ? phone.Look().Tabs?.IsEnabled == true && Mopups.Services.MopupService.Instance.PopupStack.Count == 0 : phone.Look().Find(tap) != null, TimeSpan.FromSeconds(60)), tap + ": " + phone.Look().Text);
                phone.Settle(1000);
                // Do gives null on success. Tab steps are sent as they are, and other steps are
                // prefixed with "tap ".
                Assert.Null(phone.Do(tap.StartsWith("tab") ? tap : "tap " + tap));
            }
            Assert.True(phone.WaitFor(() => phone.Look().Text.Contains("取消が完了しました"), TimeSpan.FromSeconds(60)), phone.Look().Text);
        }
        finally
        {
            // Resets the static Clock, the popup stack and the host so that later tests do not
            // inherit them.
            phone.Dispose();
            Mopups.Services.MopupService.Instance.PopAllAsync();
            ApiServer.ApiHost.Clock = () => DateTime.Now;
            ApiServer.ApiHost.Stop();
        }
    }

    private static DtcIfdata Post(string aRoot, string aApiId, params object[] aData)
    {
        // A Param passes through as it is. Any other object is wrapped in a Param typed by its
        // full name. The call blocks on .Result and returns the answer envelope.
        var envelope = new DtcIfdata { ApiId = aApiId, Params = aData.Select(d => d as Param ?? new Param { Type = d.GetType().FullName, Data = d }).ToArray() };
        using var http = new HttpClient();
        var answer = http.PostAsync(aRoot + "api/" + aApiId, new StringContent(JsonConvert.SerializeObject(envelope), Encoding.UTF8, "application/json")).Result;
        return JsonConvert.DeserializeObject<DtcIfdata>(answer.Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void EnumCodesRoundTripAsNumericStrings()
    {
        // RideChange is written as "5" and read back from it, and a null code parses to Top.
        Assert.Equal("5", eOperationMode.RideChange.EnumToString());
        Assert.Equal(eOperationMode.RideChange, EnumProccessor.GetEnumType<eOperationMode>("5"));
        Assert.Equal(eOperationMode.Top, EnumProccessor.GetEnumType<eOperationMode>(null));
    }

    [Fact]
    public void CommentTextsComeFromTheShippedFileAndAnUnknownCodeIsEmpty()
    {
        var comments = new CommentSetting();
        // Code 018042 gives the logout prompt from the shipped comment file.
        Assert.Equal("ログアウトしますか？", comments.GetCommentStore("018042"));
        // DSAJS105 falls back to 018999 when a route comment's own code ("0189" + comment) has no text.
        Assert.Equal(string.Empty, comments.GetCommentStore("018905"));
        // A server refusal (here the ApiServer's unregistered card) on a child screen, whose ID holds a "-", reaches its text through [MessageKey], as the error dialogs look it up.
        string messageId = ZALTETOR.SPApp.MOBILE.Common.Message.MessageIdGenerator.Generate(new DtaScrStt { ErrCodeRenban = "0001" }, new DtcIfdata { Ans = "3", Cupid = "", Moid = "", AnsCode = "0700" }, "DSAJS172-006");
        // The message ID is turned into a key by GenerateKey, that key into a comment code by
        // GetCommentCodeStore, and the code into text by GetCommentStore.
        string code = comments.GetCommentCodeStore(ZALTETOR.SPApp.MOBILE.Common.Message.MessageIdGenerator.GenerateKey(messageId));
        Assert.StartsWith("このクレジットカードは", comments.GetCommentStore(code));
    }
}
