extern alias ZalmeTia;
extern alias Machan_DataMining;
extern alias Machan_MITAVIAPort;
extern alias Machan_UDPPortIF;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Config;
using SuperWebSocket;
using Xunit;
using Filter = ZalmeTia::DalnoRo.ControlMain;
using Mining = Machan_DataMining::DalnoRo.ControlMain;
using Mitavia = Machan_MITAVIAPort::DalnoRo.ControlMain;
using UdpIF = Machan_UDPPortIF::DalnoRo.ControlMain;

namespace Machan.Tests
{
    // The plug-ins 004, 006, 007 and 009 through their windows, against a plug-in API on ws://127.0.0.1:50000/ served
    // as the main program serves it (SuperWebSocket); run inside ../shared/netns-run.
    [Collection("PluginApi")]
    public class PluginTests
    {
        // The main program's side: REGIST on connect, then every message the plug-in sends.
        internal sealed class Api : IDisposable
        {
            readonly WebSocketServer server = new WebSocketServer();
            readonly BlockingCollection<JObject> got = new BlockingCollection<JObject>();
            WebSocketSession session;
            public Api(string udtalk = "NO")
            {
                server.Setup(new RootConfig(), new ServerConfig { Port = 50000, Ip = "127.0.0.1", MaxConnectionNumber = 50, Mode = SocketMode.Tcp, Name = "API" });
                server.NewSessionConnected += s => { s.Send(Json(new { Method = "REGIST", Target = "API", Mode = "CONNECT", ExternalSID = "x", SenderID = "main-1", ChainNG = "YES", UDtalkAPI = udtalk })); session = s; };
                server.NewMessageReceived += (s, m) => got.Add(JObject.Parse(m));
                server.Start();
            }
            public void Fin(string id, string text) { Until(() => session != null); session.Send(Json(new { Method = "INPUT", Mode = "DATA", Action = "FIN", AuthorID = "a1", SenderID = "main-1", MsgID = id, MsgTxt = text, CR = "RETURN", AlreadyFinalized = false })); }
            public void Input(string action, string id, string text = "") { Until(() => session != null); session.Send(Json(new { Method = "INPUT", Mode = action == "START" ? "FIX" : "DATA", Action = action, AuthorID = "main-1", SenderID = "main-1", MsgID = id, MsgTxt = text, CR = "RETURN" })); }
            public JObject Next() { Assert.True(got.TryTake(out JObject m, 10000), "nothing reached the main program"); return m; }
            public void Dispose() => server.Stop();
        }

        static string Json(object o) => JsonConvert.SerializeObject(o);
        static string Summary(JObject m) => string.Join("|", new[] { "Action", "MsgID", "MsgTxt", "CR" }.Select(k => (string)m[k]));

        static void Until(Func<bool> ok)
        {
            var sw = Stopwatch.StartNew();
            while (!ok()) { Assert.True(sw.ElapsedMilliseconds < 10000, "timed out"); Thread.Sleep(50); }
        }

        // One UI thread for every window (Mono's WinForms crashes when UI threads come and go).
        static readonly Lazy<Control> Ui = new Lazy<Control>(() =>
        {
            Control c = null;
            var ready = new ManualResetEventSlim();
            var t = new Thread(() => { c = new Control(); _ = c.Handle; ready.Set(); Application.Run(); }) { IsBackground = true };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            ready.Wait();
            return c;
        });
        static T On<T>(Func<T> f) => (T)Ui.Value.Invoke(f);
        static void On(Action f) => Ui.Value.Invoke(f);
        static T Open<T>(Action<T> before = null) where T : Form, new() => On(() => { var f = new T(); before?.Invoke(f); f.Show(); return f; });
        static T FieldValue<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        static void Click(object o, string name) => On(() => { var c = FieldValue<object>(o, name); if (c is Button b) b.PerformClick(); else ((ToolStripItem)c).PerformClick(); });

        // Stop the API first so the plug-in sees its socket close while its window still stands; no Close (007/009 exit the application on closing).
        static void Shut(Api api, Form f)
        {
            api.Dispose();
            Until(() => FieldValue<WebSocket4Net.WebSocket>(f, "wSocket")?.State != WebSocket4Net.WebSocketState.Open);
            On(() => f.Dispose());
        }

        // Clicks the menu item and answers the file dialog it opens with the given file.
        static void Answer(Form f, string item, string dialog, string path)
        {
            var dlg = FieldValue<FileDialog>(f, dialog);
            On(() => { dlg.InitialDirectory = Path.GetDirectoryName(path); dlg.FileName = Path.GetFileName(path); });
            var done = f.BeginInvoke((MethodInvoker)(() => FieldValue<ToolStripItem>(f, item).PerformClick()));
            Form shown = null;
            Until(() => (shown = On(() => Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.AcceptButton != null && x != f))) != null);
            On(() => shown.AcceptButton.PerformClick());
            Assert.True(done.AsyncWaitHandle.WaitOne(10000));
        }

        static void AddRule(Form f, string target, string when, string pos, string method, string from, string to) =>
            On(() => FieldValue<System.Data.DataTable>(f, "RuleDataSet").Rows.Add(true, target, pos, method, from, to, when));

        [Fact]
        public void FilterRewritesEachFinishedCaptionWithItsRulesAndSendsItBack()
        {
            var api = new Api();
            // Rules set before the window shows (Mono's grid drops rows added below its new-row line).
            var f = Open<Filter>(w =>
            {
                AddRule(w, "品詞ごと", "毎回", "名詞", "置き換え", "猫", "犬");
                AddRule(w, "品詞ごと", "毎回", "助詞", "置き換え", "*", "の");
                AddRule(w, "品詞ごと", "2回目以降", "全て", "置き換え", "好き", "大好き");
                AddRule(w, "全体", "毎回", "全て", "パターン（正規）", "です$", "だ");
            });
            try
            {
                Click(f, "ConnectBtn");
                api.Fin("m1", "猫が好きです");
                var m = api.Next();
                Assert.Equal("FIN|m1|犬の好きだ|RETURN", Summary(m));
                Assert.Equal(new object[] { "a1", "main-1", true }, new object[] { (string)m["AuthorID"], (string)m["SenderID"], (bool)m["DisableAPI"] });
                // A "2回目以降" rule holds back on its first hit only.
                api.Fin("m2", "猫が好きです");
                Assert.Equal("FIN|m2|犬の大好きだ|RETURN", Summary(api.Next()));
            }
            finally { Shut(api, f); }
        }

        [Fact]
        public void FilterRulesEditedInTheGridSaveToAFilFileAndLoadBack()
        {
            string path = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N") + ".fil");
            var f = Open<Filter>(w => { AddRule(w, "品詞ごと", "毎回", "名詞", "置き換え", "猫", "猫"); AddRule(w, "全体", "毎回", "全て", "パターン（正規）", "です$", "だ"); });
            var g = Open<Filter>();
            try
            {
                On(() => FieldValue<DataGridView>(f, "RuleList").Rows[0].Cells[6].Value = "犬");
                Answer(f, "SaveFilter", "saveFileDialog1", path);
                Assert.Contains("犬", File.ReadAllText(path));
                Answer(g, "OpenFilter", "openFileDialog1", path);
                Assert.Equal("犬が好きだ", On(() => g.DataaReplaceProcedure("猫が好きです")));
                // A space between words in the caption is kept in the rewritten text.
                Assert.Equal("犬 が好きだ", On(() => g.DataaReplaceProcedure("猫 が好きです")));
            }
            finally { On(() => { f.Dispose(); g.Dispose(); }); File.Delete(path); }
        }

        static JToken Counted(Mining f) => JObject.Parse(On(() => f.GetMorphemeCountItem().ToString()))["children"];

        [Fact]
        public void DataMiningCountsWordsAndCooccurrencesOfCaptions()
        {
            var api = new Api();
            var f = Open<Mining>();
            try
            {
                Click(f, "ConnectBtn");
                Click(f, "mnu_SendClipboard");
                api.Fin("m1", "東京で会議をした。大阪で会議");
                Until(() => Counted(f).Any());
                string Counts() => string.Join(",", Counted(f).OrderBy(c => (string)c["name"]).Select(c => c["name"] + "=" + c["value"]));
                Assert.Equal("会議=2,大阪=1,東京=1", Counts());
                var net = JObject.Parse(On(() => f.GetCooccurrenceNetItem().ToString()));
                // A full stop cuts the chain: 会議 is not linked to 大阪.
                Assert.Equal(new[] { "大阪>会議:1", "東京>会議:1" }, net["links"].Select(l => net["nodes"][(int)l["source"]]["name"] + ">" + net["nodes"][(int)l["target"]]["name"] + ":" + l["weight"]).OrderBy(s => s));
                Assert.StartsWith("追加,制御コマンド\r\n東京,名詞\r\n", On(() => Clipboard.GetText()));
                // A caption edited under the same MsgID replaces its earlier count.
                api.Fin("m1", "東京で会議");
                Until(() => Counts() == "会議=1,大阪=0,東京=1");
                Click(f, "mnu_Init");
                Assert.Empty(Counted(f));
            }
            finally { Shut(api, f); }
        }

        [Fact]
        public void DataMiningPageScriptsSplitTextAndSendToTheMainProgram()
        {
            var api = new Api();
            var f = Open<Mining>();
            try
            {
                Click(f, "ConnectBtn");
                var words = JObject.Parse(On(() => (string)f.GetMorphemeItem("猫が好き")))["children"];
                Assert.Equal("猫,が,好", string.Join(",", words.Select(w => (string)w["writtenForm"])));
                Until(() => FieldValue<string>(f, "MyUserID") == "main-1");
                On(() => f.SendToMinovel(Json(new { Method = "INPUT", Mode = "DATA", Action = "DIRECT", AuthorID = "main-1", MsgID = "p1", MsgTxt = "ページから", CR = "RETURN" })));
                var m = api.Next();
                Assert.Equal("DIRECT|p1|ページから|RETURN", Summary(m));
                Assert.Equal("main-1", (string)m["SenderID"]);
                On(() => f.MessageRevTransact(new Dictionary<string, object> { { "Method", "INPUT" }, { "MsgID", "p2" } }));
                Assert.Equal("p2", (string)api.Next()["MsgID"]);
            }
            finally { Shut(api, f); }
        }

        [Fact]
        public void DataMiningMenusShowThePagesAndSetReloadAndDebug()
        {
            string dir = Path.Combine(Path.GetDirectoryName(typeof(Mining).Assembly.Location), "Template", "http");
            foreach (var (page, method) in new[] { ("mining.html", "GetMorphemeCountItem"), ("mining_CoNet.html", "GetCooccurrenceNetItem"), ("mining_man.html", "SendToMinovel") })
                Assert.Contains("window.external." + method, File.ReadAllText(Path.Combine(dir, page)));
            var f = Open<Mining>();
            try
            {
                Click(f, "mnu_CoNet");
                Assert.Equal(new[] { false, true }, On(() => new[] { FieldValue<ToolStripMenuItem>(f, "mnu_Keyword").Checked, FieldValue<ToolStripMenuItem>(f, "mnu_CoNet").Checked }));
                // The manual stops the periodic reload; debugging shows script errors.
                Click(f, "mnu_Howto");
                Assert.False(On(() => FieldValue<System.Windows.Forms.Timer>(f, "DisplayReload").Enabled));
                Click(f, "mnu_EnabledDebug");
                Assert.False(On(() => FieldValue<WebBrowser>(f, "webBrowser1").ScriptErrorsSuppressed));
            }
            finally { On(() => f.Dispose()); }
        }

        [Fact]
        public void MitaviaPortTurnsTransferCommandsIntoCaptions()
        {
            var api = new Api();
            var f = Open<Mitavia>();
            var port = new UdpClient(new IPEndPoint(IPAddress.Loopback, 6970)) { Client = { ReceiveTimeout = 10000 } };
            try
            {
                Click(f, "ConnectBtn");
                Until(() => On(() => FieldValue<Button>(f, "ConnectUDP").Enabled));
                Click(f, "ConnectUDP");
                var from = new IPEndPoint(IPAddress.Any, 0);
                Assert.Equal("CLIENT:INPUTW:", Encoding.UTF8.GetString(port.Receive(ref from)));
                Assert.Equal(6972, from.Port);
                void Say(string s) { var b = Encoding.UTF8.GetBytes(s); port.Send(b, b.Length, "127.0.0.1", 6972); }
                Say("INPUT:[こんにちは]");
                var set = api.Next();
                string id = (string)set["MsgID"];
                Assert.Equal("SET|" + id + "|こんにちは|RETURN", Summary(set));
                Assert.Equal("FIN|" + id + "|こんにちは|RETURN", Summary(api.Next()));
                Say("UNDO:");
                Assert.Equal("DEL|" + id + "||", Summary(api.Next()));
                Say("INPUTadd:[続き]");
                set = api.Next();
                Assert.Matches("^SET\\|[-0-9a-f]{36}-1\\|続き\\|$", Summary(set));
                Assert.Equal("FIN|" + set["MsgID"] + "|続き|", Summary(api.Next()));
                Say("FIXstart:");
                Say("FIX:[直し]");
                Say("FIXend:");
                Assert.Equal(new[] { "DIRECT|《訂正開始》↓|RETURN", "DIRECT|直し|RETURN", "DIRECT|《訂正ここまで》↑|" },
                    Enumerable.Range(0, 3).Select(_ => api.Next()).Select(m => m["Action"] + "|" + m["MsgTxt"] + "|" + m["CR"]));
            }
            finally { port.Close(); FieldValue<TelvaNia.Net.UDPService>(f, "UdpSocket")?.Stop(); Shut(api, f); }
        }

        [Fact]
        public void UdpPortIFSendsCaptionsToUdpAndUdpToCaptions()
        {
            var api = new Api("YES");
            var f = Open<UdpIF>();
            var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 6730)) { Client = { ReceiveTimeout = 10000 } };
            var sjis = Encoding.GetEncoding(932);
            try
            {
                Click(f, "ConnectBtn");
                Until(() => On(() => FieldValue<Button>(f, "ConnectUDP").Enabled));
                Click(f, "ConnectUDP");
                api.Fin("m1", "字幕です");
                var from = new IPEndPoint(IPAddress.Any, 0);
                Assert.Equal("字幕です\r\n", sjis.GetString(peer.Receive(ref from)));
                void Say(Encoding e, string s) { var b = e.GetBytes(s); peer.Send(b, b.Length, "127.0.0.1", 60010); }
                Say(sjis, "こんにちは");
                var m = api.Next();
                Assert.Equal("DIRECT|" + m["MsgID"] + "|こんにちは|RETURN", Summary(m));
                Assert.Equal("main-1", (string)m["AuthorID"]);
                On(() => FieldValue<ComboBox>(f, "SelectEncode").SelectedIndex = 1);
                Click(f, "ConnectUDP");
                Say(Encoding.UTF8, "ありがとう");
                Assert.Equal("ありがとう", (string)api.Next()["MsgTxt"]);
            }
            finally { peer.Close(); FieldValue<TelvaNia.Net.UDPService>(f, "UdpSocket")?.Stop(); Shut(api, f); }
        }
    }
}
