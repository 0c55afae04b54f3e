// Stands in for the caption web server the MITAVIAWeb line polls and for the list of such servers (machan.lst):
// GET /machan.lst answers "name,host:port" naming this server; GET /captext answers every caption so far, one "number:text" a line.
// Captions come from Add, or (run as a program) from the arguments after the prefix and from stdin.
// Use: MITAVIAWebServer [http://127.0.0.1:8092/] [caption…]  (then set MITAVIAWeb_ServerListURL to http://127.0.0.1:8092/machan.lst)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace MITAVIAWebServer
{
    public class Server
    {
        readonly HttpListener listener = new HttpListener();
        readonly List<string> lines = new List<string>();
        readonly string host;

        public Server(string prefix) { listener.Prefixes.Add(prefix); host = new Uri(prefix).Authority; }
        public void Start() { listener.Start(); listener.BeginGetContext(Next, null); }
        public void Stop() => listener.Close();
        public void Add(string caption) { lock (lines) lines.Add(caption); }

        void Next(IAsyncResult ar)
        {
            HttpListenerContext c;
            try { c = listener.EndGetContext(ar); listener.BeginGetContext(Next, null); }
            catch (Exception) { return; }
            string path = c.Request.Url.AbsolutePath, body = "";
            if (path == "/machan.lst") body = "Local caption server," + host + "\r\n";
            else if (path == "/captext") lock (lines) body = string.Concat(lines.Select((l, i) => (i + 1) + ":" + l + "\n"));
            else c.Response.StatusCode = 404;
            byte[] b = Encoding.UTF8.GetBytes(body);
            c.Response.ContentType = "text/plain; charset=utf-8";
            c.Response.OutputStream.Write(b, 0, b.Length);
            c.Response.Close();
        }

        static void Main(string[] args)
        {
            var s = new Server(args.Length > 0 ? args[0] : "http://127.0.0.1:8092/");
            foreach (string a in args.Skip(1)) s.Add(a);
            s.Start();
            for (string l; (l = Console.ReadLine()) != null;) s.Add(l);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
