namespace DalnoRo
{
    partial class ControlMain
    {
        /// <summary>
        /// 必要なデザイナ変数です。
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

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を、
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            ConnectBtn = new System.Windows.Forms.Button();
            RecvList = new System.Windows.Forms.TextBox();
            RecvText = new System.Windows.Forms.TextBox();
            panel1 = new System.Windows.Forms.Panel();
            label6 = new System.Windows.Forms.Label();
            SendFixedOnly = new System.Windows.Forms.CheckBox();
            ConnectUDP = new System.Windows.Forms.Button();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            SelectEncode = new System.Windows.Forms.ComboBox();
            label5 = new System.Windows.Forms.Label();
            ConnectPort = new System.Windows.Forms.TextBox();
            ConnectIP = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            UseServerPortSet = new System.Windows.Forms.CheckBox();
            panel1.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // ConnectBtn
            // 
            ConnectBtn.Location = new System.Drawing.Point(143, 8);
            ConnectBtn.Margin = new System.Windows.Forms.Padding(2);
            ConnectBtn.Name = "ConnectBtn";
            ConnectBtn.Size = new System.Drawing.Size(139, 26);
            ConnectBtn.TabIndex = 1;
            ConnectBtn.Text = "接続";
            ConnectBtn.UseVisualStyleBackColor = true;
            ConnectBtn.Click += ConnectBtn_Click;
            // 
            // RecvList
            // 
            RecvList.Location = new System.Drawing.Point(6, 352);
            RecvList.Margin = new System.Windows.Forms.Padding(2);
            RecvList.Multiline = true;
            RecvList.Name = "RecvList";
            RecvList.Size = new System.Drawing.Size(115, 106);
            RecvList.TabIndex = 2;
            RecvList.TextChanged += RecvList_TextChanged;
            // 
            // RecvText
            // 
            RecvText.Location = new System.Drawing.Point(128, 352);
            RecvText.Margin = new System.Windows.Forms.Padding(2);
            RecvText.Multiline = true;
            RecvText.Name = "RecvText";
            RecvText.Size = new System.Drawing.Size(146, 106);
            RecvText.TabIndex = 3;
            RecvText.TextChanged += RecvText_TextChanged;
            // 
            // panel1
            // 
            panel1.Controls.Add(UseServerPortSet);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(SendFixedOnly);
            panel1.Controls.Add(ConnectUDP);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(ConnectBtn);
            panel1.Controls.Add(groupBox1);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(301, 324);
            panel1.TabIndex = 4;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(109, 89);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(173, 12);
            label6.TabIndex = 6;
            label6.Text = "※UDトーク法人ログインが必要です";
            // 
            // SendFixedOnly
            // 
            SendFixedOnly.AutoSize = true;
            SendFixedOnly.Location = new System.Drawing.Point(14, 258);
            SendFixedOnly.Name = "SendFixedOnly";
            SendFixedOnly.Size = new System.Drawing.Size(149, 16);
            SendFixedOnly.TabIndex = 5;
            SendFixedOnly.Text = "修正されている物のみ送る";
            SendFixedOnly.UseVisualStyleBackColor = true;
            // 
            // ConnectUDP
            // 
            ConnectUDP.Enabled = false;
            ConnectUDP.Location = new System.Drawing.Point(143, 49);
            ConnectUDP.Margin = new System.Windows.Forms.Padding(2);
            ConnectUDP.Name = "ConnectUDP";
            ConnectUDP.Size = new System.Drawing.Size(139, 26);
            ConnectUDP.TabIndex = 4;
            ConnectUDP.Text = "接続";
            ConnectUDP.UseVisualStyleBackColor = true;
            ConnectUDP.Click += ConnectTCP_Click;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 56);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(95, 12);
            label2.TabIndex = 3;
            label2.Text = "②UDPポートを開く";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(107, 12);
            label1.TabIndex = 2;
            label1.Text = "①まあちゃんへの接続";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(SelectEncode);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(ConnectPort);
            groupBox1.Controls.Add(ConnectIP);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(label3);
            groupBox1.Location = new System.Drawing.Point(11, 123);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(278, 129);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "設定";
            // 
            // SelectEncode
            // 
            SelectEncode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            SelectEncode.FormattingEnabled = true;
            SelectEncode.Items.AddRange(new object[] { "Shift-JIS", "UTF-8" });
            SelectEncode.Location = new System.Drawing.Point(114, 94);
            SelectEncode.Name = "SelectEncode";
            SelectEncode.Size = new System.Drawing.Size(153, 20);
            SelectEncode.TabIndex = 9;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(11, 94);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(56, 12);
            label5.TabIndex = 8;
            label5.Text = "文字コード";
            // 
            // ConnectPort
            // 
            ConnectPort.Location = new System.Drawing.Point(114, 54);
            ConnectPort.Name = "ConnectPort";
            ConnectPort.Size = new System.Drawing.Size(154, 19);
            ConnectPort.TabIndex = 7;
            ConnectPort.Text = "6730";
            ConnectPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ConnectIP
            // 
            ConnectIP.Location = new System.Drawing.Point(114, 24);
            ConnectIP.Name = "ConnectIP";
            ConnectIP.Size = new System.Drawing.Size(154, 19);
            ConnectIP.TabIndex = 6;
            ConnectIP.Text = "127.0.0.1";
            ConnectIP.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(11, 57);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(33, 12);
            label4.TabIndex = 5;
            label4.Text = "ポート";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(11, 27);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(77, 12);
            label3.TabIndex = 4;
            label3.Text = "送信先アドレス";
            // 
            // UseServerPortSet
            // 
            UseServerPortSet.AutoSize = true;
            UseServerPortSet.Location = new System.Drawing.Point(11, 280);
            UseServerPortSet.Name = "UseServerPortSet";
            UseServerPortSet.Size = new System.Drawing.Size(167, 16);
            UseServerPortSet.TabIndex = 7;
            UseServerPortSet.Text = "指定したポートを開き受信する";
            UseServerPortSet.UseVisualStyleBackColor = true;
            // 
            // ControlMain
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(301, 336);
            Controls.Add(panel1);
            Controls.Add(RecvText);
            Controls.Add(RecvList);
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Margin = new System.Windows.Forms.Padding(2);
            MaximizeBox = false;
            Name = "ControlMain";
            Text = "まあちゃん→UDP転送";
            FormClosing += ControlMain_FormClosing;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button ConnectBtn;
        private System.Windows.Forms.TextBox RecvList;
        private System.Windows.Forms.TextBox RecvText;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button ConnectUDP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox SendFixedOnly;
        private System.Windows.Forms.TextBox ConnectPort;
        private System.Windows.Forms.TextBox ConnectIP;
        private System.Windows.Forms.ComboBox SelectEncode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox UseServerPortSet;
    }
}
