using System;
using System.Threading;
using Minovel;
using TelvaNia;
using Xunit;

namespace Machan.Tests
{
    // #19: the MachanWeb line posts the lines typed on it (the IRC part's check is in Issue8Tests' IRC test, against ngircd).
    public class Issue19bTests : IClassFixture<MainProgramFixture>
    {
        readonly MainProgramFixture app;
        Machan_MainWindow M => app.Main;
        public Issue19bTests(MainProgramFixture f) { app = f; }

        void Ui(Action a) => app.OnUi(() => { a(); return 0; });

        [Fact]
        public void MachanWebPostsTheLinesTypedOnIt()
        {
            var relay = new MachanWebRelay.Relay("http://127.0.0.1:8093/");
            relay.Start();
            try
            {
                Minovel.Properties.Settings.Default.MachanWeb_RelayURL = "http://127.0.0.1:8093/data/send_caption.php";
                var line = new JsonConverter();
                line.Item["Method"] = "INPUT"; line.Item["Mode"] = "DATA"; line.Item["Action"] = "FIN"; line.Item["CR"] = "RETURN";
                line.Item["MsgID"] = Guid.NewGuid().ToString(); line.Item["MsgTxt"] = "web caption one";
                Ui(() => { M.mnu_CommLineSelect_Click(M.mnu_MachanWeb, EventArgs.Empty); line.Item["AuthorID"] = line.Item["SenderID"] = M.MyUserID; M.CommandRequest(line, 1); });
                for (int i = 0; i < 100 && !relay.Caption.Contains("web caption one"); i++) Thread.Sleep(100);
                Assert.Contains("web caption one", relay.Caption);
            }
            finally
            {
                Ui(() => M.mnu_CommLineSelect_Click(M.mnu_Standalone, EventArgs.Empty));
                relay.Stop();
            }
        }
    }
}
