using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Minovel;
using TelvaNia;
using Xunit;
using Xunit.Abstractions;

namespace Machan.Tests
{
    public class PlaybackAndExportTests : IClassFixture<MainProgramFixture>, IDisposable
    {
        readonly MainProgramFixture app;
        readonly ITestOutputHelper o;
        public PlaybackAndExportTests(MainProgramFixture f, ITestOutputHelper o)
        {
            app = f; this.o = o;
            // The start-up registration dialog comes after the main window shows: begin once none has been open for a second.
            for (int i = 0, calm = 0; i < 150 && calm < 10; i++) { Thread.Sleep(100); calm = Ui(() => Application.OpenForms.Cast<Form>().Any(x => x.Modal)) ? 0 : calm + 1; }
        }
        public void Dispose() => app.Answer = null;
        Machan_MainWindow Main => app.Main;
        void Ui(Action a) => app.OnUi(() => { a(); return 0; });
        T Ui<T>(Func<T> f) => app.OnUi(f);
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        static T FieldValue<T>(object o, string n) => (T)o.GetType().GetField(n, Any).GetValue(o);
        void Click(object o, string n) => Ui(() => FieldValue<ToolStripItem>(o, n).PerformClick());
        void Call(object o, string n, params object[] a) => Ui(() => o.GetType().GetMethod(n, Any).Invoke(o, a));
        static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "playback")).FullName;

        // The commands CommandRequest receives (it logs each one), read from the trace while act runs and waitMs after.
        List<Dictionary<string, object>> Sent(Action act, int waitMs = 0)
        {
            var got = new List<Dictionary<string, object>>();
            MachanFunction.LogData_Attach h = (s, e) =>
            {
                var p = e.Message[0].Split('\t');
                if (p.Length > 1 && (p[1] == "ERROR" || p[1] == "FATAL")) o.WriteLine(string.Join("|", e.Message));
                if (p.Length > 4 && p[2] == "CommandRequest" && p[3] == "受" && p[4].StartsWith("{"))
                    lock (got) { var j = new JsonConverter(); j.Text = p[4]; j.DivideTransact_Message(); got.Add((Dictionary<string, object>)j.Item); }
            };
            Main.cls_Function.OnTranceAttach += h;
            try { Ui(act); Thread.Sleep(waitMs); Ui(() => { }); }
            finally { Main.cls_Function.OnTranceAttach -= h; }
            lock (got) return got.ToList();
        }
        void Show(string target) { var c = new JsonConverter(); c.Item["Method"] = "SHOWWND"; c.Item["Target"] = target; app.OnUi(() => Main.CommandRequest(c, 1)); }
        JsonConverter Line(string text)
        {
            var c = new JsonConverter();
            foreach (var kv in new Dictionary<string, object> { ["Method"] = "INPUT", ["Mode"] = "DATA", ["Action"] = "FIN", ["AuthorID"] = Main.MyUserID, ["SenderID"] = Main.MyUserID,
                ["MsgID"] = Guid.NewGuid().ToString(), ["MsgTxt"] = text, ["CR"] = "RETURN", ["DataRoute"] = "OUTER" }) c.Item[kv.Key] = kv.Value;
            return c;
        }

        // Mono's file dialog answered as a user would: the name typed, then its open/save button (an empty start folder
        // keeps Mono's thumbnail thread out of the way). Message boxes get Yes.
        void Answer(FileDialog d, string path)
        {
            d.InitialDirectory = Directory.CreateDirectory(Path.Combine(Dir, "empty")).FullName;
            app.Answer = f =>
            {
                if (f.GetType().Name == "MessageBoxForm") { f.DialogResult = DialogResult.Yes; return true; }
                if (d == null || f != FieldValue<Form>(d, "form")) return false;
                var fd = typeof(FileDialog);
                ((ComboBox)fd.GetField("fileNameComboBox", Any).GetValue(d)).Text = path;
                fd.GetMethod("OnClickOpenSaveButton", Any).Invoke(d, new object[] { null, EventArgs.Empty });
                d = null;
                return true;
            };
        }
        static FileDialog Dialog(object o, string n) => FieldValue<FileDialog>(o, n);
        static string Wav(double seconds)
        {
            var f = Path.Combine(Dir, "s.wav"); int n = (int)(8000 * seconds);
            using (var w = new BinaryWriter(File.Create(f)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + n); w.Write("WAVEfmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
                w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8); w.Write("data".ToCharArray()); w.Write(n); w.Write(new byte[n]);
            }
            return f;
        }
        static void Udp(string msg) { using (var u = new System.Net.Sockets.UdpClient()) u.Send(System.Text.Encoding.UTF8.GetBytes(msg), System.Text.Encoding.UTF8.GetByteCount(msg), "127.0.0.1", 20451); Thread.Sleep(300); }
        // The pixels of a cell, as the grid draws it, that differ from its background (none: the cell shows empty; Mono
        // leaves bound rows at the template height and draws no line of text that does not fit).
        static int Inked(DataGridView g, int col, int row)
        {
            var r = g.GetCellDisplayRectangle(col, row, false); r.Inflate(-2, -2);
            using (var b = new System.Drawing.Bitmap(g.Width, g.Height))
            {
                g.DrawToBitmap(b, new System.Drawing.Rectangle(0, 0, g.Width, g.Height));
                var bg = b.GetPixel(r.Left, r.Top); int n = 0;
                for (int x = r.Left; x < r.Right; x++) for (int y = r.Top; y < r.Bottom; y++) if (b.GetPixel(x, y) != bg) n++;
                return n;
            }
        }
        static IEnumerable<string> Texts(IEnumerable<Dictionary<string, object>> c) => c.Where(x => x.ContainsKey("PlaybackFlag") && (string)x["Method"] == "INPUT").Select(x => (string)x["MsgTxt"]);

        // Playback: records what the main window hands it, saves and reopens the log, replays it (all, or from a grid
        // row), follows an outside player over UDP 20451, links a sound file, and clears the display here and afar.
        [Fact]
        public void PlaybackRecordsSavesReopensAndReplays()
        {
            var p = Main.frm_Playback;
            Show("PLAYBACKWND");
            Assert.True(Ui(() => p.Visible));
            {
                Click(p, "cap_Rec"); Thread.Sleep(300);
                foreach (var t in new[] { "一行目", "二行目" }) { Ui(() => Main.CommandRequest(Line(t), 1)); Thread.Sleep(300); }
                Click(p, "cap_Stop");
                Assert.Equal(2, Ui(() => p.ProjectData.RowCount));
                Assert.DoesNotContain(0, Ui(() => new[] { Inked(p.ProjectData, 0, 0), Inked(p.ProjectData, 3, 0) })); // time, text shown

                var mpl = Path.Combine(Dir, "log.mpl"); File.Delete(mpl);
                Answer(Dialog(p, "saveLogFile"), mpl); Click(p, "mnu_SaveLog");
                Answer(Dialog(p, "opeLogFile"), mpl); Click(p, "mnu_OpenLog"); // asks to clear first: Yes
                Assert.Equal(2, Ui(() => p.ProjectData.RowCount));

                Assert.Equal(new[] { "一行目", "二行目" }, Texts(Sent(() => Click(p, "cap_Play"), 1500)));
                Click(p, "cap_Pause");
                Assert.False(Ui(() => FieldValue<System.Windows.Forms.Timer>(p, "TimeUpdate").Enabled));
                Click(p, "cap_Stop");
                Ui(() => p.Close()); Show("PLAYBACKWND"); // a user close only hides: shown again, it still sends
                Call(p, "ProjectData_CellClick", p.ProjectData, new DataGridViewCellEventArgs(0, 1));
                Assert.Equal(new[] { "二行目" }, Texts(Sent(() => Click(p, "cap_Play"), 1500)));

                Udp("STOP\n\n\n");
                Assert.False(Ui(() => FieldValue<System.Windows.Forms.Timer>(p, "TimeUpdate").Enabled));
                Udp("POS\n7\n\n");
                Assert.Equal(7, Ui(() => FieldValue<TrackBar>(p, "TimerEditSlide").Value));

                Answer(Dialog(p, "openSoundFile"), Wav(3)); Click(p, "mnu_OpenSound");
                Assert.Equal(3, Ui(() => FieldValue<TrackBar>(p, "TimerEditSlide").Maximum));

                Ui(() => { FieldValue<ToolStripMenuItem>(p, "mnu_ClearDispOtherMachine").Checked = true; Main.frm_Config.RemoteControlPassword.Text = "pw"; });
                Assert.Contains("@clear pw", Sent(() => Click(p, "mnu_DisplayClear"), 300).Select(c => c.ContainsKey("MsgTxt") ? c["MsgTxt"] : ""));

                var tlog = Path.Combine(Dir, "trace.log"); // the program's own trace log, as written so far
                using (var r = new FileStream(Path.Combine(Main.cls_Function.LogDir, Main.cls_Function.LogFilename), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var w = File.Create(tlog)) r.CopyTo(w);
                Answer(Dialog(p, "openFileDialog_Tlog"), tlog); Click(p, "mnu_LoadDebugLog");
                Assert.Contains("二行目", Ui(() => Main.RecordListIdx.Values.Select(v => v.Text).ToList()));
            }
        }

        internal static string Oxk(string name, params (string text, double start, double end, string title)[] cues)
        {
            var f = Path.Combine(Dir, name);
            File.WriteAllText(f, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><OxkData><TimeCode>NonDropFrames29_97</TimeCode><SubData>" + string.Concat(cues.Select((c, i) =>
                $"<SubLineData><Title>{c.title}</Title><Id>{i}</Id><Start>{c.start}</Start><End>{c.end}</End><Comment></Comment><Alignment>bottom</Alignment><Arrangement>head</Arrangement><Text>{c.text}</Text></SubLineData>"))
                + "</SubData></OxkData>");
            return f;
        }
        internal static string Oxk(Dictionary<string, object> c) => c.ContainsKey("oxk") && c["oxk"] is string j && j.Contains("Text") ? (string)Newtonsoft.Json.Linq.JObject.Parse(j)["Text"] : "";

        // Caption controller: opens an .oxk cue list (an .oxc is refused), plays it against the clock (each cue sent as
        // INPUT DATA DIRECT and cleared at its end), takes send/blank/back from peers' CAPTION commands, jumps to a scene,
        // and saves and reloads its package.
        [Fact]
        public void CaptionPlaysCueListAndAnswersPeers()
        {
            var c = Main.frm_Caption;
            Show("CAPTIONWND");
            var docked = Ui(() => c.DockState); // floated at a size that shows its rows, whatever the other tests left docked beside it
            Ui(() => c.Show(c.DockPanel, new System.Drawing.Rectangle(0, 0, 900, 500)));
            var oxk = Oxk("cues.oxk", ("一行", 0.2, 0.7, ""), ("二行", 0.7, 1.2, ""), ("三行", 5, 6, "場面"));
            try
            {
                var oxc = Oxk("x.oxc", ("秘", 0, 1, "")); Ui(() => c.LoadOxk(oxc));
                Assert.Equal(0, Ui(() => c.ProjectData.RowCount));
                Answer(Dialog(c, "openOxkFile"), oxk); Click(c, "mnu_OpenOxk");
                Assert.Equal(3, Ui(() => c.ProjectData.RowCount));
                Assert.DoesNotContain(0, Ui(() => new[] { Inked(c.ProjectData, 1, 0), Inked(c.ProjectData, 3, 0) })); // start time, text shown
                Assert.Contains("{$subtitle}", FieldValue<string>(c, "BaseHTMLData"));

                var played = Sent(() => Click(c, "cap_Start"), 1600).Where(x => (string)x["Method"] == "INPUT" && (string)x["Action"] == "DIRECT").Select(Oxk);
                Click(c, "cap_Stop");
                Assert.Equal(new[] { "一行", "", "二行", "" }, played);

                JsonConverter Peer(string mode) { var j = new JsonConverter(); j.Item["Method"] = "CAPTION"; j.Item["Mode"] = mode; j.Item["Target"] = "ALL"; return j; }
                Ui(() => c.ProjectData.CurrentCell = c.ProjectData.Rows[0].Cells[3]);
                var sent = Sent(() => { foreach (var m in new[] { "SEND", "SEND", "BACK", "BLANK" }) Main.CommandRequest(Peer(m), 1); }, 300)
                    .Where(x => (string)x["Method"] == "INPUT" && (string)x["Action"] == "DIRECT").Select(Oxk);
                Assert.Equal(new[] { "一行", "二行", "一行", "" }, sent);
                // With delete-on-expiry, the next hand-sent line deletes the shown one by the MsgID it was sent with.
                Ui(() => { FieldValue<ToolStripMenuItem>(c, "mnu_DelAtTimeUP").Checked = true; c.ProjectData.CurrentCell = c.ProjectData.Rows[0].Cells[3]; });
                var two = Sent(() => { c.mnu_SendLine_Click(null, null); c.mnu_SendLine_Click(null, null); }).Where(x => (string)x["Method"] == "INPUT").ToList();
                Ui(() => FieldValue<ToolStripMenuItem>(c, "mnu_DelAtTimeUP").Checked = false);
                var shown = two.First(x => (string)x["Action"] == "DIRECT");
                Assert.Equal(shown["MsgID"], two.Skip(two.IndexOf(shown)).First(x => (string)x["Action"] == "DEL")["MsgID"]);

                Ui(() => FieldValue<ComboBox>(c, "SceneSelect").SelectedIndex = 0);
                Assert.Equal(2, Ui(() => c.ProjectData.CurrentCell.RowIndex));

                var pkg = Path.Combine(Dir, "cues.mpf"); File.Delete(pkg);
                Answer(Dialog(c, "savePackageFile"), pkg); Click(c, "mnu_SavePackage");
                Click(c, "mnu_ProjectClear");
                Answer(Dialog(c, "openPackageFile"), pkg); Click(c, "mnu_LoadPackage");
                Assert.Equal(3, Ui(() => c.ProjectData.RowCount));
                Assert.Single(Ui(() => FieldValue<ComboBox>(c, "SceneSelect").Items.Count == 1 ? new[] { 1 } : new int[0]));
            }
            finally
            {
                Click(c, "mnu_ProjectClear"); Ui(() => Main.mnu_Log_New_Click(null, null)); // with no cues left, logs may be saved again
                Ui(() => c.DockState = docked);
            }
        }

        // Roll editor: edits a pane, sends the caret line, finds and replaces, mirrors a master's lines as a monitor
        // (slave), summarises through the summary service, and hands its text to the voice grammar.
        [Fact]
        public void RollEditorEditsSendsSyncsAndSummarises()
        {
            var r = Main.frm_RollEditWnd; var t = r.RollText1;
            Show("ROLLWND");
            // With a break after sentence ends, a line is sent broken after an end followed by one closing mark.
            Ui(() => { r.RollControl.SelectedIndex = 0; FieldValue<ToolStripMenuItem>(r, "mnu_Ret_Kuten").Checked = true; t.Text = "「はい。」次"; t.SetSelection(0, 0); });
            try { Assert.Equal("「はい。」" + Environment.NewLine + "次", Sent(() => r.mnu_SendLine_Click(null, null)).Single(x => (string)x["Action"] == "DIRECT")["MsgTxt"]); }
            finally { Ui(() => FieldValue<ToolStripMenuItem>(r, "mnu_Ret_Kuten").Checked = false); }
            Ui(() => { t.Text = "あいう\r\nえお"; t.SetSelection(0, 0); });
            var sent = Sent(() => { r.mnu_SendLine_Click(null, null); r.mnu_SendLine_Click(null, null); });
            Assert.Equal(new[] { "あいう", "えお" }, sent.Where(x => (string)x["Action"] == "DIRECT").Select(x => x["MsgTxt"]));

            Click(r, "mnu_Roll_SelAll"); Click(r, "mnu_Roll_Copy"); Click(r, "mnu_NewText");
            Assert.Equal("", Ui(() => t.Text));
            Click(r, "mnu_Roll_Paste"); Click(r, "mnu_Roll_SelAll"); Click(r, "mnu_Roll_Cut");
            Assert.Equal("", Ui(() => t.Text));
            Click(r, "mnu_Undo");
            Assert.Equal("あいう\r\nえお", Ui(() => t.Text));
            // In a rich-text pane (the fourth) Undo undoes that pane.
            var t4 = r.RollText4;
            Ui(() => { r.RollControl.SelectedIndex = 3; t4.Text = "かきく"; });
            Click(r, "mnu_Roll_SelAll"); Click(r, "mnu_Roll_Cut");
            Assert.Equal("", Ui(() => t4.Text));
            Click(r, "mnu_Undo");
            Assert.Equal("かきく", Ui(() => t4.Text));
            Ui(() => r.RollControl.SelectedIndex = 0);
            var txt = Path.Combine(Dir, "roll.txt"); File.Delete(txt);
            Answer(Dialog(r, "saveFileDialog1"), txt); Click(r, "mnu_SaveText");
            Click(r, "mnu_NewText");
            Answer(Dialog(r, "openFileDialog1"), txt); Click(r, "mnu_OpenText");
            Assert.Equal("あいう\r\nえお", Ui(() => t.Text).TrimEnd());

            var find = FieldValue<Form>(r, "FindDialog"); var repl = FieldValue<Form>(r, "ReplaceDialog");
            Ui(() => { t.SetSelection(0, 0); FieldValue<TextBox>(find, "SearchText").Text = "えお"; });
            Call(find, "FindNext_Click", null, EventArgs.Empty);
            Assert.Equal("えお", Ui(() => t.SelectedText));
            Ui(() => { FieldValue<TextBox>(repl, "SearchText").Text = "え"; FieldValue<TextBox>(repl, "ReplaceText").Text = "か"; t.SetSelection(0, 0); });
            Call(repl, "ReplaceAll_Click", null, EventArgs.Empty);
            Assert.Equal("あいう\r\nかお", Ui(() => t.Text).TrimEnd());

            Click(r, "mnu_MasterDocument");
            Assert.Equal("モニタ（親）", Ui(() => r.mnu_RecvStatus.Text));
            var sync = Sent(() => Click(r, "mnu_ResyncRequest"), 800).Where(x => (string)x["Method"] == "ROLLWND" && (string)x["Action"] != "SYNCREQEST").ToList();
            JsonConverter Peer(Dictionary<string, object> x) { var j = new JsonConverter(); foreach (var kv in x) j.Item[kv.Key] = kv.Value; j.Item["SenderID"] = "peer"; return j; }
            var master = new JsonConverter(); master.Item["Method"] = "ROLLWND"; master.Item["Mode"] = "MONITOR"; master.Item["Action"] = "SETMASTER"; master.Item["SenderID"] = "peer";
            Ui(() => Main.CommandRequest(master, 1)); Ui(() => { });
            Assert.True(Ui(() => r.mnu_OnMonitor.Checked && !r.mnu_MasterDocument.Checked && t.IsReadOnly));
            Ui(() => { foreach (var x in sync) Main.CommandRequest(Peer(x), 1); }); Ui(() => { });
            Assert.Equal("あいう\r\nかお", Ui(() => t.Text).TrimEnd());
            Click(r, "mnu_OnMonitor");

            var svc = new SummaryService.Service("http://127.0.0.1:40890/");
            var url = Minovel.Properties.Settings.Default.SummaryServiceURL_RollWnd;
            try
            {
                svc.Start();
                Minovel.Properties.Settings.Default.SummaryServiceURL_RollWnd = "http://127.0.0.1:40890/summarize";
                Ui(() => t.Text = "今日は晴れ。明日は雨が降る。今日は晴れて暖かい。");
                app.Answer = f => { if (!(f is Machan_SummrySet s)) return false; s.SummryLine.Text = "1"; FieldValue<Button>(s, "OkButton").PerformClick(); return true; };
                Click(r, "mnu_AutoSummry");
                var lines = Ui(() => t.Text).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(new[] { "《要約結果》", "今日は晴れ。" }, lines.Skip(lines.Length - 2));
            }
            finally { svc.Stop(); Minovel.Properties.Settings.Default.SummaryServiceURL_RollWnd = url; }

            Ui(() => r.UpdateDictationDictionary(false));
            Assert.Equal("今日は晴れ。明日は雨が降る。今日は晴れて暖かい。", Ui(() => Main.frm_VoiceControl.FllowLine.Text));
        }

        // File browser: lists the folder chosen and hands its files on: a text to a roll pane, a cue list to the caption
        // controller, a picture sent on as a drawing; the right-click menu follows the kind of file.
        [Fact]
        public void FileBrowserListsFolderAndHandsFilesOn()
        {
            var fl = Main.frm_FileList; var dir = Directory.CreateDirectory(Path.Combine(Dir, "files")).FullName;
            File.WriteAllText(Path.Combine(dir, "a.txt"), "原稿です");
            using (var b = new System.Drawing.Bitmap(4, 4)) b.Save(Path.Combine(dir, "b.png"));
            File.Copy(Oxk("c.oxk", ("字幕", 0, 1, "")), Path.Combine(dir, "c.oxk"), true);
            Show("FILELIST");
            fl.NowSelectDir = dir;
            app.Answer = f => { if (f.GetType().Name != "DialogForm") return false; f.DialogResult = DialogResult.OK; return true; };
            Click(fl, "mnu_Folder");
            var list = FieldValue<ListView>(fl, "FileList");
            Assert.Equal(new[] { "a.txt", "b.png", "c.oxk" }, Ui(() => list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(x => x).ToArray()));
            ContextMenuStrip Pick(string name) => Ui(() => { list.SelectedItems.Clear(); list.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true; return fl.ContextMenuStrip; });

            Assert.Same(FieldValue<ContextMenuStrip>(fl, "TextMenu"), Pick("a.txt"));
            Click(fl, "mnu_LoadTxt2"); Ui(() => { });
            Assert.Equal("原稿です", Ui(() => Main.frm_RollEditWnd.RollText2.Text));

            Assert.Same(FieldValue<ContextMenuStrip>(fl, "ImageMenu"), Pick("b.png"));
            var pict = Sent(() => Click(fl, "mnu_SendPict")).First(x => (string)x["Method"] == "HANDWRITE");
            Assert.Equal("SEND", pict["NextAction"]);
            Assert.NotEmpty((string)pict["StreamData"]);

            Assert.Same(FieldValue<ContextMenuStrip>(fl, "OxkMenu"), Pick("c.oxk"));
            try
            {
                Click(fl, "mnu_LoadOxk"); Ui(() => { });
                Assert.Equal(1, Ui(() => Main.frm_Caption.ProjectData.RowCount));
            }
            finally { Click(Main.frm_Caption, "mnu_ProjectClear"); Ui(() => Main.mnu_Log_New_Click(null, null)); }
        }

        // Network-speed window: pings the host its setting names (here this machine) and shows the lock cycle and the
        // room service's HTTP timings.
        [Fact]
        public void NetworkSpeedWindowPingsAndShowsTimings()
        {
            var w = Main.frm_PingForm; var target = Minovel.Properties.Settings.Default.PingTarget_PingForm;
            try
            {
                Minovel.Properties.Settings.Default.PingTarget_PingForm = "127.0.0.1";
                Show("PINGWND");
                string ping = ""; // the 6-second timer's tick is not waited for: a ping is sent now, and again once none is in flight (timer on)
                for (int i = 0; i < 100 && !ping.EndsWith(" ms"); i++)
                {
                    Ui(() => { if (i == 0 || FieldValue<System.Windows.Forms.Timer>(w, "PingTimer").Enabled) Call(w, "PingTimer_Tick", null, EventArgs.Empty); });
                    Thread.Sleep(100); ping = Ui(() => FieldValue<Label>(w, "lb_NetworkTimer").Text);
                }
                Assert.Matches(@"^\d+ ms$", ping);
                w.LockedCycleTime = 1500; UDTalk.UDTAsyncWebRequestStatus.httpCommTime = 800;
                Call(w, "LockTimer_Tick", null, EventArgs.Empty);
                Assert.Equal(new[] { "1500 ms", "800 ms" }, Ui(() => new[] { FieldValue<Label>(w, "lb_LockTimer").Text, FieldValue<Label>(w, "lb_QRTimer").Text }));
            }
            finally { Minovel.Properties.Settings.Default.PingTarget_PingForm = target; }
        }

        // Word and PDF export of the log: the text with ruby and a picture go to Word (the stand-in writes the document to
        // WORD_OUT_DIR); the PDF is made from HTML whose pictures come from the inner server, then encrypted.
        [Fact]
        public void LogExportsToWordWithRubyAndToEncryptedPdf()
        {
            var outDir = Directory.CreateDirectory(Path.Combine(Dir, "word")).FullName;
            foreach (var f in Directory.GetFiles(outDir)) File.Delete(f);
            Environment.SetEnvironmentVariable("WORD_OUT_DIR", outDir);
            Ui(() => Main.mnu_Log_New_Click(null, null));
            Ui(() => Main.CommandRequest(Line("東京に行く"), 1));
            var png = new MemoryStream(); using (var b = new System.Drawing.Bitmap(40, 24)) b.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            var pict = new JsonConverter();
            foreach (var kv in new Dictionary<string, object> { ["Method"] = "HANDWRITE", ["Mode"] = "DRAW", ["Action"] = "SEND", ["AuthorID"] = Main.MyUserID, ["SenderID"] = Main.MyUserID,
                ["MsgID"] = Guid.NewGuid().ToString(), ["CR"] = "RETURN", ["StreamData"] = Convert.ToBase64String(png.ToArray()) }) pict.Item[kv.Key] = kv.Value;
            Ui(() => Main.CommandRequest(pict, 1));

            Call(Main, "mnu_SaveWord_Click", null, EventArgs.Empty);
            var word = File.ReadAllText(Directory.GetFiles(outDir, "Word_Document*.txt").Single());
            Assert.Contains("｜東京《", word);
            Assert.Contains("[picture: ", word);

            var pdf = Path.Combine(Dir, "log.pdf"); File.Delete(pdf);
            Answer(Dialog(Main, "savePDF"), pdf); Call(Main, "mnu_SavePDF_Click", null, EventArgs.Empty);
            var r = new iTextSharp.text.pdf.PdfReader(pdf);
            Assert.True(r.IsEncrypted());
            Assert.Equal(1, r.NumberOfPages);
            Assert.Contains(Enumerable.Range(1, r.XrefSize - 1).Select(r.GetPdfObject), x => x is iTextSharp.text.pdf.PdfStream st // the picture, not a broken-image icon
                && iTextSharp.text.pdf.PdfName.Image.Equals(st.Get(iTextSharp.text.pdf.PdfName.Subtype)) && st.Get(iTextSharp.text.pdf.PdfName.Width).ToString() == "40");
        }
    }
}
