using System.Drawing;
using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_SummrySet
    {
        private void InitializeComponent()
        {
            this.label1 = new Label { Name = "label1", Text = "要約後の行数", Location = new Point(12, 16), AutoSize = true };
            this.SummryLine = new TextBox { Name = "SummryLine", Text = "3", Location = new Point(120, 12), Size = new Size(80, 23) };
            this.OkButton = new Button { Name = "OkButton", Text = "要約", Location = new Point(12, 48), Size = new Size(90, 28) };
            this.CancelBtn = new Button { Name = "CancelBtn", Text = "キャンセル", Location = new Point(110, 48), Size = new Size(90, 28) };
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            this.CancelBtn.Click += new System.EventHandler(this.CancelButton_Click);
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new Size(214, 88);
            this.Controls.AddRange(new Control[] { this.label1, this.SummryLine, this.OkButton, this.CancelBtn });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "Machan_SummrySet";
            this.Text = "要約";
        }

        private Label label1;
        public TextBox SummryLine;
        private Button OkButton, CancelBtn;
    }
}
