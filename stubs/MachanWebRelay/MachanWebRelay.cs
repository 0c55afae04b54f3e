// Stands in for the caption relay the MachanWeb line posts Caption.xml to every 3 s (send_caption.php, multipart/form-data):
// it keeps the last file posted and counts the posts; GET answers the last file. Run as a program it also prints each post's size.
// Use: MachanWebRelay [http://127.0.0.1:8093/]  (then set MachanWeb_RelayURL to http://127.0.0.1:8093/data/send_caption.php)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace MachanWebRelay
{
    public class Relay
    {
        readonly HttpListener listener = new HttpListener();
        public string Caption = "";
        public int Posts;
        public event Action<string> Received;

        public Relay(string prefix) { listener.Prefixes.Add(prefix); }
        public void Start() { listener.Start(); listener.BeginGetContext(Next, null); }
        public void Stop() => listener.Close();

        void Next(IAsyncResult ar)
        {
            HttpListenerContext c;
            try { c = listener.EndGetContext(ar); listener.BeginGetContext(Next, null); }
            catch (Exception) { return; }
            if (c.Request.HttpMethod == "POST")
            {
                string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string boundary = c.Request.ContentType.Substring(c.Request.ContentType.IndexOf("boundary=") + 9);
                int s = body.IndexOf("\r\n\r\n") + 4, e = body.LastIndexOf("\r\n--" + boundary + "--");
                lock (this) { Caption = s >= 4 && e >= s ? body.Substring(s, e - s) : body; Posts++; }
                Received?.Invoke(Caption);
            }
            byte[] b = Encoding.UTF8.GetBytes(c.Request.HttpMethod == "POST" ? "OK" : Caption);
            c.Response.OutputStream.Write(b, 0, b.Length);
            c.Response.Close();
        }

        static void Main(string[] args)
        {
            var r = new Relay(args.Length > 0 ? args[0] : "http://127.0.0.1:8093/");
            r.Received += x => Console.WriteLine("post " + r.Posts + ": " + x.Length + " chars");
            r.Start();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
