using System.Drawing;
using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_UserRegistDialog
    {
        private void InitializeComponent()
        {
            this.label1 = new Label { Name = "label1", Text = "利用登録のため、メールアドレスを入力してください。", Location = new Point(12, 12), AutoSize = true };
            this.emailtextbox = new TextBox { Name = "emailtextbox", Location = new Point(12, 40), Size = new Size(400, 23) };
            this.RegistButton = new Button { Name = "RegistButton", Text = "登録", Location = new Point(12, 76), Size = new Size(120, 28) };
            this.NoRegistButton = new Button { Name = "NoRegistButton", Text = "登録しないで使う", Location = new Point(142, 76), Size = new Size(140, 28) };
            this.LaterButton = new Button { Name = "LaterButton", Text = "あとで", Location = new Point(292, 76), Size = new Size(120, 28) };
            this.RegistButton.Click += new System.EventHandler(this.RegistButton_Click);
            this.NoRegistButton.Click += new System.EventHandler(this.NoRegistButton_Click);
            this.LaterButton.Click += new System.EventHandler(this.LaterButton_Click);
            this.AcceptButton = this.RegistButton;
            this.CancelButton = this.LaterButton;
            this.ClientSize = new Size(426, 116);
            this.Controls.AddRange(new Control[] { this.label1, this.emailtextbox, this.RegistButton, this.NoRegistButton, this.LaterButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "Machan_UserRegistDialog";
            this.Text = "利用登録";
        }

        private Label label1;
        public TextBox emailtextbox;
        private Button RegistButton, NoRegistButton, LaterButton;
    }
}
