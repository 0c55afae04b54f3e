extern alias Machan_TransportChatwork;
extern alias Machan_VoiceStack;
extern alias CalraNex;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Config;
using SuperWebSocket;
using UDTalk;
using WebSocket4Net;
using Xunit;
using Chat = Machan_TransportChatwork::DalnoRo.ControlMain;
using Voice = Machan_VoiceStack::DalnoRo.ControlMain;
using Calra = CalraNex::DalnoRo.ControlMain;

namespace Machan.Tests
{
    // Plug-ins 008, 010 and 011 through their windows, against the main program's plug-in API on ws://127.0.0.1:50000/
    // (SuperWebSocket, as the main program serves it) and the outside peer each needs; run inside ../shared/netns-run.
    [Collection("PluginApi")]
    public class PluginTests2
    {
        internal static void Until(Func<bool> ok)
        {
            var sw = Stopwatch.StartNew();
            while (!ok()) { Assert.True(sw.ElapsedMilliseconds < 10000, "timed out"); Thread.Sleep(50); }
        }

        // The UI thread PluginTests runs its windows on (Mono's WinForms crashes when UI threads come and go).
        static Control Ui => ((Lazy<Control>)typeof(PluginTests).GetField("Ui", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Value;
        internal static T On<T>(Func<T> f) => (T)Ui.Invoke(f);
        internal static void On(Action f) => Ui.Invoke(f);
        internal static T Open<T>() where T : Form, new() => On(() => { var f = new T(); f.Show(); return f; });
        static FieldInfo Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
        internal static T FieldValue<T>(object o, string name) => (T)Field(o, name).GetValue(o);
        internal static void Click(Form f, string button) => On(() => FieldValue<Button>(f, button).PerformClick());
        internal static int FreePort() { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); int p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p; }

        internal static void Shut(PluginTests.Api api, Form f)
        {
            api.Dispose();
            Until(() => FieldValue<WebSocket>(f, "wSocket")?.State != WebSocketState.Open);
            On(() => f.Dispose());
        }

        [Fact]
        public void ChatworkRelaysTheRoomToTheMainProgramAndCaptionsAndTranslationsToTheRoom()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/v1";
            var chat = new ChatworkService.Service(url + "/", "会議室", "雑談");
            chat.Start();
            var api = new PluginTests.Api();
            var f = Open<Chat>();
            ((SettingsBase)typeof(Chat).Assembly.GetType("Machan_TransportChatwork.Properties.Settings").GetProperty("Default").GetValue(null))["ApiUrl"] = url;
            // Another member of room 2: posts, or reads what is new to them.
            string Member(string post = null)
            {
                using (var w = new WebClient { Encoding = Encoding.UTF8 })
                {
                    w.Headers["X-ChatWorkToken"] = "member";
                    if (post == null) return w.DownloadString(url + "/rooms/2/messages");
                    w.UploadValues(url + "/rooms/2/messages", new NameValueCollection { { "body", post } });
                    return null;
                }
            }
            void Tick() => On(() => f.GetType().GetMethod("ReadThread_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty }));
            try
            {
                Click(f, "ConnectBtn");
                Until(() => FieldValue<string>(f, "MyUserID") == "main-1");
                On(() => FieldValue<TextBox>(f, "APIPass").Text = "token-1");
                Click(f, "SetAPIPass");
                Assert.Equal(new[] { "会議室", "雑談" }, On(() => FieldValue<ComboBox>(f, "ChatList").Items.Cast<string>().ToArray()));
                On(() => { FieldValue<ComboBox>(f, "ChatList").SelectedIndex = 1; FieldValue<RadioButton>(f, "toMachan").Checked = true; FieldValue<CheckBox>(f, "TransferTransrate").Checked = true; });
                Member("こんにちは");
                Tick();
                var m = api.Next();
                Assert.Equal("DIRECT|1-2|こんにちは|RETURN|main-1", string.Join("|", new[] { "Action", "MsgID", "MsgTxt", "CR", "AuthorID" }.Select(k => (string)m[k])));
                // Two translations go to the room in one post, and the next poll does not hand it back.
                api.Input("TRANSLATE", "m1:0", "Hello");
                api.Input("TRANSLATE", "m1:1", "World");
                Until(() => On(() => FieldValue<IList>(f, "MsgData").Count == 2));
                Until(() => { Tick(); return Member().Contains("HelloWorld"); });
                Member("またね");
                Tick();
                Assert.Equal("またね", (string)api.Next()["MsgTxt"]);
                On(() => FieldValue<RadioButton>(f, "toChatwork").Checked = true);
                api.Input("FIN", "m2", "字幕です");
                Until(() => { Tick(); return Member().Contains("字幕です"); });
            }
            finally { chat.Stop(); Shut(api, f); }
        }

        [Fact]
        public void VoiceStackRecordsEachUtteranceAndReplaysTheNeighboursOfTheChosenOne()
        {
            var api = new PluginTests.Api();
            var f = Open<Voice>();
            var ids = Enumerable.Range(0, 4).Select(i => "v" + i + "-" + Guid.NewGuid().ToString("N")).ToArray();
            string Wav(string id) => Path.Combine(Path.GetTempPath(), "MachanWave", id + ".wav");
            try
            {
                Click(f, "btnMon"); // connects, then monitors the (stand-in) microphone
                Until(() => FieldValue<string>(f, "MyUserID") == "main-1");
                foreach (var id in ids)
                {
                    api.Input("SET", id, "…");
                    Thread.Sleep(600);
                    api.Input("FIN", id, "…");
                }
                Until(() => On(() => FieldValue<IDictionary>(f, "FileList").Count == 0 && FieldValue<IList>(f, "StoredID").Count == 4));
                long[] len = ids.Select(id => { using (var r = new WaveFileReader(Wav(id))) return r.Length; }).ToArray();
                Assert.All(len, l => Assert.True(l >= 4410 * 3, "recorded " + l));
                // Choosing the first (offset 1) replays it and the next two; the speaker plays 4410 bytes each 100 ms.
                api.Input("START", ids[0]);
                long buffered = 0;
                Until(() => On(() => { buffered = FieldValue<BufferedWaveProvider>(f, "wavProvider").BufferedBytes; return FieldValue<ToolStripStatusLabel>(f, "StatusText").Text == "再生開始→" + ids[0]; }));
                long three = len.Take(3).Sum();
                Assert.InRange(buffered, three - len.Min() + 1, three + 4410);
                // With no recording, a new ID of this client replays nothing.
                On(() => FieldValue<CheckBox>(f, "cbNoRec").Checked = true);
                string none = "v4-" + Guid.NewGuid().ToString("N");
                api.Input("SET", none, "…");
                api.Input("FIN", none, "…");
                Until(() => On(() => FieldValue<IList>(f, "StoredID").Count == 5));
                Assert.Equal(ids[0], On(() => FieldValue<string>(f, "NowPlayID")));
            }
            finally
            {
                // Not the monitor button: stopping restarts the application.
                On(() => { FieldValue<IDisposable>(f, "waveIn").Dispose(); FieldValue<IDisposable>(f, "waveOut").Dispose(); Field(f, "abortSendDataThread").SetValue(f, true); FieldValue<ManualResetEvent>(f, "sendDataEvent").Set(); });
                Shut(api, f);
                foreach (var id in ids) File.Delete(Wav(id));
            }
        }

        // 011 takes its host's port from its command line, "1:" and five characters, as the host starts it; in the test
        // host that is the "1:0NNNN" of its --endpoint, so the reading host stand-in serves its page there.
        static ReadingHost.Host Host(BlockingCollection<string> lines)
        {
            string args = string.Join("", Environment.GetCommandLineArgs());
            Assert.True(args.IndexOf("1:") >= 0, "the test host's command line holds no \"1:\"");
            var host = new ReadingHost.Host(int.Parse(args.Substring(args.IndexOf("1:") + 2, 5)), FreePort());
            host.LineReceived += lines.Add;
            return host;
        }

        static string Line(BlockingCollection<string> lines) { Assert.True(lines.TryTake(out string l, 10000), "nothing reached the reading host"); return l; }

        static Calra OpenCalra()
        {
            var f = Open<Calra>();
            Until(() => f.wSocket_Yukarinette.State == WebSocketState.Open);
            return f;
        }

        static void Shut(Calra f)
        {
            FieldValue<CalraNex::CalraNex.Yukari_Comm_UDtalk>(f, "cls_UDtalk").roomTalkDetector.Stop();
            On(() => f.Dispose());
        }

        [Fact]
        public void CalraNexReadsOutFinishedCaptionsOrTranslationsOfTheMainProgram()
        {
            var lines = new BlockingCollection<string>();
            using (Host(lines))
            {
                var api = new PluginTests.Api();
                var f = OpenCalra();
                try
                {
                    Click(f, "ConnectBtn");
                    api.Input("FIN", "m1", "こんにちは");
                    Assert.Equal("0:こんにちは", Line(lines));
                    On(() => FieldValue<RadioButton>(f, "rb_TransrateText").Checked = true);
                    api.Input("FIN", "m2", "原文");
                    api.Input("TRANSLATE", "m2:0", "Hello");
                    Assert.Equal("0:Hello", Line(lines));
                }
                finally { api.Dispose(); Shut(f); }
            }
        }

        [Fact]
        public void CalraNexReadsOutTheCaptionsOfTheRoomChosenInItsRoomMenu()
        {
            var lines = new BlockingCollection<string>();
            var server = new RoomTalkServer { Port = FreePort() };
            server.StartRoomTalkServer(IPAddress.Loopback);
            var advertiser = new RoomTalkAdvertiser();
            advertiser.Regist("calranex-room", "host", "127.0.0.1", server.Port, "", "", true);
            advertiser.Start(new IPEndPoint(IPAddress.Loopback, 0)); // announced from 127.0.0.1, the address the room is joined at
            var speaker = new RoomTalkOperator { Name = "A" };
            using (Host(lines))
            {
                var f = OpenCalra();
                try
                {
                    On(() => FieldValue<RadioButton>(f, "rb_UDtalkDirect").Checked = true);
                    ToolStripMenuItem room = null;
                    Until(() => (room = On(() => f.mnu_RoomList.DropDownItems.OfType<ToolStripMenuItem>().FirstOrDefault(m => m.Text.StartsWith("calranex-room")))) != null);
                    On(() => room.PerformClick());
                    Until(() => server.RoomTalkClientList.Count == 1);
                    Assert.True(speaker.ConnectWithName("127.0.0.1", server.Port, "room"));
                    Until(() => server.RoomTalkClientList.Count == 2);
                    speaker.SendUtterance("finalized", speaker.getCurrentDateTime(), "おはよう", speaker.uniqueIdentifier, speaker.uniqueIdentifier, "u1");
                    Assert.Equal("0:おはよう", Line(lines));
                    // Angle-bracket tags in a caption are not read out.
                    speaker.SendUtterance("finalized", speaker.getCurrentDateTime(), "こんにちは<拍手>", speaker.uniqueIdentifier, speaker.uniqueIdentifier, "u2");
                    Assert.Equal("0:こんにちは", Line(lines));
                }
                finally { speaker.Close(); advertiser.Stop(); server.StopRoomTalkServer(); Shut(f); }
            }
        }
    }
}
