using System;
using System.Windows.Forms;

namespace Minovel
{
    /// <summary>Asks how many lines the summary of the script should have (SummryLine); DialogRet is OK to summarise.</summary>
    public partial class Machan_SummrySet : Form
    {
        public DialogResult DialogRet = DialogResult.Cancel;

        public Machan_SummrySet()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (!int.TryParse(SummryLine.Text, out int n) || n < 1)
            {
                MessageBox.Show(this, "行数を1以上の数で入力してください。", "要約", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            DialogRet = DialogResult.OK;
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e) => Close();
    }
}
