using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_ScriptWnd
    {
        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip { Name = "menuStrip1" };
            this.statusStrip1 = new StatusStrip { Name = "statusStrip1" };
            this.ScriptText = new TextBox { Name = "ScriptText", Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, AcceptsTab = true };
            this.openScript = new OpenFileDialog { Filter = "スクリプト(*.txt)|*.txt|すべてのファイル(*.*)|*.*" };
            this.saveScript = new SaveFileDialog { Filter = "スクリプト(*.txt)|*.txt|すべてのファイル(*.*)|*.*" };
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.mnu_Run = new ToolStripMenuItem("実行", null, this.mnu_Run_Click, "mnu_Run") { ShortcutKeys = Keys.F5 },
                this.mnu_Open = new ToolStripMenuItem("開く...", null, this.mnu_Open_Click, "mnu_Open"),
                this.mnu_Save = new ToolStripMenuItem("保存...", null, this.mnu_Save_Click, "mnu_Save"),
                this.mnu_WindowClose = new ToolStripMenuItem("閉じる", null, this.mnu_WindowClose_Click, "mnu_WindowClose") });
            this.statusStrip1.Items.Add(this.ScriptStatus = new ToolStripStatusLabel { Name = "ScriptStatus" });
            this.ClientSize = new System.Drawing.Size(500, 250);
            this.Controls.Add(this.ScriptText);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_ScriptWnd";
            this.Text = "スクリプト";
            this.FormClosing += new FormClosingEventHandler(this.Machan_ScriptWnd_FormClosing);
        }

        private MenuStrip menuStrip1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel ScriptStatus;
        public TextBox ScriptText;
        private OpenFileDialog openScript;
        private SaveFileDialog saveScript;
        private ToolStripMenuItem mnu_Run, mnu_Open, mnu_Save, mnu_WindowClose;
    }
}
