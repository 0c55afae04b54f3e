using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using WMPLib;

namespace Minovel
{
    /// <summary>The media player the playback window opens its sound or video in; while it plays, the caption timeline follows its position.</summary>
    public partial class Machan_MediaPlayer : DockContent
    {
        public Machan_Playback PlaybackWnd;

        public Machan_MediaPlayer(Machan_MainWindow tMainWindow)
        {
            InitializeComponent();
            // The playback window Invokes on this window before it is first shown.
            CreateHandle();
        }

        private void Machan_MediaPlayer_FormClosing(object sender, FormClosingEventArgs e)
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

        private void mnu_Play_Click(object sender, EventArgs e) => axWindowsMediaPlayer1.Ctlcontrols.play();
        private void mnu_Pause_Click(object sender, EventArgs e) => axWindowsMediaPlayer1.Ctlcontrols.pause();
        private void mnu_Stop_Click(object sender, EventArgs e) => axWindowsMediaPlayer1.Ctlcontrols.stop();

        private void StateTimer_Tick(object sender, EventArgs e)
        {
            if (!Visible) return;
            WMPPlayState st = axWindowsMediaPlayer1.playState;
            double.TryParse(axWindowsMediaPlayer1.currentMedia.getItemInfo("duration"), out double dur);
            PlayerStatus.Text = st.ToString().Replace("wmpps", "") + "  " + TimeSpan.FromSeconds((int)axWindowsMediaPlayer1.Ctlcontrols.currentPosition)
                + (dur > 0 ? " / " + TimeSpan.FromSeconds((int)dur) : "") + (PlaybackWnd != null ? "  字幕 " + PlaybackWnd.TimerEdit.Text : "");
        }
    }
}
