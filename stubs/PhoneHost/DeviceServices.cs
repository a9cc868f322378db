// Stand-in for the phone's own code behind the app's DependencyService interfaces (and MAUI's
// named font sizes, which the platform supplies) (on a phone these
// live in the Android/iOS project): biometry, screen brightness, push/local notifications and their
// permission, geofence and location permission, screen recording, device permissions and the app's
// user folders, its keystore, and the browser sign-out of logout; the fraud-detection SDK (Calrabex) is a plain stand-in. This phone has no fingerprint reader and no screen recorder; it has a
// position only while the finger gives it one (`location LAT LON`; until then location services are off). Not part of the app.
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Calrabex;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Geofence;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification;
using System.Security.Cryptography;
using ZALTETOR.SPApp.MOBILE.Common.files;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using Location = Microsoft.Maui.Devices.Sensors.Location;

namespace PhoneHost;

public static class DeviceServices
{
    /// <summary>The phone's position as the finger set it (`location LAT LON`); null: location services are off.</summary>
    public static Location Position { get; set; }

    public static void Register(string dataFolder, Action<string> notice)
    {
        Position = null;
        DependencyService.RegisterSingleton<IDeviceBiometry>(new Biometry());
        DependencyService.RegisterSingleton<IScreenBrightness>(new Brightness());
        DependencyService.RegisterSingleton<INotificationService>(new Notifications(notice));
        DependencyService.RegisterSingleton<INotificationPermission>(new NotificationPermission());
        DependencyService.RegisterSingleton<IGeofenceService>(new Geofences());
        DependencyService.RegisterSingleton<ILocationPermission>(new LocationPermission());
        DependencyService.RegisterSingleton<IScreenRecord>(new ScreenRecord());
        DependencyService.RegisterSingleton<IDevicePermission>(new DevicePermission(dataFolder, notice));
        DependencyService.RegisterSingleton<IUserFiles>(new UserFolders());
        DependencyService.RegisterSingleton<INotificationsInterface>(new NotificationsAllowed());
        DependencyService.RegisterSingleton<Microsoft.Maui.Controls.Internals.IFontNamedSizeService>(new FontSizes());
        DependencyService.RegisterSingleton<ILogoutProcess>(new LogoutProcess(notice));
        DependencyService.RegisterSingleton<ICalrabexService>(new Calrabex(Path.Combine(dataFolder, "calrabex-uid.txt")));
        DependencyService.RegisterSingleton<ICrypto>(new KeyStore(Path.Combine(dataFolder, "keystore.bin")));
    }

    /// <summary>No face or fingerprint sensor.</summary>
    private sealed class Biometry : IDeviceBiometry
    {
        public bool CheckBiometryType() => false;
    }

    /// <summary>The screen's brightness, 0..1 (the app raises it to show a QR code).</summary>
    private sealed class Brightness : IScreenBrightness
    {
        private float _value = 0.5f;
        public void SetScreenBrightness(float value) => _value = Math.Clamp(value, 0f, 1f);
        public float GetScreenBrightness() => _value;
    }

    /// <summary>Local notifications: kept by key; one due now is shown by the host.</summary>
    private sealed class Notifications : INotificationService
    {
        private readonly Action<string> _notice;
        private readonly Dictionary<string, string> _scheduled = new();
        private int _badge;
        public Notifications(Action<string> notice) => _notice = notice;

        /// <summary>Push registration: the phone's push service gives the app its device token (made once, kept in the app's user file and its data store, as the platform's new-token callback does).</summary>
        public Task Initialize()
        {
            if (string.IsNullOrEmpty(UserFiles.ReadUserFiles(UserFiles.PUSHDEVICETOKEN_TEXT_NAME)))
            {
                UserFiles.SaveOrCreateUserFiles(UserFiles.PUSHDEVICETOKEN_TEXT_NAME, Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant());
            }
            var store = (Application.Current as ZALTETOR.SPApp.MOBILE.Main.App)?.localDataStore;
            var device = store?.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD.DtdDvInfo>();
            if (device != null && string.IsNullOrEmpty(device.DeviceToken))
            {
                device.DeviceToken = UserFiles.ReadUserFiles(UserFiles.PUSHDEVICETOKEN_TEXT_NAME);
                store.SetDataStore(device);
            }
            return Task.CompletedTask;
        }
        public Task InitializeCloseQR() => Task.CompletedTask;

        public void SetBoardingInfoNotification(string title, string message, string pnrRef, string hckbn, string requestIdKey = null, long addTime = -1)
        {
            lock (_scheduled) _scheduled[requestIdKey ?? pnrRef ?? title] = $"{title}: {message}";
        }

        public void SetBoardingInfoImmediateNotification(string title, string message, string pnrRef) => _notice($"notification: {title}: {message}");

        public void SetBoardingInfoCheckinNotification(Dictionary<string, string> param, string requestIdKey = null, long addTime = -1)
        {
            lock (_scheduled) _scheduled[requestIdKey ?? "checkin"] = string.Join(", ", param.Select(p => p.Key + "=" + p.Value));
        }

        public void SetBoardingInfoCheckoutNotification(Dictionary<string, string> param, string requestIdKey = null, long addTime = -1)
        {
            lock (_scheduled) _scheduled[requestIdKey ?? "checkout"] = string.Join(", ", param.Select(p => p.Key + "=" + p.Value));
        }

        public void UnRegisterLocalNotification(string requestIdKey) { lock (_scheduled) _scheduled.Remove(requestIdKey); }
        public void CancelNotificationWithKey(List<string> keys) { lock (_scheduled) keys.ForEach(k => _scheduled.Remove(k)); }
        public void CancelNotificationWithChannleId(string channelId) { lock (_scheduled) _scheduled.Clear(); }
        public void SetApplicationBadgeNum(int badgeNum) => _badge = badgeNum;
    }

    /// <summary>The user has allowed notifications.</summary>
    private sealed class NotificationPermission : INotificationPermission
    {
        public bool IsNotificationAuthorityDetermined() => true;
        public bool AllowedNotificationPermission() => true;
    }

    /// <summary>The phone's named font sizes (FontSize="Medium" …), in device-independent units.</summary>
    private sealed class FontSizes : Microsoft.Maui.Controls.Internals.IFontNamedSizeService
    {
#pragma warning disable CS0612, CS0618
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 14,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Body => 16,
            NamedSize.Header => 96,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            NamedSize.Caption => 12,
            _ => 14,
        };
#pragma warning restore CS0612, CS0618
    }

    /// <summary>
    /// Logout as the platform does it: the sign-out page opens in the browser (the app goes to the
    /// background), the page sends the browser back to the app (the callback), and the app comes to
    /// the front again; and the app's own restart at its splash screen.
    /// </summary>
    private sealed class LogoutProcess : ILogoutProcess
    {
        private readonly Action<string> _notice;
        public LogoutProcess(Action<string> notice) => _notice = notice;

        public void LogOutJreId(string url, Action callback)
        {
            _notice("browser opens " + url + " (sign-out) and returns to the app");
            var window = Application.Current?.Windows.FirstOrDefault() as IWindow;
            window?.Stopped();
            Application.Current?.Dispatcher.DispatchDelayed(TimeSpan.FromSeconds(1), () =>
            {
                callback?.Invoke();
                window?.Resumed();
            });
        }

        public void DataSettingsAndGoToSplashProcess()
        {
            if (Application.Current is ZALTETOR.SPApp.MOBILE.Main.App app)
            {
                app.DataSettingsProcess();
                app.GoToSplashProcess();
            }
        }
    }

    /// <summary>Plain stand-in for the fraud-detection SDK: a device id made once; nothing is sent.</summary>
    private sealed class Calrabex : ICalrabexService
    {
        private readonly string _uidFile;
        public Calrabex(string uidFile) => _uidFile = uidFile;
        public void Initialize(string calrabexSiteID, string uid) { }
        public string GetUid()
        {
            if (!File.Exists(_uidFile)) File.WriteAllText(_uidFile, Guid.NewGuid().ToString("N"));
            return File.ReadAllText(_uidFile).Trim();
        }
    }

    /// <summary>The app is registered for notifications.</summary>
    private sealed class NotificationsAllowed : INotificationsInterface
    {
        public bool registeredForNotifications() => true;
    }

    /// <summary>The phone's keystore: AES with a key made once and kept on the phone.</summary>
    private sealed class KeyStore : ICrypto
    {
        private readonly byte[] _key;
        public KeyStore(string keyFile)
        {
            if (!File.Exists(keyFile)) File.WriteAllBytes(keyFile, RandomNumberGenerator.GetBytes(32));
            _key = File.ReadAllBytes(keyFile);
        }

        public string EncryptString(string aPlainText)
        {
            using var aes = Aes.Create();
            aes.Key = _key;
            var cipher = aes.EncryptCbc(System.Text.Encoding.UTF8.GetBytes(aPlainText ?? ""), aes.IV);
            return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
        }

        public string DecryptString(string aCipherText)
        {
            var data = Convert.FromBase64String(aCipherText);
            using var aes = Aes.Create();
            aes.Key = _key;
            return System.Text.Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
        }
    }

    /// <summary>Geofences are kept but never entered (the finger's position is not watched); the last known location is the finger's position.</summary>
    private sealed class Geofences : IGeofenceService
    {
        private readonly List<GeofenceRegion> _regions = new();
        public Action<GeofenceRegion> callBackGeoFenceCompleted { get; private set; }
        public void Initialize() { }
        public void AddGeofencesAsync(List<GeofenceRegion> geofenceRegion, Action<GeofenceRegion> callbackRegion)
        {
            callBackGeoFenceCompleted = callbackRegion;
            lock (_regions) _regions.AddRange(geofenceRegion);
        }
        public void RemoveGeofencesAsync(List<GeofenceRegion> geofenceRegion)
        {
            lock (_regions) _regions.RemoveAll(geofenceRegion.Contains);
        }
        public void StartMonitorLocation() { }
        public void StopMonitorLocation() { }
        public Task<Location> GetLastKnownLocation() => Task.FromResult(Position);
    }

    /// <summary>While the phone has a position, location services are on and the user allows location always; else off and refused.</summary>
    private sealed class LocationPermission : ILocationPermission
    {
        public void RequestLocationPermission(Action<LocationPermissionStatus> callback) => callback?.Invoke(Position != null ? LocationPermissionStatus.PERMISSION_AUTHORIZED : LocationPermissionStatus.PERMISSION_DENIED);
        public bool IsLocationAuthorityDetermined() => true;
        public bool AllowedBackgroundLocationPermission() => Position != null;
        public bool IsLocationServiceEnabled() => Position != null;
    }

    /// <summary>Nobody records the screen.</summary>
    private sealed class ScreenRecord : IScreenRecord
    {
        private bool _monitoring;
        public void EnableScreenRecord() { }
        public void DisableScreenRecord() { }
        public void StartMonitoringRecorde() => _monitoring = true;
        public void EndMonitoringRecorde() => _monitoring = false;
        public void SetCapturedChangedCallback(Action enableCallbak = null, Action disableCallback = null) { }
        public bool GetMonitoringRecordeState() => _monitoring;
    }

    /// <summary>OS version, the device's own id (made once and kept), calendar and camera refused.</summary>
    private sealed class DevicePermission : IDevicePermission
    {
        private readonly string _idFile;
        private readonly Action<string> _notice;
        public DevicePermission(string dataFolder, Action<string> notice)
        {
            _idFile = Path.Combine(dataFolder, "device-id.txt");
            _notice = notice;
        }
        public string GetOsVersionOrApiLebel() => "34";
        public bool AllowedDeviceAccessCalendars() => false;
        public int AllowedDeviceCamera() => 0;
        public void ChangeDeviceCamera(Action<bool> callback) => callback?.Invoke(false);
        public void NotifyResultRequest(bool result) { }
        public void GotoApplicationDetailsSettings() => _notice("the phone's settings screen for the app opens");
        public string GetDeviceUniqueID()
        {
            if (!File.Exists(_idFile)) File.WriteAllText(_idFile, Guid.NewGuid().ToString("N"));
            return File.ReadAllText(_idFile).Trim();
        }
    }

    /// <summary>The app's private folders and its small preference values.</summary>
    private sealed class UserFolders : IUserFiles
    {
        private const string Shared = "userfiles";
        private static string Folder(string name) => Directory.CreateDirectory(Path.Combine(FileSystem.AppDataDirectory, name)).FullName;
        public string GetUserFolder_Path() => Folder("user");
        public string GetDocumentFolder_Path() => Folder("documents");
        public string GetApplicationFolder_Path() => FileSystem.AppDataDirectory;
        public bool GetInitialState() => Preferences.Get("InitialState", false, Shared);
        public void SetInitialState() => Preferences.Set("InitialState", true, Shared);
        public void SetPreferenceData(string key, string value) => Preferences.Set(key, value, Shared);
        public void SetPreferenceData(string key, int value) => Preferences.Set(key, value, Shared);
        public void SetPreferenceData(string key, float value) => Preferences.Set(key, value, Shared);
        public void SetPreferenceData(string key, bool value) => Preferences.Set(key, value, Shared);
        public void GetPreferenceData(string key, out string value) => value = Preferences.Get(key, (string)null, Shared);
        public void GetPreferenceData(string key, out int value) => value = Preferences.Get(key, 0, Shared);
        public void GetPreferenceData(string key, out float value) => value = Preferences.Get(key, 0f, Shared);
        public void GetPreferenceData(string key, out bool value) => value = Preferences.Get(key, false, Shared);
        public string GetLastConfirmDateShogaishaGuidance(string hashedUserNumber) => Preferences.Get("ShogaishaGuidance_" + hashedUserNumber, string.Empty, Shared);
        public void SetLastConfirmDateShogaishaGuidance(string hashedUserNumber, string svDate) => Preferences.Set("ShogaishaGuidance_" + hashedUserNumber, svDate, Shared);
    }
}
