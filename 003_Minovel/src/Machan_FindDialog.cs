using System;
using System.Windows.Forms;

namespace Minovel
{
    /// <summary>Search in the script editor's current page, forward or back from the caret.</summary>
    public partial class Machan_FindDialog : Form
    {
        readonly Machan_RollEditWnd RollEditWnd;

        public Machan_FindDialog(Machan_RollEditWnd tRollEditWnd)
        {
            RollEditWnd = tRollEditWnd;
            InitializeComponent();
        }

        private void Machan_FindDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void FindNext_Click(object sender, EventArgs e) => Find(true);
        private void FindPrev_Click(object sender, EventArgs e) => Find(false);

        void Find(bool isFwd)
        {
            if (SearchText.Text == "") return;
            if (!RollEditWnd.TextSearch(SearchText.Text, isFwd, Machan_RollEditWnd.FindOption.None))
                MessageBox.Show(this, "「" + SearchText.Text + "」は見つかりませんでした。", "検索", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void CloseBtn_Click(object sender, EventArgs e) => Hide();
    }
}
