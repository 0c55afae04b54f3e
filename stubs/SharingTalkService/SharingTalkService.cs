// Stand-in for the talk-sharing web service the room-talk line asks (UDTServiceClient: JSON posted to ROOT/push/…, /pull/…):
// gives each new user an id, hands the invitation URLs it holds, answers every talk id asked about as open, and keeps the
// talks it opened: members sign in with the talk's entry key, their messages (captions, edits, removals) and options
// (announcements, messages to the room) are handed to the others as they poll, and edit locks are granted one holder at a time.
// Run: mono SharingTalkService.exe http://127.0.0.1:40891/ [talk name …] (each name opens a talk and prints its invitation
// URL), then set SharingServiceURL to http://127.0.0.1:40891.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SharingTalkService
{
    public class Service
    {
        // The program reads the talk from the invitation URL's token, which it decrypts with its own key (UDTSharingTalkOperator:
        // AES-256-CBC, the key's UTF-8 bytes padded with zeros, a zero IV); that key is a placeholder there, and the same here.
        const string TokenKey = "YOUR_AES_KEY";

        class Talk
        {
            public string EntryKey;
            public readonly List<JObject> Messages = new List<JObject>(), Options = new List<JObject>();
            public readonly Dictionary<string, int> OptionsSeen = new Dictionary<string, int>();
            public readonly Dictionary<string, string> Locks = new Dictionary<string, string>();
        }

        readonly HttpListener listener = new HttpListener();
        readonly string prefix;
        readonly Dictionary<string, Talk> talks = new Dictionary<string, Talk>();
        public readonly List<string> Invites = new List<string>();
        public readonly List<string> Calls = new List<string>();
        int users;

        public Service(string prefix) { listener.Prefixes.Add(this.prefix = prefix); }

        /// <summary>Opens a talk and returns its invitation URL.</summary>
        public string OpenTalk(string userName)
        {
            string id = Guid.NewGuid().ToString("N"), key = Guid.NewGuid().ToString("N");
            lock (talks) talks[id] = new Talk { EntryKey = key };
            var json = JsonConvert.SerializeObject(new { talkId = id, entryKey = key, userName, readOnly = false, editable = true, allowSave = true });
            using (var aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(TokenKey).Concat(new byte[32]).Take(32).ToArray();
                aes.IV = new byte[16];
                var plain = Encoding.UTF8.GetBytes(json);
                var token = Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
                return prefix + "talk?token=" + Uri.EscapeDataString(token);
            }
        }

        // Answers the calls about a talk (status 4 when the talk is unknown or the entry key wrong: a polling member stops), or
        // null for another path.
        object TalkCall(string path, JObject req)
        {
            Talk talk;
            lock (talks) talks.TryGetValue((string)req["t"] ?? "", out talk);
            if (talk == null || (req["k"] != null && (string)req["k"] != talk.EntryKey)) return new { status = 4 };
            string user = (string)req["u"];
            lock (talk)
                switch (path)
                {
                    case "push/signTalk": talk.OptionsSeen[user] = talk.Options.Count; return new { status = 1, meta = "" };
                    case "pull/talkCurrent": return new { status = 1, number = talk.Messages.Count, current = talk.Messages.Count };
                    case "pull/talkMessage":
                        int seen = talk.OptionsSeen.TryGetValue(user, out var n) ? n : talk.Options.Count;
                        talk.OptionsSeen[user] = talk.Options.Count;
                        return new { status = 1, number = talk.Messages.Count, current = talk.Messages.Count, timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                            messages = new[] { talk.Messages.Skip(Math.Max(0, (int)req["l"])).ToArray() }, options = new[] { talk.Options.Skip(seen).ToArray() } };
                    case "push/editMessage":
                    case "push/deleteMessage":
                        var message = new JObject { ["uid"] = user, ["eid"] = user, ["meta"] = req["mt"] };
                        if ((string)req["bc"] == "2") message["encodedImage"] = req["ib"];
                        talk.Messages.Add(message);
                        return new { status = 1, number = talk.Messages.Count, current = talk.Messages.Count };
                    case "push/talkOption": talk.Options.Add(new JObject { ["uid"] = user, ["meta"] = req["mt"] }); return new { status = 1 };
                    case "push/lockMessage":
                    case "push/unlockMessage":
                        string utterance = (string)req["lgid"];
                        bool free = !talk.Locks.TryGetValue(utterance, out var holder) || holder == user;
                        if (free && path == "push/lockMessage") talk.Locks[utterance] = user; else if (free) talk.Locks.Remove(utterance);
                        return new { status = 1, result = free };
                    case "push/awayTalk": talk.OptionsSeen.Remove(user); return new { status = 1 };
                }
            return null;
        }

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
            else if ((answer = TalkCall(path, req)) == null) { c.Response.StatusCode = 404; c.Response.Close(); return; }
            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            c.Response.ContentType = "application/json; charset=utf-8";
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }

        static void Main(string[] args)
        {
            var s = new Service(args.Length > 0 ? args[0] : "http://127.0.0.1:40891/");
            s.Start();
            foreach (var name in args.Skip(1)) { s.Invites.Add(s.OpenTalk(name)); Console.WriteLine(s.Invites.Last()); }
            Console.WriteLine("listening; Enter to stop");
            Console.ReadLine();
            s.Stop();
        }
    }
}
