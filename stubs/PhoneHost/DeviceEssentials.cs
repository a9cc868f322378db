// Stand-in for what the phone's operating system gives MAUI Essentials: preferences, secure storage,
// the app's file-system folders, the main thread, the browser, the share sheet, the device info and the location (the finger's position). Values are kept in files under
// the phone's data folder so that they survive a restart, as on a phone. Not part of the app.
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel.DataTransfer;

namespace PhoneHost;

/// <summary>Installs the device implementations into MAUI Essentials (their setters are internal: the platform sets them).</summary>
public static class DeviceEssentials
{
    public static void Install(string dataFolder, UiThread ui, Action<string> notice)
    {
        Directory.CreateDirectory(dataFolder);
        SetInternal(typeof(Preferences), "SetDefault", new FilePreferences(Path.Combine(dataFolder, "preferences.json")));
        SetInternal(typeof(SecureStorage), "SetDefault", new FileSecureStorage(Path.Combine(dataFolder, "securestorage.json")));
        SetInternal(typeof(FileSystem), "SetCurrent", new PhoneFileSystem(dataFolder));
        SetInternal(typeof(Browser), "SetDefault", new PhoneBrowser(notice));
        SetInternal(typeof(Share), "SetDefault", new PhoneShareSheet(notice));
        SetInternal(typeof(DeviceInfo), "SetCurrent", new PhoneDeviceInfo());
        SetInternal(typeof(Geolocation), "SetDefault", new PhoneGeolocation());
        typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.NonPublic)
            .Invoke(null, new object[] { (Func<bool>)(() => ui.IsUiThread), (Action<Action>)ui.Enqueue });
    }

    private static void SetInternal(Type type, string method, object value)
        => type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, new[] { value });

    /// <summary>Key/value store in one JSON file, by shared name (the platform's shared preferences).</summary>
    private class JsonStore
    {
        private readonly string _file;
        private readonly object _lock = new();
        protected readonly Dictionary<string, Dictionary<string, string>> Data;

        public JsonStore(string file)
        {
            _file = file;
            Data = File.Exists(file)
                ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(file))
                : new();
        }

        protected Dictionary<string, string> Shared(string name)
        {
            name ??= "";
            if (!Data.TryGetValue(name, out var d)) Data[name] = d = new();
            return d;
        }

        protected T Locked<T>(Func<T> f) { lock (_lock) return f(); }

        protected void Save() { lock (_lock) File.WriteAllText(_file, JsonSerializer.Serialize(Data)); }
    }

    private sealed class FilePreferences : JsonStore, IPreferences
    {
        public FilePreferences(string file) : base(file) { }

        public bool ContainsKey(string key, string sharedName = null) => Locked(() => Shared(sharedName).ContainsKey(key));
        public void Remove(string key, string sharedName = null) { Locked(() => Shared(sharedName).Remove(key)); Save(); }
        public void Clear(string sharedName = null) { Locked(() => { Shared(sharedName).Clear(); return 0; }); Save(); }

        /// <summary>
        /// Any value type is accepted and written through Convert.ToString here, whereas MAUI's
        /// Preferences throws NotSupportedException for types it does not support.
        /// </summary>
        public void Set<T>(string key, T value, string sharedName = null)
        {
            Locked(() =>
            {
                if (value is null) Shared(sharedName).Remove(key);
                else Shared(sharedName)[key] = value is DateTime dt ? dt.ToBinary().ToString(CultureInfo.InvariantCulture)
                    : value is DateTimeOffset dto ? dto.ToString("o", CultureInfo.InvariantCulture)
                    : Convert.ToString(value, CultureInfo.InvariantCulture);
                return 0;
            });
            Save();
        }

        public T Get<T>(string key, T defaultValue, string sharedName = null)
        {
            var text = Locked(() => Shared(sharedName).TryGetValue(key, out var v) ? v : null);
            if (text is null) return defaultValue;
            var t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (t == typeof(DateTime)) return (T)(object)DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture));
            if (t == typeof(DateTimeOffset)) return (T)(object)DateTimeOffset.Parse(text, CultureInfo.InvariantCulture);
            return (T)Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Values are kept in a plain JSON file under the data folder here, unlike MAUI's
    /// SecureStorage, which encrypts them with the platform's key store.
    /// </summary>
    private sealed class FileSecureStorage : JsonStore, ISecureStorage
    {
        public FileSecureStorage(string file) : base(file) { }
        public Task<string> GetAsync(string key) => Task.FromResult(Locked(() => Shared("").TryGetValue(key, out var v) ? v : null));
        public Task SetAsync(string key, string value) { Locked(() => Shared("")[key] = value); Save(); return Task.CompletedTask; }
        public bool Remove(string key) { var r = Locked(() => Shared("").Remove(key)); Save(); return r; }
        public void RemoveAll() { Locked(() => { Shared("").Clear(); return 0; }); Save(); }
    }

    /// <summary>The app's private folders; package files are the files shipped beside the app's assemblies.</summary>
    private sealed class PhoneFileSystem : IFileSystem
    {
        public PhoneFileSystem(string dataFolder)
        {
            AppDataDirectory = Directory.CreateDirectory(Path.Combine(dataFolder, "files")).FullName;
            CacheDirectory = Directory.CreateDirectory(Path.Combine(dataFolder, "cache")).FullName;
        }
        public string CacheDirectory { get; }
        public string AppDataDirectory { get; }
        private static string PackagePath(string filename) => Path.Combine(AppContext.BaseDirectory, filename);
        public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(PackagePath(filename)));
        public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(PackagePath(filename)));
    }

    /// <summary>The phone itself: an Android phone (the OS level DevicePermission reports is 34).</summary>
    private sealed class PhoneDeviceInfo : IDeviceInfo
    {
        /// <summary>
        /// Model, maker, name and OS version are fixed here, unlike MAUI's DeviceInfo, which reads
        /// them from the device.
        /// </summary>
        public string Model => "PhoneHost";
        public string Manufacturer => "PhoneHost";
        public string Name => "PhoneHost";
        public string VersionString => "14";
        public Version Version => new Version(14, 0);
        public DevicePlatform Platform => DevicePlatform.Android;
        public DeviceIdiom Idiom => DeviceIdiom.Phone;
        public DeviceType DeviceType => DeviceType.Virtual;
    }

    /// <summary>The phone's share sheet: the host shows what is shared.</summary>
    private sealed class PhoneShareSheet : IShare
    {
        private readonly Action<string> _notice;
        public PhoneShareSheet(Action<string> notice) => _notice = notice;

        /// <summary>
        /// Only a notice is written and no share sheet opens, unlike MAUI's Share, which shows the
        /// system share UI.
        /// </summary>
        public Task RequestAsync(ShareTextRequest request)
        {
            _notice($"shared text \"{request.Title}\": {request.Text} {request.Uri}");
            return Task.CompletedTask;
        }

        public Task RequestAsync(ShareFileRequest request) => Files(new[] { request.File });

        public Task RequestAsync(ShareMultipleFilesRequest request) => Files(request.Files);

        private Task Files(IEnumerable<ShareFile> files)
        {
            foreach (var file in files)
            {
                var size = File.Exists(file.FullPath) ? new FileInfo(file.FullPath).Length : 0;
                _notice($"shared {file.FullPath} ({size} bytes)");
            }
            return Task.CompletedTask;
        }
    }

    /// <summary>The phone's location: the finger's position (DeviceServices.Position); without one, location services are off.</summary>
    private sealed class PhoneGeolocation : IGeolocation
    {
        private static Location Fix() => DeviceServices.Position is { } p
            ? new Location(p.Latitude, p.Longitude, DateTimeOffset.UtcNow)
            : throw new FeatureNotEnabledException("location services are off");
        public Task<Location> GetLastKnownLocationAsync() => Task.FromResult(DeviceServices.Position is null ? null : Fix());
        /// <summary>
        /// The request's accuracy and timeout and the cancellation token are ignored here, and the
        /// position comes back at once.
        /// </summary>
        public Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(Fix());
        public bool IsEnabled => DeviceServices.Position != null;
        public bool IsListeningForeground => false;
        public event EventHandler<GeolocationLocationChangedEventArgs> LocationChanged { add { } remove { } }
        public event EventHandler<GeolocationListeningFailedEventArgs> ListeningFailed { add { } remove { } }
        /// <summary>
        /// Foreground listening never starts and LocationChanged is never raised here, unlike MAUI,
        /// which starts location updates and raises the event for each one.
        /// </summary>
        public Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request) => Task.FromResult(false);
        public void StopListeningForeground() { }
    }

    /// <summary>The phone's browser: the host shows the address that would open.</summary>
    private sealed class PhoneBrowser : IBrowser
    {
        private readonly Action<string> _notice;
        public PhoneBrowser(Action<string> notice) => _notice = notice;
        /// <summary>
        /// No browser opens and true comes back every time, unlike MAUI's Browser, which launches
        /// the system browser.
        /// </summary>
        public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            _notice("browser opens " + uri);
            return Task.FromResult(true);
        }
    }
}
