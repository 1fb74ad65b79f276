// Plain stand-in of the cross-promotion ad server: answers the game's RouterAds paths on 127.0.0.1
// from ads.json beside it, and prints the query of each /addLogs/ request. Not the real server.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace AdServer
{
    public static class Server
    {
        /// <summary>Serves until the listener is stopped. "/name/" answers the "name" entry of the data file.</summary>
        public static HttpListener Start(int port, string dataFile, Action<string> log)
        {
            var data = JsonDocument.Parse(File.ReadAllText(dataFile)).RootElement;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (listener.IsListening)
                    {
                        var ctx = listener.GetContext();
                        var route = ctx.Request.Url.AbsolutePath.Trim('/');
                        string body = "{}";
                        if (route == "addLogs") log("[adserver] log " + ctx.Request.Url.Query);
                        else if (data.TryGetProperty(route, out var entry)) body = entry.GetRawText();
                        else ctx.Response.StatusCode = 404;
                        var bytes = Encoding.UTF8.GetBytes(body);
                        ctx.Response.ContentType = "application/json";
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        ctx.Response.Close();
                    }
                }
                catch (Exception) { } // stopped while waiting or answering
            }) { IsBackground = true }.Start();
            return listener;
        }

        public static string DataFile { get { return Path.Combine(AppContext.BaseDirectory, "ads.json"); } }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            Start(port, DataFile, Console.WriteLine);
            Console.WriteLine("[adserver] listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
