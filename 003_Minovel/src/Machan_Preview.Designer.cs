using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_Preview
    {
        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip { Name = "menuStrip1" };
            this.PreviewImage = new PictureBox { Name = "PreviewImage", Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
            this.PreviewText = new TextBox { Name = "PreviewText", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Visible = false };
            this.menuStrip1.Items.Add(this.mnu_WindowClose = new ToolStripMenuItem("閉じる", null, this.mnu_WindowClose_Click, "mnu_WindowClose"));
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.PreviewImage);
            this.Controls.Add(this.PreviewText);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_Preview";
            this.Text = "プレビュー";
            this.FormClosing += new FormClosingEventHandler(this.Machan_Preview_FormClosing);
        }

        private MenuStrip menuStrip1;
        public PictureBox PreviewImage;
        public TextBox PreviewText;
        private ToolStripMenuItem mnu_WindowClose;
    }
}
