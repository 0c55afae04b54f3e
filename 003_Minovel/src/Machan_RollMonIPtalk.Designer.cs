using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_RollMonIPtalk
    {
        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip { Name = "menuStrip1" };
            this.splitContainer1 = new SplitContainer { Name = "splitContainer1", Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            this.SendList = new ListBox { Name = "SendList", Dock = DockStyle.Fill, IntegralHeight = false };
            this.FixList = new ListBox { Name = "FixList", Dock = DockStyle.Fill, IntegralHeight = false };
            this.splitContainer1.Panel1.Controls.Add(this.SendList);
            this.splitContainer1.Panel1.Controls.Add(new Label { Text = "送出", Dock = DockStyle.Top, AutoSize = true });
            this.splitContainer1.Panel2.Controls.Add(this.FixList);
            this.splitContainer1.Panel2.Controls.Add(new Label { Text = "確定", Dock = DockStyle.Top, AutoSize = true });
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.mnu_Clear = new ToolStripMenuItem("クリア", null, this.mnu_Clear_Click, "mnu_Clear"),
                this.mnu_WindowClose = new ToolStripMenuItem("閉じる", null, this.mnu_WindowClose_Click, "mnu_WindowClose") });
            this.ClientSize = new System.Drawing.Size(300, 400);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_RollMonIPtalk";
            this.Text = "原稿モニタ（IPtalk）";
            this.FormClosing += new FormClosingEventHandler(this.Machan_RollMonIPtalk_FormClosing);
        }

        private MenuStrip menuStrip1;
        private SplitContainer splitContainer1;
        public ListBox SendList, FixList;
        private ToolStripMenuItem mnu_Clear, mnu_WindowClose;
    }
}
