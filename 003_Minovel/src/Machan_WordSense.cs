using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
    /// <summary>The nouns of the line picked for fixing (filled by the main window); with mnu_MiniSentense each noun is listed alone, else runs of nouns are joined.</summary>
    public partial class Machan_WordSense : DockContent
    {
        readonly Machan_MainWindow MainWindow;

        public Machan_WordSense(Machan_MainWindow tMainWindow)
        {
            MainWindow = tMainWindow;
            InitializeComponent();
        }

        private void Machan_WordSense_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void mnu_WindowClose_Click(object sender, EventArgs e) => Hide();

        /// <summary>The picked word goes to the clipboard, to be looked up or pasted.</summary>
        private void mnu_Copy_Click(object sender, EventArgs e)
        {
            if (WordList.SelectedItem == null) return;
            Clipboard.SetText(WordList.SelectedItem.ToString());
            MainWindow.cls_Function.LogRecoder("WordSense", "DEBUG", "用語をコピー", WordList.SelectedItem.ToString());
        }
    }
}
