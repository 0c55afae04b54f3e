namespace Minovel
{
    partial class Machan_PingForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Machan_PingForm));
            this.PingTimer = new System.Windows.Forms.Timer(this.components);
            this.sb_NetworkTimer = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.sb_LockTimer = new System.Windows.Forms.ProgressBar();
            this.lb_NetworkTimer = new System.Windows.Forms.Label();
            this.lb_LockTimer = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu_WindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.LockTimer = new System.Windows.Forms.Timer(this.components);
            this.lb_QRTimer = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.sb_QRTimer = new System.Windows.Forms.ProgressBar();
            this.lb_QRCTimer = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.sb_QRCTimer = new System.Windows.Forms.ProgressBar();
            this.lb_QRQueue = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.sb_QRQueue = new System.Windows.Forms.ProgressBar();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PingTimer
            // 
            this.PingTimer.Interval = 6000;
            this.PingTimer.Tick += new System.EventHandler(this.PingTimer_Tick);
            // 
            // sb_NetworkTimer
            // 
            this.sb_NetworkTimer.Location = new System.Drawing.Point(268, 38);
            this.sb_NetworkTimer.Maximum = 2500;
            this.sb_NetworkTimer.Name = "sb_NetworkTimer";
            this.sb_NetworkTimer.Size = new System.Drawing.Size(234, 28);
            this.sb_NetworkTimer.TabIndex = 1;
            this.sb_NetworkTimer.Value = 2500;
            this.sb_NetworkTimer.Click += new System.EventHandler(this.sb_NetworkTimer_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(14, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 19);
            this.label1.TabIndex = 2;
            this.label1.Text = "ネットワーク状態";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(14, 77);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 19);
            this.label2.TabIndex = 4;
            this.label2.Text = "ロック応答";
            // 
            // sb_LockTimer
            // 
            this.sb_LockTimer.Location = new System.Drawing.Point(268, 72);
            this.sb_LockTimer.Maximum = 2500;
            this.sb_LockTimer.Name = "sb_LockTimer";
            this.sb_LockTimer.Size = new System.Drawing.Size(234, 28);
            this.sb_LockTimer.TabIndex = 3;
            this.sb_LockTimer.Value = 2500;
            // 
            // lb_NetworkTimer
            // 
            this.lb_NetworkTimer.AutoSize = true;
            this.lb_NetworkTimer.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lb_NetworkTimer.Location = new System.Drawing.Point(168, 42);
            this.lb_NetworkTimer.Name = "lb_NetworkTimer";
            this.lb_NetworkTimer.Size = new System.Drawing.Size(42, 19);
            this.lb_NetworkTimer.TabIndex = 5;
            this.lb_NetworkTimer.Text = "0ms";
            this.lb_NetworkTimer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lb_LockTimer
            // 
            this.lb_LockTimer.AutoSize = true;
            this.lb_LockTimer.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lb_LockTimer.Location = new System.Drawing.Point(168, 75);
            this.lb_LockTimer.Name = "lb_LockTimer";
            this.lb_LockTimer.Size = new System.Drawing.Size(42, 19);
            this.lb_LockTimer.TabIndex = 6;
            this.lb_LockTimer.Text = "0ms";
            this.lb_LockTimer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_WindowClose});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(523, 30);
            this.menuStrip1.TabIndex = 8;
            this.menuStrip1.TabStop = true;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnu_WindowClose
            // 
            this.mnu_WindowClose.Image = global::Minovel.Properties.Resources.door_out;
            this.mnu_WindowClose.Name = "mnu_WindowClose";
            this.mnu_WindowClose.Size = new System.Drawing.Size(180, 28);
            this.mnu_WindowClose.Text = "通信速度モニターを閉じる(&C)";
            this.mnu_WindowClose.Click += new System.EventHandler(this.mnu_WindowClose_Click);
            // 
            // LockTimer
            // 
            this.LockTimer.Interval = 1000;
            this.LockTimer.Tick += new System.EventHandler(this.LockTimer_Tick);
            // 
            // lb_QRTimer
            // 
            this.lb_QRTimer.AutoSize = true;
            this.lb_QRTimer.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lb_QRTimer.Location = new System.Drawing.Point(168, 109);
            this.lb_QRTimer.Name = "lb_QRTimer";
            this.lb_QRTimer.Size = new System.Drawing.Size(42, 19);
            this.lb_QRTimer.TabIndex = 11;
            this.lb_QRTimer.Text = "0ms";
            this.lb_QRTimer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.Location = new System.Drawing.Point(14, 111);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 19);
            this.label4.TabIndex = 10;
            this.label4.Text = "QR通信応答";
            // 
            // sb_QRTimer
            // 
            this.sb_QRTimer.BackColor = System.Drawing.SystemColors.Control;
            this.sb_QRTimer.Location = new System.Drawing.Point(268, 106);
            this.sb_QRTimer.Maximum = 5000;
            this.sb_QRTimer.Name = "sb_QRTimer";
            this.sb_QRTimer.Size = new System.Drawing.Size(234, 28);
            this.sb_QRTimer.TabIndex = 9;
            this.sb_QRTimer.Value = 5000;
            // 
            // lb_QRCTimer
            // 
            this.lb_QRCTimer.AutoSize = true;
            this.lb_QRCTimer.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lb_QRCTimer.Location = new System.Drawing.Point(168, 143);
            this.lb_QRCTimer.Name = "lb_QRCTimer";
            this.lb_QRCTimer.Size = new System.Drawing.Size(42, 19);
            this.lb_QRCTimer.TabIndex = 14;
            this.lb_QRCTimer.Text = "0ms";
            this.lb_QRCTimer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.Location = new System.Drawing.Point(14, 145);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(131, 19);
            this.label5.TabIndex = 13;
            this.label5.Text = "QR通信サイクル";
            // 
            // sb_QRCTimer
            // 
            this.sb_QRCTimer.BackColor = System.Drawing.SystemColors.Control;
            this.sb_QRCTimer.Location = new System.Drawing.Point(268, 140);
            this.sb_QRCTimer.Maximum = 5000;
            this.sb_QRCTimer.Name = "sb_QRCTimer";
            this.sb_QRCTimer.Size = new System.Drawing.Size(234, 28);
            this.sb_QRCTimer.TabIndex = 12;
            this.sb_QRCTimer.Value = 5000;
            // 
            // lb_QRQueue
            // 
            this.lb_QRQueue.AutoSize = true;
            this.lb_QRQueue.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lb_QRQueue.Location = new System.Drawing.Point(191, 179);
            this.lb_QRQueue.Name = "lb_QRQueue";
            this.lb_QRQueue.Size = new System.Drawing.Size(19, 19);
            this.lb_QRQueue.TabIndex = 17;
            this.lb_QRQueue.Text = "0";
            this.lb_QRQueue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.Location = new System.Drawing.Point(14, 179);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(117, 19);
            this.label6.TabIndex = 16;
            this.label6.Text = "QR通信キュー";
            // 
            // sb_QRQueue
            // 
            this.sb_QRQueue.BackColor = System.Drawing.SystemColors.Control;
            this.sb_QRQueue.Location = new System.Drawing.Point(268, 174);
            this.sb_QRQueue.Maximum = 30;
            this.sb_QRQueue.Name = "sb_QRQueue";
            this.sb_QRQueue.Size = new System.Drawing.Size(234, 28);
            this.sb_QRQueue.TabIndex = 15;
            this.sb_QRQueue.Value = 30;
            // 
            // Machan_PingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(523, 222);
            this.Controls.Add(this.lb_QRQueue);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.sb_QRQueue);
            this.Controls.Add(this.lb_QRCTimer);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.sb_QRCTimer);
            this.Controls.Add(this.lb_QRTimer);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.sb_QRTimer);
            this.Controls.Add(this.lb_LockTimer);
            this.Controls.Add(this.lb_NetworkTimer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.sb_LockTimer);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.sb_NetworkTimer);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_PingForm";
            this.Text = "通信速度モニター";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Machan_PingForm_FormClosing);
            this.Shown += new System.EventHandler(this.Machan_PingForm_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Timer PingTimer;
        private System.Windows.Forms.ProgressBar sb_NetworkTimer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ProgressBar sb_LockTimer;
        private System.Windows.Forms.Label lb_NetworkTimer;
        private System.Windows.Forms.Label lb_LockTimer;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_WindowClose;
        private System.Windows.Forms.Timer LockTimer;
        private System.Windows.Forms.Label lb_QRTimer;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ProgressBar sb_QRTimer;
        private System.Windows.Forms.Label lb_QRCTimer;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ProgressBar sb_QRCTimer;
        private System.Windows.Forms.Label lb_QRQueue;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ProgressBar sb_QRQueue;
    }
}
