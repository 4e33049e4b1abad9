// Starts the stand-in for the app's backend (stubs/Server) in this process, on a free loopback
// port, with its state in memory; later tests point the app at Url.
using System;
using Microsoft.AspNetCore.Builder;

namespace ObdeTec.Tests
{
    public sealed class ServerFixture : IDisposable
    {
        /// <summary>The header values the server expects by default, as the app sends them.</summary>
        public const string AppKey = "YOUR_APPLICATION_KEY";
        public const string Secret = "YOUR_ENCODED_MASTER_KEY";
        public const string AnalyticsKey = "YOUR_ANALYTICS_API_KEY";

        readonly WebApplication app;
        /// <summary>The base URL, without a trailing slash.</summary>
        public string Url { get; }
        /// <summary>The server's state, for what no client call makes (lock it around changes).</summary>
        public ObdeTec.Server.Store Store
        {
            get { return (ObdeTec.Server.Store)app.Services.GetService(typeof(ObdeTec.Server.Store)); }
        }

        public ServerFixture()
        {
            Url = "http://127.0.0.1:" + LocalListener.FreePort();
            app = ObdeTec.Server.Program.Build(new[] { "--urls=" + Url, "--OBDETEC_SERVER_DATA=", "--Logging:LogLevel:Default=Warning" });
            app.StartAsync().GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            app.StopAsync().GetAwaiter().GetResult();
            app.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
