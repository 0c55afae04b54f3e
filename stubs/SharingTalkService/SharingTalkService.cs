// Stand-in for the talk-sharing web service the room-talk line asks (UDTServiceClient: JSON posted to ROOT/push/initialize/,
// /pull/invite/, /pull/checksignTalk): gives each new user an id, hands the invitation URLs it was started with, and answers
// every talk id asked about as open. Run: mono SharingTalkService.exe http://127.0.0.1:40891/ [invitation URL …]
// (then set SharingServiceURL to http://127.0.0.1:40891).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SharingTalkService
{
    public class Service
    {
        readonly HttpListener listener = new HttpListener();
        public readonly List<string> Invites = new List<string>();
        public readonly List<string> Calls = new List<string>();
        int users;

        public Service(string prefix) { listener.Prefixes.Add(prefix); }
        public void Start() { listener.Start(); listener.BeginGetContext(Next, null); }
        public void Stop() => listener.Close();

        void Next(IAsyncResult ar)
        {
            HttpListenerContext c;
            try { c = listener.EndGetContext(ar); listener.BeginGetContext(Next, null); }
            catch (Exception) { return; }
            var req = JObject.Parse(new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd());
            string path = c.Request.Url.AbsolutePath.Trim('/');
            lock (Calls) Calls.Add(path);
            object answer;
            if (path == "push/initialize") answer = new { status = 1, users = new { id = "u" + Interlocked.Increment(ref users), name = (string)req["n"] } };
            else if (path == "pull/invite") lock (Invites) answer = new { status = 1, invites = Invites.Select(u => new { url = u }).ToArray() };
            else if (path == "pull/checksignTalk") answer = new { status = 1, check = (req["t"] ?? new JArray()).Select(t => new { tid = (string)t, r = "1" }).ToArray() };
            else { c.Response.StatusCode = 404; c.Response.Close(); return; }
            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            c.Response.ContentType = "application/json; charset=utf-8";
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }

        static void Main(string[] args)
        {
            var s = new Service(args.Length > 0 ? args[0] : "http://127.0.0.1:40891/");
            s.Invites.AddRange(args.Skip(1));
            s.Start();
            Console.WriteLine("listening; Enter to stop");
            Console.ReadLine();
            s.Stop();
        }
    }
}
