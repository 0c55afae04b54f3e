namespace DalnoRo
{
    partial class ControlMain
    {
        /// <summary>
        /// 必要なデザイン変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
            this.ConnectBtn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.OFfsetIDCount = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.PlayList = new System.Windows.Forms.ComboBox();
            this.RecList = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnMon = new System.Windows.Forms.Button();
            this.cbNoRec = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConnectBtn
            // 
            this.ConnectBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.ConnectBtn.Location = new System.Drawing.Point(0, 0);
            this.ConnectBtn.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.ConnectBtn.Name = "ConnectBtn";
            this.ConnectBtn.Size = new System.Drawing.Size(396, 26);
            this.ConnectBtn.TabIndex = 1;
            this.ConnectBtn.Text = "まあちゃんと接続";
            this.ConnectBtn.UseVisualStyleBackColor = true;
            this.ConnectBtn.Click += new System.EventHandler(this.ConnectBtn_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.cbNoRec);
            this.panel1.Controls.Add(this.statusStrip1);
            this.panel1.Controls.Add(this.OFfsetIDCount);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.PlayList);
            this.panel1.Controls.Add(this.RecList);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnMon);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(396, 237);
            this.panel1.TabIndex = 2;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusText});
            this.statusStrip1.Location = new System.Drawing.Point(0, 215);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(396, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusText
            // 
            this.StatusText.Name = "StatusText";
            this.StatusText.Size = new System.Drawing.Size(110, 17);
            this.StatusText.Text = "Ready to oparation.";
            // 
            // OFfsetIDCount
            // 
            this.OFfsetIDCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OFfsetIDCount.FormattingEnabled = true;
            this.OFfsetIDCount.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6"});
            this.OFfsetIDCount.Location = new System.Drawing.Point(109, 108);
            this.OFfsetIDCount.Name = "OFfsetIDCount";
            this.OFfsetIDCount.Size = new System.Drawing.Size(147, 20);
            this.OFfsetIDCount.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(31, 110);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "再生オフセット";
            // 
            // PlayList
            // 
            this.PlayList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PlayList.FormattingEnabled = true;
            this.PlayList.Location = new System.Drawing.Point(104, 74);
            this.PlayList.Name = "PlayList";
            this.PlayList.Size = new System.Drawing.Size(262, 20);
            this.PlayList.TabIndex = 4;
            // 
            // RecList
            // 
            this.RecList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RecList.FormattingEnabled = true;
            this.RecList.Location = new System.Drawing.Point(104, 50);
            this.RecList.Name = "RecList";
            this.RecList.Size = new System.Drawing.Size(262, 20);
            this.RecList.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(31, 77);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "再生ポート：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "録音ポート：";
            // 
            // btnMon
            // 
            this.btnMon.Location = new System.Drawing.Point(27, 20);
            this.btnMon.Name = "btnMon";
            this.btnMon.Size = new System.Drawing.Size(339, 24);
            this.btnMon.TabIndex = 0;
            this.btnMon.Text = "モニターOFF";
            this.btnMon.UseVisualStyleBackColor = true;
            this.btnMon.Click += new System.EventHandler(this.btnMon_Click);
            // 
            // cbNoRec
            // 
            this.cbNoRec.AutoSize = true;
            this.cbNoRec.Location = new System.Drawing.Point(27, 144);
            this.cbNoRec.Name = "cbNoRec";
            this.cbNoRec.Size = new System.Drawing.Size(159, 16);
            this.cbNoRec.TabIndex = 8;
            this.cbNoRec.Text = "録音は、まあちゃんにまかせる";
            this.cbNoRec.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(47, 167);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(280, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "（まあちゃんで、UDトークサービスにログインしているときのみ）";
            // 
            // ControlMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 263);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ConnectBtn);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MaximizeBox = false;
            this.Name = "ControlMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ボイススタック";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ControlMain_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button ConnectBtn;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnMon;
        private System.Windows.Forms.ComboBox PlayList;
        private System.Windows.Forms.ComboBox RecList;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox OFfsetIDCount;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel StatusText;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox cbNoRec;
    }
}
