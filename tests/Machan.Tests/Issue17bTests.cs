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
using Xunit;

namespace Machan.Tests
{
    // Captioning as a user meets it (#17, items 6-8): the caption controller's and the playback's grids, speech input's
    // lines and the roll editor's note lines, through the windows and the SAPI stand-in as the main window starts them.
    public class Issue17bTests : IClassFixture<MainProgramFixture>, IDisposable
    {
        readonly MainProgramFixture app;
        Machan_MainWindow M => app.Main;
        public Issue17bTests(MainProgramFixture f)
        {
            app = f;
            // The start-up registration dialog comes after the main window shows: begin once none has been open for a second.
            for (int i = 0, calm = 0; i < 150 && calm < 10; i++) { Thread.Sleep(100); calm = Ui(() => Application.OpenForms.Cast<Form>().Any(x => x.Modal)) ? 0 : calm + 1; }
            Ui(() => { if (!M.mnu_Standalone.Checked) M.mnu_Standalone.PerformClick(); M.mnu_VI_Windows.PerformClick(); });
        }
        public void Dispose() => Ui(() => M.mnu_VI_None.PerformClick());

        void Ui(Action a) => app.OnUi(() => { a(); return 0; });
        T Ui<T>(Func<T> f) => app.OnUi(f);
        static bool Until(Func<bool> ok) { for (int i = 0; i < 100 && !ok(); i++) Thread.Sleep(100); return ok(); }
        void Show(string target) { var c = new JsonConverter(); c.Item["Method"] = "SHOWWND"; c.Item["Target"] = target; Ui(() => M.CommandRequest(c, 1)); }
        void Click(object o, string n) => Ui(() => ((ToolStripItem)o.GetType().GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o)).PerformClick());

        // The pixels of a cell, as the grid draws it, that differ from its background (none: the cell shows empty).
        static int Inked(DataGridView g, int col, int row)
        {
            var r = g.GetCellDisplayRectangle(col, row, false); r.Inflate(-2, -2);
            using (var b = new Bitmap(g.Width, g.Height))
            {
                g.DrawToBitmap(b, new Rectangle(0, 0, g.Width, g.Height));
                var bg = b.GetPixel(r.Left, r.Top); int n = 0;
                for (int x = r.Left; x < r.Right; x++) for (int y = r.Top; y < r.Bottom; y++) if (b.GetPixel(x, y) != bg) n++;
                return n;
            }
        }

        // Item 6: the rows of an opened cue list and of a recording show their times and texts (Mono leaves bound rows at the
        // template height and draws no line of text that does not fit).
        [Fact]
        public void CaptionAndPlaybackGridsShowTheirRows()
        {
            var c = M.frm_Caption; var p = M.frm_Playback;
            var oxk = Path.Combine(Path.GetTempPath(), "issue17b.oxk");
            File.WriteAllText(oxk, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><OxkData><TimeCode>NonDropFrames29_97</TimeCode><SubData><SubLineData><Title></Title><Id>0</Id>"
                + "<Start>0.2</Start><End>0.7</End><Comment></Comment><Alignment>bottom</Alignment><Arrangement>head</Arrangement><Text>一行目</Text></SubLineData></SubData></OxkData>");
            Show("CAPTIONWND");
            try
            {
                Ui(() => c.LoadOxk(oxk));
                Assert.DoesNotContain(0, Ui(() => new[] { Inked(c.ProjectData, 1, 0), Inked(c.ProjectData, 3, 0) })); // start time, text
            }
            finally { Click(c, "mnu_ProjectClear"); Ui(() => M.mnu_Log_New_Click(null, null)); } // with no cues left, logs may be saved again
            Show("PLAYBACKWND");
            Click(p, "cap_Rec");
            var line = new JsonConverter();
            foreach (var kv in new Dictionary<string, object> { ["Method"] = "INPUT", ["Mode"] = "DATA", ["Action"] = "FIN", ["AuthorID"] = M.MyUserID, ["SenderID"] = M.MyUserID,
                ["MsgID"] = Guid.NewGuid().ToString(), ["MsgTxt"] = "録音", ["CR"] = "RETURN", ["DataRoute"] = "OUTER" }) line.Item[kv.Key] = kv.Value;
            Ui(() => M.CommandRequest(line, 1));
            Click(p, "cap_Stop");
            Assert.DoesNotContain(0, Ui(() => new[] { Inked(p.ProjectData, 0, 0), Inked(p.ProjectData, 3, 0) })); // time, text
        }

        // Item 7: each phrase speech input recognises is a line of its own, not the replacement of the one before.
        [Fact]
        public void EachRecognisedPhraseIsItsOwnLine()
        {
            bool Stored(string t) => Until(() => Ui(() => M.MachanData.Data_View.Values.Any(v => v.MsgData == t)));
            SpeechLib.SpInProcRecoContext.Hear("一つ目の文");
            Assert.True(Stored("一つ目の文"));
            SpeechLib.SpInProcRecoContext.Hear("二つ目の文");
            Assert.True(Stored("二つ目の文"));
            Assert.True(Stored("一つ目の文"));
        }

        // Item 8: the words of the roll's note lines ("<-") are not in the word rule, so they are not recognised.
        [Fact]
        public void RollNoteLinesStayOutOfTheWordRule()
        {
            var r = M.frm_RollEditWnd;
            Ui(() => { r.RollControl.SelectedIndex = 0; r.RollText1.Text = "字幕\r\n<-拍手"; M.frm_VoiceControl.mnu_VoiceControlDirect.Checked = false; r.UpdateDictationDictionary(false); });
            SpeechLib.SpInProcRecoContext.Hear("拍手");
            SpeechLib.SpInProcRecoContext.Hear("字幕");
            Assert.True(Until(() => Ui(() => M.frm_VoiceControl.TextList.Items.Contains("字幕"))));
            Assert.DoesNotContain("拍手", Ui(() => M.frm_VoiceControl.TextList.Items.Cast<string>().ToList()));
        }
    }
}
