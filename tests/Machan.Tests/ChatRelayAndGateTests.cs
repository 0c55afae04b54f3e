extern alias Machan_TransportChatwork;
extern alias UDGate;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Chat = Machan_TransportChatwork::DalnoRo.ControlMain;
using Gate = UDGate::UDGate.UDGateMain;
using UDGate::UDTalk;
using UDGate::UDTalkServer;
using static Machan.Tests.PluginTests2;

namespace Machan.Tests
{
    // The chat relay (008) after it has posted; UDGate when a room's trial runs out with its notice open.
    [Collection("PluginApi")]
    public class ChatRelayAndGateTests
    {
        [Fact]
        public void ChatworkRelaysTheRoomAndPostsTranslationsAfterTwoCaptionsWerePosted()
        {
            int port = FreePort();
            string url = "http://127.0.0.1:" + port + "/v1", room = "http://localhost:" + port + "/v1/rooms/2/messages";
            // The other member reaches the service by another name, so not through the plug-in's connections to it.
            var chat = new ChatworkService.Service("http://*:" + port + "/v1/", "会議室", "雑談");
            chat.Start();
            var api = new PluginTests.Api();
            var f = Open<Chat>();
            ((SettingsBase)typeof(Chat).Assembly.GetType("Machan_TransportChatwork.Properties.Settings").GetProperty("Default").GetValue(null))["ApiUrl"] = url;
            var member = new WebClient { Encoding = Encoding.UTF8 };
            member.Headers["X-ChatWorkToken"] = "member";
            Action tick = () => f.GetType().GetMethod("ReadThread_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
            try
            {
                Click(f, "ConnectBtn");
                Until(() => FieldValue<string>(f, "MyUserID") == "main-1");
                On(() => { FieldValue<TextBox>(f, "APIPass").Text = "token-1"; FieldValue<Button>(f, "SetAPIPass").PerformClick(); FieldValue<ComboBox>(f, "ChatList").SelectedIndex = 1; FieldValue<RadioButton>(f, "toChatwork").Checked = true; });
                foreach (string caption in new[] { "一つ目", "二つ目" })
                {
                    api.Input("FIN", caption, caption);
                    Until(() => { On(tick); return member.DownloadString(room).Contains(caption); });
                }
                On(() => { FieldValue<RadioButton>(f, "toMachan").Checked = true; FieldValue<CheckBox>(f, "TransferTransrate").Checked = true; });
                member.UploadValues(room, new NameValueCollection { { "body", "三つ目" } });
                f.BeginInvoke(tick);
                while ((string)api.Next()["MsgTxt"] != "三つ目") { }
                api.Input("TRANSLATE", "m3:0", "Hello");
                Until(() => { On(tick); return member.DownloadString(room).Contains("Hello"); });
            }
            finally { chat.Stop(); Shut(api, f); }
        }

        [Fact]
        public void UDGateLivesOnWhenTheTrialRunsOutWithItsNoticeOpen()
        {
            var rooms = new UDGateTests();
            RoomTalkServer room = rooms.Room();
            var g = Open<Gate>();
            try
            {
                UDGateTests.Advertise("t18", "RoomTrial:");
                UDGateTests.Join(g, "RoomTrial", "");
                rooms.Next("connecting");
                room.SendData(CommandArchiver.archiveCommand(new Dictionary<string, object> { { "phase", "trial" }, { "seconds", 1 } }));
                Form notice = null;
                Until(() => (notice = On(() => Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Text == "トライアルモードを検出"))) != null);
                // The countdown closes the room while the notice is still open; then OK is clicked.
                Until(() => room.RoomTalkClientList.Count == 0);
                // The program ends on an exception its socket thread leaves unhandled; the test host lets it pass
                // (legacyUnhandledExceptionPolicy), so count the exceptions thrown once OK is clicked.
                var thrown = new PerformanceCounter(".NET CLR Exceptions", "# of Exceps Thrown", Process.GetCurrentProcess().Id.ToString(), true);
                long before = thrown.RawValue;
                notice.Invoke((MethodInvoker)(() => notice.AcceptButton.PerformClick()));
                Until(() => On(() => Application.OpenForms.Cast<Form>().All(x => x != notice)));
                Thread.Sleep(1000);
                Assert.Equal(before, thrown.RawValue);
            }
            finally { On(() => g.Close()); room.StopRoomTalkServer(); }
        }
    }
}
