using System.Runtime.CompilerServices;
using Xunit;

// The app's jobs share Application.Current, the data store and the ApiServer: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class PhoneClock
{
    /// <summary>
    /// The jobs hang on the hour (night reception from 23:30, the day's last train at 22:50, QR tickets from 05:00): the
    /// phone and the server are set to a time zone where the run starts just after noon, whatever hour it is in UTC.
    /// </summary>
    [ModuleInitializer]
    internal static void SetToNoon()
    {
        int east = (12 - DateTime.UtcNow.Hour + 24) % 24;
        if (east > 14)
        {
            east -= 24;
        }
        // Etc/GMT-N is N hours east of UTC.
        Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (east > 0 ? "-" : "+") + Math.Abs(east));
        TimeZoneInfo.ClearCachedData();
    }
}

internal static class ServerThreads
{
    /// <summary>
    /// The ApiServer runs in the test process and shares its thread pool with the app, whose calls hold pool threads
    /// while they wait for the server: on a machine of two cores the pool grows too slowly for the server to answer
    /// within the app's 30 s time-out. A phone and its server each have their own.
    /// </summary>
    [ModuleInitializer]
    internal static void GiveTheServerThreads() => ThreadPool.SetMinThreads(64, 64);
}
