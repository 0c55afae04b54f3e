using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
    /// <summary>Previews a file picked in the file list or a drawn picture: images are shown scaled to the window, anything else as text.</summary>
    public partial class Machan_Preview : DockContent
    {
        public Machan_MainWindow MainWindow;

        public Machan_Preview()
        {
            InitializeComponent();
        }

        private void Machan_Preview_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void mnu_WindowClose_Click(object sender, EventArgs e) => Hide();

        public void LoadFile(string Filename)
        {
            try
            {
                string ext = Path.GetExtension(Filename).ToLower();
                bool isImage = ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".bmp" || ext == ".gif";
                var old = PreviewImage.Image;
                // The image is copied so the file is not kept open.
                using (var img = isImage ? Image.FromFile(Filename) : null) PreviewImage.Image = isImage ? new Bitmap(img) : null;
                old?.Dispose();
                PreviewText.Text = isImage ? "" : File.ReadAllText(Filename, Encoding.UTF8);
                PreviewImage.Visible = isImage;
                PreviewText.Visible = !isImage;
                Text = "プレビュー：" + Path.GetFileName(Filename);
            }
            catch (Exception ex)
            {
                MainWindow?.cls_Function.LogRecoder("Preview", "ERROR", "プレビューできませんでした", Filename, ex);
            }
        }
    }
}
