using System;
using System.Drawing;
using System.Windows.Forms;
using TelvaNia;

namespace Minovel
{
    /// <summary>The one-line telop: a small window on top that shows the line being input or last fixed, and scrolls it sideways when it is wider than the window.</summary>
    public partial class Machan_OnelineShow : Form
    {
        readonly Machan_MainWindow MainWindow;

        public Machan_OnelineShow(Machan_MainWindow tMainWindow)
        {
            MainWindow = tMainWindow;
            InitializeComponent();
        }

        private void Machan_OnelineShow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void mnu_WindowClose_Click(object sender, EventArgs e) => Hide();

        /// <summary>Every command the main window hands on: the text of input data (being set, fixed or sent direct) becomes the shown line.</summary>
        public void Machan_Comm_Recv(JsonConverter Command)
        {
            if (!Command.ContainsKey("Method") || (string)Command.Item["Method"] != "INPUT" || !Command.ContainsKey("Mode") || (string)Command.Item["Mode"] != "DATA") return;
            string action = Command.ContainsKey("Action") ? (string)Command.Item["Action"] : "";
            if ((action == "SET" || action == "FIN" || action == "DIRECT") && Command.ContainsKey("MsgTxt"))
                ShowLine(MainWindow.cls_Function.Convert_DispayString_NormalText((string)Command.Item["MsgTxt"], true));
        }

        public void ShowLine(string Text)
        {
            LineText.Text = Text.Replace("\r", "").Replace("\n", " ").Trim();
            LineText.Left = 0;
        }

        private void ScrollTimer_Tick(object sender, EventArgs e)
        {
            if (LineText.Width <= ClientSize.Width) { LineText.Left = 0; return; }
            LineText.Left = (LineText.Right < 0) ? ClientSize.Width : LineText.Left - 4;
        }

        private void mnu_FontDlg_Click(object sender, EventArgs e)
        {
            fontDialog1.Font = LineText.Font;
            if (fontDialog1.ShowDialog() == DialogResult.OK) LineText.Font = fontDialog1.Font;
        }

        private void mnu_ColorDlg_Click(object sender, EventArgs e)
        {
            bool fore = sender == mnu_ForeDlg;
            colorDialog1.Color = fore ? LineText.ForeColor : BackColor;
            if (colorDialog1.ShowDialog() != DialogResult.OK) return;
            if (fore) LineText.ForeColor = colorDialog1.Color; else BackColor = colorDialog1.Color;
        }

        public void Setting_Load()
        {
            try
            {
                LineText.Font = Properties.Settings.Default.Font_OnelineShow;
                LineText.ForeColor = Properties.Settings.Default.ForeColor_OnelineShow;
                BackColor = Properties.Settings.Default.BackColor_OnelineShow;
                Rectangle b = Properties.Settings.Default.Bounds_OnelineShow;
                if (!b.IsEmpty) { StartPosition = FormStartPosition.Manual; Bounds = b; }
            }
            catch (Exception ex)
            {
                MainWindow.cls_Function.LogRecoder("OnelineShow", "ERROR", "設定の読み込みに失敗", "Setting_Load", ex);
            }
        }

        public void Setting_Save()
        {
            Properties.Settings.Default.Font_OnelineShow = LineText.Font;
            Properties.Settings.Default.ForeColor_OnelineShow = LineText.ForeColor;
            Properties.Settings.Default.BackColor_OnelineShow = BackColor;
            Properties.Settings.Default.Bounds_OnelineShow = (WindowState == FormWindowState.Normal) ? Bounds : RestoreBounds;
        }
    }
}
