using System.Windows.Forms;

namespace Minovel
{
    /// <summary>A small input dialog: Title, a Message above the box and the Value typed in; DialogResult tells OK from cancel.</summary>
    public partial class Machan_MessageDlg : Form
    {
        readonly Machan_MainWindow MainWindow;

        public Machan_MessageDlg(Machan_MainWindow tMainWindow)
        {
            MainWindow = tMainWindow;
            InitializeComponent();
        }

        public string Title { get => Text; set => Text = value; }
        public string Message { get => MessageLabel.Text; set => MessageLabel.Text = value; }
        public string Value { get => ValueText.Text; set => ValueText.Text = value; }

        public DialogResult ShowIInputDialog()
        {
            ValueText.SelectAll();
            return (MainWindow != null && !MainWindow.IsDisposed) ? ShowDialog(MainWindow) : ShowDialog();
        }
    }
}
