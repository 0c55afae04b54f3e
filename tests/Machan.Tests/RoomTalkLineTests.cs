using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Minovel;
using TelvaNia;
using UDTalk;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using Xunit;

namespace Machan.Tests
{
    // The room-talk line as the main window starts it, against a 014 operator or the program's own server mode (run inside netns-run).
    public class RoomTalkLineTests : IClassFixture<MainProgramFixture>, IDisposable
    {
        readonly MainProgramFixture app;
        readonly ReceivedCommands received;
        Machan_MainWindow Main => app.Main;
        Machan_Comm_UDtalk UDtalkLine => Main.cls_UDtalk;

        public RoomTalkLineTests(MainProgramFixture f)
        {
            app = f;
            received = new ReceivedCommands(Main);
        }

        public void Dispose()
        {
            Ui(() => { UDtalkLine.UDTalk_ExitRoom(); Main.mnu_CommLineSelect_Click(Main.mnu_Standalone, EventArgs.Empty); });
            received.Dispose();
        }

        void Ui(Action a) => app.OnUi(() => { a(); return 0; });

        static void Until(Func<bool> done, string what)
        {
            for (var w = Stopwatch.StartNew(); !done(); Thread.Sleep(50)) Assert.True(w.ElapsedMilliseconds < 10000, "timed out: " + what);
        }

        Dictionary<string, object> Got(params object[] kv) => received.Got(kv);

        void Send(params string[] kv)
        {
            var c = new JsonConverter();
            c.Item["AuthorID"] = c.Item["SenderID"] = Main.MyUserID;
            for (int i = 0; i < kv.Length; i += 2) c.Item[kv[i]] = kv[i + 1];
            Ui(() => Main.CommandRequest(c, 1));
        }

        // Joins the room of that name from the settings window's room list, as its Join button does.
        void JoinFromList(string room, string url = null)
        {
            Machan_Comm_UDtalk.ConnectionInfo c = null;
            Until(() => (c = app.OnUi(() => Main.frm_Config.RoomList.Items.Cast<Machan_Comm_UDtalk.ConnectionInfo>().FirstOrDefault(r => r.Name == room && (url == null || r.Url == url)))) != null, "room in list");
            Ui(() => { Main.frm_Config.RoomList.SelectedItem = c; UDtalkLine.GoJoinRoom((Machan_Comm_UDtalk.ConnectionInfo)Main.frm_Config.RoomList.SelectedItem); });
        }

        static RoomTalkOperator Peer(int port, string name, ConcurrentQueue<Dictionary<string, object>> heard)
        {
            var op = new RoomTalkOperator { Name = name };
            op.UtteranceMessage += (o, c) => heard.Enqueue(c);
            Assert.True(op.ConnectWithName("127.0.0.1", port, "room"));
            return op;
        }

        [Fact]
        public void JoinsAFoundRoomPassesCaptionsMessagesAndImagesBothWaysAndLeaves()
        {
            var server = new RoomTalkServer { Port = 9871 };
            server.StartRoomTalkServer(System.Net.IPAddress.Loopback);
            var adv = new RoomTalkAdvertiser();
            adv.Regist("roomtalk-room", "host", "127.0.0.1", 9871, "pw", "", false); // the main program's join asks no password (UDGate's does)
            adv.Start(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 0));
            var heard = new ConcurrentQueue<Dictionary<string, object>>();
            RoomTalkOperator peer = null;
            try
            {
                Ui(() => Main.mnu_CommLineSelect_Click(Main.mnu_UDtalk, EventArgs.Empty));
                JoinFromList("roomtalk-room");
                Until(() => server.RoomTalkClientList.Count == 1, "main joined");
                Assert.False(UDtalkLine.AllowSave);
                Assert.False(app.OnUi(() => Main.AllowSaveCheck())); // the log refuses to save (its warning closed by the fixture)
                peer = Peer(9871, "Bob", heard);
                Got("Method", "REGIST", "Mode", "JOIN", "AuthorName", "Bob");
                var now = peer.getCurrentDateTime();
                peer.SendUtterance("segmented", now, "", peer.uniqueIdentifier, peer.uniqueIdentifier, "u9");
                peer.SendUtterance("finalized", now, "こんにちは", peer.uniqueIdentifier, peer.uniqueIdentifier, "u9");
                Assert.Equal("**", Got("Method", "INPUT", "Action", "FIN", "MsgID", "u9", "DataRoute", "OUTER")["MsgTxt"]); // the room forbids saving: the log keeps no text
                Until(() => app.OnUi(() => Main.cls_DS.DataSearch_View(Main.MachanData, "u9")?.MsgData) == "こんにちは", "caption kept");
                Send("Method", "INPUT", "Mode", "DATA", "Action", "SET", "MsgID", Guid.NewGuid().ToString(), "MsgTxt", "了解", "CR", "RETURN");
                Until(() => heard.Any(c => (string)c["phase"] == "updated" && (string)c["text"] == "了解"), "caption to peer");
                Send("Method", "CAPTION", "Mode", "MONITOR", "Target", "ALL", "MsgID", "c9", "MsgTxt", "字幕");
                Until(() => heard.Any(c => (string)c["phase"] == "caption_monitor" && (string)c["text"] == "字幕"), "caption monitor to peer");
                Send("Method", "ALERT", "Mode", "DATA", "Action", "SET", "MsgID", "a9", "MsgTxt", "注意");
                Until(() => heard.Any(c => (string)c["phase"] == "message" && c["message"].ToString().Contains("注意")), "message to peer");
                peer.SendTextMessage(heard.First(c => (string)c["phase"] == "message" && c["message"].ToString().Contains("注意"))["message"].ToString().Replace("a9", "b9"));
                Got("Method", "ALERT", "MsgID", "b9", "DataRoute", "OUTER");
                using (var bmp = new System.Drawing.Bitmap(40, 20)) using (var ms = new System.IO.MemoryStream())
                {
                    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    peer.SendHandwritedUtterance(ms.ToArray(), peer.uniqueIdentifier, peer.uniqueIdentifier, "img9", 2, 40);
                }
                Assert.NotEqual("", Got("Method", "HANDWRITE", "Mode", "DRAW", "MsgID", "img9")["StreamData"]);
                Ui(() => UDtalkLine.UDTalk_ExitRoom());
                Until(() => server.RoomTalkClientList.Count == 1, "main left");
            }
            finally { peer?.Close(); adv.Stop(); server.StopRoomTalkServer(); }
        }

        [Fact]
        public void ServerModeHostsTheRoomAnswersLocksAndStops()
        {
            var found = new ConcurrentQueue<string>();
            var detector = new RoomTalkDetector { Protocol = "_machan" };
            detector.HostsInfoReceived += (d, hosts) => { foreach (var h in hosts.Values.SelectMany(l => l)) found.Enqueue((string)h["name"]); };
            var heard = new ConcurrentQueue<Dictionary<string, object>>();
            RoomTalkOperator peer = null;
            try
            {
                detector.Start(null);
                // Here announcements without a source address arrive from 0.0.0.0, which can't be joined: the server is started with
                // the NIC chosen by hand (it announces from 127.0.0.1), the room list then listens on every address.
                Ui(() => { Main.frm_Config.NICAutoSelect.Checked = false; Main.frm_Config.UDtalk_ServerRoomName.Text = "roomtalk-host"; Main.frm_Config.UDtalk_ServerPort.Value = 9872; Main.mnu_CallServerExecute(Main.mnu_Machan2015ServerMode, EventArgs.Empty); });
                Assert.True(Main.mnu_Machan2015ServerMode.Checked);
                Assert.False(Main.mnu_UDtalkServerMode.Enabled); // the UDtalk server item stays behind the licence check (no key here)
                Until(() => found.Contains("roomtalk-host"), "room advertised");
                // The line starts with the address box empty (the NIC chosen automatically).
                Ui(() => { Main.frm_Config.NICAutoSelect.Checked = true; var ip = Main.frm_Config.IPList.Text; Main.frm_Config.IPList.Text = ""; Main.mnu_CommLineSelect_Click(Main.mnu_Machan2015, EventArgs.Empty); Main.frm_Config.IPList.Text = ip; });
                Assert.True(Main.mnu_Machan2015.Checked);
                JoinFromList("roomtalk-host");
                peer = Peer(9872, "Carol", heard);
                Got("Method", "REGIST", "Mode", "JOIN", "AuthorName", "Carol");
                string id = Guid.NewGuid().ToString();
                Send("Method", "INPUT", "Mode", "DATA", "Action", "SET", "MsgID", id, "MsgTxt", "途中", "CR", "RETURN");
                Got("Mode", "LOCK", "Action", "ON", "MsgID", id, "Result", "YES");
                Until(() => peer.IsLocked(id), "peer sees the lock");
                peer.LockUtterance(id, "");
                Until(() => heard.Any(c => (string)c["phase"] == "locked" && Equals(c["result"], false)), "second lock refused");
                Send("Method", "INPUT", "Mode", "DATA", "Action", "FIN", "MsgID", id, "MsgTxt", "確定", "CR", "RETURN");
                Until(() => heard.Any(c => (string)c["phase"] == "finalized" && (string)c["text"] == "確定"), "caption to peer");
                Got("Mode", "LOCK", "Action", "OFF", "MsgID", id, "Result", "YES");
                Until(() => !peer.IsLocked(id), "peer sees the unlock");
                peer.Close(); // the host tells the room who left: the participant list follows
                Got("Method", "REGIST", "Mode", "BYE", "AuthorID", peer.uniqueIdentifier);
                // The partner window's list drops the member who left.
                Until(() => app.OnUi(() => Main.frm_PartnerWnd.InputListDB.All(p => p.AuthorID != peer.uniqueIdentifier)), "partner list");
                Ui(() => Main.mnu_CallServerExecute(Main.mnu_Machan2015ServerMode, EventArgs.Empty));
                Assert.False(Main.mnu_Machan2015ServerMode.Checked);
                Assert.Null(Main.roomTalkServer);
            }
            finally
            {
                peer?.Close(); detector.Stop();
                if (Main.roomTalkServer != null) Ui(() => Main.mnu_CallServerExecute(Main.mnu_Machan2015ServerMode, EventArgs.Empty));
            }
        }

        [Fact]
        public void JoinsASharedTalkByItsInvitationURLPassesCaptionsBothWaysAndLeaves()
        {
            var service = new SharingTalkService.Service("http://127.0.0.1:40892/");
            var invitation = service.OpenTalk("roomtalk-talk");
            service.Start();
            var url = Minovel.Properties.Settings.Default.SharingServiceURL;
            var info = RoomTalkOperator.GetSharingTalkInfoFromURL(invitation);
            // The other member, as the service sees it: posts its announcement and captions, polls what the talk holds.
            Func<string, object, Newtonsoft.Json.Linq.JObject> post = (path, o) =>
            {
                using (var w = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 })
                    return Newtonsoft.Json.Linq.JObject.Parse(w.UploadString("http://127.0.0.1:40892/" + path, JsonConvert.SerializeObject(o)));
            };
            Func<string, string, string, string> meta = (phase, id, text) => JsonConvert.SerializeObject(new { uniqueIdentifier = "peer9", sendingUniqueIdentifier = "peer9", phase,
                timestamp = 1.0, name = "Dan", utteranceIdentifier = id, text, rid = "p9" });
            try
            {
                Minovel.Properties.Settings.Default.SharingServiceURL = "http://127.0.0.1:40892";
                Ui(() => Main.mnu_CommLineSelect_Click(Main.mnu_UDtalk, EventArgs.Empty));
                app.Answer = f => { if (!(f is Machan_MessageDlg d)) return false; d.Value = invitation; d.DialogResult = DialogResult.OK; return true; };
                Send("Method", "CONFIG", "Mode", "ADD_INVITATE"); // asks for the URL
                app.Answer = null;
                JoinFromList("roomtalk-talk", invitation); // the list keeps the talks of earlier runs too
                // Options that came before a member's first poll are not handed to it: wait until the main program polled twice.
                Until(() => { lock (service.Calls) return service.Calls.Count(c => c == "pull/talkMessage") > 1; }, "polling the talk");
                post("push/signTalk", new { u = "p9", t = info["talkId"], k = info["entryKey"] });
                post("push/talkOption", new { u = "p9", t = info["talkId"], mt = meta("connecting", null, null) });
                Got("Method", "REGIST", "Mode", "JOIN", "AuthorName", "Dan");
                post("push/editMessage", new { u = "p9", t = info["talkId"], mt = meta("segmented", "s9", "") });
                post("push/editMessage", new { u = "p9", t = info["talkId"], mt = meta("finalized", "s9", "共有です") });
                Got("Method", "INPUT", "Action", "FIN", "MsgID", "s9", "DataRoute", "OUTER");
                Send("Method", "INPUT", "Mode", "DATA", "Action", "SET", "MsgID", Guid.NewGuid().ToString(), "MsgTxt", "了解", "CR", "RETURN");
                Until(() => post("pull/talkMessage", new { u = "p9", t = info["talkId"], k = info["entryKey"], l = 0, c = 0 })["messages"][0]
                    .Any(m => ((string)m["meta"]).Contains("了解")), "caption to the other member");
                // With the service down a lock request is refused, and the failing polls open no dialog.
                Form dialog = null;
                app.Answer = f => { dialog = f; return false; };
                service.Stop();
                string lockId = Guid.NewGuid().ToString();
                Send("Method", "INPUT", "Mode", "LOCK", "Action", "ON", "MsgID", lockId);
                Got("Mode", "LOCK", "Action", "ON", "MsgID", lockId, "Result", "NO");
                Thread.Sleep(1000);
                Assert.Null(dialog);
                app.Answer = null;
                (service = new SharingTalkService.Service("http://127.0.0.1:40892/")).Start(); // a fresh stand-in on the same address sees the leave
                Ui(() => UDtalkLine.UDTalk_ExitRoom());
                Until(() => { lock (service.Calls) return service.Calls.Contains("push/awayTalk"); }, "left the talk");
            }
            finally { app.Answer = null; Minovel.Properties.Settings.Default.SharingServiceURL = url; service.Stop(); }
        }

        [Fact]
        public void InvitationsAreAskedOfTheSharingServiceTheSettingNames()
        {
            var service = new SharingTalkService.Service("http://127.0.0.1:40891/");
            service.Start();
            var url = Minovel.Properties.Settings.Default.SharingServiceURL;
            try
            {
                Minovel.Properties.Settings.Default.SharingServiceURL = "http://127.0.0.1:40891";
                Ui(() => Main.mnu_CommLineSelect_Click(Main.mnu_UDtalk, EventArgs.Empty));
                Until(() => app.OnUi(() => Main.frm_Config.tb_InvitateUserID.Text) != "", "user id from the service");
                Send("Method", "CONFIG", "Mode", "SHOW_INVITATE");
                Got("Method", "POPUP"); // none waiting
                lock (service.Calls) Assert.Contains("pull/invite", service.Calls);
                var invitation = service.OpenTalk("roomtalk-invited");
                lock (service.Invites) service.Invites.Add(invitation);
                Send("Method", "CONFIG", "Mode", "SHOW_INVITATE");
                Func<Machan_Comm_UDtalk.ConnectionInfo> listed = () => app.OnUi(() => Main.frm_Config.RoomList.Items.Cast<Machan_Comm_UDtalk.ConnectionInfo>().FirstOrDefault(r => r.Url == invitation));
                Until(() => listed() != null, "invitation listed");
                Ui(() => UDtalkLine.DelList(listed()));
                Until(() => listed() == null, "invitation taken off the list");
            }
            finally { Minovel.Properties.Settings.Default.SharingServiceURL = url; service.Stop(); }
        }
    }
}
