using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Minovel
{
    /// <summary>Asks for the e-mail address to register; DialogRet is OK to register it, Abort to go on without one, Cancel to ask again next time.</summary>
    public partial class Machan_UserRegistDialog : Form
    {
        public DialogResult DialogRet = DialogResult.Cancel;

        public Machan_UserRegistDialog()
        {
            InitializeComponent();
        }

        private void RegistButton_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(emailtextbox.Text.Trim(), @"^[^@\s]+@[^@\s]+$"))
            {
                MessageBox.Show(this, "メールアドレスを入力してください。", "登録", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            emailtextbox.Text = emailtextbox.Text.Trim();
            Finish(DialogResult.OK);
        }

        private void NoRegistButton_Click(object sender, EventArgs e) => Finish(DialogResult.Abort);
        private void LaterButton_Click(object sender, EventArgs e) => Finish(DialogResult.Cancel);

        void Finish(DialogResult result)
        {
            DialogRet = result;
            Close();
        }
    }
}
