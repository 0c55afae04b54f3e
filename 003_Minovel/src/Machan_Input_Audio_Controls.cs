using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TelvaNia;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
    /// <summary>
    /// What speech input recognised (INPUT VOICETEXT): the hypothesis in PreviewText, each recognised phrase in TextList, sent on as
    /// the current input line, and in FllowLine the script line the phrase was found in. The recognition grammar is built from the
    /// script editor's page (word mode) or is free dictation (mnu_VoiceControlDirect).
    /// </summary>
    public partial class Machan_Input_Audio_Controls : DockContent
    {
        readonly Machan_MainWindow MainWindow;
        readonly Machan_RollEditWnd RollEditWnd;
        List<string> ComparedLines = new List<string>();
        int FollowIndex;

        public Machan_Input_Audio_Controls(Machan_MainWindow tMainWindow, Machan_RollEditWnd tRollEditWnd)
        {
            MainWindow = tMainWindow;
            RollEditWnd = tRollEditWnd;
            InitializeComponent();
        }

        private void Machan_Input_Audio_Controls_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void mnu_WindowClose_Click(object sender, EventArgs e) => Hide();

        public void CloseStatuChange(bool State)
        {
            mnu_WindowClose.Visible = State;
        }

        public void Pre_TextData(string Text)
        {
            PreviewText.ForeColor = TextList.ForeColor;
            PreviewText.Text = Text;
        }

        /// <summary>A recognised phrase is listed, followed in the script, and sent as the input line the voice text opened; the next phrase opens its own.</summary>
        public void Post_TextData(string Text)
        {
            PreviewText.Text = "";
            TextList.TopIndex = TextList.Items.Add(Text);
            for (int i = 0; i < ComparedLines.Count; i++)
            {
                int n = (FollowIndex + i) % ComparedLines.Count;
                if (Text.Trim() != "" && ComparedLines[n].Contains(Text.Trim())) { FollowIndex = n; FllowLine.Text = ComparedLines[n]; break; }
            }
            JsonConverter cf = new JsonConverter();
            cf.Item["Method"] = "INPUT";
            cf.Item["Mode"] = "DATA";
            cf.Item["Action"] = "FIN";
            cf.Item["Target"] = "VOICECTRL";
            cf.Item["SenderID"] = MainWindow.MyUserID;
            cf.Item["AuthorID"] = MainWindow.InputDataAuthorID != "" ? MainWindow.InputDataAuthorID : MainWindow.MyUserID;
            cf.Item["MsgID"] = MainWindow.MyInputID != "" ? MainWindow.MyInputID : Guid.NewGuid().ToString();
            cf.Item["MsgTxt"] = Text;
            cf.Item["CR"] = "RETURN";
            cf.Item["Modified"] = false;
            cf.Item["UnlockRequest"] = true;
            MainWindow.MyInputID = "";
            MainCommand_Invoke(cf);
        }

        /// <summary>What the recognizer heard but could not take stays in the preview, greyed, and is not sent.</summary>
        public void Miss_TextData(string Text)
        {
            PreviewText.ForeColor = Color.Gray;
            PreviewText.Text = Text;
        }

        /// <summary>The script text the word grammar was built from; lines starting "&lt;-" are notes and not followed.</summary>
        public void ComparedText_Update(string Text)
        {
            ComparedLines = Text.Replace("\r\n", "\n").Split('\n').Where(l => l.Trim() != "" && !l.StartsWith("<-")).ToList();
            FollowIndex = 0;
            FllowLine.Text = ComparedLines.FirstOrDefault() ?? "";
        }

        private void mnu_GrammarUpdate_Click(object sender, EventArgs e)
        {
            RollEditWnd.UpdateDictationDictionary(mnu_LineUnit.Checked);
        }

        private void MainCommand_Invoke(JsonConverter Command)
        {
            if (MainWindow.InvokeRequired)
            {
                MainWindow.Invoke(new MethodInvoker(delegate { MainWindow.CommandRequest(Command, 1); }));
                return;
            }
            MainWindow.CommandRequest(Command, 1);
        }

        private void mnu_FontDlg_Click(object sender, EventArgs e)
        {
            if (sender != null) { fontDialog1.Font = TextList.Font; if (fontDialog1.ShowDialog() != DialogResult.OK) return; }
            JsonConverter cf = ConfigCommand("FONT");
            cf.Item["FontName"] = fontDialog1.Font.FontFamily.Name;
            cf.Item["FontSize"] = fontDialog1.Font.Size.ToString();
            MainCommand_Invoke(cf);
        }

        private void mnu_ColorDlg_Click(object sender, EventArgs e)
        {
            bool fore = sender == mnu_ForeDlg;
            colorDialog1.Color = fore ? TextList.ForeColor : TextList.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK) SendColor(fore, colorDialog1.Color);
        }

        /// <summary>Font and colours are applied by the main window (VOICECONTRLWND CONFIG), as the other windows' are.</summary>
        void SendColor(bool Fore, Color c)
        {
            JsonConverter cf = ConfigCommand(Fore ? "FC" : "BC");
            cf.Item[Fore ? "ForeColor" : "BackColor"] = ColorTranslator.ToHtml(c);
            MainCommand_Invoke(cf);
        }

        JsonConverter ConfigCommand(string Action)
        {
            JsonConverter cf = new JsonConverter();
            cf.Item["Method"] = "VOICECONTRLWND";
            cf.Item["Mode"] = "CONFIG";
            cf.Item["Action"] = Action;
            return cf;
        }

        public void Setting_Load()
        {
            try
            {
                fontDialog1.Font = Properties.Settings.Default.Font_VoiceCtrlWnd;
                mnu_FontDlg_Click(null, null);
                SendColor(true, Properties.Settings.Default.ForeColor_VoiceCtrlWnd);
                SendColor(false, Properties.Settings.Default.BackColor_VoiceCtrlWnd);
                mnu_VoiceControlDirect.Checked = Properties.Settings.Default.mnu_VoiceControlDirect_VoiceCtrlWnd;
            }
            catch (Exception ex)
            {
                MainWindow.cls_Function.LogRecoder("VoiceControl", "ERROR", "設定の読み込みに失敗", "Setting_Load", ex);
            }
        }

        public void Setting_Save()
        {
            Properties.Settings.Default.Font_VoiceCtrlWnd = TextList.Font;
            Properties.Settings.Default.ForeColor_VoiceCtrlWnd = TextList.ForeColor;
            Properties.Settings.Default.BackColor_VoiceCtrlWnd = TextList.BackColor;
            Properties.Settings.Default.mnu_VoiceControlDirect_VoiceCtrlWnd = mnu_VoiceControlDirect.Checked;
        }
    }
}
