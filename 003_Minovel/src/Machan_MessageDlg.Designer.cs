using System.Drawing;
using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_MessageDlg
    {
        private void InitializeComponent()
        {
            this.MessageLabel = new Label { Name = "MessageLabel", Location = new Point(12, 12), Size = new Size(400, 36) };
            this.ValueText = new TextBox { Name = "ValueText", Location = new Point(12, 52), Size = new Size(400, 23) };
            this.OkButton = new Button { Name = "OkButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(236, 88), Size = new Size(84, 28) };
            this.CancelBtn = new Button { Name = "CancelBtn", Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(328, 88), Size = new Size(84, 28) };
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new Size(426, 128);
            this.Controls.AddRange(new Control[] { this.MessageLabel, this.ValueText, this.OkButton, this.CancelBtn });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "Machan_MessageDlg";
        }

        private Label MessageLabel;
        private TextBox ValueText;
        private Button OkButton, CancelBtn;
    }
}
