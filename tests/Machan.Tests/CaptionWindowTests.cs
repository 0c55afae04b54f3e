using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Minovel;
using TelvaNia;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Machan.Tests
{
    // The captioner's windows as the main window creates them, driven through their own handlers, on the standalone line
    // (it hands the commands back as a peer would). What goes out is read from the trace CommandRequest writes for each command.
    public class CaptionWindowTests : IClassFixture<MainProgramFixture>
    {
        readonly MainProgramFixture app;
        Machan_MainWindow Main => app.Main;
        public CaptionWindowTests(MainProgramFixture f)
        {
            app = f;
            // Each test starts on an empty log (New without the question) with no line open.
            Ui(() => { if (!Main.mnu_Standalone.Checked) Main.mnu_Standalone.PerformClick(); Main.mnu_Log_New_Click(null, EventArgs.Empty); Main.MyInputID = ""; });
        }

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        internal static object FieldValue(object o, string n) => o.GetType().GetField(n, Any).GetValue(o);
        internal static void Click(object o, string n) => ((ToolStripItem)FieldValue(o, n)).PerformClick();
        internal static void Call(object o, string n, params object[] a) => o.GetType().GetMethod(n, Any).Invoke(o, a);
        internal void Ui(Action a) => app.OnUi(() => { a(); return 0; });
        internal T Ui<T>(Func<T> f) => app.OnUi(f);
        internal void Show(string target) => Ui(() => Main.CommandRequest(Cmd("SHOWWND", "Target", target), 1));
        static JsonConverter Cmd(string method, params object[] kv)
        {
            var c = new JsonConverter();
            c.Item["Method"] = method;
            for (int i = 0; i < kv.Length; i += 2) c.Item[(string)kv[i]] = kv[i + 1];
            return c;
        }
        static string Name(Dictionary<string, object> c) => string.Join(" ", new[] { "Method", "Mode", "Action" }.Where(c.ContainsKey).Select(k => c[k]));
        static Dictionary<string, object> Find(List<Dictionary<string, object>> got, string name) => got.First(c => Name(c) == name);

        // The commands CommandRequest takes while act runs on the UI thread (and waitMs after), and the errors it logs.
        internal List<Dictionary<string, object>> Sent(Action act, int waitMs = 0, List<string> errors = null)
        {
            var got = new List<Dictionary<string, object>>();
            MachanFunction.LogData_Attach h = (s, e) =>
            {
                var p = e.Message[0].Split('\t');
                lock (got)
                {
                    if (p.Length > 4 && p[2] == "CommandRequest" && p[3] == "受" && p[4].StartsWith("{")) got.Add(new JsonConverter { Text = p[4] }.Item);
                    if (p.Length > 3 && p[1] == "ERROR") errors?.Add(p[3]);
                }
            };
            Main.cls_Function.OnTranceAttach += h;
            try { Ui(act); if (waitMs > 0) { Thread.Sleep(waitMs); Ui(() => { }); } }
            finally { Main.cls_Function.OnTranceAttach -= h; }
            lock (got) return got.ToList();
        }

        // Answers the next modal dialog the UI thread opens, as the user would, before the fixture's closer sees it.
        internal void Answer(DialogResult r, Action<Form> fill = null)
        {
            int n = 0; Action a = null;
            a = () =>
            {
                var f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible && x.DialogResult == DialogResult.None);
                if (f != null) { fill?.Invoke(f); f.DialogResult = r; }
                else if (n++ < 500) Main.BeginInvoke(a);
            };
            Main.BeginInvoke(a);
        }

        internal string TypeAndEnter(string text, List<string> errors = null)
        {
            Show("INPUTWND");
            Sent(() => Main.frm_InputWnd.InputText.Text = text, 700, errors);
            var id = Main.MyInputID;
            Sent(() => ((Button)Main.frm_InputWnd.AcceptButton).PerformClick(), 300, errors);
            return id;
        }

        [Fact]
        public void InputWindowMonitorsTypingThenConfirmsTheLine()
        {
            var w = Main.frm_InputWnd;
            Show("INPUTWND");
            var got = Sent(() => w.InputText.Text = "きょうは晴れ", 700);
            Assert.Equal("きょうは晴れ", Find(got, "INPUT DATA SET")["MsgTxt"]);
            var id = Main.MyInputID;
            got = Sent(() => ((Button)w.AcceptButton).PerformClick(), 300);
            Assert.Equal(id, Find(got, "INPUT DATA FIN")["MsgID"]);
            Assert.Contains(got, c => Name(c) == "INPUT DATA NEXT");
            Assert.Equal("", Main.MyInputID);
            Assert.Equal("きょうは晴れ", Ui(() => Main.cls_DS.DataSearch_View(Main.MachanData, id).MsgData));
            // Line break on a sentence end: after one closing bracket that follows it, both while typing and on Enter.
            var kuten = (ToolStripMenuItem)FieldValue(w, "mnu_Ret_Kuten");
            try
            {
                got = Sent(() => { kuten.Checked = true; w.InputText.Text = "「はい。」次"; }, 700);
                Assert.Equal("「はい。」\r\n次", Find(got, "INPUT DATA SET")["MsgTxt"]);
                got = Sent(() => ((Button)w.AcceptButton).PerformClick(), 300);
                Assert.Equal("「はい。」\r\n次", Find(got, "INPUT DATA FIN")["MsgTxt"]);
            }
            finally { Ui(() => kuten.Checked = false); }
            // The talker mark and the brackets go in front of / around the text.
            Ui(() => { w.InputText.Text = "はい"; Click(w, "mnu_ChangeTalkerMark"); w.InputText.SelectAll(); Click(w, "mnu_Kakko"); });
            Assert.Equal("「／はい」", Ui(() => w.InputText.Text));
            // Fix-sending mode: the live text goes out as MONITOR; Escape then fixes the line.
            Ui(() => Click(w, "mnu_ViewLine5"));
            try
            {
                got = Sent(() => { w.mnu_FixSending.PerformClick(); w.InputText.Text += "。"; }, 700);
                Assert.Equal("「／はい」。", Find(got, "INPUT DATA MONITOR")["MsgTxt"]);
                got = Sent(() => w.InputText_KeyDown(w.InputText, new KeyEventArgs(Keys.Escape)), 300);
                Assert.Equal("「／はい」。", Find(got, "INPUT DATA FIN")["MsgTxt"]);
                // In this mode the partner can be released.
                got = Sent(() => { w.PartnerID = "partner-1"; Click(w, "mnu_PartnerUnselect"); });
                Assert.Equal("partner-1", Find(got, "INPUT PARTNER RESET")["AuthorID"]);
            }
            finally { Ui(() => w.mnu_FixSending.Checked = false); }
            // The line count picked before fix-sending mode is back in the near view once the mode ends.
            try
            {
                Ui(() => w.mnu_ShowNearView.Checked = true);
                Assert.Equal(5, Ui(() => Main.InputFwdRevLineCount));
            }
            finally { Ui(() => w.mnu_ShowNearView.Checked = false); }
            // Opened for a fix while waiting for the lock, from a worker thread: the lock-wait state shows.
            try
            {
                System.Threading.Tasks.Task.Run(() => w.EnableInputEdit(true, false, true)).Wait();
                Assert.Equal("先行修正中", Ui(() => w.TextInputMode.Text));
                Assert.True(Ui(() => w.FirstEditMode));
            }
            finally { Ui(() => w.EnableInputEdit(false)); }
        }

        [Fact]
        public void RubyMarkupAndMeCabReadingsWithTheFixDictionary()
        {
            var w = Main.frm_InputWnd;
            Show("INPUTWND");
            // Extended ruby: the selected word becomes ◤word|◢ with the caret where the reading is typed.
            Sent(() => { w.InputText.Text = "漢字"; w.InputText.SelectAll(); ((ToolStripMenuItem)FieldValue(w, "mnu_RubiExt")).Checked = true; Click(w, "mnu_Rubi"); w.InputText.SelectedText = "かんじ"; }, 700);
            Ui(() => ((ToolStripMenuItem)FieldValue(w, "mnu_RubiExt")).Checked = false);
            Assert.Equal("◤漢字|かんじ◢", Ui(() => w.InputText.Text));
            var echo = Sent(() => ((Button)w.AcceptButton).PerformClick(), 300).First(c => Name(c) == "INPUT DATA FIN" && c.ContainsKey("Kana"));
            Assert.Equal("漢字", echo["MsgTxt"]);
            Assert.Equal("かんじ", echo["Kana"]);
            Assert.Contains("\"spokenForm\":\"かんじ\"", (string)echo["Morpheme"]);
            Assert.Equal("きょうはとうきょうへいきます", Ui(() => Main.MakeMecabMorph("今日は東京へ行きます").KanaData));
            var fix = (DataGridView)FieldValue(Main.frm_MecabResultFix, "FixList");
            try
            {
                Ui(() => { fix.Rows.Add("今日", "キョウ", "こんにち"); Click(Main.frm_MecabResultFix, "mnu_Commit"); });
                Assert.Equal("こんにちはとうきょうへいきます", Ui(() => Main.MakeMecabMorph("今日は東京へ行きます").KanaData));
                // Analysing a sentence in the tool box lists each word with its reading, as hiragana.
                Ui(() => { ((ToolStripTextBox)FieldValue(Main.frm_MecabResultFix, "mnu_AnalyzeText")).Text = "東京へ"; Click(Main.frm_MecabResultFix, "mnu_Analyze"); });
                Assert.Equal("とうきょう", Ui(() => fix.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "東京").Cells[1].Value));
            }
            finally { Ui(() => { fix.Rows.Clear(); Click(Main.frm_MecabResultFix, "mnu_Commit"); }); }
        }

        [Fact]
        public void DisplayWindowSendsCaptionsAndSettingsWithoutAPage()
        {
            var d = Main.frm_DisplayWnd;
            Assert.Null(Ui(() => d.webBrowser1.Document)); // no browser engine here
            var errors = new List<string>();
            TypeAndEnter("表示する行", errors); // each step of the line goes to the page's MessageFwdTransact, which is not there
            Assert.Empty(errors);
            var got = Sent(() => { Click(d, "mnu_Tategaki"); Click(d, "mnu_Fuchi"); }, 0, errors);
            Assert.Equal(new[] { "VERTICAL", "ON" }, got.Select(c => c["Mode"]));
            try
            {
                // Spacing through the input dialog: the value lands in the settings and the whole batch goes out again.
                got = Sent(() => { Answer(DialogResult.OK, f => ((Machan_MessageDlg)f).Value = "2.5"); Click(d, "mnu_LineStep"); }, 400, errors);
                Assert.Equal(2.5m, Ui(() => Main.frm_Config.DispLineSpaceS.Value));
                Assert.Equal(2.5, Convert.ToDouble(Find(got, "DISPLAY SPACE")["Y1"]));
                // A value above the control's maximum is held at the maximum.
                Sent(() => { Answer(DialogResult.OK, f => ((Machan_MessageDlg)f).Value = "11"); Click(d, "mnu_LineStep"); }, 400, errors);
                Assert.Equal(10m, Ui(() => Main.frm_Config.DispLineSpaceS.Value));
                // Frameless: the first click undocks, the second drops the frame (no user32 here); docking brings it back.
                Ui(() => { Click(d, "mnu_DisableWindowFrame"); Click(d, "mnu_DisableWindowFrame"); });
                Assert.Equal(FormBorderStyle.None, Ui(() => d.FormBorderStyle));
                Assert.True(Ui(() => d.TopLevel));
                // Scrolling needs the page; without one the menu does nothing.
                Ui(() => { Click(Main, "mnu_Up_Line"); Click(Main, "mnu_Down_Page"); Click(d, "mnu_Reload"); });
            }
            finally
            {
                Ui(() => { Click(d, "mnu_Tategaki"); Click(d, "mnu_Fuchi"); Main.frm_Config.DispLineSpaceS.Value = 1.2m; d.mnu_Docking_Click(null, null); });
            }
            Ui(() => { });
            Assert.Equal(DockState.Document, Ui(() => d.DockState));
            Assert.Empty(errors);
        }

        [Fact]
        public void AlertIsPostedReplacedAndDeletedWithEscapeTwice()
        {
            var a = Main.frm_Alert;
            Show("ALERTWND");
            var text = (TextBox)FieldValue(a, "InputText");
            var got = Sent(() => { text.Text = "休憩です"; ((Button)a.AcceptButton).PerformClick(); });
            var first = (string)Find(got, "ALERT DATA FIN")["MsgID"];
            Assert.Equal("休憩です", Ui(() => Main.cls_DS.DataSearch_View(Main.MachanDataAlert, first).MsgData));
            got = Sent(() => ((Button)a.AcceptButton).PerformClick());
            Assert.Equal(first, got.First()["MsgID"]);
            Assert.Equal("ALERT DATA DEL", Name(got.First()));
            var second = Main.MyAlertID;
            got = Sent(() => { var k = new KeyEventArgs(Keys.Escape); Call(a, "InputText_KeyDown", null, k); Call(a, "InputText_KeyDown", null, k); });
            Assert.Equal("", Ui(() => text.Text));
            Assert.Equal(second, Find(got, "ALERT DATA DEL")["MsgID"]);
            Assert.Null(Ui(() => Main.cls_DS.DataSearch_View(Main.MachanDataAlert, second)));
        }

        [Fact]
        public void CorrectionListFollowsCaptionsAndOpensAClickedLine()
        {
            Show("RESPEAKCORRECTWND");
            Show("WORDSENSEWND");
            var id = TypeAndEnter("東京駅へ行く");
            var r = Main.frm_RespeakCorrect;
            var grid = (DataGridView)FieldValue(r, "DataList2");
            var row = Ui(() => grid.Rows.Cast<DataGridViewRow>().Single(x => (string)x.Cells["rw_ID"].Value == id).Index);
            Assert.Equal("東京駅へ行く", Ui(() => grid.Rows[row].Cells["rw_Text"].Value));
            var got = Sent(() => { grid.ClearSelection(); grid.Rows[row].Selected = true; Call(r, "DataList2_CellClick", grid, new DataGridViewCellEventArgs(1, row)); }, 500);
            var start = Find(got, "INPUT FIX START");
            Assert.Equal("CORRECTWND", start["Target"]);
            Assert.Equal(id, start["MsgID"]);
            Assert.Equal("東京駅へ行く", Ui(() => Main.frm_InputWnd.InputText.Text));
            Assert.True(Main.frm_InputWnd.isReeditMode);
            Assert.Equal(new[] { "東京駅" }, Ui(() => Main.frm_WordSenseWnd.WordList.Items.Cast<string>().ToArray())); // its nouns
            Sent(() => Main.frm_InputWnd.InputText_KeyDown(Main.frm_InputWnd.InputText, new KeyEventArgs(Keys.Escape)), 300);
            // The braille view shows the text column only.
            try
            {
                Ui(() => Click(r, "mnu_BraillView"));
                Assert.Equal(new[] { "rw_Text" }, Ui(() => grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name).ToArray()));
            }
            finally { Ui(() => Click(r, "mnu_BraillView")); }
        }

        [Fact]
        public void HandwritingSendsStrokesAndThePictureAndShowsALoadedOne()
        {
            var t = Main.frm_Tegaki;
            Show("HANDWRITEWND");
            var got = Sent(() =>
            {
                Call(t, "HandwriteArea_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 6, 0));
                Call(t, "HandwriteArea_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, 30, 40, 0));
                t.mnu_Send_Click(FieldValue(t, "mnu_Send"), EventArgs.Empty);
            });
            var line = got.Last(c => Name(c) == "HANDWRITE DRAW LINE");
            Assert.Equal(new long[] { 5, 6, 30, 40 }, new[] { "X1", "Y1", "X2", "Y2" }.Select(k => Convert.ToInt64(line[k])));
            var send = Find(got, "HANDWRITE DRAW SEND");
            var png = Convert.FromBase64String((string)send["StreamData"]);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
            var stored = Ui(() => Main.cls_DS.DataSearch_View(Main.MachanData, (string)send["MsgID"]));
            Assert.Equal("PICT", stored.MsgType);
            // A picture handed on (a peer's, or a file) is shown in the pad.
            var file = Path.Combine(Path.GetTempPath(), "captionwnd-pict.png");
            using (var b = new Bitmap(40, 30)) b.Save(file);
            Ui(() => Main.CommandRequest(Cmd("HANDWRITE", "Mode", "DRAW", "Action", "LOAD", "Filename", file, "SenderID", Main.MyUserID, "MsgID", ""), 1));
            Assert.Equal(new Size(40, 30), Ui(() => ((PictureBox)FieldValue(t, "HandwriteArea")).Image.Size));
            Assert.NotEqual("", Main.DrawPictID);
            Ui(() => Click(t, "mnu_Clear"));
            Assert.Equal("", Main.DrawPictID);
        }

        [Fact]
        public void WordListPhrasesGoIntoTheInputAndAlertWindows()
        {
            Show("WORDLISTWND");
            var wl = Main.frm_WordList;
            Ui(() =>
            {
                ((DataGridView)FieldValue(wl, "WordList_Fkey")).Rows[2].Cells["KeyValue1"].Value = "〔拍手〕";
                ((DataGridView)FieldValue(wl, "WordList_Shift")).Rows[3].Cells["KeyValue2"].Value = "〔笑い〕";
            });
            var w = Main.frm_InputWnd;
            Show("INPUTWND");
            Ui(() =>
            {
                w.InputText.Text = "A"; w.InputText.SelectionStart = 1;
                w.InputText_KeyDown(w.InputText, new KeyEventArgs(Keys.F3));
                w.InputText_KeyDown(w.InputText, new KeyEventArgs(Keys.F4 | Keys.Shift));
            });
            Assert.Equal("A〔拍手〕〔笑い〕", Ui(() => w.InputText.Text));
            Sent(() => w.InputText_KeyDown(w.InputText, new KeyEventArgs(Keys.Escape)), 300);
            var text = (TextBox)FieldValue(Main.frm_Alert, "InputText");
            Ui(() => { text.Text = ""; Call(Main.frm_Alert, "InputText_KeyDown", text, new KeyEventArgs(Keys.F3)); });
            Assert.Equal("〔拍手〕", Ui(() => text.Text));
        }

        [Fact]
        public void PartnerListLoadsItsWrapSettingAndTogglesColumns()
        {
            var p = Main.frm_PartnerWnd;
            Show("PARTNERWND");
            var list = (DataGridView)FieldValue(p, "InputList");
            var s = Minovel.Properties.Settings.Default;
            bool wrap = s.mnu_InputListWordrap_InputWnd, status = s.mnu_View_Status_PartnerWnd;
            try
            {
                foreach (var want in new[] { true, true, false, false })
                {
                    s.mnu_InputListWordrap_InputWnd = want;
                    Ui(() => p.Setting_Load());
                    Assert.Equal(want ? DataGridViewTriState.True : DataGridViewTriState.False, Ui(() => list.DefaultCellStyle.WrapMode));
                    Assert.Equal(want, s.mnu_InputListWordrap_InputWnd);
                }
                s.mnu_View_Status_PartnerWnd = false;
                Ui(() => p.Setting_Load());
                Assert.False(Ui(() => list.Columns[0].Visible));
                Assert.True(Ui(() => list.Columns[1].Visible));
            }
            finally { s.mnu_InputListWordrap_InputWnd = wrap; s.mnu_View_Status_PartnerWnd = status; Ui(() => p.Setting_Load()); }
            // Three members join; clicks on their rows (a member with no message, a swap whose first row left meanwhile).
            var ids = new[] { "pa", "pb", "pc" }.Select(x => x + Guid.NewGuid().ToString("N")).ToArray();
            Action<string, string> regist = (mode, id) => Ui(() => Main.CommandRequest(Cmd("REGIST", "Mode", mode, "Target", "USER", "AuthorID", id, "SenderID", id, "AuthorName", id), 1));
            Func<string[]> rows = () => Ui(() => p.InputListDB.Select(r => r.AuthorID).ToArray());
            Action<int, int, MouseButtons> click = (col, row, b) => Ui(() => Call(p, "InputList_CellMouseClick", list, new DataGridViewCellMouseEventArgs(col, row, 0, 0, new MouseEventArgs(b, 1, 0, 0, 0))));
            foreach (var id in ids) regist("JOIN", id);
            for (int i = 0; i < 100 && rows().Intersect(ids).Count() < 3; i++) Thread.Sleep(50);
            click(3, Array.IndexOf(rows(), ids[0]), MouseButtons.Middle);   // nothing to copy
            click(1, rows().Length - 1, MouseButtons.Left);
            regist("BYE", ids[2]);
            for (int i = 0; i < 100 && rows().Contains(ids[2]); i++) Thread.Sleep(50);
            click(1, 0, MouseButtons.Left);                                 // its row is gone: no swap
            var before = rows();
            click(1, before.Length - 2, MouseButtons.Left);
            click(1, before.Length - 1, MouseButtons.Left);
            Assert.Equal(new[] { ids[1], ids[0] }, rows().Skip(before.Length - 2));
            foreach (var id in ids.Take(2)) regist("BYE", id);
        }

        [Fact]
        public void DataManagerReloadShowsTheThreeStores()
        {
            var id = TypeAndEnter("記録する行");
            Show("DEBUGWND");
            var dm = Main.frm_DataManageWnd;
            Ui(() => Click(dm, "ReloadData"));
            Ui(() => { });
            string[] Col(string grid, string col) => Ui(() => ((DataGridView)FieldValue(dm, grid)).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[col].Value)).ToArray());
            Assert.Contains("記録する行", Col("CaptionData", "MsgData"));
            Assert.Contains(Main.MyUserID, Col("AuthorList", "ID"));
            Assert.Contains(Main.MyUserID, Col("InputMonList", "AuthorID2"));
        }

        [Fact]
        public void SmallWindowsShowWhatTheyAreHanded()
        {
            TypeAndEnter("一行表示");
            Ui(() => Main.CommandRequest(Cmd("SHOWWND", "Target", "TEROPLINE"), 1));
            Ui(() => { });
            Assert.Equal("一行表示", Ui(() => ((Label)FieldValue(Main.frm_OnelineShow, "LineText")).Text));
            Show("TRACEWND");
            Ui(() => Main.frm_TraceLogWnd.DockState = DockState.DockBottom); // pinned open (auto-hide shows it only while pointed at)
            Sent(() => Main.cls_Function.LogRecoder("CaptionWindow", "INFO", "トレース行"), 300);
            Assert.Contains(Ui(() => Main.frm_TraceLogWnd.LogList.Items.Cast<string>().ToList()), l => l.Contains("トレース行"));
            Show("SUBDISPLAYWND");
            Thread.Sleep(1500);
            Assert.Contains("一行表示", Ui(() => ((Control)FieldValue(Main.frm_SubDisplayWnd, "DisplayText")).Text));
            var file = Path.Combine(Path.GetTempPath(), "captionwnd-preview.txt");
            File.WriteAllText(file, "プレビュー本文");
            Ui(() => Main.CommandRequest(Cmd("PREVIEW", "Mode", "FILE", "Action", "LOAD", "Filename", file), 1));
            Ui(() => { });
            Assert.Equal("プレビュー本文", Ui(() => ((Control)FieldValue(Main.frm_PreviewWnd, "PreviewText")).Text));
            Show("SCRIPTWND");
            var got = Sent(() => { ((Control)FieldValue(Main.frm_ScriptWnd, "ScriptText")).Text = "// 例\n{\"Method\":\"LOG\",\"MsgTxt\":\"台本\"}"; Click(Main.frm_ScriptWnd, "mnu_Run"); });
            Assert.Equal("台本", Find(got, "LOG")["MsgTxt"]);
        }

        [Fact]
        public void CaptionLogIsSavedRefusedWhenProtectedClearedAndOpened()
        {
            TypeAndEnter("保存する行");
            var file = Path.Combine(Path.GetTempPath(), "captionwnd-log.txt");
            File.Delete(file);
            Ui(() => { Main.LoadedFilename = file; Call(Main, "mnu_Log_Save_Click", null, EventArgs.Empty); });
            Assert.Contains("保存する行", File.ReadAllLines(file, System.Text.Encoding.UTF8));
            File.Delete(file);
            try
            {
                Ui(() => { Main.frm_Caption.AllowDataSave = false; Answer(DialogResult.OK); Call(Main, "mnu_Log_Save_Click", null, EventArgs.Empty); });
                Assert.False(File.Exists(file));
            }
            finally { Ui(() => Main.frm_Caption.AllowDataSave = true); }
            // New asks whether to save first (No: just clear), then Open reads the file one caption a line.
            Ui(() => { Answer(DialogResult.No); Main.mnu_Log_New_Click(Main.mnu_CloseApp, EventArgs.Empty); });
            Assert.Empty(Main.MachanData.Data_View);
            File.WriteAllLines(file, new[] { "一行目", "二行目" });
            Ui(() => ((FileDialog)FieldValue(Main, "openLog")).FileName = file);
            Sent(() => { Answer(DialogResult.OK, f => f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick()); Call(Main, "mnu_Log_Open_Click", null, EventArgs.Empty); }, 1000);
            Assert.Equal(new[] { "一行目", "二行目" }, Ui(() => Main.MachanData.Data_View.Values.Select(v => v.MsgData).ToArray()));
            Assert.Equal(file, Main.LoadedFilename);
        }

        [Fact]
        public void OperationModesViewOnlyLogPauseTeamTimerAndCleanup()
        {
            var s = Minovel.Properties.Settings.Default;
            try
            {
                Ui(() => Main.mnu_DM_YHA.PerformClick());
                Assert.Equal(1, s.mnu_DMmode);
                Assert.True(Ui(() => Main.frm_InputWnd.mnu_FixSending.Checked));
                Ui(() => Main.mnu_DM_Full.PerformClick());
                Assert.Equal(0, s.mnu_DMmode);
                Assert.True(Ui(() => Main.mnu_Machan20.Available));
            }
            finally { Ui(() => { Main.mnu_DM_Begin.PerformClick(); Main.frm_InputWnd.mnu_FixSending.Checked = false; Main.mnu_Standalone.PerformClick(); }); }
            Assert.Equal(2, s.mnu_DMmode);
            Assert.False(Ui(() => Main.mnu_Machan20.Available));
            var got = Sent(() => Main.mnu_ViewMode.PerformClick());
            Ui(() => Main.mnu_ViewMode.PerformClick());
            Assert.Contains(got, c => Name(c) == "INPUT DATA NEXT");
            var log = Path.Combine(Main.Log_Path, Main.cls_Function.LogFilename);
            try
            {
                Ui(() => Main.mnu_LogPause.PerformClick());
                var before = new FileInfo(log).Length;
                Ui(() => Main.CommandRequest(Cmd("LOG", "MsgTxt", "止めた間"), 1));
                Assert.Equal(before, new FileInfo(log).Length);
            }
            finally { Ui(() => Main.mnu_LogPause.PerformClick()); }
            Ui(() => Main.CommandRequest(Cmd("INPUT", "Mode", "DATA", "Action", "TIMER", "MsgTxt", "残り 04:59", "SenderID", "peer-1", "AuthorID", "peer-1", "MsgID", "", "DataRoute", "OUTER", "ChainNG", "YES"), 2));
            Assert.Equal("残り 04:59", Ui(() => Main.TeamRemainTime.Text));
            var old = Path.Combine(Main.Log_Path, "old.log");
            File.WriteAllText(old, "x");
            Ui(() => { Answer(DialogResult.Yes); Answer(DialogResult.OK); Main.mnu_Cleanup.PerformClick(); });
            Assert.False(File.Exists(old));
        }
    }

    // Exit ends the program, so it runs on a main program of its own.
    public class ProgramExitTests : IClassFixture<ProgramExitTests.Program>
    {
        public class Program : MainProgramFixture, IDisposable
        {
            void IDisposable.Dispose() { if (Application.OpenForms.Cast<Form>().Contains(Main)) Dispose(); }
        }
        readonly Program app;
        public ProgramExitTests(Program f) { app = f; }

        [Fact]
        public void ExitAsksToSaveTheLogThenWritesTheRegistryAndStopsTheLine()
        {
            var t = new CaptionWindowTests(app);
            var Main = app.Main;
            t.Ui(() => { Main.frm_InputWnd.InputText.Text = "終了前の行"; ((Button)Main.frm_InputWnd.AcceptButton).PerformClick(); });
            t.Ui(() => { t.Answer(DialogResult.Cancel); CaptionWindowTests.Click(Main, "mnu_CloseApp"); });
            Assert.True(app.OnUi(() => Main.Visible)); // cancelled at the question: the log stays and so does the program
            Assert.NotEmpty(Main.MachanData.Data_View);
            t.Ui(() => Main.mnu_Machan30.PerformClick());
            t.Ui(() => { t.Answer(DialogResult.No); CaptionWindowTests.Click(Main, "mnu_CloseApp"); });
            bool Open() => Application.OpenForms.Cast<Form>().Contains(Main);
            for (int i = 0; i < 100 && Open(); i++) Thread.Sleep(50);
            Assert.False(Open()); // the program has ended
            Assert.True(!Main.mnu_Machan30.Checked && Main.mnu_Standalone.Checked); // the line in use is stopped
            using (var k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Machan"))
            {
                Assert.Equal(Main.MyUserID, k.GetValue("app_guid"));
                Assert.Equal(Minovel.Properties.Settings.Default.mnu_DMmode, k.GetValue("OperationMode"));
            }
        }
    }
}
