using System.Drawing;
using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_ReplaceDialog
    {
        private void InitializeComponent()
        {
            this.label1 = new Label { Name = "label1", Text = "検索する文字列", Location = new Point(12, 16), AutoSize = true };
            this.SearchText = new TextBox { Name = "SearchText", Location = new Point(120, 12), Size = new Size(330, 23) };
            this.label2 = new Label { Name = "label2", Text = "置換後の文字列", Location = new Point(12, 48), AutoSize = true };
            this.ReplaceText = new TextBox { Name = "ReplaceText", Location = new Point(120, 44), Size = new Size(330, 23) };
            this.ReplaceNextBtn = new Button { Name = "ReplaceNextBtn", Text = "次を置換", Location = new Point(12, 80), Size = new Size(104, 28) };
            this.ReplacePrevBtn = new Button { Name = "ReplacePrevBtn", Text = "前を置換", Location = new Point(124, 80), Size = new Size(104, 28) };
            this.ReplaceAllBtn = new Button { Name = "ReplaceAllBtn", Text = "すべて置換", Location = new Point(236, 80), Size = new Size(104, 28) };
            this.CloseBtn = new Button { Name = "CloseBtn", Text = "閉じる", Location = new Point(348, 80), Size = new Size(104, 28) };
            this.ReplaceNextBtn.Click += new System.EventHandler(this.ReplaceNext_Click);
            this.ReplacePrevBtn.Click += new System.EventHandler(this.ReplacePrev_Click);
            this.ReplaceAllBtn.Click += new System.EventHandler(this.ReplaceAll_Click);
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            this.AcceptButton = this.ReplaceNextBtn;
            this.CancelButton = this.CloseBtn;
            this.ClientSize = new Size(464, 120);
            this.Controls.AddRange(new Control[] { this.label1, this.SearchText, this.label2, this.ReplaceText, this.ReplaceNextBtn, this.ReplacePrevBtn, this.ReplaceAllBtn, this.CloseBtn });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "Machan_ReplaceDialog";
            this.Text = "置換";
            this.FormClosing += new FormClosingEventHandler(this.Machan_ReplaceDialog_FormClosing);
        }

        private Label label1, label2;
        public TextBox SearchText, ReplaceText;
        private Button ReplaceNextBtn, ReplacePrevBtn, ReplaceAllBtn, CloseBtn;
    }
}
