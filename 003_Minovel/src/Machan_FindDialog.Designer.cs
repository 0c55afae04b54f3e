using System.Drawing;
using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_FindDialog
    {
        private void InitializeComponent()
        {
            this.label1 = new Label { Name = "label1", Text = "検索する文字列", Location = new Point(12, 16), AutoSize = true };
            this.SearchText = new TextBox { Name = "SearchText", Location = new Point(120, 12), Size = new Size(240, 23) };
            this.FindNextBtn = new Button { Name = "FindNextBtn", Text = "次を検索", Location = new Point(12, 48), Size = new Size(110, 28) };
            this.FindPrevBtn = new Button { Name = "FindPrevBtn", Text = "前を検索", Location = new Point(130, 48), Size = new Size(110, 28) };
            this.CloseBtn = new Button { Name = "CloseBtn", Text = "閉じる", Location = new Point(250, 48), Size = new Size(110, 28) };
            this.FindNextBtn.Click += new System.EventHandler(this.FindNext_Click);
            this.FindPrevBtn.Click += new System.EventHandler(this.FindPrev_Click);
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            this.AcceptButton = this.FindNextBtn;
            this.CancelButton = this.CloseBtn;
            this.ClientSize = new Size(374, 88);
            this.Controls.AddRange(new Control[] { this.label1, this.SearchText, this.FindNextBtn, this.FindPrevBtn, this.CloseBtn });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "Machan_FindDialog";
            this.Text = "検索";
            this.FormClosing += new FormClosingEventHandler(this.Machan_FindDialog_FormClosing);
        }

        private Label label1;
        public TextBox SearchText;
        private Button FindNextBtn, FindPrevBtn, CloseBtn;
    }
}
