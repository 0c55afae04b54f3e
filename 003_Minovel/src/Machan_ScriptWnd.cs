using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TelvaNia;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
    /// <summary>A script of commands, one JSON object a line (lines starting with "//" are notes), run in order through the main window's CommandRequest.</summary>
    public partial class Machan_ScriptWnd : DockContent
    {
        readonly Machan_MainWindow MainWindow;

        public Machan_ScriptWnd(Machan_MainWindow tMainWindow)
        {
            MainWindow = tMainWindow;
            InitializeComponent();
        }

        private void Machan_ScriptWnd_FormClosing(object sender, FormClosingEventArgs e)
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

        /// <summary>Runs the selected lines, or the whole script when nothing is selected. Returns how many commands were run; a line that is no JSON object stops the run.</summary>
        public int RunScript()
        {
            string text = ScriptText.SelectionLength > 0 ? ScriptText.SelectedText : ScriptText.Text;
            int count = 0;
            foreach (var raw in text.Replace("\r\n", "\n").Split('\n'))
            {
                string line = raw.Trim();
                if (line == "" || line.StartsWith("//")) continue;
                JsonConverter cmd;
                try
                {
                    cmd = new JsonConverter { Text = line };
                }
                catch (Exception ex)
                {
                    ScriptStatus.Text = (count + 1) + "件目のコマンドが読めません：" + ex.Message;
                    return count;
                }
                if (cmd.Item == null || !cmd.ContainsKey("Method")) { ScriptStatus.Text = (count + 1) + "件目に Method がありません"; return count; }
                if (!cmd.ContainsKey("SenderID")) cmd.Item["SenderID"] = MainWindow.MyUserID;
                MainWindow.CommandRequest(cmd, 1);
                count++;
            }
            ScriptStatus.Text = count + "件のコマンドを実行しました";
            return count;
        }

        private void mnu_Run_Click(object sender, EventArgs e) => RunScript();

        private void mnu_Open_Click(object sender, EventArgs e)
        {
            if (openScript.ShowDialog() == DialogResult.OK) ScriptText.Text = File.ReadAllText(openScript.FileName, Encoding.UTF8);
        }

        private void mnu_Save_Click(object sender, EventArgs e)
        {
            if (saveScript.ShowDialog() == DialogResult.OK) File.WriteAllText(saveScript.FileName, ScriptText.Text, Encoding.UTF8);
        }

        public void Setting_Load()
        {
            ScriptText.Text = Properties.Settings.Default.ScriptText_ScriptWnd;
        }

        public void Setting_Save()
        {
            Properties.Settings.Default.ScriptText_ScriptWnd = ScriptText.Text;
        }
    }
}
