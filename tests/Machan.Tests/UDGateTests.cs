extern alias UDGate;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Gate = UDGate::UDGate.UDGateMain;
using UDGate::UDTalk;
using UDGate::UDTalkServer;

namespace Machan.Tests
{
    // UDGate's jobs through its window; the room is 015's own RoomTalkServer on 127.0.0.1, the
    // recognizer a listener on 127.0.0.1:5530 (run inside ../shared/netns-run).
    public class UDGateTests
    {
        const int RoomPort = 47630;
        readonly BlockingCollection<Dictionary<string, object>> atRoom = new BlockingCollection<Dictionary<string, object>>();

        static void Until(Func<bool> ok)
        {
            var sw = Stopwatch.StartNew();
            while (!ok()) { Assert.True(sw.ElapsedMilliseconds < 10000, "timed out"); Thread.Sleep(50); }
        }
        static T On<T>(Control c, Func<T> f) => (T)c.Invoke(f);
        static T Ctl<T>(Gate g, string name) where T : Control => (T)g.Controls.Find(name, true)[0];
        static string Status(Gate g) => On(g, () => ((StatusStrip)Ctl<Control>(g, "statusStrip1")).Items["StatusText"].Text);

        // What a room host sends to 239.0.0.0:51947; rooms as "name:password".
        internal static void Advertise(string token, params string[] rooms)
        {
            var hosts = rooms.Select(r => new Dictionary<string, object> { { "name", r.Split(':')[0] }, { "hostName", "h" },
                { "addressString", "127.0.0.1" }, { "portNo", RoomPort }, { "password", r.Split(':')[1] } }).ToList();
            byte[] d = CommandArchiver.archiveCommand(new Dictionary<string, object> { { "phase", "hosts" }, { "protocol", "_roomtalk" }, { "hosts", hosts }, { "publishToken", token } });
            using (var u = new UdpClient()) u.Send(d, d.Length, "239.0.0.0", 51947);
        }

        // One UI thread runs every window, as in the program.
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
        static Gate Open() => On(Ui.Value, () => { var g = new Gate(); g.Show(); return g; });

        internal RoomTalkServer Room()
        {
            var room = new RoomTalkServer { Port = RoomPort, ReceiveData = (c, d) => { atRoom.Add(d); return false; } };
            Assert.True(room.StartRoomTalkServer());
            return room;
        }

        static object Listed(Gate g, string room) => On(g, () =>
        {
            var l = Ctl<ListBox>(g, "UDtalkServerList");
            return l.Items.Cast<object>().FirstOrDefault(i => l.GetItemText(i) == room);
        });

        internal static void Join(Gate g, string room, string password)
        {
            Until(() => Listed(g, room) != null);
            On(g, () => { Ctl<ListBox>(g, "UDtalkServerList").SelectedItem = Listed(g, room); Ctl<TextBox>(g, "Password").Text = password; Ctl<Button>(g, "JoinRoom").PerformClick(); return 0; });
        }

        internal Dictionary<string, object> Next(string phase)
        {
            Dictionary<string, object> d;
            do Assert.True(atRoom.TryTake(out d, 10000), "nothing reached the room"); while (!d.TryGetValue("phase", out object p) || (string)p != phase);
            return d;
        }

        [Fact]
        public void JoinRefusesWrongPasswordThenJoinsWithNameAndColourAndLeaves()
        {
            var room = Room();
            var g = Open();
            try
            {
                Advertise("t1", "Room1:secret");
                Join(g, "Room1", "bad");
                Assert.Equal("入室パスワードが一致しません。", Status(g));
                // A new announcement refreshes the list; the chosen room stays selected.
                Advertise("t2", "Room1:secret", "Room2:");
                Until(() => Listed(g, "Room2") != null);
                On(g, () => { Ctl<TextBox>(g, "DefUserName").Text = "Gate1"; Ctl<Panel>(g, "ColorPanel").BackColor = Color.Red; return 0; });
                On(g, () => { Ctl<TextBox>(g, "Password").Text = "secret"; Ctl<Button>(g, "JoinRoom").PerformClick(); return 0; });
                var hello = Next("connecting");
                Assert.Equal("Gate1", hello["name"]);
                Assert.Equal(new object[] { "1.00", "0.00" }, new[] { hello["balloon_color_r"], hello["balloon_color_g"] });
                Assert.Single(room.RoomTalkClientList);
                On(g, () => { Ctl<Button>(g, "ByeRoom").PerformClick(); return 0; });
                Until(() => room.RoomTalkClientList.Count == 0);
                // Discovery goes on after leaving.
                Advertise("t3", "Room3:");
                Until(() => Listed(g, "Room3") != null);
                // The chosen room left the list, and the selection with it: a join still goes to the room chosen.
                On(g, () => { Ctl<Button>(g, "JoinRoom").PerformClick(); return 0; });
                Assert.NotEqual("接続に失敗。通信が正常に行えませんでした。", Status(g));
                Assert.Equal("Gate1", Next("connecting")["name"]);
                // Joining again without leaving closes the earlier connection.
                On(g, () => { Ctl<Button>(g, "JoinRoom").PerformClick(); return 0; });
                Next("connecting");
                Until(() => room.RoomTalkClientList.Count == 1);
            }
            finally { On(g, () => { g.Close(); return 0; }); Until(() => room.RoomTalkClientList.Count == 0); room.StopRoomTalkServer(); }
        }

        [Fact]
        public void RecognizedSentenceReachesRoomAsUtterance()
        {
            var recognizer = new TcpListener(IPAddress.Loopback, 5530);
            recognizer.Start();
            var room = Room();
            Gate g = null;
            try
            {
                g = Open();
                var accept = recognizer.AcceptTcpClientAsync();
                Assert.True(accept.Wait(10000));
                // A sentence recognized before joining a room goes nowhere: it is not sent later with the next one.
                byte[] early = Encoding.GetEncoding(932).GetBytes("<RECOGOUT>\n  <SHYPO RANK=\"1\">\n    <WHYPO WORD=\"前の\"/>\n  </SHYPO>\n</RECOGOUT>\n.\n");
                accept.Result.GetStream().Write(early, 0, early.Length);
                Until(() => On(g, () => Ctl<ListBox>(g, "RecvList").Items.Contains("</RECOGOUT>")));
                Advertise("t4", "RoomS:");
                Join(g, "RoomS", "");
                Next("connecting");
                // A peer's relayed lock request carries no phase; the gate still answers the peer's join after it.
                var peer = new RoomTalkClient();
                Assert.True(peer.Connect("127.0.0.1", RoomPort));
                peer.BeginReceive();
                peer.SendData(CommandArchiver.archiveCommand(new Dictionary<string, object> { { "uniqueIdentifier", "p" }, { "command", "lock" }, { "utteranceIdentifier", "u" } }));
                peer.SendData(CommandArchiver.archiveCommand(new Dictionary<string, object> { { "uniqueIdentifier", "p" }, { "phase", "connecting" }, { "name", "Peer" } }));
                Assert.Equal("UDGate", Next("connected")["name"]);
                byte[] r = Encoding.GetEncoding(932).GetBytes("<RECOGOUT>\n  <SHYPO RANK=\"1\">\n    <WHYPO WORD=\"今日\"/>\n    <WHYPO WORD=\"は\"/>\n  </SHYPO>\n</RECOGOUT>\n.\n");
                accept.Result.GetStream().Write(r, 0, r.Length);
                var seg = Next("segmented");
                var upd = Next("updated");
                var fin = Next("finalized");
                Assert.Equal(seg["utteranceIdentifier"], fin["utteranceIdentifier"]);
                Assert.Equal(new object[] { "今日は", "今日は" }, new[] { upd["text"], fin["text"] });
                peer.Close();
            }
            finally { if (g != null) On(g, () => { g.Close(); return 0; }); Until(() => room.RoomTalkClientList.Count == 0); room.StopRoomTalkServer(); recognizer.Stop(); }
        }
    }
}
