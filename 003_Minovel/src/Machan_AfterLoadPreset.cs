/*
 * A setup dialog that gathers a user name, a class or lesson name, a role and a connection method,
 * and exposes those controls as public fields. Choosing the invitation connection forces the
 * member role and locks the role group. Choosing the local connection unlocks that group again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Minovel
{
    public class Machan_AfterLoadPreset : Form
    {
        private IContainer components;
        private Label label1;
        public TextBox UserName;
        public TextBox ClassName;
        private Label label2;
        private Label label3;
        private GroupBox WokerProc;
        public RadioButton isMember;
        public RadioButton isLeader;
        private GroupBox groupBox2;
        public RadioButton isInvitate;
        public RadioButton isLocal;
        private Button btn_Accept;
        private Button btn_Cancel;

        public Machan_AfterLoadPreset()
        {
            InitializeComponent();
            // This runs after InitializeComponent has wired TextChanged, so a non-empty login name
            // fires the handler and sets whether OK is enabled.
            UserName.Text = Environment.UserName;
        }

        private void btn_Accept_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            // Hiding instead of closing keeps the instance and its public fields readable once the
            // dialog returns.
            this.Hide();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        private void UserName_TextChanged(object sender, EventArgs e)
        {
            // An empty name disables OK, and any single character enables it again.
            if (UserName.Text.Length == 0)
            {
                btn_Accept.Enabled = false;
            }
            else
            {
                btn_Accept.Enabled = true;
            }
        }

        private void isLocal_CheckedChanged(object sender, EventArgs e)
        {
            // This only unlocks the roles and leaves the current choice as is, so a member role
            // forced by invitation stays selected.
            if (isLocal.Checked)
            {
                WokerProc.Enabled = true;
            }
        }

        private void isInvitate_CheckedChanged(object sender, EventArgs e)
        {
            if (isInvitate.Checked)
            {
                isMember.Checked = true;
                WokerProc.Enabled = false;
            }
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Machan_AfterLoadPreset));
            this.label1 = new Label();
            this.UserName = new TextBox();
            this.ClassName = new TextBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.WokerProc = new GroupBox();
            this.isMember = new RadioButton();
            this.isLeader = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.isInvitate = new RadioButton();
            this.isLocal = new RadioButton();
            this.btn_Accept = new Button();
            this.btn_Cancel = new Button();
            this.WokerProc.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(68, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "あなたの名前";
            // 
            // UserName
            // 
            this.UserName.Location = new Point(95, 23);
            this.UserName.Name = "UserName";
            this.UserName.Size = new Size(261, 19);
            this.UserName.TabIndex = 1;
            this.UserName.TextChanged += new EventHandler(this.UserName_TextChanged);
            // 
            // ClassName
            // 
            this.ClassName.Location = new Point(95, 56);
            this.ClassName.Name = "ClassName";
            this.ClassName.Size = new Size(261, 19);
            this.ClassName.TabIndex = 3;
            this.ClassName.Text = "４０２教室";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 56);
            this.label2.Name = "label2";
            this.label2.Size = new Size(63, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "教室もしくは";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 72);
            this.label3.Name = "label3";
            this.label3.Size = new Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "授業名";
            // 
            // WokerProc
            // 
            this.WokerProc.Controls.Add(this.isMember);
            this.WokerProc.Controls.Add(this.isLeader);
            this.WokerProc.Location = new Point(15, 100);
            this.WokerProc.Name = "WokerProc";
            this.WokerProc.Size = new Size(167, 84);
            this.WokerProc.TabIndex = 5;
            this.WokerProc.TabStop = false;
            this.WokerProc.Text = "あなたの役割";
            // 
            // isMember
            // 
            this.isMember.AutoSize = true;
            this.isMember.Checked = true;
            this.isMember.Location = new Point(16, 53);
            this.isMember.Name = "isMember";
            this.isMember.Size = new Size(60, 16);
            this.isMember.TabIndex = 1;
            this.isMember.TabStop = true;
            this.isMember.Text = "メンバー";
            this.isMember.UseVisualStyleBackColor = true;
            // 
            // isLeader
            // 
            this.isLeader.AutoSize = true;
            this.isLeader.Location = new Point(16, 22);
            this.isLeader.Name = "isLeader";
            this.isLeader.Size = new Size(59, 16);
            this.isLeader.TabIndex = 0;
            this.isLeader.Text = "リーダー";
            this.isLeader.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.isInvitate);
            this.groupBox2.Controls.Add(this.isLocal);
            this.groupBox2.Location = new Point(189, 100);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(167, 84);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "接続方法";
            // 
            // isInvitate
            // 
            this.isInvitate.AutoSize = true;
            this.isInvitate.Location = new Point(16, 53);
            this.isInvitate.Name = "isInvitate";
            this.isInvitate.Size = new Size(71, 16);
            this.isInvitate.TabIndex = 1;
            this.isInvitate.Text = "招待(QR)";
            this.isInvitate.UseVisualStyleBackColor = true;
            this.isInvitate.CheckedChanged += new EventHandler(this.isInvitate_CheckedChanged);
            // 
            // isLocal
            // 
            this.isLocal.AutoSize = true;
            this.isLocal.Checked = true;
            this.isLocal.Location = new Point(16, 22);
            this.isLocal.Name = "isLocal";
            this.isLocal.Size = new Size(95, 16);
            this.isLocal.TabIndex = 0;
            this.isLocal.TabStop = true;
            this.isLocal.Text = "ローカル（LAN）";
            this.isLocal.UseVisualStyleBackColor = true;
            this.isLocal.CheckedChanged += new EventHandler(this.isLocal_CheckedChanged);
            // 
            // btn_Accept
            // 
            this.btn_Accept.Location = new Point(382, 18);
            this.btn_Accept.Name = "btn_Accept";
            this.btn_Accept.Size = new Size(117, 29);
            this.btn_Accept.TabIndex = 7;
            this.btn_Accept.Text = "OK";
            this.btn_Accept.UseVisualStyleBackColor = true;
            this.btn_Accept.Click += new EventHandler(this.btn_Accept_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(382, 56);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(117, 29);
            this.btn_Cancel.TabIndex = 8;
            this.btn_Cancel.Text = "変更しない";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
            // 
            // Machan_AfterLoadPreset
            // 
            this.AcceptButton = this.btn_Accept;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new Size(578, 206);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Accept);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.WokerProc);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ClassName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.UserName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "Machan_AfterLoadPreset";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "使用前の設定";
            this.TopMost = true;
            this.WokerProc.ResumeLayout(false);
            this.WokerProc.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
