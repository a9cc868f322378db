/*
 * Keeps one live instance per Type in a concurrent dictionary, plus a map from string keys to
 * those types. Getters create a missing instance on demand through its parameterless constructor,
 * so reads for a known type never return empty. BackupDataStore deep-copies every entry through a
 * JSON round trip. RollBackDataStore rebuilds the store from that copy and can be called again,
 * until BackUpDataClear drops it. Calling rollback before any backup, or after clearing, changes
 * nothing.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Reflection;
using Newtonsoft.Json;
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.Common.DataStore
{
    /// <summary>
    /// ローカルデータストア
    /// 型をキーにインスタンスを1つずつ保持する。キー登録した型は型名（FullName）と
    /// Description属性の値（例："DTA-SVDATE"）でも引ける。
    /// </summary>
    public class LocalDataStore : ILocalDataStore
    {
        //データ本体
        private readonly ConcurrentDictionary<Type, object> _store = new ConcurrentDictionary<Type, object>();

        //キー → 型
        private readonly ConcurrentDictionary<string, Type> _keyStore = new ConcurrentDictionary<string, Type>();

        //退避データ
        private Dictionary<Type, object> _backup;

        /// <summary>
        /// Guards only the swap of the _backup reference; the snapshot is built outside it, and
        /// _store relies on its own concurrency.
        /// </summary>
        private readonly object _backupLock = new object();

        //複製用の設定（コンストラクタで作られたリストに追加しないよう置き換える）
        private static readonly JsonSerializerSettings CopySettings = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ContractResolver = new AllMembersContractResolver(),
        };

        /// <summary>
        /// DataMember の付いていないメンバーも含め、公開フィールドとプロパティをすべて複製対象にする
        /// </summary>
        private class AllMembersContractResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
        {
            /// <summary>
            /// Takes public instance fields that are not readonly and readable non-indexed
            /// properties, get-only ones included; non-public members are not copied, so a copy
            /// keeps their constructor values.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return objectType.GetMembers(BindingFlags.Public | BindingFlags.Instance)
                    .Where(m => (m is FieldInfo f && !f.IsInitOnly) || (m is PropertyInfo p && p.CanRead && p.GetIndexParameters().Length == 0))
                    .ToList();
            }

            protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, MemberSerialization.Fields);
                // Using the bare member name on both the serialize and deserialize side keeps the
                // round trip matched member by member.
                property.PropertyName = member.Name;
                // Forcing Ignored and Readable overrides what the base resolver derived from
                // attributes, so an ignore attribute does not leave a member out of the copy.
                property.Ignored = false;
                property.Readable = true;
                if (member is PropertyInfo p)
                {
                    // SetMethod also returns non-public setters, so a property with a setter of
                    // any access is written back; a get-only property is written to JSON but
                    // skipped when read back.
                    property.Writable = p.SetMethod != null;
                }
                return property;
            }
        }

        #region 取得・登録
        /// <summary>
        /// Throws if T has no parameterless constructor; when two threads race, the factory may run
        /// twice but only one instance is stored and returned to both.
        /// </summary>
        public T GetDataStore<T>() where T : class
        {
            // 呼び出し側は null でないインスタンスを前提にしているため、無ければ作って登録する
            return (T)_store.GetOrAdd(typeof(T), t => Activator.CreateInstance(t));
        }

        public void SetDataStore(object data)
        {
            // A null is ignored here, unlike the generic overload, which removes the entry.
            if (data == null) return;
            // Keyed by the runtime type, so a derived instance is not found by GetDataStore of its
            // base type.
            _store[data.GetType()] = data;
        }

        public void SetDataStore<T>(T data) where T : class
        {
            if (data == null)
            {
                // After removal the next GetDataStore<T> creates a fresh instance.
                _store.TryRemove(typeof(T), out _);
                return;
            }
            // Stored under the runtime type while the null case removes typeof(T), so with a
            // derived instance the two cases touch different entries.
            _store[data.GetType()] = data;
        }

        public void AddDataStore<T>(T data) where T : class
        {
            // Keyed by the declared T, and a null is stored as a value, so GetDataStore<T> then
            // returns null because GetOrAdd finds the key.
            _store[typeof(T)] = data;
        }

        public void AddDataAndKeyStore<T>(T data) where T : class
        {
            _store[typeof(T)] = data;
            // Registering the key after storing the data means a lookup by key already finds the
            // data.
            RegisterKey(typeof(T));
        }
        #endregion

        #region キー
        public Type GetTypeKeyStore(string aKey)
        {
            // The check is needed because ConcurrentDictionary throws on a null key.
            if (string.IsNullOrEmpty(aKey)) return null;
            return _keyStore.TryGetValue(aKey, out var type) ? type : null;
        }

        public object GetObjectKeyStore(string aKey)
        {
            var type = GetTypeKeyStore(aKey);
            if (type == null) return null;
            // A known key with no data yet gets a new instance, just as GetDataStore does.
            return _store.GetOrAdd(type, t => Activator.CreateInstance(t));
        }

        public void SetObjectKeyStore(string aKey, object aObj)
        {
            var type = GetTypeKeyStore(aKey);
            // Both an unregistered key and a null object only log and leave the store unchanged;
            // the key must first be registered through AddDataAndKeyStore.
            if (type == null || aObj == null)
            {
                ConsoleLog.WriteLine("SetObjectKeyStore unknown key : " + aKey);
                return;
            }
            // aObj is not checked against the type, so callers must pass an instance of it for
            // GetDataStore<T> to cast it back.
            _store[type] = aObj;
        }

        private void RegisterKey(Type type)
        {
            // Registering another type with the same FullName or Description overwrites the
            // mapping, so the last registration wins.
            _keyStore[type.FullName] = type;
            var description = type.GetCustomAttribute<DescriptionAttribute>()?.Description;
            if (!string.IsNullOrEmpty(description))
            {
                _keyStore[description] = type;
            }
        }
        #endregion

        #region 退避・復元
        public void BackupDataStore()
        {
            var snapshot = new Dictionary<Type, object>();
            // Enumerating the concurrent dictionary does not freeze it, so writes made during the
            // loop may or may not appear in the snapshot.
            foreach (var item in _store)
            {
                snapshot[item.Key] = Copy(item.Key, item.Value);
            }
            lock (_backupLock)
            {
                // Replaces any earlier backup; only one level is kept.
                _backup = snapshot;
            }
        }

        public void RollBackDataStore()
        {
            Dictionary<Type, object> snapshot;
            lock (_backupLock)
            {
                snapshot = _backup;
            }
            // With no backup taken, or after BackUpDataClear, rollback is a no-op.
            if (snapshot == null) return;

            // 退避後に追加された型は退避時点に無かったので取り除く
            foreach (var type in _store.Keys.Where(k => !snapshot.ContainsKey(k)).ToList())
            {
                // For example, with a backup of {A, B} and C added later, C is removed and A and B
                // are restored.
                _store.TryRemove(type, out _);
            }
            // 退避データは次の復元にも使えるよう複製を戻す
            foreach (var item in snapshot)
            {
                // Restoring copies rather than the snapshot objects means later edits do not alter
                // the backup, so a second rollback yields the same state.
                _store[item.Key] = Copy(item.Key, item.Value);
            }
        }

        public void BackUpDataClear()
        {
            lock (_backupLock)
            {
                _backup = null;
            }
        }

        /// <summary>
        /// JSONを介して複製する（複製できない型はそのままの参照を退避する）
        /// </summary>
        private static object Copy(Type type, object value)
        {
            // A null entry stays null in the snapshot and on restore.
            if (value == null) return null;
            // 設定ストアはアプリ全体の設定で画面の状態ではない（値も非公開のため複製できない）ので退避しない
            if (type.Namespace?.StartsWith("ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting") == true) return value;
            // The prefix test also matches nested namespaces, so those types are neither copied
            // nor reset by a rollback.
            try
            {
                // If deserialization yields null, the live reference is kept instead.
                return JsonConvert.DeserializeObject(JsonConvert.SerializeObject(value, CopySettings), type, CopySettings) ?? value;
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("LocalDataStore copy failed : " + type.FullName + " " + ex.Message);
                // On failure the live instance is shared with the backup, so later edits to it are
                // not undone by a rollback.
                return value;
            }
        }
        #endregion
    }
}
