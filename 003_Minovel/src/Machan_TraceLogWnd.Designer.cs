using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_TraceLogWnd
    {
        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip { Name = "menuStrip1" };
            this.LogList = new ListBox { Name = "LogList", Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true, SelectionMode = SelectionMode.MultiExtended };
            this.fontDialog1 = new FontDialog();
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.mnu_Copy = new ToolStripMenuItem("コピー", null, this.mnu_Copy_Click, "mnu_Copy"),
                this.mnu_Clear = new ToolStripMenuItem("クリア", null, this.mnu_Clear_Click, "mnu_Clear"),
                this.mnu_FontDlg = new ToolStripMenuItem("フォント", null, this.mnu_FontDlg_Click, "mnu_FontDlg"),
                this.mnu_WindowClose = new ToolStripMenuItem("閉じる", null, this.mnu_WindowClose_Click, "mnu_WindowClose") });
            this.ClientSize = new System.Drawing.Size(600, 200);
            this.Controls.Add(this.LogList);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_TraceLogWnd";
            this.Text = "トレースログ";
            this.FormClosing += new FormClosingEventHandler(this.Machan_TraceLogWnd_FormClosing);
        }

        public ListBox LogList;
        private MenuStrip menuStrip1;
        private FontDialog fontDialog1;
        private ToolStripMenuItem mnu_Copy, mnu_Clear, mnu_FontDlg, mnu_WindowClose;
    }
}
