using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_SubMonDisp
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new MenuStrip { Name = "menuStrip1" };
            this.DisplayText = new TextBox { Name = "DisplayText", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            this.RefreshTimer = new Timer(this.components) { Interval = 500, Enabled = true };
            this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
            this.menuStrip1.Items.Add(this.mnu_WindowClose = new ToolStripMenuItem("閉じる", null, this.mnu_WindowClose_Click, "mnu_WindowClose"));
            this.ClientSize = new System.Drawing.Size(600, 300);
            this.Controls.Add(this.DisplayText);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_SubMonDisp";
            this.Text = "サブモニタ";
            this.FormClosing += new FormClosingEventHandler(this.Machan_SubMonDisp_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.Machan_SubMonDisp_VisibleChanged);
        }

        private MenuStrip menuStrip1;
        public TextBox DisplayText;
        private Timer RefreshTimer;
        private ToolStripMenuItem mnu_WindowClose;
    }
}
