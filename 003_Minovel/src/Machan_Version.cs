using System;
using System.Windows.Forms;

namespace Minovel
{
    /// <summary>The version dialog: the running version (which the main window's update check reads) and who the copy is registered to.</summary>
    public partial class Machan_Version : Form
    {
        readonly Machan_MainWindow MainWindow;
        public Machan_Config_Wnd cls_Config;

        public Machan_Version(Machan_MainWindow tMainWindow)
        {
            MainWindow = tMainWindow;
            InitializeComponent();
            VersionNumber.Text = "Release (" + Application.ProductVersion + ")";
        }

        private void Machan_Version_Shown(object sender, EventArgs e) => Setting_Load();

        public void Setting_Load()
        {
            RegistInfo.Text = "利用者：" + (cls_Config != null ? cls_Config.AuthorName.Text : "") + Environment.NewLine
                + "登録メール：" + Properties.Settings.Default.registrationEmail + Environment.NewLine
                + "ユーザーID：" + MainWindow.MyUserID;
        }

        public void Setting_Save()
        {
            // The dialog only shows values that other windows keep; it has none of its own to store.
        }
    }
}
