using System.Drawing;
using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_OnelineShow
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
            this.LineText = new Label { Name = "LineText", AutoSize = true, Location = new Point(0, 4), Font = new Font(SystemFonts.DefaultFont.FontFamily, 24F), ForeColor = Color.White };
            this.ScrollTimer = new Timer(this.components) { Interval = 50, Enabled = true };
            this.ScrollTimer.Tick += new System.EventHandler(this.ScrollTimer_Tick);
            this.fontDialog1 = new FontDialog();
            this.colorDialog1 = new ColorDialog();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components) { Name = "contextMenuStrip1" };
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.mnu_FontDlg = new ToolStripMenuItem("フォント...", null, this.mnu_FontDlg_Click, "mnu_FontDlg"),
                this.mnu_ForeDlg = new ToolStripMenuItem("文字色...", null, this.mnu_ColorDlg_Click, "mnu_ForeDlg"),
                this.mnu_BackDlg = new ToolStripMenuItem("背景色...", null, this.mnu_ColorDlg_Click, "mnu_BackDlg"),
                this.mnu_WindowClose = new ToolStripMenuItem("閉じる", null, this.mnu_WindowClose_Click, "mnu_WindowClose") });
            this.LineText.ContextMenuStrip = this.contextMenuStrip1;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(800, 48);
            this.Controls.Add(this.LineText);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Name = "Machan_OnelineShow";
            this.Text = "テロップ1行表示";
            this.FormClosing += new FormClosingEventHandler(this.Machan_OnelineShow_FormClosing);
        }

        private Label LineText;
        private Timer ScrollTimer;
        private FontDialog fontDialog1;
        private ColorDialog colorDialog1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem mnu_FontDlg, mnu_ForeDlg, mnu_BackDlg, mnu_WindowClose;
    }
}
