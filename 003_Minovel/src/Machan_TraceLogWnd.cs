using System;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
    /// <summary>The trace log: the main window adds every line MachanFunction.LogRecoder raises to LogList.</summary>
    public partial class Machan_TraceLogWnd : DockContent
    {
        readonly Machan_MainWindow MainWindow;

        public Machan_TraceLogWnd(Machan_MainWindow tMainWindow)
        {
            MainWindow = tMainWindow;
            InitializeComponent();
        }

        private void Machan_TraceLogWnd_FormClosing(object sender, FormClosingEventArgs e)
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

        private void mnu_Copy_Click(object sender, EventArgs e)
        {
            var lines = (LogList.SelectedItems.Count > 0 ? LogList.SelectedItems.Cast<object>() : LogList.Items.Cast<object>()).Select(o => o.ToString());
            if (lines.Any()) Clipboard.SetText(string.Join(Environment.NewLine, lines));
        }

        private void mnu_Clear_Click(object sender, EventArgs e) => LogList.Items.Clear();

        private void mnu_FontDlg_Click(object sender, EventArgs e)
        {
            fontDialog1.Font = LogList.Font;
            if (fontDialog1.ShowDialog() == DialogResult.OK) LogList.Font = fontDialog1.Font;
        }

        public void Setting_Load()
        {
            try
            {
                LogList.Font = Properties.Settings.Default.Font_TraceLogWnd;
            }
            catch (Exception ex)
            {
                MainWindow.cls_Function.LogRecoder("TraceLogWnd", "ERROR", "設定の読み込みに失敗", "Setting_Load", ex);
            }
        }

        public void Setting_Save()
        {
            Properties.Settings.Default.Font_TraceLogWnd = LogList.Font;
        }
    }
}
