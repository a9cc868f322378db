/*
 * Reads and writes the app's SQLite tables through EF Core and builds master-sync check requests.
 * Every call opens its own short-lived context from the stored path. Writes are serialized on a
 * per-instance lock; reads are not. Rows are matched by the primary key taken from the EF model,
 * so upserts and deletes work for any mapped table. The master-sync methods copy received data
 * objects into table rows by property name and report each master table's row count and latest
 * update time.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB
{
    /// <summary>
    /// ローカルDBアクセス（SQLite、EF Core）
    /// 生成時にマイグレーションを適用してDBを作成・更新する。
    /// </summary>
    public class LocalDataBase : ILocalDataBase
    {
        //DBファイルのパス
        private readonly string _dbPath;

        //書き込みの排他
        private readonly object _lock = new object();

        //QRクローズ時に同期対象外のマスタ
        private static readonly Type[] QrMasterTables = { typeof(Appekekiqrinfo), typeof(Appekbuymorecandidate) };

        //同期対象のマスタ（要求データの並び順）
        private static readonly Type[] MasterTables =
        {
            typeof(Appekekimst), typeof(Appekrosen), typeof(Appekrknysn), typeof(Daterelation), typeof(Kiwaridisp),
            typeof(Appekekiqrinfo), typeof(Appekbuymorecandidate)
        };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aDbPath">DBファイルのパス</param>
        public LocalDataBase(string aDbPath)
        {
            _dbPath = aDbPath;
            using var context = CreateContext();
            // Applies pending migrations once per instance, so the file and schema exist before
            // any other call.
            context.Database.Migrate();
        }

        private SPAppMobaileDbContext CreateContext()
        {
            return new SPAppMobaileDbContext(_dbPath);
        }

        #region テーブル操作
        public List<T> GetDataTable<T>() where T : class
        {
            using var context = CreateContext();
            // Rows are read without tracking because the context is disposed on return.
            return context.Set<T>().AsNoTracking().ToList();
        }

        public void SetDataTable<T>(List<T> aList) where T : class
        {
            // A null list does nothing and opens no context.
            if (aList == null) return;
            lock (_lock)
            {
                using var context = CreateContext();
                foreach (var item in aList)
                {
                    Upsert(context, item);
                }
                // One SaveChanges per call writes the whole list as one batch; if it throws, none
                // of the list's changes are saved.
                context.SaveChanges();
            }
        }

        public void Delete<T>(List<T> aList) where T : class
        {
            if (aList == null) return;
            lock (_lock)
            {
                using var context = CreateContext();
                foreach (var item in aList)
                {
                    // Rows whose key is not in the table are skipped silently.
                    var found = context.Set<T>().Find(KeyValues(context, item));
                    if (found != null)
                    {
                        context.Set<T>().Remove(found);
                    }
                }
                context.SaveChanges();
            }
        }

        public void DelInsert<T>(List<T> aList) where T : class
        {
            lock (_lock)
            {
                using var context = CreateContext();
                using var transaction = context.Database.BeginTransaction();
                // ExecuteDelete runs its SQL at once, outside change tracking, inside the
                // transaction opened above. The inserts then join the same transaction, so a
                // failure before Commit leaves the table as it was once the transaction is
                // disposed.
                context.Set<T>().ExecuteDelete();
                // A null list still empties the table and commits.
                if (aList != null)
                {
                    context.Set<T>().AddRange(aList);
                    context.SaveChanges();
                }
                transaction.Commit();
            }
        }

        private static void Upsert<T>(SPAppMobaileDbContext context, T item) where T : class
        {
            // Find checks entities this context already tracks before querying. The item is then
            // either added, or its values are copied onto the loaded row, which leaves the item
            // itself untracked.
            var found = context.Set<T>().Find(KeyValues(context, item));
            if (found == null)
            {
                context.Set<T>().Add(item);
            }
            else
            {
                context.Entry(found).CurrentValues.SetValues(item);
            }
        }

        private static object[] KeyValues<T>(SPAppMobaileDbContext context, T item) where T : class
        {
            var key = context.Model.FindEntityType(typeof(T)).FindPrimaryKey();
            // Values follow the primary key's property order, which is the HasKey order and what
            // Find expects; for APPEKROSEN this is Rtcd, then Riyoukanoukubun.
            return key.Properties.Select(p => p.PropertyInfo.GetValue(item)).ToArray();
        }
        #endregion

        #region マスタ同期
        public void LocaMasterDateSync<TData, TTable>(List<TData> aList) where TTable : class, new()
        {
            // Unlike DelInsert, an empty list leaves the table untouched. Rows missing from the
            // received list also stay, because SetDataTable only upserts.
            if (aList == null || aList.Count == 0) return;

            // 受信データの項目をテーブルの同名項目（大文字小文字を区別しない）に詰め替える
            var dataProps = typeof(TData).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            var tableProps = typeof(TTable).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite).ToList();
            var rows = new List<TTable>();
            foreach (var data in aList)
            {
                var row = new TTable();
                foreach (var tableProp in tableProps)
                {
                    // A table property with no same-named data property keeps the value that new
                    // TTable() gave it.
                    var dataProp = dataProps.FirstOrDefault(p => string.Equals(p.Name, tableProp.Name, StringComparison.OrdinalIgnoreCase));
                    if (dataProp == null) continue;
                    // A data string "12" written to an int column becomes 12. A value that cannot
                    // be converted throws, and then nothing from the list is saved.
                    tableProp.SetValue(row, ConvertValue(dataProp.GetValue(data), tableProp.PropertyType));
                }
                rows.Add(row);
            }
            SetDataTable(rows);
            ConsoleLog.WriteLine("LocaMasterDateSync " + typeof(TTable).Name + " : " + rows.Count);
        }

        private static object ConvertValue(object value, Type type)
        {
            if (value == null) return null;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            // A value already of the target type passes through unchanged. A Nullable<int> target
            // is converted as int.
            if (target.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        public DtcMaktck LocaMasterDateCheck()
        {
            return MakeMasterDateCheck("0", MasterTables);
        }

        public DtcMaktck LocaMasterDateCheckCloseQr()
        {
            // Except keeps the order of MasterTables, so the request lists the remaining five
            // masters in the same sequence as the full check.
            return MakeMasterDateCheck("1", MasterTables.Except(QrMasterTables).ToArray());
        }

        /// <summary>
        /// マスタごとに件数と最終更新日時（UPDATETIMEの最大値）を設定する
        /// </summary>
        private DtcMaktck MakeMasterDateCheck(string aSyncCheckType, Type[] aTables)
        {
            using var context = CreateContext();
            var checkList = new List<MasterTableInforData>();
            foreach (var table in aTables)
            {
                var entityType = context.Model.FindEntityType(table);
                // The table type is known only at run time, so the generic Rows<T> is built by
                // reflection. All rows are loaded into memory to count them.
                var rows = ((IQueryable<object>)typeof(LocalDataBase).GetMethod(nameof(Rows), BindingFlags.NonPublic | BindingFlags.Static)
                    .MakeGenericMethod(table).Invoke(null, new object[] { context })).ToList();
                // Every type in MasterTables maps an Updatetime property in the context.
                var updateTimeProp = table.GetProperty("Updatetime");
                // LastUpdateTime is the greatest non-empty Updatetime string under the default
                // string comparison, or null when the table is empty or no row has a value. The
                // table name comes from the ToTable mapping.
                checkList.Add(new MasterTableInforData
                {
                    MasterTabName = entityType.GetTableName(),
                    RecordNum = rows.Count,
                    LastUpdateTime = rows.Select(r => updateTimeProp.GetValue(r) as string).Where(s => !string.IsNullOrEmpty(s)).DefaultIfEmpty(null).Max(),
                });
            }
            return new DtcMaktck { SyncCheckType = aSyncCheckType, CheckList = checkList.ToArray() };
        }

        private static IQueryable<object> Rows<T>(SPAppMobaileDbContext context) where T : class
        {
            return context.Set<T>().AsNoTracking();
        }
        #endregion
    }
}
