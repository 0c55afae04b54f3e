namespace Minovel
{
    partial class Machan_TegakiWnd
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Machan_TegakiWnd));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu_Pen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Pen1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Pen3 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Pen5 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Send = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Clear = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_DelPict = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_WindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnu_BackDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ForeDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_TransparentBmp = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.HandwriteArea = new System.Windows.Forms.PictureBox();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HandwriteArea)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Pen,
            this.mnu_Send,
            this.toolStripMenuItem1,
            this.mnu_Clear,
            this.mnu_DelPict,
            this.mnu_WindowClose});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(794, 30);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.TabStop = true;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnu_Pen
            // 
            this.mnu_Pen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Pen1,
            this.mnu_Pen3,
            this.mnu_Pen5});
            this.mnu_Pen.Image = global::Minovel.Properties.Resources.pencil;
            this.mnu_Pen.Name = "mnu_Pen";
            this.mnu_Pen.Size = new System.Drawing.Size(77, 28);
            this.mnu_Pen.Text = "ペン(&P)";
            // 
            // mnu_Pen1
            // 
            this.mnu_Pen1.Name = "mnu_Pen1";
            this.mnu_Pen1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D1)));
            this.mnu_Pen1.Size = new System.Drawing.Size(151, 22);
            this.mnu_Pen1.Text = "細い(&1)";
            this.mnu_Pen1.Click += new System.EventHandler(this.mnu_Pen1_Click);
            // 
            // mnu_Pen3
            // 
            this.mnu_Pen3.Name = "mnu_Pen3";
            this.mnu_Pen3.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D2)));
            this.mnu_Pen3.Size = new System.Drawing.Size(151, 22);
            this.mnu_Pen3.Text = "普通(&3)";
            this.mnu_Pen3.Click += new System.EventHandler(this.mnu_Pen1_Click);
            // 
            // mnu_Pen5
            // 
            this.mnu_Pen5.Name = "mnu_Pen5";
            this.mnu_Pen5.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D3)));
            this.mnu_Pen5.Size = new System.Drawing.Size(151, 22);
            this.mnu_Pen5.Text = "太い(&5)";
            this.mnu_Pen5.Click += new System.EventHandler(this.mnu_Pen1_Click);
            // 
            // mnu_Send
            // 
            this.mnu_Send.Image = global::Minovel.Properties.Resources.arrow_up;
            this.mnu_Send.Name = "mnu_Send";
            this.mnu_Send.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mnu_Send.Size = new System.Drawing.Size(81, 28);
            this.mnu_Send.Text = "送信(&S)";
            this.mnu_Send.Click += new System.EventHandler(this.mnu_Send_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(22, 28);
            this.toolStripMenuItem1.Text = "|";
            // 
            // mnu_Clear
            // 
            this.mnu_Clear.Image = global::Minovel.Properties.Resources.pencil_delete;
            this.mnu_Clear.Name = "mnu_Clear";
            this.mnu_Clear.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.mnu_Clear.Size = new System.Drawing.Size(84, 28);
            this.mnu_Clear.Text = "クリア(&C)";
            this.mnu_Clear.Click += new System.EventHandler(this.mnu_Clear_Click);
            // 
            // mnu_DelPict
            // 
            this.mnu_DelPict.Image = global::Minovel.Properties.Resources.cross;
            this.mnu_DelPict.Name = "mnu_DelPict";
            this.mnu_DelPict.Size = new System.Drawing.Size(83, 28);
            this.mnu_DelPict.Text = "削除(&D)";
            this.mnu_DelPict.Click += new System.EventHandler(this.mnu_DelPict_Click);
            // 
            // mnu_WindowClose
            // 
            this.mnu_WindowClose.Image = global::Minovel.Properties.Resources.door_out;
            this.mnu_WindowClose.Name = "mnu_WindowClose";
            this.mnu_WindowClose.Size = new System.Drawing.Size(130, 28);
            this.mnu_WindowClose.Text = "手書きを閉じる(&C)";
            this.mnu_WindowClose.Click += new System.EventHandler(this.mnu_WindowClose_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_BackDlg,
            this.mnu_ForeDlg,
            this.toolStripMenuItem2,
            this.mnu_TransparentBmp});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(200, 100);
            // 
            // mnu_BackDlg
            // 
            this.mnu_BackDlg.Image = global::Minovel.Properties.Resources.color_wheel;
            this.mnu_BackDlg.Name = "mnu_BackDlg";
            this.mnu_BackDlg.Size = new System.Drawing.Size(199, 30);
            this.mnu_BackDlg.Text = "背景色(&B)...";
            this.mnu_BackDlg.Click += new System.EventHandler(this.mnu_BackDlg_Click);
            // 
            // mnu_ForeDlg
            // 
            this.mnu_ForeDlg.Image = global::Minovel.Properties.Resources.color_swatch;
            this.mnu_ForeDlg.Name = "mnu_ForeDlg";
            this.mnu_ForeDlg.Size = new System.Drawing.Size(199, 30);
            this.mnu_ForeDlg.Text = "ペン色(&P)...";
            this.mnu_ForeDlg.Click += new System.EventHandler(this.mnu_ForeDlg_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(196, 6);
            // 
            // mnu_TransparentBmp
            // 
            this.mnu_TransparentBmp.Checked = true;
            this.mnu_TransparentBmp.CheckOnClick = true;
            this.mnu_TransparentBmp.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_TransparentBmp.Name = "mnu_TransparentBmp";
            this.mnu_TransparentBmp.Size = new System.Drawing.Size(199, 30);
            this.mnu_TransparentBmp.Text = "背景を透明として扱う(&T)";
            // 
            // HandwriteArea
            // 
            this.HandwriteArea.BackColor = System.Drawing.SystemColors.Control;
            this.HandwriteArea.Cursor = System.Windows.Forms.Cursors.Cross;
            this.HandwriteArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HandwriteArea.ErrorImage = global::Minovel.Properties.Resources.error;
            this.HandwriteArea.Location = new System.Drawing.Point(0, 30);
            this.HandwriteArea.Margin = new System.Windows.Forms.Padding(1);
            this.HandwriteArea.Name = "HandwriteArea";
            this.HandwriteArea.Size = new System.Drawing.Size(794, 285);
            this.HandwriteArea.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.HandwriteArea.TabIndex = 1;
            this.HandwriteArea.TabStop = false;
            this.HandwriteArea.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandwriteArea_MouseDown);
            this.HandwriteArea.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HandwriteArea_MouseMove);
            this.HandwriteArea.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HandwriteArea_MouseUp);
            // 
            // Machan_TegakiWnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(794, 315);
            this.Controls.Add(this.HandwriteArea);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Machan_TegakiWnd";
            this.Text = "手書き画面(CTRL+ALT+H)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Minovel_TegakiWnd_FormClosing);
            this.Shown += new System.EventHandler(this.Minovel_TegakiWnd_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Minovel_TegakiWnd_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HandwriteArea)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_Clear;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_BackDlg;
        private System.Windows.Forms.ToolStripMenuItem mnu_ForeDlg;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ToolStripMenuItem mnu_Pen;
        private System.Windows.Forms.ToolStripMenuItem mnu_Pen1;
        private System.Windows.Forms.ToolStripMenuItem mnu_Pen3;
        private System.Windows.Forms.ToolStripMenuItem mnu_Pen5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        public System.Windows.Forms.PictureBox HandwriteArea;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnu_TransparentBmp;
        private System.Windows.Forms.ToolStripMenuItem mnu_WindowClose;
        private System.Windows.Forms.ToolStripMenuItem mnu_DelPict;
        public System.Windows.Forms.ToolStripMenuItem mnu_Send;
    }
}
