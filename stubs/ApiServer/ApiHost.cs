// Stand-in for the server the app talks to (see README): starts the ApiServer on 127.0.0.1.
// Program.cs starts it from the command line; tests start it in-process with Start(0) and Stop().
using System.Net;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace ApiServer
{
    /// <summary>
    /// ApiServerの起動と停止
    /// </summary>
    public static class ApiHost
    {
        private static readonly object gate = new object();
        private static WebApplication web;
        private static int users;

        /// <summary>
        /// 起動中のルートURL（例: http://127.0.0.1:5080/）
        /// </summary>
        public static string BaseUrl { get; private set; }

        /// <summary>
        /// サーバの時計（営業日 AI-006、乗車日の判定などはこの時刻による。試験では決まった時刻に差し替えられる）
        /// </summary>
        public static Func<DateTime> Clock { get; set; } = () => DateTime.Now;

        /// <summary>
        /// 受信の記録先（nullなら記録しない）
        /// </summary>
        public static Action<string> Log { get; set; }

        /// <summary>
        /// 127.0.0.1 の port で起動する（0 なら空いているポート）。データは起動ごとに読み直す。
        /// 起動中に呼ばれたら同じサーバを使う（Stop を同じ回数呼ぶと止まる）。
        /// </summary>
        public static string Start(int port = 0)
        {
            lock (gate)
            {
                users++;
                if (web != null)
                {
                    return BaseUrl;
                }
                return Launch(port);
            }
        }

        private static string Launch(int port)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port));
            var app = builder.Build();
            var service = new ApiService(ApiData.Load());
            app.Map("/{**path}", service.HandleAsync);
            app.StartAsync().GetAwaiter().GetResult();
            string address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            BaseUrl = address.Replace("[::1]", "127.0.0.1").TrimEnd('/') + "/";
            web = app;
            return BaseUrl;
        }

        /// <summary>
        /// 停止する（覚えていた予約なども消える）
        /// </summary>
        public static void Stop()
        {
            lock (gate)
            {
                if (web == null || --users > 0)
                {
                    return;
                }
                web.StopAsync().GetAwaiter().GetResult();
                ((IDisposable)web).Dispose();
                web = null;
                BaseUrl = null;
            }
        }

        /// <summary>
        /// Ctrl+C まで待つ
        /// </summary>
        public static void WaitForShutdown()
        {
            web?.WaitForShutdownAsync().GetAwaiter().GetResult();
        }
    }
}
