// Stand-in for the reading-aloud host program that starts plug-in 011 (CalraNex) with "1:<port>": an HTTP page on that port
// naming its WebSocket ("ws://localhost:<port>/"), and that WebSocket (over the SuperWebSocket stand-in), which takes the
// lines to read aloud ("0:" + text) and prints them.
// Run: mono ReadingHost.exe [httpPort] [wsPort]  (five-digit ports, as 011 reads five), then mono CalraNex.exe 1:<httpPort>
using System;
using System.Net;
using System.Text;
using System.Threading;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Config;
using SuperWebSocket;

namespace ReadingHost
{
    public class Host : IDisposable
    {
        readonly HttpListener http = new HttpListener();
        readonly WebSocketServer ws = new WebSocketServer();
        public event Action<string> LineReceived;

        public Host(int httpPort, int wsPort)
        {
            ws.Setup(new RootConfig(), new ServerConfig { Ip = "Any", Port = wsPort, Mode = SocketMode.Tcp, Name = "ReadingHost" });
            ws.NewMessageReceived += (s, line) => LineReceived?.Invoke(line);
            ws.Start();
            byte[] page = Encoding.UTF8.GetBytes("<html><head><meta charset=\"utf-8\"><script>var socket = new WebSocket(\"ws://localhost:" + wsPort + "/\");</script></head><body>reading host</body></html>");
            http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            http.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var c = http.GetContext();
                        c.Response.ContentType = "text/html; charset=utf-8";
                        c.Response.OutputStream.Write(page, 0, page.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception) { } // stopped
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            http.Close();
            ws.Stop();
        }

        static void Main(string[] args)
        {
            int httpPort = args.Length > 0 ? int.Parse(args[0]) : 50080, wsPort = args.Length > 1 ? int.Parse(args[1]) : 50081;
            var host = new Host(httpPort, wsPort);
            host.LineReceived += Console.WriteLine;
            Console.WriteLine("reading host: page on http://127.0.0.1:" + httpPort + "/, WebSocket on " + wsPort + " (Ctrl+C ends it)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
