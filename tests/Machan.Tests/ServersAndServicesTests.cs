using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Minovel;
using Minovel.Properties;
using TelvaNia;
using static Minovel.MachanFunction;
using Xunit;

namespace Machan.Tests
{
    // The main program with the product-site stand-in (registration, download page) set before it starts.
    public class ServersAndServicesFixture : MainProgramFixture, IDisposable
    {
        public static string Dir;
        static ProductSite.Site site;
        // A field initializer runs before the base constructor starts the program, whose start-up reads the download page.
        readonly int ready = Prepare();

        static int Prepare()
        {
            Dir = Path.Combine(Path.GetTempPath(), "services-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            // Newest first: a later release, then the running one.
            File.WriteAllText(Path.Combine(Dir, "Machan(r" + Application.ProductVersion + ").zip"), "");
            File.WriteAllText(Path.Combine(Dir, "Machan(r9.9.9).zip"), "");
            File.SetLastWriteTimeUtc(Path.Combine(Dir, "Machan(r9.9.9).zip"), DateTime.UtcNow.AddDays(1));
            site = new ProductSite.Site("http://127.0.0.1:58090/", Dir);
            site.Start();
            Settings.Default.VersionCheckURL = "http://127.0.0.1:58090/download/";
            Settings.Default.UserRegistURL = "http://127.0.0.1:58090/api/registration.php";
            Settings.Default.Save();
            return 1;
        }

        // Leaves the servers off, as the next program started in this process reads the settings this one keeps at close.
        void IDisposable.Dispose()
        {
            OnUi(() => { foreach (var m in new[] { Main.mnu_HttpServer, Main.mnu_ExamInput }) if (m.Checked) m.PerformClick(); return 0; });
            Dispose(); site.Stop();
        }
    }

    public class ServersAndServicesTests : IClassFixture<ServersAndServicesFixture>
    {
        readonly ServersAndServicesFixture app;
        Machan_MainWindow Main => app.Main;
        public ServersAndServicesTests(ServersAndServicesFixture f) { app = f; }

        void Ui(Action a) => app.OnUi(() => { a(); return 0; });
        static bool Until(Func<bool> ok, int seconds = 10)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100)) if (ok()) return true;
            return ok();
        }
        static string Get(string url) { using (var wc = new WebClient()) return wc.DownloadString(url); }

        [Fact]
        public void InnerServerServesThePagesAndTheCaptionXml()
        {
            Assert.Contains("MessageFwdTransact", Get("http://127.0.0.1:58080/"));
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(typeof(Machan_MainWindow).Assembly.Location), "Template", "http", "index.html")));
            var xml = Get("http://127.0.0.1:58080/caption.xml?date=0&DataOnly=true");
            Assert.Contains("DATASET", xml);
            Assert.Contains("LASTDATE", xml);
            Assert.Contains("404", Get("http://127.0.0.1:58080/nothing.html"));
        }

        void WebServerOn() => Ui(() =>
        {
            Main.frm_Config.WebPortNo.Value = 58081;
            if (!Main.frm_Config.IPList.Items.Contains("127.0.0.2")) Main.frm_Config.IPList.Items.Add("127.0.0.2");
            if (!Main.mnu_HttpServer.Checked) Main.mnu_HttpServer.PerformClick();
        });

        [Fact]
        public void WebCaptionServerListensOnEachAddressAndTheQrCodeShowsIt()
        {
            WebServerOn();
            Assert.Contains("<Caption>", Get("http://127.0.0.2:58081/caption.xml"));
            Assert.Contains("MessageFwdTransact", Get("http://127.0.0.1:58081/index.html"));
            Assert.Equal("http://127.0.0.2:58081/", app.OnUi(() => Main.frm_QRcode.URLText.Text));
        }

        [Fact]
        public void InternetExposureMapsTheWebPortOnTheFoundRouter()
        {
            WebServerOn();
            Assert.True(Until(() => app.OnUi(() => Main.frm_Config.WebIPList.Items.Contains("127.0.0.1"))));
            var list = (List<Mono.Nat.DeviceEventArgs>)typeof(Machan_MainWindow).GetField("UPnPDeviceList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main);
            var router = (Mono.Nat.Router)list[0].Device;
            Ui(() => { Main.frm_Config.WebIPList.SelectedItem = "127.0.0.1"; if (Main.mnu_InternetSupport.Checked) Main.mnu_InternetSupport.PerformClick(); Main.mnu_InternetSupport.PerformClick(); });
            Assert.Contains(router.Mappings, m => m.PublicPort == 58081 && m.Protocol == Mono.Nat.Protocol.Tcp);
            Assert.Contains("http://127.0.0.2", app.OnUi(() => Main.frm_Config.AliveIPList.Items.Cast<object>().Select(o => o.ToString()).ToList()));
            // A restart of the web server (null sender) keeps the support on and the port mapped.
            Ui(() => Main.mnu_HttpServer_Click(null, null));
            Assert.True(app.OnUi(() => Main.mnu_InternetSupport.Checked));
            Assert.Contains(router.Mappings, m => m.PublicPort == 58081 && m.Protocol == Mono.Nat.Protocol.Tcp);
            Ui(() => Main.mnu_InternetSupport.PerformClick());
            Assert.Empty(router.Mappings);
        }

        [Fact]
        public void RegistrationPostsTheEmailAndKeepsItInTheRegistry()
        {
            app.Answer = f =>
            {
                if (!(f is Machan_UserRegistDialog d)) return false;
                d.emailtextbox.Text = "tester@example.org";
                typeof(Machan_UserRegistDialog).GetMethod("RegistButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { null, EventArgs.Empty });
                return true;
            };
            try { Ui(() => Main.mnu_UserRegist.PerformClick()); } finally { app.Answer = null; }
            using (var k = Registry.CurrentUser.OpenSubKey(@"Software\Machan"))
                Assert.Equal("tester@example.org", k.GetValue("Registed_email"));
            Assert.Contains(Settings.Default.UserRegUniqueIdentifer + "\ttester@example.org", File.ReadAllText(Path.Combine(ServersAndServicesFixture.Dir, "registrations.txt")));
        }

        [Fact]
        public void VersionCheckAtStartFindsTheNewerRelease()
        {
            Assert.True(Until(() => app.OnUi(() => Main.mnu_VersionCurrent.Text) == "最新：R9.9.9"));
            Assert.Equal("【HPに更新版があります】", app.OnUi(() => Main.mnu_VersionView.Text));
        }

        [Fact]
        public void LaunchersStartInTreeProgramsAndReportMissingOnes()
        {
            var errs = new List<string>();
            LogData_Attach rec = (s, e) => { lock (errs) errs.Add(string.Join(" ", e.Message)); };
            Main.cls_Function.OnTranceAttach += rec;
            // Mono runs the started exe as "mono-sgen …/Machan_VoiceStack.exe": found by its command line.
            Func<List<Process>> stack = () => Process.GetProcesses().Where(p => { try { return File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("Machan_VoiceStack.exe"); } catch (Exception) { return false; } }).ToList();
            var before = stack().Select(p => p.Id).ToList();
            try
            {
                Ui(() => { Main.mnu_VoiceStack.PerformClick(); Main.mnu_WSConnect.PerformClick(); });
                Assert.True(app.OnUi(() => Main.mnu_ExamInput.Checked));
                Assert.True(Until(() => stack().Any(p => !before.Contains(p.Id))));
                Assert.True(Until(() => { lock (errs) return errs.Any(x => x.Contains("mnu_WSConnect_Click") && x.Contains("ERROR")); }));
            }
            finally
            {
                Main.cls_Function.OnTranceAttach -= rec;
                foreach (var p in stack().Where(p => !before.Contains(p.Id))) p.Kill();
            }
        }

        [Fact]
        public void EveryFifthTickAHeartbeatReachesThePlugInPeers()
        {
            Ui(() => { if (!Main.mnu_ExamInput.Checked) Main.mnu_ExamInput.PerformClick(); });
            var got = new List<string>();
            var ws = new WebSocket4Net.WebSocket("ws://127.0.0.1:50000/");
            ws.MessageReceived += (s, e) => { lock (got) got.Add(e.Message); };
            ws.Open();
            try
            {
                Assert.True(Until(() => { lock (got) return got.Any(m => m.Contains("\"HEARTBEAT\"")); }, 15));
            }
            finally { ws.Close(); }
        }

        [Fact]
        public void RemoteCommandsNeedTheRemoteControlPasswordAndChatGoesToTheMessageWindow()
        {
            Ui(() => { Main.frm_Config.RemoteControlPassword.Text = "pw"; Main.mnu_AutoRubi.Checked = false; Main.mnu_TokenWrite_Recv.Checked = false; });
            Ui(() => { Main.MessageBox_AddMsg("@rubi bad on", "peer"); Main.MessageBox_AddMsg("@wk bad on", "peer"); });
            Assert.False(app.OnUi(() => Main.mnu_AutoRubi.Checked || Main.mnu_TokenWrite_Recv.Checked));
            Ui(() => { Main.MessageBox_AddMsg("@rubi pw on", "peer"); Main.MessageBox_AddMsg("@wk pw on", "peer"); Main.MessageBox_AddMsg("hello from the operator", "peer"); });
            Assert.True(app.OnUi(() => Main.mnu_AutoRubi.Checked && Main.mnu_TokenWrite_Recv.Checked));
            Assert.True(Until(() => app.OnUi(() => Main.frm_MsgWnd.MessageList.Items.Contains("hello from the operator"))));
        }
    }
}
