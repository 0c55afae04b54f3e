using System.Drawing;
using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_Input_Audio_Controls
    {
        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip { Name = "menuStrip1" };
            this.PreviewText = new TextBox { Name = "PreviewText", Dock = DockStyle.Top, ReadOnly = true };
            this.FllowLine = new TextBox { Name = "FllowLine", Dock = DockStyle.Bottom, ReadOnly = true };
            this.TextList = new ListBox { Name = "TextList", Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };
            this.fontDialog1 = new FontDialog();
            this.colorDialog1 = new ColorDialog();
            this.mnu_Setting = new ToolStripMenuItem("設定") { Name = "mnu_Setting" };
            this.mnu_Setting.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_VoiceControlDirect = new ToolStripMenuItem("直接認識（ディクテーション）", null, this.mnu_GrammarUpdate_Click, "mnu_VoiceControlDirect") { CheckOnClick = true },
                this.mnu_LineUnit = new ToolStripMenuItem("原稿を行単位で認識") { Name = "mnu_LineUnit", CheckOnClick = true },
                new ToolStripSeparator(),
                this.mnu_FontDlg = new ToolStripMenuItem("フォント...", null, this.mnu_FontDlg_Click, "mnu_FontDlg"),
                this.mnu_ForeDlg = new ToolStripMenuItem("文字色...", null, this.mnu_ColorDlg_Click, "mnu_ForeDlg"),
                this.mnu_BackDlg = new ToolStripMenuItem("背景色...", null, this.mnu_ColorDlg_Click, "mnu_BackDlg") });
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.mnu_GrammarUpdate = new ToolStripMenuItem("認識リスト更新", null, this.mnu_GrammarUpdate_Click, "mnu_GrammarUpdate"),
                this.mnu_Setting,
                this.mnu_WindowClose = new ToolStripMenuItem("閉じる", null, this.mnu_WindowClose_Click, "mnu_WindowClose") });
            this.ClientSize = new Size(300, 400);
            this.Controls.Add(this.TextList);
            this.Controls.Add(this.PreviewText);
            this.Controls.Add(this.FllowLine);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_Input_Audio_Controls";
            this.Text = "音声認識コントロール";
            this.FormClosing += new FormClosingEventHandler(this.Machan_Input_Audio_Controls_FormClosing);
        }

        public TextBox PreviewText, FllowLine;
        public ListBox TextList;
        public ToolStripMenuItem mnu_VoiceControlDirect;
        private MenuStrip menuStrip1;
        private FontDialog fontDialog1;
        private ColorDialog colorDialog1;
        private ToolStripMenuItem mnu_GrammarUpdate, mnu_Setting, mnu_LineUnit, mnu_FontDlg, mnu_ForeDlg, mnu_BackDlg, mnu_WindowClose;
    }
}
