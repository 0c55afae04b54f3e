using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Minovel;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using TelvaNia;
using static TelvaNia.Minovel_Components;
using Xunit;

namespace Machan.Tests
{
    // The communication lines, each as the main window starts it, against a peer on 127.0.0.2 (run inside netns-run).
    public class CommunicationLineTests : IClassFixture<MainProgramFixture>, IDisposable
    {
        readonly MainProgramFixture app;
        readonly ReceivedCommands received;
        Machan_MainWindow Main => app.Main;
        static readonly Encoding Sjis = Encoding.GetEncoding(932);

        public CommunicationLineTests(MainProgramFixture f)
        {
            app = f;
            received = new ReceivedCommands(Main);
            Ui(() => { Main.frm_Config.IPList.Text = "127.0.0.1"; Main.frm_Config.SendOwnerBC = "127.0.0.2"; });
        }

        public void Dispose()
        {
            Ui(() => Main.mnu_CommLineSelect_Click(Main.mnu_Standalone, EventArgs.Empty));
            received.Dispose();
        }

        void Ui(Action a) => app.OnUi(() => { a(); return 0; });

        Dictionary<string, object> Got(params object[] kv) => received.Got(kv);

        JsonConverter Cmd(params string[] kv)
        {
            var c = new JsonConverter();
            c.Item["AuthorID"] = c.Item["SenderID"] = Main.MyUserID;
            for (int i = 0; i < kv.Length; i += 2) c.Item[kv[i]] = kv[i + 1];
            return c;
        }

        void Send(JsonConverter c) => Ui(() => Main.CommandRequest(c, 1));
        void Select(ToolStripMenuItem line) => Ui(() => Main.mnu_CommLineSelect_Click(line, EventArgs.Empty));
        ViewDataClass View(string id) => Main.cls_DS.DataSearch_View(Main.MachanData, id);

        static UdpClient Peer(int port) => new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), port)) { Client = { ReceiveTimeout = 10000 } };
        static void To(UdpClient peer, int port, Encoding enc, string s) { byte[] b = enc.GetBytes(s); peer.Send(b, b.Length, "127.0.0.1", port); }
        // The first datagram the peer receives that passes want (a SocketException after 10 s without one).
        static string From(UdpClient peer, Encoding enc, Func<string, bool> want)
        {
            for (var ep = new IPEndPoint(IPAddress.Any, 0); ;) { string s = enc.GetString(peer.Receive(ref ep)); if (want(s)) return s; }
        }
        string Typed(string text, string action = "FIN", string id = null)
        {
            id = id ?? Guid.NewGuid().ToString();
            Send(Cmd("Method", "INPUT", "Mode", "DATA", "Action", action, "MsgID", id, "MsgTxt", text, "CR", "RETURN"));
            return id;
        }

        [Fact]
        public void StandaloneFixesTypedCaptionAndAnswersLocks()
        {
            Select(Main.mnu_Standalone);
            string id = Typed("一行目");
            Got("Method", "INPUT", "Action", "FIN", "MsgID", id, "DataRoute", "OUTER");
            Assert.Equal("一行目", View(id).MsgData);
            Send(Cmd("Method", "INPUT", "Mode", "FIX", "Action", "START", "MsgID", id, "Target", "INPUTWND"));
            Got("Mode", "LOCK", "Action", "ON", "MsgID", id, "Result", "YES");
            Typed("直した", "FIN", id);
            Got("Mode", "LOCK", "Action", "OFF", "MsgID", id, "CR", "RETURN");
            Assert.Equal("直した", View(id).MsgData);
            Assert.Single(Main.MachanData.ListDatabase.Where(x => x == id)); // the fixed line stands once in the line order
        }

        [Theory]
        [InlineData("Machan2", 932, "INPUT", "BRAILLE")]
        [InlineData("Machan3", 1200, "ALERT", "DATA")]
        public void MachanLinesPassTextAndAlertsBothWaysAndLearnTheName(string line, int codePage, string alertMethod, string alertMode)
        {
            var enc = Encoding.GetEncoding(codePage);
            using (var peer = Peer(6767))
            {
                Send(Cmd("Method", "NETWORK", "Mode", "MODE", "Target", line));
                To(peer, 6767, enc, "TBob,こんにちは,世界,!");
                Got("Method", "INPUT", "Action", "FIN", "AuthorID", "127.0.0.2", "MsgTxt", "こんにちは,世界,!");
                To(peer, 6767, enc, "ABob,気をつけて");
                Got("Method", "ALERT", "Action", "SET", "MsgTxt", "気をつけて");
                Assert.Equal("Bob", Main.cls_DS.DataSearch_Author(Main.MachanData, "127.0.0.2").Name);
                Typed("了解");
                Assert.Equal("T" + Main.MyScreenName + ",了解", From(peer, enc, s => s[0] == 'T').TrimEnd());
                Send(Cmd("Method", alertMethod, "Mode", alertMode, "Action", "SET", "MsgID", Guid.NewGuid().ToString(), "MsgTxt", "注意"));
                Assert.Equal("A" + Main.MyScreenName + ",注意", From(peer, enc, s => s[0] == 'A'));
            }
        }

        [Fact]
        public void IPtalkJoinsPassesTextAndRubyBothWaysAndLeaves()
        {
            using (var req = Peer(6722)) using (var ans = Peer(6718)) using (var live = Peer(6721)) using (var fin = Peer(6711)) using (var bye = Peer(6724)) using (var partner = Peer(6719))
            {
                Ui(() => { Main.frm_Config.IPtalkCh.SelectedIndex = 0; Main.frm_Config.IPtalkGroup.SelectedIndex = 0; Main.frm_Config.AuthorName.Text = "Anna"; Main.mnu_AutoRubi.Checked = true; });
                try
                {
                    // With no own address (none in the address box) the line still starts.
                    Ui(() => Main.frm_Config.SendOwnerIP = null);
                    Select(Main.mnu_IPtalk);
                    Assert.True(app.OnUi(() => Main.mnu_IPtalk.Checked));
                    Ui(() => Main.frm_Config.SendOwnerIP = "127.0.0.1");
                    Send(Cmd("Method", "NETWORK", "Mode", "MODE", "Target", "IPtalk"));
                    Assert.Equal("127.0.0.1,Anna,Req,1", From(req, Sjis, s => true));
                    To(ans, 6718, Sjis, "127.0.0.2,127.0.0.1,Bob,Ans,1");
                    Got("Method", "REGIST", "Mode", "JOIN", "AuthorName", "Bob");
                    Got("Method", "REGIST", "Mode", "UPDATE", "AuthorID", Main.MyUserID, "VoiceSource", "-1"); // the new member is told who we are
                    Typed("とちゅう", "SET");
                    Assert.Equal("127.0.0.1,とちゅう", From(live, Sjis, s => s.EndsWith("とちゅう")));
                    Typed("◤青|あお◢いね");
                    Assert.Equal("`rあお`s青いね", From(fin, Sjis, s => true));
                    To(fin, 6711, Sjis, "`rあか`s赤い空$改行$");
                    Assert.Contains("あか", (string)Got("Method", "INPUT", "Action", "FIN", "AuthorName", "Bob", "MsgTxt", "赤い空\r\n")["Morpheme"]);
                    To(fin, 6739, Sjis, "赤い,白い,false,0,8");
                    Got("Method", "INPUT", "Action", "FIN", "MsgTxt", "白い空\r\n");
                    To(fin, 6727, Sjis, "やあ");
                    Got("Method", "INPUT", "Action", "MSG", "MsgTxt", "やあ");
                    // A partner the line doesn't know ends the partnership with the one it had.
                    string bob = (string)Got("Method", "REGIST", "Mode", "JOIN", "AuthorName", "Bob")["AuthorID"];
                    Send(Cmd("Method", "INPUT", "Mode", "PARTNER", "Action", "SET", "AuthorID", bob));
                    Assert.Equal("127.0.0.1,127.0.0.2,Anna,Req-Partner,Req", From(partner, Sjis, s => true));
                    Send(Cmd("Method", "INPUT", "Mode", "PARTNER", "Action", "SET", "AuthorID", "someone"));
                    Assert.Equal("127.0.0.1,127.0.0.2,Anna,Can-Partner,Req", From(partner, Sjis, s => true));
                    Send(Cmd("Method", "INPUT", "Mode", "PARTNER", "Action", "RESET", "AuthorID", "someone"));
                    To(bye, 6724, Sjis, "127.0.0.2,Bob,1,離脱");
                    Got("Method", "REGIST", "Mode", "BYE", "IP", "127.0.0.2");
                    Select(Main.mnu_Standalone);
                    Assert.Equal("127.0.0.1,Anna,1,離脱", From(bye, Sjis, s => true));
                }
                finally { Ui(() => Main.mnu_AutoRubi.Checked = false); }
            }
        }

        // A line re-edited in the input window (F9) reaches the peer as IPtalk's correction of that line.
        [Fact]
        public void IPtalkLineReeditedWithF9ReachesThePeerAsItsCorrection()
        {
            var w = Main.frm_InputWnd;
            using (var ans = Peer(6718)) using (var fin = Peer(6711)) using (var fix = Peer(6739))
            {
                Ui(() => { Main.frm_Config.IPtalkCh.SelectedIndex = 0; Main.frm_Config.IPtalkGroup.SelectedIndex = 0; Main.frm_Config.AuthorName.Text = "Anna"; });
                Select(Main.mnu_IPtalk);
                To(ans, 6718, Sjis, "127.0.0.2,127.0.0.1,Bob,Ans,1");
                Got("Method", "REGIST", "Mode", "JOIN", "AuthorName", "Bob");
                Ui(() => w.InputText.Text = "second line");
                Thread.Sleep(700);
                Ui(() => ((Button)w.AcceptButton).PerformClick());
                From(fin, Sjis, s => s == "second line");
                // The line comes back to its own program over the line, which stores it.
                string id = (string)Got("Method", "INPUT", "Action", "FIN", "DataRoute", "OUTER", "MsgTxt", "second line")["MsgID"];
                for (int i = 0; i < 100 && View(id) == null; i++) Thread.Sleep(100);
                Ui(() => CaptionWindowTests.Click(w, "mnu_Edit_FixStart"));      // F9
                Got("Method", "INPUT", "Mode", "LOCK", "Action", "ON", "MsgID", id, "Result", "YES");
                for (int i = 0; i < 100 && !app.OnUi(() => Main.LockedID.ContainsKey(id)); i++) Thread.Sleep(100);
                Ui(() => w.InputText.Text += " fixed");
                Thread.Sleep(700);
                Ui(() => ((Button)w.AcceptButton).PerformClick());
                Assert.Equal("second line,second line fixed,false,1,8", From(fix, Sjis, s => true));
                // The peer's two-line message with its second line corrected: numbered by that line's hits in the lines after it.
                To(fin, 6711, Sjis, "いち$改行$に$改行$");
                string two = (string)Got("Method", "INPUT", "Action", "FIN", "AuthorName", "Bob", "MsgTxt", "いち\r\nに\r\n")["MsgID"];
                To(fin, 6711, Sjis, "に$改行$");
                Got("Method", "INPUT", "Action", "FIN", "AuthorName", "Bob", "MsgTxt", "に\r\n");
                for (int i = 0; i < 100 && View(two) == null; i++) Thread.Sleep(100);
                Send(Cmd("Method", "INPUT", "Mode", "FIX", "Action", "START", "MsgID", two, "Target", "INPUTWND"));
                Typed("いち\r\nさん", "FIN", two);
                Assert.Equal("に,さん,false,2,8", From(fix, Sjis, s => true));
            }
        }

        [Fact]
        public void LiveTalkLogsInTypesFinishesEditsAndDeletesBothWays()
        {
            var group = IPAddress.Parse("239.0.1.1");
            using (var peer = new UdpClient(AddressFamily.InterNetwork))
            {
                peer.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                peer.Client.Bind(new IPEndPoint(group, 10240));
                peer.JoinMulticastGroup(group);
                peer.Client.ReceiveTimeout = 10000;
                void Say(string oper, long status, object message)
                {
                    byte[] b = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { CallMember = (object)null, Member = "{\"GUID\":\"peer-1\",\"name\":\"Bob\"}", Message = message, MessageStatus = status, Oper = oper, Status = (object)null }));
                    peer.Send(b, b.Length, new IPEndPoint(group, 10240));
                }
                Ui(() => { Main.frm_Config.LiveTalkGrp1.SelectedIndex = 0; Main.frm_Config.LiveTalkGrp2.SelectedIndex = 0; });
                Send(Cmd("Method", "NETWORK", "Mode", "MODE", "Target", "LiveTalk"));
                Assert.Contains(Main.MyUserID, From(peer, Encoding.UTF8, s => s.Contains("Login")));
                Say("Login", 0, null);
                for (int i = 0; i < 100 && Main.cls_DS.DataSearch_Author(Main.MachanData, "peer-1") == null; i++) Thread.Sleep(100);
                Assert.Equal("Bob", Main.cls_DS.DataSearch_Author(Main.MachanData, "peer-1").Name);
                Say("Input", 1, new { TargetID = "m1", Text = "途中" });
                Got("Method", "INPUT", "Action", "SET", "MsgID", "m1", "MsgTxt", "途中");
                Say("Input", 2, new { TargetID = "m1", Text = "確定" });
                Got("Method", "INPUT", "Action", "FIN", "MsgID", "m1", "MsgTxt", "確定");
                Say("Edit", 2, new { TargetID = "m1", Text = "訂正" });
                Got("Method", "INPUT", "Action", "FIN", "MsgID", "m1", "MsgTxt", "訂正");
                Say("Delete", 2, new { TargetID = "m1", Text = "訂正" });
                Got("Method", "INPUT", "Action", "DEL", "MsgID", "m1");
                string id = Typed("了解");
                string sent = From(peer, Encoding.UTF8, s => s.Contains(id));
                Assert.Contains("\"Text\":\"了解\"", sent);
                Assert.Contains("\"MessageStatus\":2", sent);
            }
        }

        [Fact]
        public void ExUdpTurnsDatagramsIntoLinesAndSendsInput()
        {
            using (var peer = Peer(50100))
            {
                Ui(() => { Main.frm_Config.ExUDPPort.Value = 50100; Main.mnu_ExUDP.PerformClick(); });
                try
                {
                    To(peer, 50100, Sjis, "外からの字幕");
                    Got("Method", "INPUT", "Action", "FIN", "MsgTxt", "外からの字幕");
                    Typed("内からの字幕");
                    Assert.Equal("内からの字幕", From(peer, Sjis, s => s.Length > 0));
                }
                finally { Ui(() => Main.mnu_ExUDP.PerformClick()); }
            }
        }

        // Starts the MITAVIAWeb line and, from inside its server picker's modal loop, presses one of the picker's buttons.
        string[] PickServer(string button)
        {
            string[] listed = null;
            Ui(() =>
            {
                Main.BeginInvoke(new Action(() =>
                {
                    var pick = Application.OpenForms.OfType<Machan_MITAVIAWeb_Selector>().Last(f => f.Modal);
                    var any = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                    listed = ((ComboBox)pick.GetType().GetField("SiteNameList", any).GetValue(pick)).Items.Cast<string>().ToArray();
                    pick.GetType().GetMethod(button + "_Click", any).Invoke(pick, new object[] { null, EventArgs.Empty });
                }));
                Main.mnu_CommLineSelect_Click(Main.mnu_MITAVIAWeb, EventArgs.Empty);
            });
            return listed;
        }

        [Fact]
        public void MITAVIAWebListsServersPollsNewLinesAndFallsBackOnCancel()
        {
            var server = new MITAVIAWebServer.Server("http://127.0.0.1:8092/");
            server.Add("最初の字幕");
            server.Start();
            try
            {
                Minovel.Properties.Settings.Default.MITAVIAWeb_ServerListURL = "http://127.0.0.1:8092/machan.lst";
                Assert.Equal(new[] { "Local caption server" }, PickServer("OKbtn"));
                Got("Method", "INPUT", "Action", "FIN", "MsgID", "00000000-0000-0000-0000-000000001", "MsgTxt", "最初の字幕");
                server.Add("次の字幕");
                Got("Method", "INPUT", "Action", "FIN", "MsgID", "00000000-0000-0000-0000-000000002", "MsgTxt", "次の字幕");
                Assert.Equal("最初の字幕", View("00000000-0000-0000-0000-000000001").MsgData);
                PickServer("CancelBtn");
                var lines = new[] { Main.mnu_Standalone, Main.mnu_Machan20, Main.mnu_Machan30, Main.mnu_IPtalk, Main.mnu_MachanWeb, Main.mnu_MITAVIAWeb, Main.mnu_LiveTalk, Main.mnu_UDtalk, Main.mnu_UDcast, Main.mnu_Machan2015 };
                for (int i = 0; i < 50 && app.OnUi(() => lines.Count(l => l.Checked)) != 1; i++) Thread.Sleep(100);
                Assert.Equal(new[] { Main.mnu_Standalone }, app.OnUi(() => lines.Where(l => l.Checked).ToArray()));
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void MachanWebPostsTheCaptionsToTheRelayUntilStopped()
        {
            var relay = new MachanWebRelay.Relay("http://127.0.0.1:8093/");
            relay.Start();
            try
            {
                Minovel.Properties.Settings.Default.MachanWeb_RelayURL = "http://127.0.0.1:8093/data/send_caption.php";
                Select(Main.mnu_MachanWeb);
                Typed("中継する字幕"); // typed on the MachanWeb line itself
                for (int i = 0; i < 100 && !relay.Caption.Contains("中継する字幕"); i++) Thread.Sleep(100);
                Assert.Contains("中継する字幕", relay.Caption);
                Select(Main.mnu_Standalone);
                int posts = relay.Posts;
                Thread.Sleep(3500);
                Assert.Equal(posts, relay.Posts);
            }
            finally { relay.Stop(); }
        }

        [Fact]
        public void IrcJoinsTheChannelAndPassesCaptionsBothWays()
        {
            string conf = Path.GetTempFileName();
            File.WriteAllText(conf, "[Global]\nName = irc.machan.test\nInfo = test\nListen = 127.0.0.1\nPorts = 6667\n[Options]\nPAM = no\nIdent = no\nDNS = no\n");
            var ircd = Process.Start(new ProcessStartInfo("/usr/sbin/ngircd", "-n -f " + conf) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            TcpClient bob = null;
            try
            {
                for (int i = 0; bob == null && i < 50; i++) try { bob = new TcpClient("127.0.0.1", 6667); } catch (SocketException) { Thread.Sleep(100); }
                bob.ReceiveTimeout = 10000;
                var r = new StreamReader(bob.GetStream(), new UTF8Encoding(false));
                var w = new StreamWriter(bob.GetStream(), new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
                string Line(Func<string, bool> want) { for (string l; ;) if (want(l = r.ReadLine())) return l; }
                w.Write("NICK bob\r\nUSER bob 0 * :bob\r\nJOIN #machan\r\n");
                Line(l => l.Contains(" JOIN "));
                // An empty port box keeps the default port 6667 (where ngircd listens).
                Ui(() =>
                {
                    var c = Main.frm_Config;
                    c.IRC_ServerURL.Text = "127.0.0.1"; c.IRC_PortNo.Text = ""; c.IRC_RoomName.Text = "#machan"; c.IRC_NickName.Text = c.IRC_UserName.Text = "machan1";
                    Main.mnu_IRC.PerformClick();
                });
                Send(Cmd("Method", "NETWORK", "Mode", "CONNECT", "Target", "IRC", "Action", "ON"));
                Line(l => l.StartsWith(":machan1") && l.Contains(" JOIN "));
                for (int i = 0; i < 50 && Main.cls_OC_IRC.JoinRoom == null; i++) Thread.Sleep(100);
                Assert.Equal("入室完了しました", app.OnUi(() => Main.frm_Config.IRC_Status.Text));
                w.Write("PRIVMSG #machan :こんにちは\r\nPRIVMSG #machan :またね\r\n");
                Got("Method", "INPUT", "Action", "DIRECT", "MsgTxt", "こんにちは");
                Got("Method", "INPUT", "Action", "DIRECT", "MsgTxt", "またね"); // taken after こんにちは was handled (one reader)
                Typed("字幕です");
                // The first line the program posts is the caption: bob's messages are not sent back to the channel.
                Assert.EndsWith("PRIVMSG #machan :字幕です", Line(l => l.StartsWith(":machan1") && l.Contains(" PRIVMSG ")));
            }
            finally
            {
                Ui(() => { if (Main.mnu_IRC.Checked) Main.mnu_IRC.PerformClick(); });
                bob?.Close();
                ircd.Kill();
                File.Delete(conf);
            }
        }
    }
}
