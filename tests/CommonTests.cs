using System.Net;
using System.Text;
using Newtonsoft.Json;
using Xunit;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Service.Navigation;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM;

namespace ZALTETOR.SPApp.Tests;

// The rules of part 003 (Common) that every screen rests on: the data store, navigation, the local DB and the web client.
// Collection "Application": tests that set Application.Current run one at a time.
[Collection("Application")]
public class CommonTests
{
    [Fact]
    public void DataStoreKeepsOneObjectPerTypeAndFindsKeyedTypesByNameAndDescription()
    {
        var store = new LocalDataStore();
        var screen = store.GetDataStore<DtaScrStt>();
        Assert.Same(screen, store.GetDataStore<DtaScrStt>());

        store.AddDataAndKeyStore(new DtaSVDate());
        Assert.Equal(typeof(DtaSVDate), store.GetTypeKeyStore(typeof(DtaSVDate).FullName));
        Assert.Equal(typeof(DtaSVDate), store.GetTypeKeyStore("DTA-SVDATE"));
        Assert.Null(store.GetTypeKeyStore("DTA-UNKNOWN"));

        var answer = new DtaSVDate();
        store.SetObjectKeyStore("DTA-SVDATE", answer);
        Assert.Same(answer, store.GetDataStore<DtaSVDate>());
        Assert.Same(answer, store.GetObjectKeyStore(typeof(DtaSVDate).FullName));
    }

    [Fact]
    public void RollBackRestoresTheValuesOfTheBackupAndDropsLaterTypes()
    {
        var store = new LocalDataStore();
        store.GetDataStore<DtaScrStt>().OperationMode = "1";
        store.BackupDataStore();

        store.GetDataStore<DtaScrStt>().OperationMode = "5";
        store.SetDataStore(new DtaSVDate());
        store.RollBackDataStore();

        Assert.Equal("1", store.GetDataStore<DtaScrStt>().OperationMode);
        Assert.Null(store.GetTypeKeyStore("DTA-SVDATE"));

        store.BackUpDataClear();
        store.GetDataStore<DtaScrStt>().OperationMode = "8";
        store.RollBackDataStore();
        Assert.Equal("8", store.GetDataStore<DtaScrStt>().OperationMode);
    }

    public class TestPage : ContentPageBase { }

    public class TestPageViewModel : ViewModelBase
    {
        public bool Initialized;
        public TestPageViewModel(INavigationService navigationService) : base(navigationService) { }
        public override Task InitializeAsync(object navigationData) { Initialized = true; return Task.CompletedTask; }
    }

    public class ButtonPageViewModel : ViewModelBase
    {
        public int Taps;
        public TaskCompletionSource Release = new TaskCompletionSource();
        public ButtonPageViewModel() : base(null)
        {
            AddCommandFunctionTableBtn("btnNext", ExecButtonFunction(async () => { Taps++; await Release.Task; }));
        }
    }

    [Fact]
    public void ButtonCommandRunsTheHandlerOfItsKeyOnceWhileItRuns()
    {
        var vm = new ButtonPageViewModel();
        vm.ExecuteCommand.Execute("btnNext");
        vm.ExecuteCommand.Execute("btnNext");
        Assert.Equal(1, vm.Taps);

        vm.Release.SetResult();
        vm.ExecuteCommand.Execute("btnNext");
        Assert.Equal(2, vm.Taps);
    }

    private class ScriptedControler : ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller.IWebCommunicationControler
    {
        public List<string> Called = new List<string>();
        public ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller.WebCommunicationControlerResult CallWebApiToResponseAsync(List<string> aList, System.Collections.Specialized.NameValueCollection nvcQueryString = null)
        {
            Called.Add(aList[0]);
            return new() { result = aList[0] == "AI-BAD" ? -22 : 0, HttpStatusCode = aList[0] == "AI-BAD" ? HttpStatusCode.InternalServerError : HttpStatusCode.OK };
        }
        public ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller.WebCommunicationControlerResult CallWebApiToResponseAsyncForcedAccessTokenRefresh(List<string> aList) => CallWebApiToResponseAsync(aList);
        public void CallOCRApiAsync(byte[] imageData) { }
        public void SetWebClinentInfo(WebClinentInfo aInfo) { }
    }

    private class RecordingModel : ModelBase
    {
        public TaskCompletionSource<string> Error = new TaskCompletionSource<string>();
        public RecordingModel(ViewModelBase aVm) : base(aVm) { }
        protected override void BusinessErrorHandling(int aErrorCode, string aApiCode, string aHttpStatosCd) => Error.SetResult($"{aErrorCode} {aApiCode} {aHttpStatosCd}");
    }

    [Fact]
    public async Task ModelCallsTheApisInOrderAndStopsAtTheFirstErrorWithoutTheCallback()
    {
        var controler = new ScriptedControler();
        var vm = new ButtonPageViewModel { webCommunicationControlera = controler };
        var model = new RecordingModel(vm);
        var done = new TaskCompletionSource();
        model.CommunicateDuringInitializationProcess(new List<List<string>> { new() { "AI-001", "GET" }, new() { "AI-002", "POST" } }, () => done.SetResult());
        await done.Task.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal(new[] { "AI-001", "AI-002" }, controler.Called);

        bool called = false;
        model.CommunicateDuringInitializationProcess(new List<List<string>> { new() { "AI-BAD", "POST" }, new() { "AI-003", "POST" } }, () => called = true);
        Assert.Equal("-22 AI-BAD 500", await model.Error.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.False(called);
        Assert.DoesNotContain("AI-003", controler.Called);
    }

    [Fact]
    public async Task NavigationShowsThePageRegisteredForTheViewModelWithTheServices()
    {
        var locator = new ViewModelLocator();
        locator.RegisterForKeyNavigation(new VmLocatorKey { ViewID = "TEST001", PageName = typeof(TestPage), ViewModelName = typeof(TestPageViewModel) });
        var navigation = new NavigationService(locator);
        var store = new LocalDataStore();
        navigation.SetService<ILocalDataStore>(store);
        Assert.Same(store, navigation.GetService<ILocalDataStore>());

        var app = new Application();
        Application.Current = app;
        await navigation.NavigateModalViewAsync<TestPageViewModel>();

        var page = Assert.IsType<TestPage>(app.MainPage);
        var vm = Assert.IsType<TestPageViewModel>(page.BindingContext);
        Assert.True(vm.Initialized);
        Assert.Same(store, vm.localDataStore);
        Assert.Same(page, vm.context);
    }

    [Fact]
    public void DatabaseIsCreatedThroughTheMigrationsAndKeepsRowsByKey()
    {
        var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "s003-" + Guid.NewGuid() + ".db3");
        try
        {
            var db = new LocalDataBase(path);
            // TRAINGROUPNO and SOKIYOYAKUFLG come from the two _007 migrations.
            db.SetDataTable(new List<Appekrosen> { new Appekrosen { Rtcd = "01", Riyoukanoukubun = "1", Rtnm = "A", Shinflg = "1", Zaiflg = "0", Sokiyoyakuflg = "1", Traingroupno = "7", Updatetime = "20250101000000" } });
            db.SetDataTable(new List<Appekrosen> { new Appekrosen { Rtcd = "01", Riyoukanoukubun = "1", Rtnm = "B", Shinflg = "1", Zaiflg = "0", Sokiyoyakuflg = "1", Traingroupno = "7", Updatetime = "20250102000000" } });
            // Flags left out take the defaults the migration gives the columns.
            db.SetDataTable(new List<Daterelation> { new Daterelation { Date = "20250101", Updatetime = "20250101000000" } });

            var rosen = Assert.Single(new LocalDataBase(path).GetDataTable<Appekrosen>());
            Assert.Equal(("B", "7"), (rosen.Rtnm, rosen.Traingroupno));
            Assert.Equal("1", Assert.Single(db.GetDataTable<Daterelation>()).Kansankikubun);

            db.Delete(new List<Appekrosen> { new Appekrosen { Rtcd = "01", Riyoukanoukubun = "1" } });
            Assert.Empty(db.GetDataTable<Appekrosen>());
        }
        finally
        {
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(path);
        }
    }

    [Fact]
    public void MasterSyncStoresTheReceivedRowsAndTheCheckReportsCountAndLastUpdate()
    {
        var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "s003-" + Guid.NewGuid() + ".db3");
        try
        {
            var db = new LocalDataBase(path);
            db.LocaMasterDateSync<KiwaridispData, Kiwaridisp>(new List<KiwaridispData>
            {
                new KiwaridispData { KikakuCd = "001", KiwariKbn = "01", Waribikiritsugaku = 10, KiwaridispName = "n1", KiwaridispshortName = "s1", UpdateTime = "20250101000000" },
                new KiwaridispData { KikakuCd = "001", KiwariKbn = "02", Waribikiritsugaku = 20, KiwaridispName = "n2", KiwaridispshortName = "s2", UpdateTime = "20250301000000" },
            });

            Assert.Equal(20L, db.GetDataTable<Kiwaridisp>().Single(x => x.Kiwarikbn == "02").Waribikiritsugaku);
            var check = db.LocaMasterDateCheck().CheckList.Single(x => x.MasterTabName == "KIWARIDISP");
            Assert.Equal((2, "20250301000000"), (check.RecordNum, check.LastUpdateTime));
            Assert.DoesNotContain(db.LocaMasterDateCheckCloseQr().CheckList, x => x.MasterTabName == "APPEKEKIQRINFO");
        }
        finally
        {
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(path);
        }
    }

    [Fact]
    public async Task WebApiClientPostsTheEnvelopeAndReadsTheAnswer()
    {
        int port = FreePort();
        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        string received = null, path = null;
        var server = Task.Run(async () =>
        {
            var ctx = await listener.GetContextAsync();
            path = ctx.Request.Url.AbsolutePath;
            using (var reader = new StreamReader(ctx.Request.InputStream)) received = await reader.ReadToEndAsync();
            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new DtcIfdata { ApiId = "AI-006", Status = 0, Ans = "0" }));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            await ctx.Response.OutputStream.WriteAsync(body);
            ctx.Response.Close();
        });

        var info = new WebClinentInfo { RequestEncoding = "utf-8", ResponseEncoding = "utf-8", RequestContentType = "application/json", RootUrl = $"http://127.0.0.1:{port}/", Timeout = 10 };
        var answer = BusinessWebAPIClient.SendApi(info, "api/AI-006", "post", null, new DtcIfdata { ApiId = "AI-006" }, null, null, true);
        await server.WaitAsync(TimeSpan.FromSeconds(10));

        Assert.Equal("/api/AI-006", path);
        Assert.Equal("AI-006", JsonConvert.DeserializeObject<DtcIfdata>(received).ApiId);
        Assert.Equal(HttpStatusCode.OK, answer.HttpStatusCode);
        Assert.Equal("AI-006", answer.DtcIfdata.ApiId);
        Assert.False(answer.TaskCanceledFlag);
    }

    [Fact]
    public void WebApiClientReportsAnUnreachableServerAsCancelled()
    {
        var info = new WebClinentInfo { RequestEncoding = "utf-8", ResponseEncoding = "utf-8", RequestContentType = "application/json", RootUrl = $"http://127.0.0.1:{FreePort()}/", Timeout = 5 };
        var answer = BusinessWebAPIClient.SendApi(info, "api/AI-006", "POST", null, new DtcIfdata { ApiId = "AI-006" }, null, null, true);
        Assert.True(answer.TaskCanceledFlag);
    }

    private static int FreePort()
    {
        var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
