// Stand-in for the server the app talks to (see README): `dotnet run --project stubs/ApiServer -- --port 5080`.
using ApiServer;

int port = 5080;
for (int i = 0; i < args.Length - 1; i++)
{
    if (args[i] == "--port")
    {
        port = int.Parse(args[i + 1]);
    }
}
ApiHost.Log = Console.WriteLine;
Console.WriteLine("ApiServer listening on " + ApiHost.Start(port) + " (Ctrl+C to stop)");
ApiHost.WaitForShutdown();
