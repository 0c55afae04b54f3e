using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UDTalk;
using Xunit;

namespace Machan.Tests
{
    // The room-talk library (014) as the main program and plug-in 011 use it. Run inside ../shared/netns-run.
    public class UDTalkTests
    {
        static void Until(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 8000, "timed out");
                Thread.Sleep(20);
            }
        }

        static RoomTalkServer Server()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var server = new RoomTalkServer { Port = ((IPEndPoint)probe.LocalEndpoint).Port };
            probe.Stop();
            server.StartRoomTalkServer(IPAddress.Loopback);
            return server;
        }

        static RoomTalkOperator Join(RoomTalkServer server, string name, int clients, ConcurrentQueue<string> phases = null)
        {
            var op = new RoomTalkOperator { Name = name };
            if (phases != null) op.UtteranceMessage += (o, c) => phases.Enqueue((string)c["phase"] + ":" + (c.ContainsKey("name") ? c["name"] : c.ContainsKey("text") ? c["text"] : ""));
            Assert.True(op.ConnectWithName("127.0.0.1", server.Port, "room"));
            Until(() => server.RoomTalkClientList.Count == clients);
            return op;
        }

        [Fact]
        public void AdvertisedRoomIsFoundByTwoDetectorsOnOnePc()
        {
            var advertiser = new RoomTalkAdvertiser();
            advertiser.Regist("udtalk-test-room", "host", "127.0.0.1", 9999, "pw", "", false);
            var found = new ConcurrentBag<Dictionary<string, object>>();
            var detectors = new[] { new RoomTalkDetector(), new RoomTalkDetector() };
            try
            {
                foreach (var detector in detectors)
                {
                    detector.HostsInfoReceived += (d, hosts) => { foreach (var h in hosts.Values.SelectMany(l => l).Where(h => (string)h["name"] == "udtalk-test-room")) found.Add(h); };
                    detector.Start(null);
                }
                advertiser.Start();
                Until(() => found.Count >= 2);
                var host = found.First();
                Assert.Equal("9999", host["portNo"]);
                Assert.Equal("pw", host["password"]);
                Assert.Equal(false, host["allowSave"]);
            }
            finally
            {
                advertiser.Stop();
                foreach (var detector in detectors) detector.Stop();
            }
        }

        [Fact]
        public void JoiningAnswersConnectingWithConnected()
        {
            var server = Server();
            var phasesA = new ConcurrentQueue<string>();
            var phasesB = new ConcurrentQueue<string>();
            var a = Join(server, "A", 1, phasesA);
            var b = Join(server, "B", 2, phasesB);
            try
            {
                Until(() => phasesB.Contains("connected:A"));
                Assert.Contains("connecting:B", phasesA);
                Assert.True(b.IsMessage(a.uniqueIdentifier));
                Assert.Contains(b.HostInfoList, h => h.Name == "A");
                Assert.Contains(a.HostInfoList, h => h.Name == "B");
            }
            finally { a.Close(); b.Close(); server.StopRoomTalkServer(); }
        }

        [Fact]
        public void UtteranceReachesThePeerWithItsPhases()
        {
            var server = Server();
            var phases = new ConcurrentQueue<string>();
            var a = Join(server, "A", 1);
            var b = Join(server, "B", 2, phases);
            UtteranceContainer removed = null;
            b.UtteranceRemoved += (o, c) => removed = c;
            try
            {
                Until(() => b.IsMessage(a.uniqueIdentifier));
                var now = a.getCurrentDateTime();
                a.SendUtterance("segmented", now, "", a.uniqueIdentifier, a.uniqueIdentifier, "u1");
                a.SendUtterance("created", now, "hel", a.uniqueIdentifier, a.uniqueIdentifier, "u1");
                a.SendUtterance_ExtendCommand("finalized", now, "hello", a.uniqueIdentifier, a.uniqueIdentifier, "u1", new Dictionary<string, object> { { "editorName", "A" } });
                Until(() => phases.Contains("finalized:hello"));
                Assert.Equal(new[] { "segmented:", "created:hel", "finalized:hello" }, phases.Where(p => !p.StartsWith("connect")));
                var container = b.UtteranceContainerDictionary["u1"];
                Assert.Equal("hello", container.Text);
                Assert.Equal("A", container.Name);
                Assert.Equal(a.uniqueIdentifier, container.uniqueIdentifier);
                Assert.Contains("u1", a.UtteranceIdentifierList);

                a.SendUtterance("removed", now, "", a.uniqueIdentifier, a.uniqueIdentifier, "u1");
                Until(() => removed != null);
                Assert.Same(container, removed);
                Assert.Empty(b.UtteranceContainerList);

                // The room stamps its own utterance on the time line of the ones it relays (seconds since it opened).
                var stamps = new ConcurrentDictionary<string, double>();
                b.UtteranceMessage += (o, c) => { if (c.TryGetValue("timeStamp", out var t)) stamps[(string)c["utteranceIdentifier"]] = Convert.ToDouble(t); };
                a.SendUtterance("segmented", now, "", a.uniqueIdentifier, a.uniqueIdentifier, "u2");
                Until(() => stamps.ContainsKey("u2"));
                server.SendData(new Dictionary<string, object> { { "phase", "segmented" }, { "uniqueIdentifier", "host" }, { "utteranceIdentifier", "h2" }, { "timeStamp", 0.0 } });
                Until(() => stamps.ContainsKey("h2"));
                Assert.InRange(stamps["h2"], stamps["u2"], stamps["u2"] + 60);
            }
            finally { a.Close(); b.Close(); server.StopRoomTalkServer(); }
        }

        [Fact]
        public void LockAndUnlockAreAnsweredByTheHost()
        {
            var server = Server();
            // The room's host (the main program's server mode or a phone) answers lock requests.
            server.ReceiveData = (client, c) =>
            {
                if (!c.TryGetValue("command", out var command)) return false;
                server.SendData(new Dictionary<string, object> { { "phase", (string)command == "lock" ? "locked" : "unlocked" }, { "uniqueIdentifier", c["uniqueIdentifier"] },
                    { "sendingUniqueIdentifier", c["sendingUniqueIdentifier"] }, { "utteranceIdentifier", c["utteranceIdentifier"] }, { "token", c["token"] }, { "result", true } });
                return true;
            };
            var a = Join(server, "A", 1);
            var b = Join(server, "B", 2);
            var events = new ConcurrentQueue<string>();
            a.UtteranceLocked += (o, uid, id, result, playback) => events.Enqueue($"locked {uid == a.uniqueIdentifier} {id} {result} {playback}");
            a.UtteranceUnlocked += (o, uid, id, result) => events.Enqueue($"unlocked {uid == a.uniqueIdentifier} {id} {result}");
            try
            {
                a.LockUtterance("u1", "");
                Until(() => b.IsLocked("u1") && a.IsLocked("u1"));
                Assert.Equal(new[] { "locked True u1 True FALSE" }, events);
                a.UnlockUtterance("u1");
                Until(() => events.Count == 2 && !b.IsLocked("u1"));
                Assert.Equal("unlocked True u1 True", events.Last());
                Assert.False(a.IsLocked("u1"));
            }
            finally { a.Close(); b.Close(); server.StopRoomTalkServer(); }
        }

        [Fact]
        public void GracefulCloseRaisesOperatorClosed()
        {
            var server = Server();
            var a = Join(server, "A", 1);
            var b = Join(server, "B", 2);
            int closed = 0;
            a.OperatorClosed += o => Interlocked.Increment(ref closed);
            b.Close();
            Until(() => server.RoomTalkClientList.Count == 1);
            server.StopRoomTalkServer();
            Until(() => closed > 0);
            Thread.Sleep(300);
            Assert.Equal(1, closed);
        }

        [Fact]
        public void QueuedWritesReachTheSharingServiceOneAfterAnother()
        {
            // A slow sharing service (each answer after 300 ms) sees the queued edits of a talk one at a time, in their order.
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:40895/");
            listener.Start();
            var arrived = new ConcurrentQueue<string>();
            int open = 0, most = 0;
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var c = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ =>
                        {
                            most = Math.Max(most, Interlocked.Increment(ref open));
                            arrived.Enqueue((string)Newtonsoft.Json.Linq.JObject.Parse(new System.IO.StreamReader(c.Request.InputStream).ReadToEnd())["m"]);
                            Thread.Sleep(300);
                            Interlocked.Decrement(ref open);
                            var body = System.Text.Encoding.UTF8.GetBytes("{\"status\":1,\"number\":1,\"current\":1}");
                            c.Response.OutputStream.Write(body, 0, body.Length);
                            c.Response.Close();
                        });
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            var url = UDTServiceClient.ROOT_URL;
            try
            {
                UDTServiceClient.ROOT_URL = "http://127.0.0.1:40895";
                var answered = new CountdownEvent(3);
                foreach (var text in new[] { "a", "ab", "abc" })
                    UDTServiceClient.getSharedInstance().pushEditMessage("u1", "t1", "k1", text, null, "{}", "m1", (result, parameters, statusCode) => answered.Signal());
                Assert.True(answered.Wait(10000), "answers");
                Assert.Equal(new[] { "a", "ab", "abc" }, arrived);
                Assert.Equal(1, most);
            }
            finally { UDTServiceClient.ROOT_URL = url; listener.Close(); }
        }
    }
}
