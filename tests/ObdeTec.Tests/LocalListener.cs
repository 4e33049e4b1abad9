/*
 * Runs an HTTP listener on a free loopback port. The constructor starts it together with a
 * background loop that takes requests one at a time. For each request the loop records the headers
 * and raw path under a lock on Requests, then answers with the current Status and Body. Dispose
 * closes the listener, which makes the pending GetContextAsync throw and ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace ObdeTec.Tests
{
    /// <summary>
    /// A loopback HTTP listener for the tests: records each request's headers and path, and
    /// answers with the status and body the test sets.
    /// </summary>
    public sealed class LocalListener : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly List<NameValueCollection> Requests = new List<NameValueCollection>();
        public readonly List<string> Paths = new List<string>();
        public int Status = 200;
        /// <summary>
        /// Sent as written, so the default answer is the JSON literal null.
        /// </summary>
        public string Body = "null";
        public string Url { get; }

        public LocalListener()
        {
            Url = "http://127.0.0.1:" + FreePort();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Loop);
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the operating system pick a free port, which is read and then
            // released.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                lock (Requests)
                {
                    // Paths is updated under the same lock, so readers should lock Requests to see
                    // the two lists in step.
                    Requests.Add(ctx.Request.Headers);
                    Paths.Add(ctx.Request.RawUrl);
                }
                // Status and Body are read for every request, so a test can change them between
                // calls.
                var bytes = Encoding.UTF8.GetBytes(Body);
                ctx.Response.StatusCode = Status;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
