using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
    /// <summary>Monitor of IPtalk's script system: the lines it sends out (upper list) and the lines it confirms (lower list).</summary>
    public partial class Machan_RollMonIPtalk : DockContent
    {
        readonly Machan_MainWindow MainWindow;

        public Machan_RollMonIPtalk(Machan_MainWindow tMainWindow, Machan_Config_Wnd tConfig)
        {
            MainWindow = tMainWindow;
            InitializeComponent();
            // IPtalk's receive thread Invokes on this window before it is first shown.
            CreateHandle();
        }

        private void Machan_RollMonIPtalk_FormClosing(object sender, FormClosingEventArgs e)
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

        /// <summary>Adds a line ("" for IPtalk's line break) to the confirmed or the sent list, keeping it in view.</summary>
        public void ListAdd(string Text, bool Confirmed)
        {
            ListBox list = Confirmed ? FixList : SendList;
            list.TopIndex = list.Items.Add(Text);
        }

        public void ListClear(bool Confirmed)
        {
            (Confirmed ? FixList : SendList).Items.Clear();
        }

        private void mnu_Clear_Click(object sender, EventArgs e)
        {
            ListClear(false);
            ListClear(true);
        }

        /// <summary>The monitor shows script lines as the script editor does, in its font and colours.</summary>
        public void Setting_Load()
        {
            try
            {
                foreach (var list in new[] { SendList, FixList })
                {
                    list.Font = Properties.Settings.Default.Font_RollWnd;
                    list.ForeColor = Properties.Settings.Default.ForeColor_RollWnd;
                    list.BackColor = Properties.Settings.Default.BackColor_RollWnd;
                }
            }
            catch (Exception ex)
            {
                MainWindow.cls_Function.LogRecoder("RollMonIPtalk", "ERROR", "設定の読み込みに失敗", "Setting_Load", ex);
            }
        }
    }
}
