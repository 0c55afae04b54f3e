namespace Minovel
{
    partial class Machan_MessageWnd
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            i_Font.Dispose();
            if (disposing && ( components != null ))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Machan_MessageWnd));
            this.InputPanel = new System.Windows.Forms.Panel();
            this.InputMessage = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnu_FontDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_BackDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ForeDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_FlushColor = new System.Windows.Forms.ToolStripMenuItem();
            this.MsgSend = new System.Windows.Forms.Button();
            this.RemainTimer = new System.Windows.Forms.Timer(this.components);
            this.MessageList = new System.Windows.Forms.ListBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu_Timer = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_TimerFlip = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_TimerSet = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_Loopwise = new System.Windows.Forms.ToolStripMenuItem();
            this.RemainTimeStr = new System.Windows.Forms.ToolStripTextBox();
            this.mnu_Message = new System.Windows.Forms.ToolStripTextBox();
            this.UserStatusMessage = new System.Windows.Forms.ToolStripComboBox();
            this.mnu_WindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.TextArrived = new System.Windows.Forms.Timer(this.components);
            this.InputPanel.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // InputPanel
            // 
            this.InputPanel.Controls.Add(this.InputMessage);
            this.InputPanel.Controls.Add(this.MsgSend);
            this.InputPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.InputPanel.Location = new System.Drawing.Point(0, 199);
            this.InputPanel.Margin = new System.Windows.Forms.Padding(1);
            this.InputPanel.Name = "InputPanel";
            this.InputPanel.Size = new System.Drawing.Size(784, 35);
            this.InputPanel.TabIndex = 0;
            // 
            // InputMessage
            // 
            this.InputMessage.ContextMenuStrip = this.contextMenuStrip1;
            this.InputMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InputMessage.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.InputMessage.Location = new System.Drawing.Point(0, 0);
            this.InputMessage.Margin = new System.Windows.Forms.Padding(1);
            this.InputMessage.Multiline = true;
            this.InputMessage.Name = "InputMessage";
            this.InputMessage.Size = new System.Drawing.Size(716, 35);
            this.InputMessage.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_FontDlg,
            this.mnu_BackDlg,
            this.mnu_ForeDlg,
            this.toolStripMenuItem2,
            this.mnu_FlushColor});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(163, 130);
            // 
            // mnu_FontDlg
            // 
            this.mnu_FontDlg.Image = global::Minovel.Properties.Resources.font;
            this.mnu_FontDlg.Name = "mnu_FontDlg";
            this.mnu_FontDlg.Size = new System.Drawing.Size(162, 30);
            this.mnu_FontDlg.Text = "フォント設定(&F)...";
            this.mnu_FontDlg.Click += new System.EventHandler(this.mnu_FontDlg_Click);
            // 
            // mnu_BackDlg
            // 
            this.mnu_BackDlg.Image = global::Minovel.Properties.Resources.color_wheel;
            this.mnu_BackDlg.Name = "mnu_BackDlg";
            this.mnu_BackDlg.Size = new System.Drawing.Size(162, 30);
            this.mnu_BackDlg.Text = "背景色(&B)...";
            this.mnu_BackDlg.Click += new System.EventHandler(this.mnu_BackDlg_Click);
            // 
            // mnu_ForeDlg
            // 
            this.mnu_ForeDlg.Image = global::Minovel.Properties.Resources.color_swatch;
            this.mnu_ForeDlg.Name = "mnu_ForeDlg";
            this.mnu_ForeDlg.Size = new System.Drawing.Size(162, 30);
            this.mnu_ForeDlg.Text = "文字色(&F)...";
            this.mnu_ForeDlg.Click += new System.EventHandler(this.mnu_ForeDlg_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(159, 6);
            // 
            // mnu_FlushColor
            // 
            this.mnu_FlushColor.Image = global::Minovel.Properties.Resources.lightbulb;
            this.mnu_FlushColor.Name = "mnu_FlushColor";
            this.mnu_FlushColor.Size = new System.Drawing.Size(162, 30);
            this.mnu_FlushColor.Text = "フラッシュ色(&L)...";
            this.mnu_FlushColor.Click += new System.EventHandler(this.mnu_FlushColor_Click);
            // 
            // MsgSend
            // 
            this.MsgSend.Dock = System.Windows.Forms.DockStyle.Right;
            this.MsgSend.Location = new System.Drawing.Point(716, 0);
            this.MsgSend.Margin = new System.Windows.Forms.Padding(1);
            this.MsgSend.Name = "MsgSend";
            this.MsgSend.Size = new System.Drawing.Size(68, 35);
            this.MsgSend.TabIndex = 1;
            this.MsgSend.Text = "送信";
            this.MsgSend.UseVisualStyleBackColor = true;
            this.MsgSend.Click += new System.EventHandler(this.MsgSend_Click);
            // 
            // RemainTimer
            // 
            this.RemainTimer.Interval = 1000;
            this.RemainTimer.Tick += new System.EventHandler(this.RemainTimer_Tick);
            // 
            // MessageList
            // 
            this.MessageList.ContextMenuStrip = this.contextMenuStrip1;
            this.MessageList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MessageList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.MessageList.Font = new System.Drawing.Font("ＭＳ ゴシック", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MessageList.ItemHeight = 28;
            this.MessageList.Location = new System.Drawing.Point(0, 49);
            this.MessageList.Margin = new System.Windows.Forms.Padding(1);
            this.MessageList.Name = "MessageList";
            this.MessageList.ScrollAlwaysVisible = true;
            this.MessageList.Size = new System.Drawing.Size(784, 150);
            this.MessageList.TabIndex = 3;
            this.MessageList.TabStop = false;
            this.MessageList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MessageList_DrawItem);
            this.MessageList.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MessageList_MeasureItem);
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Timer,
            this.RemainTimeStr,
            this.mnu_Message,
            this.UserStatusMessage,
            this.mnu_WindowClose});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(784, 49);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.TabStop = true;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnu_Timer
            // 
            this.mnu_Timer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_TimerFlip,
            this.mnu_TimerSet,
            this.toolStripMenuItem1,
            this.mnu_Loopwise});
            this.mnu_Timer.Image = global::Minovel.Properties.Resources.clock;
            this.mnu_Timer.Name = "mnu_Timer";
            this.mnu_Timer.Size = new System.Drawing.Size(92, 28);
            this.mnu_Timer.Text = "タイマー(&T)";
            // 
            // mnu_TimerFlip
            // 
            this.mnu_TimerFlip.Name = "mnu_TimerFlip";
            this.mnu_TimerFlip.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.mnu_TimerFlip.Size = new System.Drawing.Size(245, 22);
            this.mnu_TimerFlip.Text = "タイマーON/OFF(&R)";
            this.mnu_TimerFlip.Click += new System.EventHandler(this.mnu_TimerFlip_Click);
            // 
            // mnu_TimerSet
            // 
            this.mnu_TimerSet.Name = "mnu_TimerSet";
            this.mnu_TimerSet.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.mnu_TimerSet.Size = new System.Drawing.Size(245, 22);
            this.mnu_TimerSet.Text = "タイマーセット(&S)";
            this.mnu_TimerSet.Click += new System.EventHandler(this.mnu_TimerSet_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(242, 6);
            // 
            // mnu_Loopwise
            // 
            this.mnu_Loopwise.CheckOnClick = true;
            this.mnu_Loopwise.Name = "mnu_Loopwise";
            this.mnu_Loopwise.Size = new System.Drawing.Size(245, 22);
            this.mnu_Loopwise.Text = "タイマーを繰り返す(&L)";
            // 
            // RemainTimeStr
            // 
            this.RemainTimeStr.Font = new System.Drawing.Font("ＭＳ ゴシック", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.RemainTimeStr.Name = "RemainTimeStr";
            this.RemainTimeStr.Size = new System.Drawing.Size(92, 26);
            this.RemainTimeStr.Text = "00:00:00";
            this.RemainTimeStr.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.RemainTimeStr.Enter += new System.EventHandler(this.RemainTimeStr_Enter);
            // 
            // mnu_Message
            // 
            this.mnu_Message.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.mnu_Message.Font = new System.Drawing.Font("ＭＳ ゴシック", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.mnu_Message.Name = "mnu_Message";
            this.mnu_Message.Size = new System.Drawing.Size(302, 26);
            // 
            // UserStatusMessage
            // 
            this.UserStatusMessage.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.UserStatusMessage.Font = new System.Drawing.Font("ＭＳ ゴシック", 14F);
            this.UserStatusMessage.Items.AddRange(new object[] {
            "",
            "離席中",
            "参加可能",
            "待機",
            "入力班",
            "訂正班",
            "リーダー",
            "準備中"});
            this.UserStatusMessage.Name = "UserStatusMessage";
            this.UserStatusMessage.Size = new System.Drawing.Size(121, 27);
            this.UserStatusMessage.ToolTipText = "状況表示（遠隔相手に伝えられます）";
            this.UserStatusMessage.TextChanged += new System.EventHandler(this.UserStatusMessage_TextUpdate);
            // 
            // mnu_WindowClose
            // 
            this.mnu_WindowClose.Image = global::Minovel.Properties.Resources.door_out;
            this.mnu_WindowClose.Name = "mnu_WindowClose";
            this.mnu_WindowClose.Size = new System.Drawing.Size(141, 28);
            this.mnu_WindowClose.Text = "メッセージを閉じる(&C)";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 197);
            this.splitter1.Margin = new System.Windows.Forms.Padding(2);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(784, 2);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // TextArrived
            // 
            this.TextArrived.Interval = 500;
            this.TextArrived.Tick += new System.EventHandler(this.TextArrived_Tick);
            // 
            // Machan_MessageWnd
            // 
            this.AcceptButton = this.MsgSend;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 234);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.MessageList);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.InputPanel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "Machan_MessageWnd";
            this.Text = "入力者連絡(CTRL+ALT+M)";
            this.Activated += new System.EventHandler(this.Machan_MessageWnd_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Machan_MessageWnd_FormClosing);
            this.Load += new System.EventHandler(this.Machan_MessageWnd_Load);
            this.Shown += new System.EventHandler(this.Machan_MessageWnd_Activated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Machan_MessageWnd_KeyDown);
            this.InputPanel.ResumeLayout(false);
            this.InputPanel.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public Machan_MainWindow MainWindow;
        public Machan_Config_Wnd cls_Config;
        private System.Windows.Forms.Panel InputPanel;
        public System.Windows.Forms.ListBox MessageList;
        private System.Windows.Forms.Button MsgSend;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_FontDlg;
        private System.Windows.Forms.ToolStripMenuItem mnu_BackDlg;
        private System.Windows.Forms.ToolStripMenuItem mnu_ForeDlg;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.FontDialog fontDialog1;
        public System.Drawing.Font i_Font = new System.Drawing.Font("ＭＳ ゴシック", 12);
        public System.Drawing.Color i_BackColor = System.Drawing.Color.White;
        public System.Drawing.Color i_ForeColor = System.Drawing.Color.Black;
        public System.Drawing.Color i_FlushColor = System.Drawing.Color.Red;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_WindowClose;
        private System.Windows.Forms.ToolStripMenuItem mnu_Timer;
        private System.Windows.Forms.ToolStripMenuItem mnu_TimerFlip;
        private System.Windows.Forms.ToolStripMenuItem mnu_TimerSet;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnu_Loopwise;
        public System.Windows.Forms.Timer RemainTimer;
        private System.Windows.Forms.ToolStripTextBox mnu_Message;
        private System.Windows.Forms.Splitter splitter1;
        public System.Windows.Forms.Timer TextArrived;
        public System.Windows.Forms.TextBox InputMessage;
        System.TimeSpan SetCycleTime = new System.TimeSpan(0, 5, 0);
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripComboBox UserStatusMessage;
        public System.Windows.Forms.ToolStripTextBox RemainTimeStr;
        private System.Windows.Forms.ToolStripMenuItem mnu_FlushColor;
    }
}
