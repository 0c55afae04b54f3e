namespace DalnoRo
{
    partial class ControlMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
            this.components = new System.ComponentModel.Container();
            this.ConnectBtn = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ConnectBtnAPI = new System.Windows.Forms.Button();
            this.ChatList = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ReadThread = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toChatwork = new System.Windows.Forms.RadioButton();
            this.toMachan = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.SetAPIPass = new System.Windows.Forms.Button();
            this.APIPass = new System.Windows.Forms.TextBox();
            this.TransferTransrate = new System.Windows.Forms.CheckBox();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConnectBtn
            // 
            this.ConnectBtn.Location = new System.Drawing.Point(47, 50);
            this.ConnectBtn.Name = "ConnectBtn";
            this.ConnectBtn.Size = new System.Drawing.Size(227, 58);
            this.ConnectBtn.TabIndex = 1;
            this.ConnectBtn.Text = "まあちゃんと接続";
            this.ConnectBtn.UseVisualStyleBackColor = true;
            this.ConnectBtn.Click += new System.EventHandler(this.ConnectBtn_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 515);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(660, 30);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusLabel
            // 
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(48, 25);
            this.StatusLabel.Text = "待機";
            // 
            // ConnectBtnAPI
            // 
            this.ConnectBtnAPI.Location = new System.Drawing.Point(313, 51);
            this.ConnectBtnAPI.Name = "ConnectBtnAPI";
            this.ConnectBtnAPI.Size = new System.Drawing.Size(226, 56);
            this.ConnectBtnAPI.TabIndex = 3;
            this.ConnectBtnAPI.Text = "Chatwork と接続";
            this.ConnectBtnAPI.UseVisualStyleBackColor = true;
            this.ConnectBtnAPI.Click += new System.EventHandler(this.ConnectBtnAPI_Click);
            // 
            // ChatList
            // 
            this.ChatList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ChatList.FormattingEnabled = true;
            this.ChatList.Location = new System.Drawing.Point(136, 126);
            this.ChatList.Name = "ChatList";
            this.ChatList.Size = new System.Drawing.Size(402, 26);
            this.ChatList.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(36, 127);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 18);
            this.label1.TabIndex = 5;
            this.label1.Text = "チャット先";
            // 
            // ReadThread
            // 
            this.ReadThread.Enabled = true;
            this.ReadThread.Interval = 10000;
            this.ReadThread.Tick += new System.EventHandler(this.ReadThread_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TransferTransrate);
            this.groupBox1.Controls.Add(this.toChatwork);
            this.groupBox1.Controls.Add(this.toMachan);
            this.groupBox1.Location = new System.Drawing.Point(46, 194);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(482, 157);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "送信方向";
            // 
            // toChatwork
            // 
            this.toChatwork.AutoSize = true;
            this.toChatwork.Checked = true;
            this.toChatwork.Location = new System.Drawing.Point(42, 110);
            this.toChatwork.Name = "toChatwork";
            this.toChatwork.Size = new System.Drawing.Size(192, 22);
            this.toChatwork.TabIndex = 1;
            this.toChatwork.TabStop = true;
            this.toChatwork.Text = "まあちゃん→Chatwork";
            this.toChatwork.UseVisualStyleBackColor = true;
            // 
            // toMachan
            // 
            this.toMachan.AutoSize = true;
            this.toMachan.Location = new System.Drawing.Point(42, 38);
            this.toMachan.Name = "toMachan";
            this.toMachan.Size = new System.Drawing.Size(192, 22);
            this.toMachan.TabIndex = 0;
            this.toMachan.Text = "Chatwork→まあちゃん";
            this.toMachan.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(44, 389);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(123, 18);
            this.label2.TabIndex = 7;
            this.label2.Text = "あなたのAPIキー";
            // 
            // SetAPIPass
            // 
            this.SetAPIPass.Location = new System.Drawing.Point(363, 420);
            this.SetAPIPass.Name = "SetAPIPass";
            this.SetAPIPass.Size = new System.Drawing.Size(123, 28);
            this.SetAPIPass.TabIndex = 8;
            this.SetAPIPass.Text = "セット";
            this.SetAPIPass.UseVisualStyleBackColor = true;
            this.SetAPIPass.Click += new System.EventHandler(this.SetAPIPass_Click);
            // 
            // APIPass
            // 
            this.APIPass.Location = new System.Drawing.Point(47, 420);
            this.APIPass.Name = "APIPass";
            this.APIPass.PasswordChar = '*';
            this.APIPass.Size = new System.Drawing.Size(300, 25);
            this.APIPass.TabIndex = 9;
            // 
            // TransferTransrate
            // 
            this.TransferTransrate.AutoSize = true;
            this.TransferTransrate.Location = new System.Drawing.Point(74, 71);
            this.TransferTransrate.Name = "TransferTransrate";
            this.TransferTransrate.Size = new System.Drawing.Size(253, 22);
            this.TransferTransrate.TabIndex = 2;
            this.TransferTransrate.Text = "翻訳結果をchatwork側に返す";
            this.TransferTransrate.UseVisualStyleBackColor = true;
            // 
            // ControlMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 545);
            this.Controls.Add(this.APIPass);
            this.Controls.Add(this.SetAPIPass);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ChatList);
            this.Controls.Add(this.ConnectBtnAPI);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.ConnectBtn);
            this.Name = "ControlMain";
            this.Text = "Chatwork API";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button ConnectBtn;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Button ConnectBtnAPI;
        private System.Windows.Forms.ComboBox ChatList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        private System.Windows.Forms.Timer ReadThread;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton toChatwork;
        private System.Windows.Forms.RadioButton toMachan;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button SetAPIPass;
        private System.Windows.Forms.TextBox APIPass;
        private System.Windows.Forms.CheckBox TransferTransrate;
    }
}
