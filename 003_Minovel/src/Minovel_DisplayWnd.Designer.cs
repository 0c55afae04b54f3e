using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_DisplayWnd
    {
        /// <summary>
        /// 必要なデザイナー変数です。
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Machan_DisplayWnd));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnu_FontDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_BackDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ForeDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_CorrectColor = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_FixedColor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_DisableWindowFrame = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_EnableWindowFrame = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_Docking = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_MostTop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_Tategaki = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Fuchi = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_EditView1chOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ScrollBar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ShowCursor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_ScrollSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_MojiStep = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_LineStep = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_DispSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ExtendOption = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Transparent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_SeleckBackPict = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_SeleckBackPict_Inner = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_Reload = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Option = new System.Windows.Forms.ToolStripMenuItem();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu_WindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.ClientPanel = new System.Windows.Forms.Panel();
            this.PictSelect = new System.Windows.Forms.OpenFileDialog();
            this.SettingTimer = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_FontDlg,
            this.mnu_BackDlg,
            this.mnu_ForeDlg,
            this.mnu_CorrectColor,
            this.mnu_FixedColor,
            this.toolStripMenuItem1,
            this.mnu_DisableWindowFrame,
            this.mnu_EnableWindowFrame,
            this.toolStripMenuItem2,
            this.mnu_Docking,
            this.mnu_MostTop,
            this.toolStripMenuItem3,
            this.mnu_Tategaki,
            this.mnu_Fuchi,
            this.mnu_EditView1chOnly,
            this.mnu_ScrollBar,
            this.mnu_ShowCursor,
            this.toolStripMenuItem4,
            this.mnu_ScrollSpeed,
            this.mnu_MojiStep,
            this.mnu_LineStep,
            this.toolStripMenuItem5,
            this.mnu_DispSelect,
            this.mnu_ExtendOption});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.OwnerItem = this.mnu_Option;
            this.contextMenuStrip1.Size = new System.Drawing.Size(248, 604);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // mnu_FontDlg
            // 
            this.mnu_FontDlg.Image = global::Minovel.Properties.Resources.font;
            this.mnu_FontDlg.Name = "mnu_FontDlg";
            this.mnu_FontDlg.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.F)));
            this.mnu_FontDlg.Size = new System.Drawing.Size(247, 30);
            this.mnu_FontDlg.Text = "フォント設定(&F)...";
            this.mnu_FontDlg.Click += new System.EventHandler(this.mnu_FontDlg_Click);
            // 
            // mnu_BackDlg
            // 
            this.mnu_BackDlg.Image = global::Minovel.Properties.Resources.color_wheel;
            this.mnu_BackDlg.Name = "mnu_BackDlg";
            this.mnu_BackDlg.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.B)));
            this.mnu_BackDlg.Size = new System.Drawing.Size(247, 30);
            this.mnu_BackDlg.Text = "背景色(&B)...";
            this.mnu_BackDlg.Click += new System.EventHandler(this.mnu_BackDlg_Click);
            // 
            // mnu_ForeDlg
            // 
            this.mnu_ForeDlg.Image = global::Minovel.Properties.Resources.color_swatch;
            this.mnu_ForeDlg.Name = "mnu_ForeDlg";
            this.mnu_ForeDlg.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.C)));
            this.mnu_ForeDlg.Size = new System.Drawing.Size(247, 30);
            this.mnu_ForeDlg.Text = "文字色(&C)...";
            this.mnu_ForeDlg.Click += new System.EventHandler(this.mnu_ForeDlg_Click);
            // 
            // mnu_CorrectColor
            // 
            this.mnu_CorrectColor.Image = global::Minovel.Properties.Resources.pencil;
            this.mnu_CorrectColor.Name = "mnu_CorrectColor";
            this.mnu_CorrectColor.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.R)));
            this.mnu_CorrectColor.Size = new System.Drawing.Size(247, 30);
            this.mnu_CorrectColor.Text = "訂正色(&R)";
            this.mnu_CorrectColor.Click += new System.EventHandler(this.mnu_CorrectColor_Click);
            // 
            // mnu_FixedColor
            // 
            this.mnu_FixedColor.Name = "mnu_FixedColor";
            this.mnu_FixedColor.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.X)));
            this.mnu_FixedColor.Size = new System.Drawing.Size(247, 30);
            this.mnu_FixedColor.Text = "修正後色(&X)";
            this.mnu_FixedColor.Click += new System.EventHandler(this.mnu_FixedColor_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(244, 6);
            // 
            // mnu_DisableWindowFrame
            // 
            this.mnu_DisableWindowFrame.Name = "mnu_DisableWindowFrame";
            this.mnu_DisableWindowFrame.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.H)));
            this.mnu_DisableWindowFrame.Size = new System.Drawing.Size(247, 30);
            this.mnu_DisableWindowFrame.Text = "枠を隠す(&D)";
            this.mnu_DisableWindowFrame.Click += new System.EventHandler(this.mnu_DisableWindowFrame_Click);
            // 
            // mnu_EnableWindowFrame
            // 
            this.mnu_EnableWindowFrame.Name = "mnu_EnableWindowFrame";
            this.mnu_EnableWindowFrame.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.S)));
            this.mnu_EnableWindowFrame.Size = new System.Drawing.Size(247, 30);
            this.mnu_EnableWindowFrame.Text = "枠を出す(&A)";
            this.mnu_EnableWindowFrame.Click += new System.EventHandler(this.mnu_DisableWindowFrame_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(244, 6);
            // 
            // mnu_Docking
            // 
            this.mnu_Docking.Name = "mnu_Docking";
            this.mnu_Docking.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.D)));
            this.mnu_Docking.Size = new System.Drawing.Size(247, 30);
            this.mnu_Docking.Text = "ドッキング(&C)";
            this.mnu_Docking.Click += new System.EventHandler(this.mnu_Docking_Click);
            // 
            // mnu_MostTop
            // 
            this.mnu_MostTop.CheckOnClick = true;
            this.mnu_MostTop.Name = "mnu_MostTop";
            this.mnu_MostTop.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.M)));
            this.mnu_MostTop.Size = new System.Drawing.Size(247, 30);
            this.mnu_MostTop.Text = "最前面表示";
            this.mnu_MostTop.Click += new System.EventHandler(this.mnu_MostTop_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(244, 6);
            // 
            // mnu_Tategaki
            // 
            this.mnu_Tategaki.CheckOnClick = true;
            this.mnu_Tategaki.Name = "mnu_Tategaki";
            this.mnu_Tategaki.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.V)));
            this.mnu_Tategaki.Size = new System.Drawing.Size(247, 30);
            this.mnu_Tategaki.Text = "縦書き (試作中）";
            this.mnu_Tategaki.Click += new System.EventHandler(this.mnu_Tategaki_Click);
            // 
            // mnu_Fuchi
            // 
            this.mnu_Fuchi.CheckOnClick = true;
            this.mnu_Fuchi.Name = "mnu_Fuchi";
            this.mnu_Fuchi.Size = new System.Drawing.Size(247, 30);
            this.mnu_Fuchi.Text = "縁取り(試作中)";
            this.mnu_Fuchi.CheckedChanged += new System.EventHandler(this.mnu_Fuchi_CheckedChanged);
            this.mnu_Fuchi.Click += new System.EventHandler(this.mnu_Fuchi_Click);
            // 
            // mnu_EditView1chOnly
            // 
            this.mnu_EditView1chOnly.CheckOnClick = true;
            this.mnu_EditView1chOnly.Name = "mnu_EditView1chOnly";
            this.mnu_EditView1chOnly.Size = new System.Drawing.Size(247, 30);
            this.mnu_EditView1chOnly.Text = "新規編集は1名のみ表示(試作中)";
            // 
            // mnu_ScrollBar
            // 
            this.mnu_ScrollBar.Checked = true;
            this.mnu_ScrollBar.CheckOnClick = true;
            this.mnu_ScrollBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_ScrollBar.Name = "mnu_ScrollBar";
            this.mnu_ScrollBar.Size = new System.Drawing.Size(247, 30);
            this.mnu_ScrollBar.Text = "スクロールバーを表示";
            this.mnu_ScrollBar.Click += new System.EventHandler(this.mnu_ScrollBar_Click);
            // 
            // mnu_ShowCursor
            // 
            this.mnu_ShowCursor.CheckOnClick = true;
            this.mnu_ShowCursor.Name = "mnu_ShowCursor";
            this.mnu_ShowCursor.Size = new System.Drawing.Size(247, 30);
            this.mnu_ShowCursor.Text = "カーソルを表示";
            this.mnu_ShowCursor.Click += new System.EventHandler(this.mnu_ShowCursor_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(244, 6);
            // 
            // mnu_ScrollSpeed
            // 
            this.mnu_ScrollSpeed.Name = "mnu_ScrollSpeed";
            this.mnu_ScrollSpeed.Size = new System.Drawing.Size(247, 30);
            this.mnu_ScrollSpeed.Text = "スクロール速度...";
            this.mnu_ScrollSpeed.Click += new System.EventHandler(this.mnu_ScrollSpeed_Click);
            // 
            // mnu_MojiStep
            // 
            this.mnu_MojiStep.Name = "mnu_MojiStep";
            this.mnu_MojiStep.Size = new System.Drawing.Size(247, 30);
            this.mnu_MojiStep.Text = "文字間設定...";
            this.mnu_MojiStep.Click += new System.EventHandler(this.mnu_MojiStep_Click);
            // 
            // mnu_LineStep
            // 
            this.mnu_LineStep.Name = "mnu_LineStep";
            this.mnu_LineStep.Size = new System.Drawing.Size(247, 30);
            this.mnu_LineStep.Text = "行間設定...";
            this.mnu_LineStep.Click += new System.EventHandler(this.mnu_LineStep_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(244, 6);
            // 
            // mnu_DispSelect
            // 
            this.mnu_DispSelect.Name = "mnu_DispSelect";
            this.mnu_DispSelect.Size = new System.Drawing.Size(247, 30);
            this.mnu_DispSelect.Text = "特定ディスプレイに表示";
            // 
            // mnu_ExtendOption
            // 
            this.mnu_ExtendOption.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Transparent,
            this.mnu_SeleckBackPict,
            this.mnu_SeleckBackPict_Inner,
            this.toolStripMenuItem6,
            this.mnu_Reload});
            this.mnu_ExtendOption.Name = "mnu_ExtendOption";
            this.mnu_ExtendOption.Size = new System.Drawing.Size(247, 30);
            this.mnu_ExtendOption.Text = "拡張機能";
            // 
            // mnu_Transparent
            // 
            this.mnu_Transparent.CheckOnClick = true;
            this.mnu_Transparent.Name = "mnu_Transparent";
            this.mnu_Transparent.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.T)));
            this.mnu_Transparent.Size = new System.Drawing.Size(204, 22);
            this.mnu_Transparent.Text = "透過処理";
            this.mnu_Transparent.Click += new System.EventHandler(this.mnu_Transparent_Click);
            // 
            // mnu_SeleckBackPict
            // 
            this.mnu_SeleckBackPict.Name = "mnu_SeleckBackPict";
            this.mnu_SeleckBackPict.Size = new System.Drawing.Size(204, 22);
            this.mnu_SeleckBackPict.Text = "表示枠外背景画像の設定";
            this.mnu_SeleckBackPict.Click += new System.EventHandler(this.mnu_SeleckBackPict_Click);
            // 
            // mnu_SeleckBackPict_Inner
            // 
            this.mnu_SeleckBackPict_Inner.Name = "mnu_SeleckBackPict_Inner";
            this.mnu_SeleckBackPict_Inner.Size = new System.Drawing.Size(204, 22);
            this.mnu_SeleckBackPict_Inner.Text = "表示枠内背景画像の設定";
            this.mnu_SeleckBackPict_Inner.Click += new System.EventHandler(this.mnu_SeleckBackPict_Inner_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(201, 6);
            // 
            // mnu_Reload
            // 
            this.mnu_Reload.Name = "mnu_Reload";
            this.mnu_Reload.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Control)));
            this.mnu_Reload.Size = new System.Drawing.Size(204, 22);
            this.mnu_Reload.Text = "再読み込み";
            this.mnu_Reload.Click += new System.EventHandler(this.mnu_Reload_Click);
            // 
            // mnu_Option
            // 
            this.mnu_Option.DropDown = this.contextMenuStrip1;
            this.mnu_Option.Image = global::Minovel.Properties.Resources.lorry;
            this.mnu_Option.Name = "mnu_Option";
            this.mnu_Option.Size = new System.Drawing.Size(104, 28);
            this.mnu_Option.Text = "オプション(&O)";
            // 
            // webBrowser1
            // 
            this.webBrowser1.AllowWebBrowserDrop = false;
            this.webBrowser1.ContextMenuStrip = this.contextMenuStrip1;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(235, 89);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.Size = new System.Drawing.Size(556, 239);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.WebBrowserShortcutsEnabled = false;
            this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
            this.webBrowser1.Move += new System.EventHandler(this.webBrowser1_Move);
            this.webBrowser1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Minovel_DisplayWnd_PreviewKeyDown);
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Option,
            this.mnu_WindowClose});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(882, 32);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.TabStop = true;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnu_WindowClose
            // 
            this.mnu_WindowClose.Image = global::Minovel.Properties.Resources.door_out;
            this.mnu_WindowClose.Name = "mnu_WindowClose";
            this.mnu_WindowClose.Size = new System.Drawing.Size(163, 28);
            this.mnu_WindowClose.Text = "表示ウィンドウを閉じる(&C)";
            this.mnu_WindowClose.Click += new System.EventHandler(this.mnu_WindowClose_Click);
            // 
            // ClientPanel
            // 
            this.ClientPanel.ContextMenuStrip = this.contextMenuStrip1;
            this.ClientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ClientPanel.Location = new System.Drawing.Point(0, 32);
            this.ClientPanel.Name = "ClientPanel";
            this.ClientPanel.Size = new System.Drawing.Size(882, 431);
            this.ClientPanel.TabIndex = 7;
            // 
            // PictSelect
            // 
            this.PictSelect.FileName = "背景画像.jpg";
            this.PictSelect.Filter = "画像ファイル(*.bmp.*jpg)|*bmp;*.jpg";
            // 
            // SettingTimer
            // 
            this.SettingTimer.Tick += new System.EventHandler(this.SettingTimer_Tick);
            // 
            // Machan_DisplayWnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(882, 463);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.ClientPanel);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("MS UI Gothic", 48F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ForeColor = System.Drawing.Color.White;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_DisplayWnd";
            this.Text = "表示ウィンドウ(CTRL+ALT+D)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Minovel_DisplayWnd_FormClosing);
            this.Shown += new System.EventHandler(this.Minovel_DisplayWnd_Shown);
            this.Resize += new System.EventHandler(this.Minovel_DisplayWnd_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem mnu_FontDlg;
        private ToolStripMenuItem mnu_BackDlg;
        private FontDialog fontDialog1;
        private ColorDialog colorDialog1;
        private ToolStripMenuItem mnu_ForeDlg;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnu_DisableWindowFrame;
        private ToolStripMenuItem mnu_EnableWindowFrame;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem mnu_Docking;
        private ToolStripMenuItem mnu_CorrectColor;
        private ToolStripMenuItem mnu_MostTop;
        private ToolStripSeparator toolStripMenuItem3;
        public ToolStripMenuItem mnu_Tategaki;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem mnu_WindowClose;
        private ToolStripMenuItem mnu_Transparent;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem mnu_ScrollSpeed;
        private ToolStripMenuItem mnu_MojiStep;
        private ToolStripMenuItem mnu_LineStep;
        private ToolStripMenuItem mnu_FixedColor;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem mnu_DispSelect;
        public WebBrowser webBrowser1;
        public Panel ClientPanel;
        private ToolStripMenuItem mnu_ExtendOption;
        private ToolStripMenuItem mnu_SeleckBackPict;
        private OpenFileDialog PictSelect;
        private ToolStripMenuItem mnu_Fuchi;
        private ToolStripMenuItem mnu_Option;
        private ToolStripMenuItem mnu_SeleckBackPict_Inner;
        public ToolStripMenuItem mnu_EditView1chOnly;
        public ToolStripMenuItem mnu_ShowCursor;
        public ToolStripMenuItem mnu_ScrollBar;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem mnu_Reload;
        private System.Windows.Forms.Timer SettingTimer;
        #endregion
    }
}
