using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using EfficiencyTool.Common.Models.Constants;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EfficiencyTool.Tests
{
    /// <summary>
    /// Points the app's data folder at a fresh temporary folder before anything opens the database.
    /// </summary>
    public static class TestEnvironment
    {
        static TestEnvironment()
        {
            // A GUID in "N" form is 32 hex digits without hyphens, so every run gets its own root.
            Root = Path.Combine(Path.GetTempPath(), "EfficiencyToolTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            // This runs the first time TestEnvironment is touched, and that has to happen before
            // anything reads the data folder.
            GlobalConstant.AppFilePath = Root;
        }

        public static string Root { get; }

        public static string NewFolder()
        {
            var path = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Serves body once at a 127.0.0.1 address and returns that address; seen is handed the
        /// request.
        /// </summary>
        public static string ServeOnce(byte[] body, string contentType = "application/octet-stream", Action<HttpListenerRequest> seen = null)
        {
            var port = FreePort();
            var listener = new HttpListener();
            var url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(url);
            listener.Start();
            Task.Run(() =>
            {
                // This blocks until the first request arrives. Only that one request is answered,
                // then the listener stops.
                var context = listener.GetContext();
                seen?.Invoke(context.Request);
                context.Response.ContentType = contentType;
                // Without keep-alive, and with the exact length set, the client reads exactly the
                // body and the connection closes.
                context.Response.KeepAlive = false;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
                listener.Stop();
            });
            // Any path under the prefix matches; "file" just gives the URL a path.
            return url + "file";
        }

        private static int FreePort()
        {
            // Port 0 makes the OS pick a free loopback port. It is released again so HttpListener
            // can bind it.
            var socket = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }
    }
}
