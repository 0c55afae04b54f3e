// Stand-in for the Chatwork web API (v1) that 008 talks to: token login (X-ChatWorkToken), room list, a room's messages
// not yet read by the caller's token (204 when none), posting to a room. Messages stay in memory.
// Run: mono ChatworkService.exe http://127.0.0.1:8091/v1/ [room name…]  (then set 008's ApiUrl to http://127.0.0.1:8091/v1)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json;

namespace ChatworkService
{
    public class Service
    {
        readonly HttpListener listener = new HttpListener();
        readonly List<string> rooms;
        readonly List<(int room, long id, string token, string body)> messages = new List<(int, long, string, string)>();
        readonly Dictionary<(string, int), int> read = new Dictionary<(string, int), int>();

        public Service(string prefix, params string[] roomNames)
        {
            rooms = roomNames.Length > 0 ? roomNames.ToList() : new List<string> { "マイチャット" };
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(Next, null);
        }

        public void Stop() => listener.Close();

        void Next(IAsyncResult ar)
        {
            HttpListenerContext c;
            try { c = listener.EndGetContext(ar); listener.BeginGetContext(Next, null); }
            catch (Exception) { return; }
            try { lock (messages) Answer(c); }
            catch (Exception e) { Reply(c, 500, new { errors = new[] { e.Message } }); }
        }

        void Answer(HttpListenerContext c)
        {
            string token = c.Request.Headers["X-ChatWorkToken"];
            if (string.IsNullOrEmpty(token)) { Reply(c, 401, new { errors = new[] { "Invalid API token" } }); return; }
            var m = Regex.Match(c.Request.Url.AbsolutePath, @"/rooms(?:/(\d+)/messages)?/?$");
            int room = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 0;
            if (!m.Success || room > rooms.Count) { Reply(c, 404, new { errors = new[] { "Not found" } }); return; }
            if (room == 0)
                Reply(c, 200, rooms.Select((n, i) => new { room_id = (long)i + 1, name = n, type = "group" }));
            else if (c.Request.HttpMethod == "POST")
            {
                string body = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd())["body"];
                if (string.IsNullOrEmpty(body)) { Reply(c, 400, new { errors = new[] { "body is required" } }); return; }
                long id = messages.Count + 1;
                messages.Add((room, id, token, body));
                Reply(c, 200, new { message_id = id });
            }
            else
            {
                read.TryGetValue((token, room), out int seen);
                var list = messages.Where(x => x.room == room).ToList();
                read[(token, room)] = list.Count;
                if (c.Request.QueryString["force"] != "1") list = list.Skip(seen).ToList();
                if (list.Count == 0) { Reply(c, 204, null); return; }
                Reply(c, 200, list.Select(x => new { message_id = x.id, account = new { name = x.token == token ? "me" : "member" }, body = x.body }));
            }
        }

        static void Reply(HttpListenerContext c, int status, object o)
        {
            c.Response.StatusCode = status;
            if (o != null)
            {
                byte[] b = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(o));
                c.Response.ContentType = "application/json; charset=utf-8";
                c.Response.OutputStream.Write(b, 0, b.Length);
            }
            c.Response.Close();
        }

        static void Main(string[] args)
        {
            var s = new Service(args.Length > 0 ? args[0] : "http://127.0.0.1:8091/v1/", args.Skip(1).ToArray());
            s.Start();
            Console.WriteLine("Chatwork stand-in on " + (args.Length > 0 ? args[0] : "http://127.0.0.1:8091/v1/") + " (Ctrl+C ends it)");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
