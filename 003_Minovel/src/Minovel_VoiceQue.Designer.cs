namespace Minovel
{
    partial class Machan_VoiceQue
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Machan_VoiceQue));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu_Config = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_SelectOneOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_WindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.F1 = new System.Windows.Forms.Panel();
            this.F1_Flip = new System.Windows.Forms.Button();
            this.F1_Mode = new System.Windows.Forms.Button();
            this.F1_Sel = new System.Windows.Forms.Button();
            this.F2 = new System.Windows.Forms.Panel();
            this.F2_Flip = new System.Windows.Forms.Button();
            this.F2_Mode = new System.Windows.Forms.Button();
            this.F2_Sel = new System.Windows.Forms.Button();
            this.F3 = new System.Windows.Forms.Panel();
            this.F3_Flip = new System.Windows.Forms.Button();
            this.F3_Mode = new System.Windows.Forms.Button();
            this.F3_Sel = new System.Windows.Forms.Button();
            this.F4 = new System.Windows.Forms.Panel();
            this.F4_Flip = new System.Windows.Forms.Button();
            this.F4_Mode = new System.Windows.Forms.Button();
            this.F4_Sel = new System.Windows.Forms.Button();
            this.F5 = new System.Windows.Forms.Panel();
            this.F5_Flip = new System.Windows.Forms.Button();
            this.F5_Mode = new System.Windows.Forms.Button();
            this.F5_Sel = new System.Windows.Forms.Button();
            this.F6 = new System.Windows.Forms.Panel();
            this.F6_Flip = new System.Windows.Forms.Button();
            this.F6_Mode = new System.Windows.Forms.Button();
            this.F6_Sel = new System.Windows.Forms.Button();
            this.F7 = new System.Windows.Forms.Panel();
            this.F7_Flip = new System.Windows.Forms.Button();
            this.F7_Mode = new System.Windows.Forms.Button();
            this.F7_Sel = new System.Windows.Forms.Button();
            this.F8 = new System.Windows.Forms.Panel();
            this.F8_Flip = new System.Windows.Forms.Button();
            this.F8_Mode = new System.Windows.Forms.Button();
            this.F8_Sel = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.F1.SuspendLayout();
            this.F2.SuspendLayout();
            this.F3.SuspendLayout();
            this.F4.SuspendLayout();
            this.F5.SuspendLayout();
            this.F6.SuspendLayout();
            this.F7.SuspendLayout();
            this.F8.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Config,
            this.mnu_WindowClose});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(561, 30);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.TabStop = true;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.DoubleClick += new System.EventHandler(this.menuStrip1_DoubleClick);
            // 
            // mnu_Config
            // 
            this.mnu_Config.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_SelectOneOnly});
            this.mnu_Config.Image = global::Minovel.Properties.Resources.cog;
            this.mnu_Config.Name = "mnu_Config";
            this.mnu_Config.Size = new System.Drawing.Size(81, 28);
            this.mnu_Config.Text = "設定(&S)";
            // 
            // mnu_SelectOneOnly
            // 
            this.mnu_SelectOneOnly.CheckOnClick = true;
            this.mnu_SelectOneOnly.Name = "mnu_SelectOneOnly";
            this.mnu_SelectOneOnly.Size = new System.Drawing.Size(206, 22);
            this.mnu_SelectOneOnly.Text = "選択はいずれか１ｃｈのみ";
            // 
            // mnu_WindowClose
            // 
            this.mnu_WindowClose.Image = global::Minovel.Properties.Resources.door_out;
            this.mnu_WindowClose.Name = "mnu_WindowClose";
            this.mnu_WindowClose.Size = new System.Drawing.Size(133, 28);
            this.mnu_WindowClose.Text = "音声卓を閉じる(&C)";
            this.mnu_WindowClose.Click += new System.EventHandler(this.mnu_WindowClose_Click);
            // 
            // F1
            // 
            this.F1.BackColor = System.Drawing.SystemColors.Control;
            this.F1.Controls.Add(this.F1_Flip);
            this.F1.Controls.Add(this.F1_Mode);
            this.F1.Controls.Add(this.F1_Sel);
            this.F1.Dock = System.Windows.Forms.DockStyle.Left;
            this.F1.Location = new System.Drawing.Point(0, 30);
            this.F1.Margin = new System.Windows.Forms.Padding(2);
            this.F1.Name = "F1";
            this.F1.Size = new System.Drawing.Size(53, 204);
            this.F1.TabIndex = 4;
            // 
            // F1_Flip
            // 
            this.F1_Flip.BackColor = System.Drawing.Color.LightGray;
            this.F1_Flip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.F1_Flip.Location = new System.Drawing.Point(0, 90);
            this.F1_Flip.Margin = new System.Windows.Forms.Padding(2);
            this.F1_Flip.Name = "F1_Flip";
            this.F1_Flip.Size = new System.Drawing.Size(53, 114);
            this.F1_Flip.TabIndex = 2;
            this.F1_Flip.Text = "OFF";
            this.F1_Flip.UseVisualStyleBackColor = false;
            this.F1_Flip.Click += new System.EventHandler(this.F1_Flip_Click);
            // 
            // F1_Mode
            // 
            this.F1_Mode.BackColor = System.Drawing.Color.Silver;
            this.F1_Mode.Dock = System.Windows.Forms.DockStyle.Top;
            this.F1_Mode.Location = new System.Drawing.Point(0, 59);
            this.F1_Mode.Margin = new System.Windows.Forms.Padding(2);
            this.F1_Mode.Name = "F1_Mode";
            this.F1_Mode.Size = new System.Drawing.Size(53, 31);
            this.F1_Mode.TabIndex = 1;
            this.F1_Mode.Text = "なし";
            this.F1_Mode.UseVisualStyleBackColor = false;
            // 
            // F1_Sel
            // 
            this.F1_Sel.Dock = System.Windows.Forms.DockStyle.Top;
            this.F1_Sel.Location = new System.Drawing.Point(0, 0);
            this.F1_Sel.Margin = new System.Windows.Forms.Padding(2);
            this.F1_Sel.Name = "F1_Sel";
            this.F1_Sel.Size = new System.Drawing.Size(53, 59);
            this.F1_Sel.TabIndex = 0;
            this.F1_Sel.Text = "１";
            this.F1_Sel.UseVisualStyleBackColor = true;
            this.F1_Sel.Click += new System.EventHandler(this.F1_Sel_Click);
            // 
            // F2
            // 
            this.F2.BackColor = System.Drawing.SystemColors.Control;
            this.F2.Controls.Add(this.F2_Flip);
            this.F2.Controls.Add(this.F2_Mode);
            this.F2.Controls.Add(this.F2_Sel);
            this.F2.Dock = System.Windows.Forms.DockStyle.Left;
            this.F2.Location = new System.Drawing.Point(53, 30);
            this.F2.Margin = new System.Windows.Forms.Padding(2);
            this.F2.Name = "F2";
            this.F2.Size = new System.Drawing.Size(53, 204);
            this.F2.TabIndex = 5;
            // 
            // F2_Flip
            // 
            this.F2_Flip.BackColor = System.Drawing.Color.LightGray;
            this.F2_Flip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.F2_Flip.Location = new System.Drawing.Point(0, 90);
            this.F2_Flip.Margin = new System.Windows.Forms.Padding(2);
            this.F2_Flip.Name = "F2_Flip";
            this.F2_Flip.Size = new System.Drawing.Size(53, 114);
            this.F2_Flip.TabIndex = 2;
            this.F2_Flip.Text = "OFF";
            this.F2_Flip.UseVisualStyleBackColor = false;
            this.F2_Flip.Click += new System.EventHandler(this.F1_Flip_Click);
            // 
            // F2_Mode
            // 
            this.F2_Mode.BackColor = System.Drawing.Color.Silver;
            this.F2_Mode.Dock = System.Windows.Forms.DockStyle.Top;
            this.F2_Mode.Location = new System.Drawing.Point(0, 59);
            this.F2_Mode.Margin = new System.Windows.Forms.Padding(2);
            this.F2_Mode.Name = "F2_Mode";
            this.F2_Mode.Size = new System.Drawing.Size(53, 31);
            this.F2_Mode.TabIndex = 1;
            this.F2_Mode.Text = "なし";
            this.F2_Mode.UseVisualStyleBackColor = false;
            // 
            // F2_Sel
            // 
            this.F2_Sel.Dock = System.Windows.Forms.DockStyle.Top;
            this.F2_Sel.Location = new System.Drawing.Point(0, 0);
            this.F2_Sel.Margin = new System.Windows.Forms.Padding(2);
            this.F2_Sel.Name = "F2_Sel";
            this.F2_Sel.Size = new System.Drawing.Size(53, 59);
            this.F2_Sel.TabIndex = 0;
            this.F2_Sel.Text = "２";
            this.F2_Sel.UseVisualStyleBackColor = true;
            this.F2_Sel.Click += new System.EventHandler(this.F1_Sel_Click);
            // 
            // F3
            // 
            this.F3.BackColor = System.Drawing.SystemColors.Control;
            this.F3.Controls.Add(this.F3_Flip);
            this.F3.Controls.Add(this.F3_Mode);
            this.F3.Controls.Add(this.F3_Sel);
            this.F3.Dock = System.Windows.Forms.DockStyle.Left;
            this.F3.Location = new System.Drawing.Point(106, 30);
            this.F3.Margin = new System.Windows.Forms.Padding(2);
            this.F3.Name = "F3";
            this.F3.Size = new System.Drawing.Size(53, 204);
            this.F3.TabIndex = 6;
            // 
            // F3_Flip
            // 
            this.F3_Flip.BackColor = System.Drawing.Color.LightGray;
            this.F3_Flip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.F3_Flip.Location = new System.Drawing.Point(0, 90);
            this.F3_Flip.Margin = new System.Windows.Forms.Padding(2);
            this.F3_Flip.Name = "F3_Flip";
            this.F3_Flip.Size = new System.Drawing.Size(53, 114);
            this.F3_Flip.TabIndex = 2;
            this.F3_Flip.Text = "OFF";
            this.F3_Flip.UseVisualStyleBackColor = false;
            this.F3_Flip.Click += new System.EventHandler(this.F1_Flip_Click);
            // 
            // F3_Mode
            // 
            this.F3_Mode.BackColor = System.Drawing.Color.Silver;
            this.F3_Mode.Dock = System.Windows.Forms.DockStyle.Top;
            this.F3_Mode.Location = new System.Drawing.Point(0, 59);
            this.F3_Mode.Margin = new System.Windows.Forms.Padding(2);
            this.F3_Mode.Name = "F3_Mode";
            this.F3_Mode.Size = new System.Drawing.Size(53, 31);
            this.F3_Mode.TabIndex = 1;
            this.F3_Mode.Text = "なし";
            this.F3_Mode.UseVisualStyleBackColor = false;
            // 
            // F3_Sel
            // 
            this.F3_Sel.Dock = System.Windows.Forms.DockStyle.Top;
            this.F3_Sel.Location = new System.Drawing.Point(0, 0);
            this.F3_Sel.Margin = new System.Windows.Forms.Padding(2);
            this.F3_Sel.Name = "F3_Sel";
            this.F3_Sel.Size = new System.Drawing.Size(53, 59);
            this.F3_Sel.TabIndex = 0;
            this.F3_Sel.Text = "３";
            this.F3_Sel.UseVisualStyleBackColor = true;
            this.F3_Sel.Click += new System.EventHandler(this.F1_Sel_Click);
            // 
            // F4
            // 
            this.F4.BackColor = System.Drawing.SystemColors.Control;
            this.F4.Controls.Add(this.F4_Flip);
            this.F4.Controls.Add(this.F4_Mode);
            this.F4.Controls.Add(this.F4_Sel);
            this.F4.Dock = System.Windows.Forms.DockStyle.Left;
            this.F4.Location = new System.Drawing.Point(159, 30);
            this.F4.Margin = new System.Windows.Forms.Padding(2);
            this.F4.Name = "F4";
            this.F4.Size = new System.Drawing.Size(53, 204);
            this.F4.TabIndex = 7;
            // 
            // F4_Flip
            // 
            this.F4_Flip.BackColor = System.Drawing.Color.LightGray;
            this.F4_Flip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.F4_Flip.Location = new System.Drawing.Point(0, 90);
            this.F4_Flip.Margin = new System.Windows.Forms.Padding(2);
            this.F4_Flip.Name = "F4_Flip";
            this.F4_Flip.Size = new System.Drawing.Size(53, 114);
            this.F4_Flip.TabIndex = 2;
            this.F4_Flip.Text = "OFF";
            this.F4_Flip.UseVisualStyleBackColor = false;
            this.F4_Flip.Click += new System.EventHandler(this.F1_Flip_Click);
            // 
            // F4_Mode
            // 
            this.F4_Mode.BackColor = System.Drawing.Color.Silver;
            this.F4_Mode.Dock = System.Windows.Forms.DockStyle.Top;
            this.F4_Mode.Location = new System.Drawing.Point(0, 59);
            this.F4_Mode.Margin = new System.Windows.Forms.Padding(2);
            this.F4_Mode.Name = "F4_Mode";
            this.F4_Mode.Size = new System.Drawing.Size(53, 31);
            this.F4_Mode.TabIndex = 1;
            this.F4_Mode.Text = "なし";
            this.F4_Mode.UseVisualStyleBackColor = false;
            // 
            // F4_Sel
            // 
            this.F4_Sel.Dock = System.Windows.Forms.DockStyle.Top;
            this.F4_Sel.Location = new System.Drawing.Point(0, 0);
            this.F4_Sel.Margin = new System.Windows.Forms.Padding(2);
            this.F4_Sel.Name = "F4_Sel";
            this.F4_Sel.Size = new System.Drawing.Size(53, 59);
            this.F4_Sel.TabIndex = 0;
            this.F4_Sel.Text = "４";
            this.F4_Sel.UseVisualStyleBackColor = true;
            this.F4_Sel.Click += new System.EventHandler(this.F1_Sel_Click);
            // 
            // F5
            // 
            this.F5.BackColor = System.Drawing.SystemColors.Control;
            this.F5.Controls.Add(this.F5_Flip);
            this.F5.Controls.Add(this.F5_Mode);
            this.F5.Controls.Add(this.F5_Sel);
            this.F5.Dock = System.Windows.Forms.DockStyle.Left;
            this.F5.Location = new System.Drawing.Point(212, 30);
            this.F5.Margin = new System.Windows.Forms.Padding(2);
            this.F5.Name = "F5";
            this.F5.Size = new System.Drawing.Size(53, 204);
            this.F5.TabIndex = 8;
            // 
            // F5_Flip
            // 
            this.F5_Flip.BackColor = System.Drawing.Color.LightGray;
            this.F5_Flip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.F5_Flip.Location = new System.Drawing.Point(0, 90);
            this.F5_Flip.Margin = new System.Windows.Forms.Padding(2);
            this.F5_Flip.Name = "F5_Flip";
            this.F5_Flip.Size = new System.Drawing.Size(53, 114);
            this.F5_Flip.TabIndex = 2;
            this.F5_Flip.Text = "OFF";
            this.F5_Flip.UseVisualStyleBackColor = false;
            this.F5_Flip.Click += new System.EventHandler(this.F1_Flip_Click);
            // 
            // F5_Mode
            // 
            this.F5_Mode.BackColor = System.Drawing.Color.Silver;
            this.F5_Mode.Dock = System.Windows.Forms.DockStyle.Top;
            this.F5_Mode.Location = new System.Drawing.Point(0, 59);
            this.F5_Mode.Margin = new System.Windows.Forms.Padding(2);
            this.F5_Mode.Name = "F5_Mode";
            this.F5_Mode.Size = new System.Drawing.Size(53, 31);
            this.F5_Mode.TabIndex = 1;
            this.F5_Mode.Text = "なし";
            this.F5_Mode.UseVisualStyleBackColor = false;
            // 
            // F5_Sel
            // 
            this.F5_Sel.Dock = System.Windows.Forms.DockStyle.Top;
            this.F5_Sel.Location = new System.Drawing.Point(0, 0);
            this.F5_Sel.Margin = new System.Windows.Forms.Padding(2);
            this.F5_Sel.Name = "F5_Sel";
            this.F5_Sel.Size = new System.Drawing.Size(53, 59);
            this.F5_Sel.TabIndex = 0;
            this.F5_Sel.Text = "５";
            this.F5_Sel.UseVisualStyleBackColor = true;
            this.F5_Sel.Click += new System.EventHandler(this.F1_Sel_Click);
            // 
            // F6
            // 
            this.F6.BackColor = System.Drawing.SystemColors.Control;
            this.F6.Controls.Add(this.F6_Flip);
            this.F6.Controls.Add(this.F6_Mode);
            this.F6.Controls.Add(this.F6_Sel);
            this.F6.Dock = System.Windows.Forms.DockStyle.Left;
            this.F6.Location = new System.Drawing.Point(265, 30);
            this.F6.Margin = new System.Windows.Forms.Padding(2);
            this.F6.Name = "F6";
            this.F6.Size = new System.Drawing.Size(53, 204);
            this.F6.TabIndex = 9;
            // 
            // F6_Flip
            // 
            this.F6_Flip.BackColor = System.Drawing.Color.LightGray;
            this.F6_Flip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.F6_Flip.Location = new System.Drawing.Point(0, 90);
            this.F6_Flip.Margin = new System.Windows.Forms.Padding(2);
            this.F6_Flip.Name = "F6_Flip";
            this.F6_Flip.Size = new System.Drawing.Size(53, 114);
            this.F6_Flip.TabIndex = 2;
            this.F6_Flip.Text = "OFF";
            this.F6_Flip.UseVisualStyleBackColor = false;
            this.F6_Flip.Click += new System.EventHandler(this.F1_Flip_Click);
            // 
            // F6_Mode
            // 
            this.F6_Mode.BackColor = System.Drawing.Color.Silver;
            this.F6_Mode.Dock = System.Windows.Forms.DockStyle.Top;
            this.F6_Mode.Location = new System.Drawing.Point(0, 59);
            this.F6_Mode.Margin = new System.Windows.Forms.Padding(2);
            this.F6_Mode.Name = "F6_Mode";
            this.F6_Mode.Size = new System.Drawing.Size(53, 31);
            this.F6_Mode.TabIndex = 1;
            this.F6_Mode.Text = "なし";
            this.F6_Mode.UseVisualStyleBackColor = false;
            // 
            // F6_Sel
            // 
            this.F6_Sel.Dock = System.Windows.Forms.DockStyle.Top;
            this.F6_Sel.Location = new System.Drawing.Point(0, 0);
            this.F6_Sel.Margin = new System.Windows.Forms.Padding(2);
            this.F6_Sel.Name = "F6_Sel";
            this.F6_Sel.Size = new System.Drawing.Size(53, 59);
            this.F6_Sel.TabIndex = 0;
            this.F6_Sel.Text = "６";
            this.F6_Sel.UseVisualStyleBackColor = true;
            this.F6_Sel.Click += new System.EventHandler(this.F1_Sel_Click);
            // 
            // F7
            // 
            this.F7.BackColor = System.Drawing.SystemColors.Control;
            this.F7.Controls.Add(this.F7_Flip);
            this.F7.Controls.Add(this.F7_Mode);
            this.F7.Controls.Add(this.F7_Sel);
            this.F7.Dock = System.Windows.Forms.DockStyle.Left;
            this.F7.Location = new System.Drawing.Point(318, 30);
            this.F7.Margin = new System.Windows.Forms.Padding(2);
            this.F7.Name = "F7";
            this.F7.Size = new System.Drawing.Size(53, 204);
            this.F7.TabIndex = 10;
            // 
            // F7_Flip
            // 
            this.F7_Flip.BackColor = System.Drawing.Color.LightGray;
            this.F7_Flip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.F7_Flip.Location = new System.Drawing.Point(0, 90);
            this.F7_Flip.Margin = new System.Windows.Forms.Padding(2);
            this.F7_Flip.Name = "F7_Flip";
            this.F7_Flip.Size = new System.Drawing.Size(53, 114);
            this.F7_Flip.TabIndex = 2;
            this.F7_Flip.Text = "OFF";
            this.F7_Flip.UseVisualStyleBackColor = false;
            this.F7_Flip.Click += new System.EventHandler(this.F1_Flip_Click);
            // 
            // F7_Mode
            // 
            this.F7_Mode.BackColor = System.Drawing.Color.Silver;
            this.F7_Mode.Dock = System.Windows.Forms.DockStyle.Top;
            this.F7_Mode.Location = new System.Drawing.Point(0, 59);
            this.F7_Mode.Margin = new System.Windows.Forms.Padding(2);
            this.F7_Mode.Name = "F7_Mode";
            this.F7_Mode.Size = new System.Drawing.Size(53, 31);
            this.F7_Mode.TabIndex = 1;
            this.F7_Mode.Text = "なし";
            this.F7_Mode.UseVisualStyleBackColor = false;
            // 
            // F7_Sel
            // 
            this.F7_Sel.Dock = System.Windows.Forms.DockStyle.Top;
            this.F7_Sel.Location = new System.Drawing.Point(0, 0);
            this.F7_Sel.Margin = new System.Windows.Forms.Padding(2);
            this.F7_Sel.Name = "F7_Sel";
            this.F7_Sel.Size = new System.Drawing.Size(53, 59);
            this.F7_Sel.TabIndex = 0;
            this.F7_Sel.Text = "７";
            this.F7_Sel.UseVisualStyleBackColor = true;
            this.F7_Sel.Click += new System.EventHandler(this.F1_Sel_Click);
            // 
            // F8
            // 
            this.F8.BackColor = System.Drawing.SystemColors.Control;
            this.F8.Controls.Add(this.F8_Flip);
            this.F8.Controls.Add(this.F8_Mode);
            this.F8.Controls.Add(this.F8_Sel);
            this.F8.Dock = System.Windows.Forms.DockStyle.Left;
            this.F8.Location = new System.Drawing.Point(371, 30);
            this.F8.Margin = new System.Windows.Forms.Padding(2);
            this.F8.Name = "F8";
            this.F8.Size = new System.Drawing.Size(53, 204);
            this.F8.TabIndex = 11;
            // 
            // F8_Flip
            // 
            this.F8_Flip.BackColor = System.Drawing.Color.LightGray;
            this.F8_Flip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.F8_Flip.Location = new System.Drawing.Point(0, 90);
            this.F8_Flip.Margin = new System.Windows.Forms.Padding(2);
            this.F8_Flip.Name = "F8_Flip";
            this.F8_Flip.Size = new System.Drawing.Size(53, 114);
            this.F8_Flip.TabIndex = 2;
            this.F8_Flip.Text = "OFF";
            this.F8_Flip.UseVisualStyleBackColor = false;
            this.F8_Flip.Click += new System.EventHandler(this.F1_Flip_Click);
            // 
            // F8_Mode
            // 
            this.F8_Mode.BackColor = System.Drawing.Color.Silver;
            this.F8_Mode.Dock = System.Windows.Forms.DockStyle.Top;
            this.F8_Mode.Location = new System.Drawing.Point(0, 59);
            this.F8_Mode.Margin = new System.Windows.Forms.Padding(2);
            this.F8_Mode.Name = "F8_Mode";
            this.F8_Mode.Size = new System.Drawing.Size(53, 31);
            this.F8_Mode.TabIndex = 1;
            this.F8_Mode.Text = "なし";
            this.F8_Mode.UseVisualStyleBackColor = false;
            // 
            // F8_Sel
            // 
            this.F8_Sel.Dock = System.Windows.Forms.DockStyle.Top;
            this.F8_Sel.Location = new System.Drawing.Point(0, 0);
            this.F8_Sel.Margin = new System.Windows.Forms.Padding(2);
            this.F8_Sel.Name = "F8_Sel";
            this.F8_Sel.Size = new System.Drawing.Size(53, 59);
            this.F8_Sel.TabIndex = 0;
            this.F8_Sel.Text = "８";
            this.F8_Sel.UseVisualStyleBackColor = true;
            this.F8_Sel.Click += new System.EventHandler(this.F1_Sel_Click);
            // 
            // Machan_VoiceQue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(561, 234);
            this.Controls.Add(this.F8);
            this.Controls.Add(this.F7);
            this.Controls.Add(this.F6);
            this.Controls.Add(this.F5);
            this.Controls.Add(this.F4);
            this.Controls.Add(this.F3);
            this.Controls.Add(this.F2);
            this.Controls.Add(this.F1);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Machan_VoiceQue";
            this.Text = "端末制御（音声卓／UDトーク®向け）";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Minovel_VoiceQue_FormClosing);
            this.Load += new System.EventHandler(this.Minovel_VoiceQue_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.F1.ResumeLayout(false);
            this.F2.ResumeLayout(false);
            this.F3.ResumeLayout(false);
            this.F4.ResumeLayout(false);
            this.F5.ResumeLayout(false);
            this.F6.ResumeLayout(false);
            this.F7.ResumeLayout(false);
            this.F8.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_WindowClose;
        private System.Windows.Forms.Panel F1;
        private System.Windows.Forms.Button F1_Flip;
        private System.Windows.Forms.Button F1_Mode;
        private System.Windows.Forms.Button F1_Sel;
        private System.Windows.Forms.Panel F2;
        private System.Windows.Forms.Button F2_Flip;
        private System.Windows.Forms.Button F2_Mode;
        private System.Windows.Forms.Button F2_Sel;
        private System.Windows.Forms.Panel F3;
        private System.Windows.Forms.Button F3_Flip;
        private System.Windows.Forms.Button F3_Mode;
        private System.Windows.Forms.Button F3_Sel;
        private System.Windows.Forms.Panel F4;
        private System.Windows.Forms.Button F4_Flip;
        private System.Windows.Forms.Button F4_Mode;
        private System.Windows.Forms.Button F4_Sel;
        private System.Windows.Forms.Panel F5;
        private System.Windows.Forms.Button F5_Flip;
        private System.Windows.Forms.Button F5_Mode;
        private System.Windows.Forms.Button F5_Sel;
        private System.Windows.Forms.Panel F6;
        private System.Windows.Forms.Button F6_Flip;
        private System.Windows.Forms.Button F6_Mode;
        private System.Windows.Forms.Button F6_Sel;
        private System.Windows.Forms.Panel F7;
        private System.Windows.Forms.Button F7_Flip;
        private System.Windows.Forms.Button F7_Mode;
        private System.Windows.Forms.Button F7_Sel;
        private System.Windows.Forms.Panel F8;
        private System.Windows.Forms.Button F8_Flip;
        private System.Windows.Forms.Button F8_Mode;
        private System.Windows.Forms.Button F8_Sel;
        private System.Windows.Forms.ToolStripMenuItem mnu_Config;
        private System.Windows.Forms.ToolStripMenuItem mnu_SelectOneOnly;
    }
}
