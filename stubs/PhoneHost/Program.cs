// PhoneHost: the phone's part, as a console program. It starts the app (ZALTETOR.SPApp.MOBILE.Main
// MauiProgram.CreateMauiApp()), prints the page on top whenever it changes, and reads the finger's
// commands from standard input: show, tap N|name|text, type N TEXT, back, tab N, location LAT LON|off, sleep, resume, quit.
// Not part of the app.
//   dotnet run --project stubs/PhoneHost [-- --data FOLDER]
// FOLDER keeps the phone's app data (preferences, files, local DB); default ~/.local/share/PhoneHost.
using System.Globalization;
using PhoneHost;

// The phone is set to Japanese, as the app's users' phones are (dates read "(火)", not "(Tue)").
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");

var dataFolder = Environment.GetEnvironmentVariable("PHONEHOST_DATA")
    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PhoneHost");
for (int i = 0; i < args.Length - 1; i++)
{
    if (args[i] == "--data") dataFolder = args[i + 1];
}

// The screen goes to standard output; anything the app itself writes to the console is its log.
var screen = Console.Out;
Directory.CreateDirectory(dataFolder);
var log = new StreamWriter(Path.Combine(dataFolder, "app.log"), append: true) { AutoFlush = true };
Console.SetOut(log);
Console.SetError(log);
var outLock = new object();
void Say(string text) { lock (outLock) { screen.WriteLine(text); screen.Flush(); } }

var phone = new Phone(dataFolder);
phone.Notice += m => Say("[phone] " + m);
phone.AppEnded += () => { Say("[phone] bye"); Environment.Exit(0); };
Say($"[phone] data folder {Path.GetFullPath(dataFolder)}; starting the app…");
phone.Start(ZALTETOR.SPApp.MOBILE.Main.MauiProgram.CreateMauiApp);

// Prints the screen whenever it has changed and the app has been quiet for a moment.
string shown = null;
void ShowIfChanged(bool force)
{
    phone.Settle();
    var text = phone.Look().Text;
    lock (outLock)
    {
        if (!force && text == shown) return;
        shown = text;
    }
    Say(text);
    Say("> ");
}
var watcher = new Thread(() =>
{
    while (true)
    {
        Thread.Sleep(300);
        try { ShowIfChanged(false); } catch (Exception e) { Say("[phone] screen unreadable: " + e.Message); }
    }
}) { IsBackground = true };
ShowIfChanged(true);
watcher.Start();

string line;
while ((line = Console.In.ReadLine()) != null)
{
    var cmd = line.Trim();
    if (cmd.Length == 0) continue;
    if (cmd is "quit" or "exit") break;
    if (cmd is "show")
    {
        ShowIfChanged(true);
        continue;
    }
    try
    {
        var answer = phone.Do(cmd);
        if (answer != null) Say(answer);
    }
    catch (Exception e)
    {
        Say("[phone] " + cmd + " failed: " + (e.InnerException ?? e).Message);
    }
    ShowIfChanged(false);
}
Say("[phone] bye");
