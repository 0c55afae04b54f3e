using System;
using System.Threading;
using System.Windows.Forms;
using Minovel;
using Xunit;
using static Machan.Tests.Issue8Tests;

namespace Machan.Tests
{
    // The IPtalk line (#19): a line re-edited in the input window reaches the peer on 127.0.0.2 as IPtalk's correction of that
    // line (run inside netns-run).
    public class Issue19Tests : IClassFixture<MainProgramFixture>
    {
        readonly MainProgramFixture app;
        Machan_MainWindow M => app.Main;
        public Issue19Tests(MainProgramFixture f) { app = f; }

        void Ui(Action a) => app.OnUi(() => { a(); return 0; });

        [Fact]
        public void IPtalkLineReeditedWithF9ReachesThePeerAsItsCorrection()
        {
            var w = M.frm_InputWnd;
            using (var received = new ReceivedCommands(M)) using (var ans = Peer(6718)) using (var fin = Peer(6711)) using (var fix = Peer(6739))
            {
                Ui(() =>
                {
                    var c = M.frm_Config;
                    c.IPList.Text = "127.0.0.1"; c.SendOwnerBC = "127.0.0.2"; c.IPtalkCh.SelectedIndex = 0; c.IPtalkGroup.SelectedIndex = 0; c.AuthorName.Text = "Anna";
                    M.mnu_CommLineSelect_Click(M.mnu_IPtalk, EventArgs.Empty);
                });
                try
                {
                    To(ans, 6718, Sjis, "127.0.0.2,127.0.0.1,Bob,Ans,1");
                    received.Got("Method", "REGIST", "Mode", "JOIN", "AuthorName", "Bob");
                    Ui(() => w.InputText.Text = "second line");
                    Thread.Sleep(700);
                    Ui(() => ((Button)w.AcceptButton).PerformClick());
                    From(fin, Sjis, s => s == "second line");
                    // The line comes back to its own program over the line, which stores it.
                    string id = (string)received.Got("Method", "INPUT", "Action", "FIN", "DataRoute", "OUTER", "MsgTxt", "second line")["MsgID"];
                    for (int i = 0; i < 100 && M.cls_DS.DataSearch_View(M.MachanData, id) == null; i++) Thread.Sleep(100);
                    Ui(() => Issue11Tests.Click(w, "mnu_Edit_FixStart"));      // F9
                    received.Got("Method", "INPUT", "Mode", "LOCK", "Action", "ON", "MsgID", id, "Result", "YES");
                    for (int i = 0; i < 100 && !app.OnUi(() => M.LockedID.ContainsKey(id)); i++) Thread.Sleep(100);
                    Ui(() => w.InputText.Text += " fixed");
                    Thread.Sleep(700);
                    Ui(() => ((Button)w.AcceptButton).PerformClick());
                    Assert.Equal("second line,second line fixed,false,1,8", From(fix, Sjis, s => true));
                }
                finally { Ui(() => M.mnu_CommLineSelect_Click(M.mnu_Standalone, EventArgs.Empty)); }
            }
        }
    }
}
