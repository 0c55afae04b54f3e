using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Minovel;
using Xunit;

namespace Machan.Tests
{
    // Captioning as a user meets it: keys and clicks go through the program's own message loop (posted to the window
    // as X delivers them), on the windows as the main window creates them.
    public class MessageLoopTests : IClassFixture<MainProgramFixture>
    {
        readonly MainProgramFixture app;
        readonly CaptionWindowTests t; // its helpers; its constructor puts the program on the standalone line with an empty log
        Machan_MainWindow Main => app.Main;
        public MessageLoopTests(MainProgramFixture f) { app = f; t = new CaptionWindowTests(f); }

        static readonly MethodInfo PostMessage = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI")
            .GetMethods(BindingFlags.Static | BindingFlags.NonPublic).First(m => m.Name == "PostMessage" && m.GetParameters().Length == 4);
        static void Post(Control c, int msg, int w, int l) =>
            PostMessage.Invoke(null, new object[] { c.Handle, Enum.ToObject(PostMessage.GetParameters()[1].ParameterType, msg), (IntPtr)w, (IntPtr)l });
        static void Key(Control c, Keys k) => Post(c, 0x100, (int)k, 0); // WM_KEYDOWN
        static void LeftClick(Control c, System.Drawing.Point p) { Post(c, 0x201, 1, p.Y << 16 | p.X); Post(c, 0x202, 0, p.Y << 16 | p.X); }

        [Fact]
        public void F9ReeditLoadsTheLineIntoTheInputBox()
        {
            t.TypeAndEnter("second line");
            Assert.Equal("", t.Ui(() => Main.frm_InputWnd.InputText.Text));
            t.Sent(() => Key(Main.frm_InputWnd.InputText, Keys.F9), 500);
            Assert.Equal("second line", t.Ui(() => Main.frm_InputWnd.InputText.Text));
            t.Sent(() => Key(Main.frm_InputWnd.InputText, Keys.Escape), 300);
        }

        [Fact]
        public void EnterPostsTheAlert()
        {
            t.Show("ALERTWND");
            var text = (TextBox)CaptionWindowTests.FieldValue(Main.frm_Alert, "InputText");
            using (var got = new ReceivedCommands(Main))
            {
                Main.BeginInvoke(new Action(() => { text.Text = "休憩です"; text.Focus(); Key(text, Keys.Enter); })); // not waited on: the fault ends the UI thread
                got.Got("Method", "ALERT", "Action", "FIN", "MsgTxt", "休憩です");
            }
        }

        [Fact]
        public void PhraseKeysInsertTheirPhrasesNotTheHiddenWindowsShortcuts()
        {
            var fkey = (DataGridView)CaptionWindowTests.FieldValue(Main.frm_WordList, "WordList_Fkey");
            t.Ui(() => { foreach (var n in new[] { 2, 3, 5 }) fkey.Rows[n - 1].Cells["KeyValue1"].Value = "〈F" + n + "〉"; });
            t.Show("INPUTWND");
            t.Show("ALERTWND");
            var boxes = new[] { Main.frm_InputWnd.InputText, (TextBox)CaptionWindowTests.FieldValue(Main.frm_Alert, "InputText") };
            var got = t.Sent(() => { foreach (var b in boxes) { b.Text = "A"; b.SelectionStart = 1; foreach (var k in new[] { Keys.F2, Keys.F3, Keys.F5 }) Key(b, k); } }, 700);
            Assert.Equal(new[] { "A〈F2〉〈F3〉〈F5〉", "A〈F2〉〈F3〉〈F5〉" }, t.Ui(() => boxes.Select(b => b.Text).ToArray()));
            Assert.DoesNotContain(got, c => (string)c["Method"] == "INPUT" && c.ContainsKey("Action") && (string)c["Action"] == "DIRECT"); // the hidden caption controller's F2/F3
            t.Sent(() => { Key(boxes[0], Keys.Escape); boxes[1].Text = ""; }, 300);
        }

        [Fact]
        public void RespeakListClickOpensTheClickedRow()
        {
            t.Show("RESPEAKCORRECTWND");
            var first = t.TypeAndEnter("一行目です");
            var second = t.TypeAndEnter("二行目です");
            var grid = (DataGridView)CaptionWindowTests.FieldValue(Main.frm_RespeakCorrect, "DataList2");
            var at = t.Ui(() =>
            {
                var rows = grid.Rows.Cast<DataGridViewRow>();
                rows.Single(r => (string)r.Cells["rw_ID"].Value == first).Selected = true; // the row selected before
                grid.FirstDisplayedScrollingRowIndex = rows.Single(r => (string)r.Cells["rw_ID"].Value == second).Index;
                var c = grid.GetCellDisplayRectangle(grid.Columns["rw_Text"].Index, grid.FirstDisplayedScrollingRowIndex, false);
                return new System.Drawing.Point(c.X + c.Width / 2, c.Y + c.Height / 2);
            });
            var got = t.Sent(() => LeftClick(grid, at), 700);
            Assert.Equal(second, got.First(c => (string)c["Method"] == "INPUT" && (string)c["Action"] == "START")["MsgID"]);
            Assert.Equal("二行目です", t.Ui(() => Main.frm_InputWnd.InputText.Text));
            t.Sent(() => Key(Main.frm_InputWnd.InputText, Keys.Escape), 300);
        }

        [Fact]
        public void LoadedPackagePlaysFromItsFirstCue()
        {
            var c = Main.frm_Caption;
            t.Show("CAPTIONWND");
            var pkg = Path.Combine(Path.GetTempPath(), "messageloop.mpf");
            try
            {
                t.Ui(() =>
                {
                    c.LoadOxk(PlaybackAndExportTests.Oxk("messageloop.oxk", ("一行", 0.2, 0.7, ""), ("二行", 0.7, 1.2, "")));
                    ((DataSet)CaptionWindowTests.FieldValue(c, "dataSet1")).WriteXml(pkg, XmlWriteMode.WriteSchema); // as 保存 writes the package
                    CaptionWindowTests.Click(c, "mnu_ProjectClear");
                    c.LoadPackage(pkg);
                });
                var played = t.Sent(() => CaptionWindowTests.Click(c, "cap_Start"), 1500).Where(x => (string)x["Method"] == "INPUT" && (string)x["Action"] == "DIRECT").Select(PlaybackAndExportTests.Oxk);
                Assert.Equal("一行", played.FirstOrDefault());
            }
            finally { t.Ui(() => { CaptionWindowTests.Click(c, "cap_Stop"); CaptionWindowTests.Click(c, "mnu_ProjectClear"); Main.mnu_Log_New_Click(null, null); }); }
        }
    }
}
