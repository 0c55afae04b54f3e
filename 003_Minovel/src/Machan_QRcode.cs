using System;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ZXing;
using ZXing.QrCode;

namespace Minovel
{
    /// <summary>Shows as a QR code the address others join by: the web server's address or the shared room's URL.</summary>
    public partial class Machan_QRcode : DockContent
    {
        readonly Machan_MainWindow MainWindow;
        readonly Machan_Config_Wnd cls_Config;

        public Machan_QRcode(Machan_MainWindow tMainWindow, Machan_Config_Wnd tConfig)
        {
            MainWindow = tMainWindow;
            cls_Config = tConfig;
            InitializeComponent();
        }

        private void Machan_QRcode_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void mnu_WindowClose_Click(object sender, EventArgs e) => Hide();

        public void CloseStatuChange(bool State)
        {
            mnu_WindowClose.Visible = State;
        }

        /// <summary>An address of this machine's web server comes without its port; the port set in the settings window is added.</summary>
        public void SetURL(string URL)
        {
            if (Uri.TryCreate(URL, UriKind.Absolute, out Uri u) && u.IsDefaultPort && cls_Config.WebPortNo.Value != 80
                && cls_Config.IPList.Items.Cast<object>().Any(i => i.ToString() == u.Host))
                URL = u.Scheme + "://" + u.Host + ":" + cls_Config.WebPortNo.Value + u.PathAndQuery;
            URLText.Text = URL;
            var old = QRImage.Image;
            QRImage.Image = string.IsNullOrEmpty(URL) ? null : new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions { Width = 400, Height = 400, Margin = 2, CharacterSet = "UTF-8" }
            }.Write(URL);
            old?.Dispose();
            MainWindow.cls_Function.LogRecoder("QRcode", "INFO", "QRコード更新", URL);
        }

        private void mnu_CopyURL_Click(object sender, EventArgs e)
        {
            if (URLText.Text != "") Clipboard.SetText(URLText.Text);
        }
    }
}
