namespace Minovel
{
    partial class Machan_AlertMessage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button bt_TextEnter;
        private System.Windows.Forms.MenuStrip menuStrip1;
        public TelvaNia.Minovel_Components.IMMTextBox InputText;
        private System.Windows.Forms.ToolStripMenuItem mnu_Edit;
        private System.Windows.Forms.ToolStripMenuItem mnu_Edit_Undo;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem mnu_Edit_Cut;
        private System.Windows.Forms.ToolStripMenuItem mnu_Edit_Copy;
        private System.Windows.Forms.ToolStripMenuItem mnu_Edit_Paste;
        private System.Windows.Forms.ToolStripMenuItem mnu_Edit_Del;
        private System.Windows.Forms.ToolStripMenuItem mnu_Edit_SelAll;
        private System.Windows.Forms.ToolStripMenuItem mnu_Edit_AllClear;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnu_Edit_CurT;
        private System.Windows.Forms.ToolStripMenuItem mnu_Edit_CurE;
        private System.Windows.Forms.ToolStripMenuItem mnu_Assist;
        private System.Windows.Forms.ToolStripMenuItem mnu_Kakko;
        private System.Windows.Forms.ToolStripMenuItem mnu_SelKakko;
        private System.Windows.Forms.ToolStripMenuItem mnu_Kakko0;
        private System.Windows.Forms.ToolStripMenuItem mnu_Kakko1;
        private System.Windows.Forms.ToolStripMenuItem mnu_Kakko2;
        private System.Windows.Forms.ToolStripMenuItem mnu_Kakko3;
        private System.Windows.Forms.ToolStripMenuItem mnu_Kakko4;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem mnu_Rubi;
        private System.Windows.Forms.ToolStripMenuItem mnu_RubiKakko;
        private System.Windows.Forms.ToolStripMenuItem mnu_RubiKakko0;
        private System.Windows.Forms.ToolStripMenuItem mnu_RubiKakko1;
        private System.Windows.Forms.ToolStripMenuItem mnu_RubiKakko2;
        private System.Windows.Forms.ToolStripMenuItem mnu_RubiKakko3;
        private System.Windows.Forms.ToolStripMenuItem mnu_RubiExt;
        private System.Windows.Forms.ToolStripMenuItem mnu_Rubi_Kana;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnu_SendText;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_FontDlg;
        private System.Windows.Forms.ToolStripMenuItem mnu_BackDlg;
        private System.Windows.Forms.ToolStripMenuItem mnu_ForeDlg;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ToolStripMenuItem mnu_Kakko5;
        private System.Windows.Forms.ToolStripMenuItem mnu_WindowClose;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Machan_AlertMessage));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu_Assist = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Kakko = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_SelKakko = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Kakko0 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Kakko1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Kakko5 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Kakko2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Kakko3 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Kakko4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_Rubi = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_RubiKakko = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_RubiKakko0 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_RubiKakko1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_RubiKakko2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_RubiKakko3 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_RubiExt = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Rubi_Kana = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_SendText = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Edit_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_Edit_Cut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Edit_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Edit_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Edit_Del = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Edit_SelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_Edit_CurT = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Edit_CurE = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_WindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Edit_AllClear = new System.Windows.Forms.ToolStripMenuItem();
            this.InputText = new TelvaNia.Minovel_Components.IMMTextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnu_FontDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_BackDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ForeDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.bt_TextEnter = new System.Windows.Forms.Button();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Assist,
            this.mnu_Edit,
            this.mnu_WindowClose});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(612, 30);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.TabStop = true;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.DoubleClick += new System.EventHandler(this.menuStrip1_DoubleClick);
            // 
            // mnu_Assist
            // 
            this.mnu_Assist.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Kakko,
            this.mnu_SelKakko,
            this.toolStripMenuItem3,
            this.mnu_Rubi,
            this.mnu_RubiKakko,
            this.mnu_RubiExt,
            this.mnu_Rubi_Kana,
            this.toolStripMenuItem1,
            this.mnu_SendText});
            this.mnu_Assist.Image = global::Minovel.Properties.Resources.bell;
            this.mnu_Assist.Name = "mnu_Assist";
            this.mnu_Assist.Size = new System.Drawing.Size(107, 28);
            this.mnu_Assist.Text = "入力支援(&A)";
            // 
            // mnu_Kakko
            // 
            this.mnu_Kakko.Image = global::Minovel.Properties.Resources.tag;
            this.mnu_Kakko.Name = "mnu_Kakko";
            this.mnu_Kakko.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
            this.mnu_Kakko.Size = new System.Drawing.Size(191, 30);
            this.mnu_Kakko.Text = "カッコを付ける";
            this.mnu_Kakko.Click += new System.EventHandler(this.mnu_Edit_Handler);
            // 
            // mnu_SelKakko
            // 
            this.mnu_SelKakko.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Kakko0,
            this.mnu_Kakko1,
            this.mnu_Kakko5,
            this.mnu_Kakko2,
            this.mnu_Kakko3,
            this.mnu_Kakko4});
            this.mnu_SelKakko.Name = "mnu_SelKakko";
            this.mnu_SelKakko.Size = new System.Drawing.Size(191, 30);
            this.mnu_SelKakko.Text = "カッコの種類";
            // 
            // mnu_Kakko0
            // 
            this.mnu_Kakko0.Checked = true;
            this.mnu_Kakko0.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_Kakko0.Name = "mnu_Kakko0";
            this.mnu_Kakko0.Size = new System.Drawing.Size(134, 22);
            this.mnu_Kakko0.Text = "\u3000「\u3000」";
            this.mnu_Kakko0.Click += new System.EventHandler(this.mnu_Kakko0_Click);
            // 
            // mnu_Kakko1
            // 
            this.mnu_Kakko1.Name = "mnu_Kakko1";
            this.mnu_Kakko1.Size = new System.Drawing.Size(134, 22);
            this.mnu_Kakko1.Text = "\u3000（\u3000）全角";
            this.mnu_Kakko1.Click += new System.EventHandler(this.mnu_Kakko0_Click);
            // 
            // mnu_Kakko5
            // 
            this.mnu_Kakko5.Name = "mnu_Kakko5";
            this.mnu_Kakko5.Size = new System.Drawing.Size(134, 22);
            this.mnu_Kakko5.Text = "\u3000( ) 半角";
            this.mnu_Kakko5.Click += new System.EventHandler(this.mnu_Kakko5_Click);
            // 
            // mnu_Kakko2
            // 
            this.mnu_Kakko2.Name = "mnu_Kakko2";
            this.mnu_Kakko2.Size = new System.Drawing.Size(134, 22);
            this.mnu_Kakko2.Text = "\u3000［\u3000］";
            this.mnu_Kakko2.Click += new System.EventHandler(this.mnu_Kakko0_Click);
            // 
            // mnu_Kakko3
            // 
            this.mnu_Kakko3.Name = "mnu_Kakko3";
            this.mnu_Kakko3.Size = new System.Drawing.Size(134, 22);
            this.mnu_Kakko3.Text = " 【\u3000】";
            this.mnu_Kakko3.Click += new System.EventHandler(this.mnu_Kakko0_Click);
            // 
            // mnu_Kakko4
            // 
            this.mnu_Kakko4.Name = "mnu_Kakko4";
            this.mnu_Kakko4.Size = new System.Drawing.Size(134, 22);
            this.mnu_Kakko4.Text = "\u3000｛\u3000｝";
            this.mnu_Kakko4.Click += new System.EventHandler(this.mnu_Kakko0_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(188, 6);
            // 
            // mnu_Rubi
            // 
            this.mnu_Rubi.Image = global::Minovel.Properties.Resources.style_edit;
            this.mnu_Rubi.Name = "mnu_Rubi";
            this.mnu_Rubi.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F1)));
            this.mnu_Rubi.Size = new System.Drawing.Size(191, 30);
            this.mnu_Rubi.Text = "ルビを振る";
            this.mnu_Rubi.Click += new System.EventHandler(this.mnu_Edit_Handler);
            // 
            // mnu_RubiKakko
            // 
            this.mnu_RubiKakko.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_RubiKakko0,
            this.mnu_RubiKakko1,
            this.mnu_RubiKakko2,
            this.mnu_RubiKakko3});
            this.mnu_RubiKakko.Name = "mnu_RubiKakko";
            this.mnu_RubiKakko.Size = new System.Drawing.Size(191, 30);
            this.mnu_RubiKakko.Text = "ルビカッコの種類";
            // 
            // mnu_RubiKakko0
            // 
            this.mnu_RubiKakko0.Checked = true;
            this.mnu_RubiKakko0.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_RubiKakko0.Name = "mnu_RubiKakko0";
            this.mnu_RubiKakko0.Size = new System.Drawing.Size(128, 22);
            this.mnu_RubiKakko0.Text = " ( )  半角";
            this.mnu_RubiKakko0.Click += new System.EventHandler(this.mnu_RubiKakko0_Click);
            // 
            // mnu_RubiKakko1
            // 
            this.mnu_RubiKakko1.Name = "mnu_RubiKakko1";
            this.mnu_RubiKakko1.Size = new System.Drawing.Size(128, 22);
            this.mnu_RubiKakko1.Text = " （ ）全角";
            this.mnu_RubiKakko1.Click += new System.EventHandler(this.mnu_RubiKakko0_Click);
            // 
            // mnu_RubiKakko2
            // 
            this.mnu_RubiKakko2.Name = "mnu_RubiKakko2";
            this.mnu_RubiKakko2.Size = new System.Drawing.Size(128, 22);
            this.mnu_RubiKakko2.Text = " [ ]";
            this.mnu_RubiKakko2.Click += new System.EventHandler(this.mnu_RubiKakko0_Click);
            // 
            // mnu_RubiKakko3
            // 
            this.mnu_RubiKakko3.Name = "mnu_RubiKakko3";
            this.mnu_RubiKakko3.Size = new System.Drawing.Size(128, 22);
            this.mnu_RubiKakko3.Text = " 【 】";
            this.mnu_RubiKakko3.Click += new System.EventHandler(this.mnu_RubiKakko0_Click);
            // 
            // mnu_RubiExt
            // 
            this.mnu_RubiExt.Checked = true;
            this.mnu_RubiExt.CheckOnClick = true;
            this.mnu_RubiExt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_RubiExt.Name = "mnu_RubiExt";
            this.mnu_RubiExt.Size = new System.Drawing.Size(191, 30);
            this.mnu_RubiExt.Text = "上付きルビ";
            // 
            // mnu_Rubi_Kana
            // 
            this.mnu_Rubi_Kana.Checked = true;
            this.mnu_Rubi_Kana.CheckOnClick = true;
            this.mnu_Rubi_Kana.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_Rubi_Kana.Image = global::Minovel.Properties.Resources.Underline;
            this.mnu_Rubi_Kana.Name = "mnu_Rubi_Kana";
            this.mnu_Rubi_Kana.Size = new System.Drawing.Size(191, 30);
            this.mnu_Rubi_Kana.Text = "ひらがなルビ";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(188, 6);
            // 
            // mnu_SendText
            // 
            this.mnu_SendText.Name = "mnu_SendText";
            this.mnu_SendText.ShortcutKeyDisplayString = "Enter";
            this.mnu_SendText.Size = new System.Drawing.Size(191, 30);
            this.mnu_SendText.Text = "文章送信";
            this.mnu_SendText.Click += new System.EventHandler(this.mnu_Edit_Handler);
            // 
            // mnu_Edit
            // 
            this.mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Edit_Undo,
            this.toolStripMenuItem4,
            this.mnu_Edit_Cut,
            this.mnu_Edit_Copy,
            this.mnu_Edit_Paste,
            this.mnu_Edit_Del,
            this.mnu_Edit_SelAll,
            this.toolStripMenuItem2,
            this.mnu_Edit_CurT,
            this.mnu_Edit_CurE});
            this.mnu_Edit.Image = global::Minovel.Properties.Resources.cog_edit;
            this.mnu_Edit.Name = "mnu_Edit";
            this.mnu_Edit.Size = new System.Drawing.Size(81, 28);
            this.mnu_Edit.Text = "編集(&E)";
            // 
            // mnu_Edit_Undo
            // 
            this.mnu_Edit_Undo.Image = global::Minovel.Properties.Resources.page_refresh;
            this.mnu_Edit_Undo.Name = "mnu_Edit_Undo";
            this.mnu_Edit_Undo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.mnu_Edit_Undo.Size = new System.Drawing.Size(219, 30);
            this.mnu_Edit_Undo.Text = "元に戻す";
            this.mnu_Edit_Undo.Click += new System.EventHandler(this.mnu_Edit_Handler);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(216, 6);
            // 
            // mnu_Edit_Cut
            // 
            this.mnu_Edit_Cut.Image = global::Minovel.Properties.Resources.cut;
            this.mnu_Edit_Cut.Name = "mnu_Edit_Cut";
            this.mnu_Edit_Cut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.mnu_Edit_Cut.Size = new System.Drawing.Size(219, 30);
            this.mnu_Edit_Cut.Text = "切り取り";
            this.mnu_Edit_Cut.Click += new System.EventHandler(this.mnu_Edit_Handler);
            // 
            // mnu_Edit_Copy
            // 
            this.mnu_Edit_Copy.Image = global::Minovel.Properties.Resources.page_copy;
            this.mnu_Edit_Copy.Name = "mnu_Edit_Copy";
            this.mnu_Edit_Copy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.mnu_Edit_Copy.Size = new System.Drawing.Size(219, 30);
            this.mnu_Edit_Copy.Text = "コピー";
            this.mnu_Edit_Copy.Click += new System.EventHandler(this.mnu_Edit_Handler);
            // 
            // mnu_Edit_Paste
            // 
            this.mnu_Edit_Paste.Image = global::Minovel.Properties.Resources.paste_plain;
            this.mnu_Edit_Paste.Name = "mnu_Edit_Paste";
            this.mnu_Edit_Paste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.mnu_Edit_Paste.Size = new System.Drawing.Size(219, 30);
            this.mnu_Edit_Paste.Text = "貼り付け";
            this.mnu_Edit_Paste.Click += new System.EventHandler(this.mnu_Edit_Handler);
            // 
            // mnu_Edit_Del
            // 
            this.mnu_Edit_Del.Name = "mnu_Edit_Del";
            this.mnu_Edit_Del.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.mnu_Edit_Del.Size = new System.Drawing.Size(219, 30);
            this.mnu_Edit_Del.Text = "削除";
            this.mnu_Edit_Del.Click += new System.EventHandler(this.mnu_Edit_Handler);
            // 
            // mnu_Edit_SelAll
            // 
            this.mnu_Edit_SelAll.Image = global::Minovel.Properties.Resources.cursor;
            this.mnu_Edit_SelAll.Name = "mnu_Edit_SelAll";
            this.mnu_Edit_SelAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.mnu_Edit_SelAll.Size = new System.Drawing.Size(219, 30);
            this.mnu_Edit_SelAll.Text = "すべてを選択";
            this.mnu_Edit_SelAll.Click += new System.EventHandler(this.mnu_Edit_Handler);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(216, 6);
            // 
            // mnu_Edit_CurT
            // 
            this.mnu_Edit_CurT.Image = global::Minovel.Properties.Resources.arrow_left;
            this.mnu_Edit_CurT.Name = "mnu_Edit_CurT";
            this.mnu_Edit_CurT.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Left)));
            this.mnu_Edit_CurT.Size = new System.Drawing.Size(219, 30);
            this.mnu_Edit_CurT.Text = "カーソルを先頭へ";
            this.mnu_Edit_CurT.Click += new System.EventHandler(this.mnu_Edit_Handler);
            // 
            // mnu_Edit_CurE
            // 
            this.mnu_Edit_CurE.Image = global::Minovel.Properties.Resources.arrow_right;
            this.mnu_Edit_CurE.Name = "mnu_Edit_CurE";
            this.mnu_Edit_CurE.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Right)));
            this.mnu_Edit_CurE.Size = new System.Drawing.Size(219, 30);
            this.mnu_Edit_CurE.Text = "カーソルを最後へ";
            this.mnu_Edit_CurE.Click += new System.EventHandler(this.mnu_Edit_Handler);
            // 
            // mnu_WindowClose
            // 
            this.mnu_WindowClose.Image = global::Minovel.Properties.Resources.door_out;
            this.mnu_WindowClose.Name = "mnu_WindowClose";
            this.mnu_WindowClose.Size = new System.Drawing.Size(130, 28);
            this.mnu_WindowClose.Text = "アラートを閉じる(&C)";
            this.mnu_WindowClose.Click += new System.EventHandler(this.mnu_WindowClose_Click);
            // 
            // mnu_Edit_AllClear
            // 
            this.mnu_Edit_AllClear.Image = global::Minovel.Properties.Resources.page_delete;
            this.mnu_Edit_AllClear.Name = "mnu_Edit_AllClear";
            this.mnu_Edit_AllClear.ShortcutKeyDisplayString = "ESC";
            this.mnu_Edit_AllClear.Size = new System.Drawing.Size(296, 28);
            this.mnu_Edit_AllClear.Text = "入力をすべて消す";
            this.mnu_Edit_AllClear.Click += new System.EventHandler(this.mnu_Edit_Handler);
            // 
            // InputText
            // 
            this.InputText.AccessibleDescription = "";
            this.InputText.AccessibleName = "入力ウィンドウ";
            this.InputText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.InputText.ContextMenuStrip = this.contextMenuStrip1;
            this.InputText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InputText.Font = new System.Drawing.Font("ＭＳ ゴシック", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.InputText.HideSelection = false;
            this.InputText.Location = new System.Drawing.Point(0, 30);
            this.InputText.Margin = new System.Windows.Forms.Padding(2);
            this.InputText.Multiline = true;
            this.InputText.Name = "InputText";
            this.InputText.Size = new System.Drawing.Size(612, 90);
            this.InputText.TabIndex = 1;
            this.InputText.ImeCompositedHira += new TelvaNia.Minovel_Components.IMMTextBox.ImeCompositionEventHandler(this.InputText_ImeCompositedHira);
            this.InputText.ImeCompositedKata += new TelvaNia.Minovel_Components.IMMTextBox.ImeCompositionEventHandler(this.InputText_ImeCompositedKata);
            this.InputText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InputText_KeyDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_FontDlg,
            this.mnu_BackDlg,
            this.mnu_ForeDlg});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(163, 94);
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
            // bt_TextEnter
            // 
            this.bt_TextEnter.Location = new System.Drawing.Point(0, 0);
            this.bt_TextEnter.Name = "bt_TextEnter";
            this.bt_TextEnter.Size = new System.Drawing.Size(0, 0);
            this.bt_TextEnter.TabIndex = 1;
            this.bt_TextEnter.Text = "送信";
            this.bt_TextEnter.UseVisualStyleBackColor = true;
            this.bt_TextEnter.Click += new System.EventHandler(this.bt_TextEnter_Click);
            this.bt_TextEnter.Enter += new System.EventHandler(this.bt_TextEnter_Enter);
            // 
            // Machan_AlertMessage
            // 
            this.AcceptButton = this.bt_TextEnter;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(612, 120);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.InputText);
            this.Controls.Add(this.bt_TextEnter);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Machan_AlertMessage";
            this.Text = "アラート(CTRL+ALT+A)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Minovel_AlertMessage_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
