using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
    /// <summary>A second, plain view of the shown lines (the latest ones of the message list), in the display window's font and colours.</summary>
    public partial class Machan_SubMonDisp : DockContent
    {
        readonly Machan_MainWindow MainWindow;
        const int ShowLines = 30;

        public Machan_SubMonDisp(Machan_MainWindow tMainWindow, Machan_Config_Wnd tConfig)
        {
            MainWindow = tMainWindow;
            InitializeComponent();
        }

        private void Machan_SubMonDisp_FormClosing(object sender, FormClosingEventArgs e)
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

        private void Machan_SubMonDisp_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible) return;
            DisplayText.Font = Properties.Settings.Default.Font_DisplayWnd;
            DisplayText.ForeColor = Properties.Settings.Default.ForeColor_DisplayWnd;
            DisplayText.BackColor = Properties.Settings.Default.BackColor_DisplayWnd;
        }

        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            if (!Visible) return;
            var mds = MainWindow.MachanData;
            string[] ids;
            lock (mds.ListDatabase.SyncRoot) ids = mds.ListDatabase.Skip(Math.Max(0, mds.ListDatabase.Count - ShowLines)).ToArray();
            var sb = new StringBuilder();
            foreach (var id in ids)
            {
                var vd = MainWindow.cls_DS.DataSearch_View(mds, id);
                if (vd == null || !vd.Enabled) continue;
                sb.Append(MainWindow.cls_Function.Convert_DispayString_NormalText(vd.MsgData, true));
                if (vd.CarrigeReturn) sb.Append(Environment.NewLine);
            }
            if (DisplayText.Text == sb.ToString()) return;
            DisplayText.Text = sb.ToString();
            DisplayText.SelectionStart = DisplayText.TextLength;
            DisplayText.ScrollToCaret();
        }
    }
}
