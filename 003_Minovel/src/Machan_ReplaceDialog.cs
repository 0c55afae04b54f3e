using System;
using System.Windows.Forms;

namespace Minovel
{
    /// <summary>Replace in the script editor's current page: the next or previous hit from the caret, or every hit.</summary>
    public partial class Machan_ReplaceDialog : Form
    {
        readonly Machan_RollEditWnd RollEditWnd;

        public Machan_ReplaceDialog(Machan_RollEditWnd tRollEditWnd)
        {
            RollEditWnd = tRollEditWnd;
            InitializeComponent();
        }

        private void Machan_ReplaceDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void ReplaceNext_Click(object sender, EventArgs e) => Replace(true, false);
        private void ReplacePrev_Click(object sender, EventArgs e) => Replace(false, false);
        private void ReplaceAll_Click(object sender, EventArgs e) => Replace(true, true);

        void Replace(bool isFwd, bool isAll)
        {
            if (SearchText.Text == "") return;
            if (!RollEditWnd.TextReplace(SearchText.Text, ReplaceText.Text, isFwd, isAll))
                MessageBox.Show(this, "「" + SearchText.Text + "」は見つかりませんでした。", "置換", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void CloseBtn_Click(object sender, EventArgs e) => Hide();
    }
}
