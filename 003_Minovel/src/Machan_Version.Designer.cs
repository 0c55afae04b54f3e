using System.Drawing;
using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_Version
    {
        private void InitializeComponent()
        {
            this.ProductLabel = new Label { Name = "ProductLabel", Text = Application.ProductName, Location = new Point(16, 16), AutoSize = true, Font = new Font(SystemFonts.DefaultFont.FontFamily, 16F) };
            this.VersionNumber = new Label { Name = "VersionNumber", Location = new Point(16, 52), AutoSize = true };
            this.RegistInfo = new Label { Name = "RegistInfo", Location = new Point(16, 80), Size = new Size(360, 60) };
            this.OkButton = new Button { Name = "OkButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(296, 150) };
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.OkButton;
            this.ClientSize = new Size(384, 184);
            this.Controls.AddRange(new Control[] { this.ProductLabel, this.VersionNumber, this.RegistInfo, this.OkButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "Machan_Version";
            this.Text = "バージョン情報";
            this.Shown += new System.EventHandler(this.Machan_Version_Shown);
        }

        private Label ProductLabel, RegistInfo;
        public Label VersionNumber;
        private Button OkButton;
    }
}
