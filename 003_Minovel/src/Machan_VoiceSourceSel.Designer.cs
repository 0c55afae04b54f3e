using System.Drawing;
using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_VoiceSourceSel
    {
        private void InitializeComponent()
        {
            this.label1 = new Label { Name = "label1", Text = "入力者", Location = new Point(12, 16), AutoSize = true };
            this.VoiceSource = new ComboBox { Name = "VoiceSource", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 12), Size = new Size(240, 23) };
            this.VoiceSource.SelectedIndexChanged += new System.EventHandler(this.VoiceSource_SelectedIndexChanged);
            this.label2 = new Label { Name = "label2", Text = "表示名", Location = new Point(12, 50), AutoSize = true };
            this.ViewName = new TextBox { Name = "ViewName", Location = new Point(90, 46), Size = new Size(240, 23) };
            this.OkButton = new Button { Name = "OkButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(154, 84), Size = new Size(84, 28) };
            this.CancelBtn = new Button { Name = "CancelBtn", Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(246, 84), Size = new Size(84, 28) };
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new Size(344, 124);
            this.Controls.AddRange(new Control[] { this.label1, this.VoiceSource, this.label2, this.ViewName, this.OkButton, this.CancelBtn });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "Machan_VoiceSourceSel";
            this.Text = "音声ソースの選択";
        }

        private Label label1, label2;
        public ComboBox VoiceSource;
        public TextBox ViewName;
        private Button OkButton, CancelBtn;
    }
}
