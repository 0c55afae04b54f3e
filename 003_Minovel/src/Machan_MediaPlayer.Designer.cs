using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_MediaPlayer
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
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer { Name = "axWindowsMediaPlayer1", Dock = DockStyle.Fill };
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
            this.menuStrip1 = new MenuStrip { Name = "menuStrip1" };
            this.statusStrip1 = new StatusStrip { Name = "statusStrip1" };
            this.StateTimer = new Timer(this.components) { Interval = 500, Enabled = true };
            this.StateTimer.Tick += new System.EventHandler(this.StateTimer_Tick);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.mnu_Play = new ToolStripMenuItem("再生", null, this.mnu_Play_Click, "mnu_Play"),
                this.mnu_Pause = new ToolStripMenuItem("一時停止", null, this.mnu_Pause_Click, "mnu_Pause"),
                this.mnu_Stop = new ToolStripMenuItem("停止", null, this.mnu_Stop_Click, "mnu_Stop"),
                this.mnu_WindowClose = new ToolStripMenuItem("閉じる", null, this.mnu_WindowClose_Click, "mnu_WindowClose") });
            this.statusStrip1.Items.Add(this.PlayerStatus = new ToolStripStatusLabel { Name = "PlayerStatus" });
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.axWindowsMediaPlayer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_MediaPlayer";
            this.Text = "メディアプレイヤー";
            this.FormClosing += new FormClosingEventHandler(this.Machan_MediaPlayer_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
        }

        public AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private MenuStrip menuStrip1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel PlayerStatus;
        private Timer StateTimer;
        private ToolStripMenuItem mnu_Play, mnu_Pause, mnu_Stop, mnu_WindowClose;
    }
}
