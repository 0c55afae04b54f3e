using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_WordSense
    {
        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip { Name = "menuStrip1" };
            this.WordList = new ListBox { Name = "WordList", Dock = DockStyle.Fill, IntegralHeight = false };
            this.WordList.DoubleClick += new System.EventHandler(this.mnu_Copy_Click);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.mnu_MiniSentense = new ToolStripMenuItem("名詞を区切る") { Name = "mnu_MiniSentense", CheckOnClick = true },
                this.mnu_Copy = new ToolStripMenuItem("コピー", null, this.mnu_Copy_Click, "mnu_Copy"),
                this.mnu_WindowClose = new ToolStripMenuItem("閉じる", null, this.mnu_WindowClose_Click, "mnu_WindowClose") });
            this.ClientSize = new System.Drawing.Size(250, 300);
            this.Controls.Add(this.WordList);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_WordSense";
            this.Text = "用語の意味";
            this.FormClosing += new FormClosingEventHandler(this.Machan_WordSense_FormClosing);
        }

        public ListBox WordList;
        public ToolStripMenuItem mnu_MiniSentense;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem mnu_Copy, mnu_WindowClose;
    }
}
