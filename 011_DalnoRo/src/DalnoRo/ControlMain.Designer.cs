namespace DalnoRo
{
    partial class ControlMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true、破棄しない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.YukariStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.ResultText = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rb_TransrateText = new System.Windows.Forms.RadioButton();
            this.rb_OrignText = new System.Windows.Forms.RadioButton();
            this.gp_Teregram = new System.Windows.Forms.GroupBox();
            this.ConnectBtn = new System.Windows.Forms.Button();
            this.rb_MinovelDirect = new System.Windows.Forms.RadioButton();
            this.rb_UDtalkDirect = new System.Windows.Forms.RadioButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu_RoomList = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gp_Teregram.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.YukariStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 438);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(352, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // YukariStatus
            // 
            this.YukariStatus.Name = "YukariStatus";
            this.YukariStatus.Size = new System.Drawing.Size(111, 17);
            this.YukariStatus.Text = "ゆかりねっと　未接続";
            // 
            // ResultText
            // 
            this.ResultText.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ResultText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResultText.Location = new System.Drawing.Point(0, 0);
            this.ResultText.Multiline = true;
            this.ResultText.Name = "ResultText";
            this.ResultText.ReadOnly = true;
            this.ResultText.Size = new System.Drawing.Size(352, 438);
            this.ResultText.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.gp_Teregram);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(352, 254);
            this.panel1.TabIndex = 7;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.menuStrip1);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(12, 174);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(329, 70);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "UDトーク®の設定";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "接続先";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rb_TransrateText);
            this.groupBox2.Controls.Add(this.rb_OrignText);
            this.groupBox2.Location = new System.Drawing.Point(12, 98);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(329, 70);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "音声認識結果として受け取る内容";
            // 
            // rb_TransrateText
            // 
            this.rb_TransrateText.AutoSize = true;
            this.rb_TransrateText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_TransrateText.Location = new System.Drawing.Point(175, 31);
            this.rb_TransrateText.Name = "rb_TransrateText";
            this.rb_TransrateText.Size = new System.Drawing.Size(77, 17);
            this.rb_TransrateText.TabIndex = 3;
            this.rb_TransrateText.Text = "翻訳結果";
            this.rb_TransrateText.UseVisualStyleBackColor = true;
            // 
            // rb_OrignText
            // 
            this.rb_OrignText.AutoSize = true;
            this.rb_OrignText.Checked = true;
            this.rb_OrignText.Location = new System.Drawing.Point(28, 30);
            this.rb_OrignText.Name = "rb_OrignText";
            this.rb_OrignText.Size = new System.Drawing.Size(59, 16);
            this.rb_OrignText.TabIndex = 2;
            this.rb_OrignText.TabStop = true;
            this.rb_OrignText.Text = "母国語";
            this.rb_OrignText.UseVisualStyleBackColor = true;
            // 
            // gp_Teregram
            // 
            this.gp_Teregram.Controls.Add(this.ConnectBtn);
            this.gp_Teregram.Controls.Add(this.rb_MinovelDirect);
            this.gp_Teregram.Controls.Add(this.rb_UDtalkDirect);
            this.gp_Teregram.Location = new System.Drawing.Point(12, 12);
            this.gp_Teregram.Name = "gp_Teregram";
            this.gp_Teregram.Size = new System.Drawing.Size(329, 80);
            this.gp_Teregram.TabIndex = 5;
            this.gp_Teregram.TabStop = false;
            this.gp_Teregram.Text = "接続方法";
            // 
            // ConnectBtn
            // 
            this.ConnectBtn.Location = new System.Drawing.Point(213, 40);
            this.ConnectBtn.Margin = new System.Windows.Forms.Padding(2);
            this.ConnectBtn.Name = "ConnectBtn";
            this.ConnectBtn.Size = new System.Drawing.Size(111, 26);
            this.ConnectBtn.TabIndex = 2;
            this.ConnectBtn.Text = "まあちゃんと接続";
            this.ConnectBtn.UseVisualStyleBackColor = true;
            this.ConnectBtn.Click += new System.EventHandler(this.ConnectBtn_Click);
            // 
            // rb_MinovelDirect
            // 
            this.rb_MinovelDirect.AutoSize = true;
            this.rb_MinovelDirect.Checked = true;
            this.rb_MinovelDirect.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_MinovelDirect.Location = new System.Drawing.Point(190, 18);
            this.rb_MinovelDirect.Name = "rb_MinovelDirect";
            this.rb_MinovelDirect.Size = new System.Drawing.Size(103, 17);
            this.rb_MinovelDirect.TabIndex = 1;
            this.rb_MinovelDirect.TabStop = true;
            this.rb_MinovelDirect.Text = "まあちゃんと繋ぐ";
            this.rb_MinovelDirect.UseVisualStyleBackColor = true;
            // 
            // rb_UDtalkDirect
            // 
            this.rb_UDtalkDirect.AutoSize = true;
            this.rb_UDtalkDirect.Location = new System.Drawing.Point(20, 23);
            this.rb_UDtalkDirect.Name = "rb_UDtalkDirect";
            this.rb_UDtalkDirect.Size = new System.Drawing.Size(101, 16);
            this.rb_UDtalkDirect.TabIndex = 0;
            this.rb_UDtalkDirect.Text = "UDトーク®と繋ぐ";
            this.rb_UDtalkDirect.UseVisualStyleBackColor = true;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Black;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_RoomList});
            this.menuStrip1.Location = new System.Drawing.Point(3, 15);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(323, 29);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnu_RoomList
            // 
            this.mnu_RoomList.Font = new System.Drawing.Font("メイリオ", 10F);
            this.mnu_RoomList.ForeColor = System.Drawing.Color.White;
            this.mnu_RoomList.Name = "mnu_RoomList";
            this.mnu_RoomList.Size = new System.Drawing.Size(106, 25);
            this.mnu_RoomList.Text = "接続先リスト";
            this.mnu_RoomList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // ControlMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 460);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ResultText);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ControlMain";
            this.Text = "ゆかりねっと　コネクター";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gp_Teregram.ResumeLayout(false);
            this.gp_Teregram.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        public System.Windows.Forms.StatusStrip statusStrip1;
        public System.Windows.Forms.ToolStripStatusLabel YukariStatus;
        private System.Windows.Forms.TextBox ResultText;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.MenuStrip menuStrip1;
        public System.Windows.Forms.ToolStripMenuItem mnu_RoomList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rb_TransrateText;
        private System.Windows.Forms.RadioButton rb_OrignText;
        private System.Windows.Forms.GroupBox gp_Teregram;
        private System.Windows.Forms.Button ConnectBtn;
        private System.Windows.Forms.RadioButton rb_MinovelDirect;
        private System.Windows.Forms.RadioButton rb_UDtalkDirect;
    }
}
