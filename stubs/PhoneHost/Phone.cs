// Stand-in for the phone itself: sets up what the platform gives MAUI, starts the app through its
// own MauiProgram.CreateMauiApp() and App, opens the app's window, and passes the finger's commands
// (tap, type, back, tab) to the page on top. Used by Program (console) and by the tests. Not part
// of the app.
using Microsoft.Maui.Dispatching;
using Mopups.Services;

namespace PhoneHost;

public sealed class Phone : IDisposable
{
    public UiThread Ui { get; }
    public Application App { get; private set; }
    public MauiApp MauiApp { get; private set; }
    public string DataFolder { get; }

    /// <summary>Messages from the phone itself (crashes, notifications, browser), shown with the screen.</summary>
    public event Action<string> Notice;

    public Phone(string dataFolder)
    {
        DataFolder = Path.GetFullPath(dataFolder);
        Ui = new UiThread();
        Ui.Unhandled += e => Notice?.Invoke("app exception: " + e);
        TaskScheduler.UnobservedTaskException += (s, e) => { Notice?.Invoke("unobserved task exception: " + e.Exception.InnerException?.Message); e.SetObserved(); };
    }

    /// <summary>Boots the app as the platform would: device services, CreateMauiApp, App, window, start.</summary>
    /// <param name="beforeWindow">runs on the UI thread once App exists, before its window opens (tests point the app's settings at their server here)</param>
    public void Start(Func<MauiApp> createMauiApp, Action<Application> beforeWindow = null)
    {
        Ui.Invoke(() =>
        {
            DispatcherProvider.SetCurrent(Ui);
            DeviceEssentials.Install(DataFolder, Ui, m => Notice?.Invoke(m));
            DeviceServices.Register(DataFolder, m => Notice?.Invoke(m));

            MauiApp = createMauiApp();
            App = (Application)MauiApp.Services.GetService(typeof(IApplication));
            App.Handler = new ApplicationHost(new MauiContext(MauiApp.Services), this);
        });
        // The app may set its first page after some awaited work; the window opens once it has one.
        WaitFor(() => App.MainPage != null, TimeSpan.FromSeconds(30));
        Ui.Invoke(() =>
        {
            beforeWindow?.Invoke(App);
            var window = (IWindow)((IApplication)App).CreateWindow(null);
            window.Created();
            window.Activated();
        });
    }

    /// <summary>Reads the screen on the UI thread.</summary>
    /// <summary>True once the app has asked the phone to end it (Application.Quit).</summary>
    public bool Ended { get; private set; }

    public event Action AppEnded;

    /// <summary>Switches the phone off: nothing of its app runs any more, and its app and UI thread are no longer the current ones (tests end with it).</summary>
    public void Dispose()
    {
        Ui.Stop();
        if (Application.Current == App) Application.Current = null;
        if (DispatcherProvider.Current == Ui) DispatcherProvider.SetCurrent(null);
    }

    public ScreenShot Look() => Ui.Read(() => Screen.Read(App));

    /// <summary>Waits until the UI thread has been idle for <paramref name="quietMs"/>.</summary>
    public void Settle(int quietMs = 700, int maxMs = 30000)
    {
        var end = Environment.TickCount64 + maxMs;
        while (Ui.IdleMs < quietMs && Environment.TickCount64 < end) Thread.Sleep(50);
    }

    /// <summary>Waits until <paramref name="condition"/> (checked on the UI thread) holds.</summary>
    public bool WaitFor(Func<bool> condition, TimeSpan timeout)
    {
        var end = DateTime.UtcNow + timeout;
        while (DateTime.UtcNow < end)
        {
            if (Ui.Invoke(condition)) return true;
            Thread.Sleep(100);
        }
        return false;
    }

    /// <summary>Runs one finger command; returns an answer line, or null when it did its job.</summary>
    public string Do(string command)
    {
        var parts = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return null;
        var arg = parts.Length > 1 ? parts[1].Trim() : "";
        return Ui.Invoke(() =>
        {
            var shot = Screen.Read(App);
            switch (parts[0].ToLowerInvariant())
            {
                case "tap":
                    var t = shot.Find(arg);
                    if (t is null) return $"nothing to tap: {arg}";
                    if (t.Tap is null) return $"[{t.Number}] takes no tap";
                    if (t.Element is VisualElement ve && !IsEnabled(ve)) return $"[{t.Number}] is disabled";
                    t.Tap();
                    return null;
                case "type":
                    var split = arg.Split(' ', 2);
                    var e = shot.Find(split[0]);
                    if (e?.Type is null) return $"nothing to type into: {split[0]}";
                    e.Type(split.Length > 1 ? split[1] : "");
                    return null;
                case "back":
                    return Back(shot);
                case "tab":
                    if (shot.Tabs is null) return "no tabs on this screen";
                    if (!int.TryParse(arg, out var n) || n < 0 || n >= shot.Tabs.Children.Count) return $"no tab {arg}";
                    if (!shot.Tabs.IsEnabled) return "the tab bar is disabled";
                    if (MopupService.Instance.PopupStack.Count > 0) return "a pop-up covers the tab bar";
                    shot.Tabs.CurrentPage = shot.Tabs.Children[n];
                    return null;
                case "location":
                    var ll = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (arg == "off") DeviceServices.Position = null;
                    else if (ll.Length == 2 && double.TryParse(ll[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var lat)
                        && double.TryParse(ll[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var lon))
                        DeviceServices.Position = new Microsoft.Maui.Devices.Sensors.Location(lat, lon);
                    else return "location LAT LON | location off";
                    return null;
                case "sleep":
                    ((IWindow)App.Windows[0]).Stopped();
                    return null;
                case "resume":
                    ((IWindow)App.Windows[0]).Resumed();
                    return null;
                default:
                    return "commands: show | tap N|name|param|text | type N|name TEXT | back | tab N | location LAT LON|off | sleep | resume | quit";
            }
        });
    }

    internal void EndApp()
    {
        Ended = true;
        Notice?.Invoke("the app has closed itself");
        AppEnded?.Invoke();
    }

    private static bool IsEnabled(VisualElement ve)
    {
        for (Element e = ve; e != null; e = e.Parent)
        {
            if (e is VisualElement v && !v.IsEnabled) return false;
        }
        return true;
    }

    /// <summary>The back key: the pop-up on top, else the page on top; if nothing takes it, the navigation pops.</summary>
    private string Back(ScreenShot shot)
    {
        var popups = MopupService.Instance.PopupStack;
        if (popups.Count > 0)
        {
            if (!popups[^1].SendBackButtonPressed()) MopupService.Instance.PopAsync();
            return null;
        }
        var window = App.Windows[0];
        var modal = window.Navigation.ModalStack;
        if (modal.Count > 0)
        {
            if (!modal[^1].SendBackButtonPressed()) window.Navigation.PopModalAsync();
            return null;
        }
        if (!window.Page.SendBackButtonPressed()) return "back leaves the app (ignored)";
        return null;
    }
}

/// <summary>The platform side of the Application: hands out the app's services and ends the app when it quits.</summary>
internal sealed class ApplicationHost : IElementHandler
{
    private readonly Phone _phone;
    public ApplicationHost(IMauiContext context, Phone phone) { MauiContext = context; _phone = phone; }
    public object PlatformView => null;
    public IElement VirtualView { get; private set; }
    public IMauiContext MauiContext { get; private set; }
    public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;
    public void SetVirtualView(IElement view) => VirtualView = view;
    public void UpdateValue(string property) { }
    public void Invoke(string command, object args = null)
    {
        if (command == "Terminate") _phone.EndApp();
    }
    public void DisconnectHandler() => VirtualView = null;
}
