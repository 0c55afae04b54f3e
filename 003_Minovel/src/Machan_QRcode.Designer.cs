using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_QRcode
    {
        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip { Name = "menuStrip1" };
            this.QRImage = new PictureBox { Name = "QRImage", Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = System.Drawing.Color.White };
            this.URLText = new TextBox { Name = "URLText", Dock = DockStyle.Bottom, ReadOnly = true };
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.mnu_CopyURL = new ToolStripMenuItem("URLをコピー", null, this.mnu_CopyURL_Click, "mnu_CopyURL"),
                this.mnu_WindowClose = new ToolStripMenuItem("閉じる", null, this.mnu_WindowClose_Click, "mnu_WindowClose") });
            this.ClientSize = new System.Drawing.Size(300, 340);
            this.Controls.Add(this.QRImage);
            this.Controls.Add(this.URLText);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_QRcode";
            this.Text = "QRコード";
            this.FormClosing += new FormClosingEventHandler(this.Machan_QRcode_FormClosing);
        }

        private MenuStrip menuStrip1;
        public PictureBox QRImage;
        public TextBox URLText;
        private ToolStripMenuItem mnu_CopyURL, mnu_WindowClose;
    }
}
