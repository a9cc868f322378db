/*
 * Exercises the shared layer under every screen: LocalDataStore, which keeps one object per type
 * and also finds keyed types by full name or by a description key, with a backup it can roll back
 * to; the button command of ViewModelBase; and LocalDataBase on SQLite files built by the
 * migrations. Each database test makes its own file in the temp folder with a new Guid in its
 * name. In a finally block it clears the SQLite connection pools and then deletes the file. The
 * xUnit collection "Application" keeps these tests from running in parallel with other tests of
 * that collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Xunit;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM;

namespace ZALTETOR.SPApp.Tests;

// The rules of part 003 (Common) that every screen rests on: the data store, the buttons and the local DB
// (navigation and the web client are in every screen test, through App).
[Collection("Application")]
public class CommonTests
{
    /// <summary>
    /// A type registered with AddDataAndKeyStore is found by its full name and by "DTA-SVDATE", and
    /// an unknown key gives null. SetObjectKeyStore by that key replaces the object the store
    /// returns for the type.
    /// </summary>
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

    /// <summary>
    /// The backup holds OperationMode "1". Rolling back undoes the later "5" and drops DtaSVDate, a
    /// type added after the backup. Once BackUpDataClear runs, there is nothing to restore, so "8"
    /// stays.
    /// </summary>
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

    /// <summary>
    /// Taps counts the handler's runs. Release keeps each run awaiting until the test completes it.
    /// </summary>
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
        // Taps++ runs before the await, so the first call counts at once. The second call comes
        // while the first is still awaiting Release, so it does not run and Taps stays 1.
        vm.ExecuteCommand.Execute("btnNext");
        vm.ExecuteCommand.Execute("btnNext");
        Assert.Equal(1, vm.Taps);

        // Once Release is complete, the first run ends and its awaits no longer wait, so the third
        // call runs and Taps becomes 2.
        vm.Release.SetResult();
        vm.ExecuteCommand.Execute("btnNext");
        Assert.Equal(2, vm.Taps);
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
            // Same key (Rtcd "01", Riyoukanoukubun "1") as the row before, so this row replaces it
            // rather than adding a second.
            db.SetDataTable(new List<Appekrosen> { new Appekrosen { Rtcd = "01", Riyoukanoukubun = "1", Rtnm = "B", Shinflg = "1", Zaiflg = "0", Sokiyoyakuflg = "1", Traingroupno = "7", Updatetime = "20250102000000" } });
            // Flags left out take the defaults the migration gives the columns.
            db.SetDataTable(new List<Daterelation> { new Daterelation { Date = "20250101", Updatetime = "20250101000000" } });

            // A new LocalDataBase on the same path reads what the first one wrote: one row, the
            // later one, "B".
            var rosen = Assert.Single(new LocalDataBase(path).GetDataTable<Appekrosen>());
            Assert.Equal(("B", "7"), (rosen.Rtnm, rosen.Traingroupno));
            Assert.Equal("1", Assert.Single(db.GetDataTable<Daterelation>()).Kansankikubun);

            // Only the key fields are set. That is enough for Delete to remove the row.
            db.Delete(new List<Appekrosen> { new Appekrosen { Rtcd = "01", Riyoukanoukubun = "1" } });
            Assert.Empty(db.GetDataTable<Appekrosen>());
        }
        finally
        {
            // Without this, a pooled connection can keep the file open and File.Delete can fail.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(path);
        }
    }

    [Fact]
    public void UpgradeFromTheFirstSchemaKeepsTheStoredNoticesAndTheirReadFlags()
    {
        var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "s003-" + Guid.NewGuid() + ".db3");
        try
        {
            using (var context = new SPAppMobaileDbContext(path))
            {
                // Migrates only up to the first migration, so the row below is written in the
                // first schema. Opening LocalDataBase afterwards must bring the row through every
                // later migration.
                context.GetService<IMigrator>().Migrate("20200929030616_001_InitialCreate");
                string id = "N1", empty = "", time = "20250101000000", message = "M", type = "1", read = "1";
                // ExecuteSql with an interpolated string sends each value as a parameter.
                context.Database.ExecuteSql($"INSERT INTO PushNoticeReadManage (NOTIFICATIONINFOID, ENDDATE, LASTUPDATETIME, MESSAGE, NOTIFICATIONINFOTYPE, PARAMETER, READFLG) VALUES ({id}, {empty}, {time}, {message}, {type}, {empty}, {read})");
            }

            var notice = Assert.Single(new LocalDataBase(path).GetDataTable<PushNoticeReadManage>());
            Assert.Equal(("N1", 0, "1"), (notice.NotificationInfoId, notice.Recno, notice.ReadFlg));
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
            // Received rows of KiwaridispData are stored as Kiwaridisp rows.
            db.LocaMasterDateSync<KiwaridispData, Kiwaridisp>(new List<KiwaridispData>
            {
                new KiwaridispData { KikakuCd = "001", KiwariKbn = "01", Waribikiritsugaku = 10, KiwaridispName = "n1", KiwaridispshortName = "s1", UpdateTime = "20250101000000" },
                new KiwaridispData { KikakuCd = "001", KiwariKbn = "02", Waribikiritsugaku = 20, KiwaridispName = "n2", KiwaridispshortName = "s2", UpdateTime = "20250301000000" },
            });

            Assert.Equal(20L, db.GetDataTable<Kiwaridisp>().Single(x => x.Kiwarikbn == "02").Waribikiritsugaku);
            var check = db.LocaMasterDateCheck().CheckList.Single(x => x.MasterTabName == "KIWARIDISP");
            // Two rows, and the latest UpdateTime of the two, "20250301000000", not the first one.
            Assert.Equal((2, "20250301000000"), (check.RecordNum, check.LastUpdateTime));
            // The CloseQr variant of the check leaves out the APPEKEKIQRINFO table.
            Assert.DoesNotContain(db.LocaMasterDateCheckCloseQr().CheckList, x => x.MasterTabName == "APPEKEKIQRINFO");
        }
        finally
        {
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(path);
        }
    }
}
