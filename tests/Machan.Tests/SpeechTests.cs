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

namespace Machan.Tests
{
    // Speech input/output, braille, screen readers and the voice desk, through the stand-ins of SAPI, the recognizer
    // control and the screen readers, as the main window starts them.
    public class SpeechTests : IClassFixture<MainProgramFixture>, IDisposable
    {
        readonly MainProgramFixture app;
        readonly ReceivedCommands received;
        readonly string spoken = Path.GetTempFileName(), reader = Path.GetTempFileName();
        Machan_MainWindow Main => app.Main;
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public SpeechTests(MainProgramFixture f)
        {
            app = f;
            Environment.SetEnvironmentVariable("SPEECHLIB_SPOKEN", spoken);
            Environment.SetEnvironmentVariable("SCREENREADER_OUT", reader);
            received = new ReceivedCommands(Main);
        }

        public void Dispose()
        {
            received.Dispose();
            app.Answer = null;
            File.Delete(spoken); File.Delete(reader);
            Ui(() => { Main.mnu_VI_None.PerformClick(); Main.mnu_VO_None.PerformClick(); Main.frm_InputWnd.mnu_BraillAssist.Checked = false; }); // the escorts turn braille assist on
        }

        void Ui(Action a) => app.OnUi(() => { a(); return 0; });
        static object FieldValue(object o, string n) => o.GetType().GetField(n, Any).GetValue(o);
        static bool Until(Func<bool> ok) { for (int i = 0; i < 100 && !ok(); i++) Thread.Sleep(100); return ok(); }
        string Read(string file) { Ui(() => { }); return File.ReadAllText(file); }
        void Send(params string[] kv)
        {
            var c = new JsonConverter();
            c.Item["AuthorID"] = c.Item["SenderID"] = Main.MyUserID;
            for (int i = 0; i < kv.Length; i += 2) c.Item[kv[i]] = kv[i + 1];
            Ui(() => Main.CommandRequest(c, 1));
        }
        // The voice control's grammar update, as its menu runs it, with the roll editor's first page holding text (one entry a
        // line, or its words).
        void Grammar(string text, bool lineUnit = true) => Ui(() =>
        {
            ((TabControl)FieldValue(Main.frm_RollEditWnd, "RollControl")).SelectedIndex = 0;
            ((Control)FieldValue(Main.frm_RollEditWnd, "RollText1")).Text = text;
            Main.frm_VoiceControl.mnu_VoiceControlDirect.Checked = false;
            Main.frm_RollEditWnd.UpdateDictationDictionary(lineUnit);
        });
        static void Click(object form, string button) => form.GetType().GetMethod(button + "_Click", Any).Invoke(form, new[] { FieldValue(form, button), EventArgs.Empty });
        bool Listed(string text) => Until(() => app.OnUi(() => Main.frm_VoiceControl.TextList.Items.Contains(text)));

        [Fact]
        public void SapiInputSendsDictationAndWordRuleResults()
        {
            Ui(() => { Main.mnu_CommLineSelect_Click(Main.mnu_Standalone, EventArgs.Empty); Main.mnu_VI_Windows.PerformClick(); });
            SpeechLib.SpInProcRecoContext.Hear("こんにちは");
            Assert.True(Listed("こんにちは"));
            SpeechLib.SpInProcRecoContext.Hear("またね");
            // Each phrase is a line of its own, not the replacement of the one before.
            Assert.True(Until(() => app.OnUi(() => Main.MachanData.Data_View.Values.Count(v => v.MsgData == "こんにちは" || v.MsgData == "またね") == 2)));
            lock (received.All) Assert.All(received.All.Where(g => (string)g["Mode"] == "VOICETEXT"), g => Assert.False(string.IsNullOrEmpty(g["MsgID"] as string)));
            Grammar("字幕\r\n<-雑音", false); // a note line of the roll ("<-") is not a rule word
            SpeechLib.SpInProcRecoContext.Hear("雑音");
            Assert.True(Until(() => app.OnUi(() => Main.frm_VoiceControl.PreviewText.Text == "雑音")));
            SpeechLib.SpInProcRecoContext.Hear("字幕");
            Assert.True(Listed("字幕"));
            Assert.DoesNotContain("雑音", app.OnUi(() => Main.frm_VoiceControl.TextList.Items.Cast<string>().ToList()));
        }

        [Fact]
        public void RecognizerControlInputTakesRuleWordsFromTheRoll()
        {
            Ui(() => { Main.mnu_VI_Windows.PerformClick(); Main.mnu_VI_Amivoice.PerformClick(); }); // from the SAPI input to the control
            Grammar("字幕");
            VInput6Ctrl.StandIn.Hear("じまく");
            Assert.True(Listed("字幕"));
            lock (received.All) Assert.DoesNotContain(received.All, g => (string)g["Method"] == "POPUP");
        }

        [Fact]
        public void SapiOutputSpeaksFinishedLinesAndNotices()
        {
            Ui(() => Main.mnu_VO_Windows.PerformClick());
            Send("Method", "INPUT", "Mode", "DATA", "Action", "FIN", "MsgID", Guid.NewGuid().ToString(), "MsgTxt", "読み上げ", "CR", "RETURN");
            Send("Method", "INPUT", "Mode", "FIX", "Action", "NEXT", "BraillSubData", "LASTDATA");
            Assert.True(Until(() => Read(spoken).Contains("読み上げ") && Read(spoken).Contains("一番最後の行です")), Read(spoken));
        }

        [Fact]
        public void EscortModesSendSpeechAndBrailleToTheScreenReaders()
        {
            app.Answer = f => { f.DialogResult = DialogResult.Yes; return true; };
            Ui(() => Main.mnu_EscortNVDA.PerformClick());
            Assert.True(Until(() => app.OnUi(() => Main.mnu_VO_NVDA.Checked && Main.mnu_PD_NVDA.Checked)));
            Send("Method", "INPUT", "Mode", "BRAILLE", "Action", "SET", "MsgTxt", "点字の行");
            Assert.True(Until(() => Read(reader).Contains("NVDA speak 点字の行") && Read(reader).Contains("NVDA braille 点字の行")), Read(reader));
            Ui(() => Main.mnu_EscortPCtalker.PerformClick());
            Assert.True(Until(() => app.OnUi(() => Main.mnu_VO_PCtalker.Checked && !Main.mnu_PD_NVDA.Checked)));
            Send("Method", "INPUT", "Mode", "FIX", "Action", "NEXT", "BraillSubData", "TOPDATA");
            Assert.True(Until(() => Read(reader).Contains("PC-Talker PCトーカー接続完了") && Read(reader).Contains("PC-Talker 一番古い行です")), Read(reader));
        }

        [Fact]
        public void PCtalkerNoticesNeedAWorkingReader()
        {
            var pc = new Machan_Output_Audio_PCtalker { MainWindow = Main };
            var fix = new JsonConverter();
            fix.Item["Method"] = "INPUT"; fix.Item["Mode"] = "FIX"; fix.Item["BraillSubData"] = "LASTDATA";
            pc.Machan_Comm_Recv(fix); // not started: nothing to speak with, and nothing thrown
        }

        [Fact]
        public void VoiceDeskFaderSwitchesItsUserAndFollowsTheStatus()
        {
            Send("Method", "INPUT", "Mode", "DATA", "Action", "FIN", "MsgID", Guid.NewGuid().ToString(), "MsgTxt", "話者", "CR", "RETURN");
            var desk = Main.frm_VoiceQue;
            app.Answer = f => { var s = ((Machan_VoiceSourceSel)f).VoiceSource; s.SelectedIndex = s.Items.Count - 1; f.DialogResult = DialogResult.OK; return true; };
            Ui(() => Click(desk, "F1_Sel"));
            Ui(() => Click(desk, "F1_Flip"));
            lock (received.All) Assert.Contains(received.All, g => (string)g["Method"] == "VOICE" && (string)g["Action"] == "SWITCH" && (string)g["Target"] == Main.MyUserID);
            Ui(() => desk.UpdateVoiceStatus(Main.MyUserID, "ON", "line"));
            Assert.Equal("ON", app.OnUi(() => ((Button)FieldValue(desk, "F1_Flip")).Text));
        }
    }
}
