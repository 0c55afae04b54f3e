using static TelvaNia.Minovel_Components;

namespace Minovel {
    public partial class Machan_InputWnd : WeifenLuo.WinFormsUI.Docking.DockContent {
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Machan_InputWnd));
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            mnu_FontDlg = new System.Windows.Forms.ToolStripMenuItem();
            mnu_BackDlg = new System.Windows.Forms.ToolStripMenuItem();
            mnu_BackColor_NoEdit = new System.Windows.Forms.ToolStripMenuItem();
            mnu_BackColor_NoPick = new System.Windows.Forms.ToolStripMenuItem();
            mnu_ForeDlg = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Option = new System.Windows.Forms.ToolStripMenuItem();
            bt_TextEnter = new System.Windows.Forms.Button();
            menuStrip1 = new System.Windows.Forms.MenuStrip();
            mnu_Assist = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Kakko = new System.Windows.Forms.ToolStripMenuItem();
            mnu_SelKakko = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Kakko0 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Kakko1 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Kakko5 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Kakko2 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Kakko3 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Kakko4 = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            mnu_Ret_Enter = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Ret_Kuten = new System.Windows.Forms.ToolStripMenuItem();
            mnu_RejectHarfChar = new System.Windows.Forms.ToolStripMenuItem();
            mnu_SendInputName = new System.Windows.Forms.ToolStripMenuItem();
            mnu_ChangeTalkerMark = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            mnu_Rubi = new System.Windows.Forms.ToolStripMenuItem();
            mnu_RubiKakko = new System.Windows.Forms.ToolStripMenuItem();
            mnu_RubiKakko0 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_RubiKakko1 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_RubiKakko2 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_RubiKakko3 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_RubiSetting = new System.Windows.Forms.ToolStripMenuItem();
            mnu_RubiReeditDisable = new System.Windows.Forms.ToolStripMenuItem();
            mnu_RubiExt = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Rubi_Kana = new System.Windows.Forms.ToolStripMenuItem();
            mnu_RejectRubiNum = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            mnu_FixSending = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Cursor = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Cursor_Top = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Cursor_Flex = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Cursor_Bottom = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            mnu_NotSendAdviceMsg = new System.Windows.Forms.ToolStripMenuItem();
            mnu_HTMLtagRemoved = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
            mnu_BraillAssist = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Edit_Undo = new System.Windows.Forms.ToolStripMenuItem();
            mnu_SendText = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Ret_Insert = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            mnu_Edit_Cut = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Edit_Copy = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Edit_Paste = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Edit_Del = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Edit_SelAll = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            mnu_Edit_Cancel = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Fixmode_Text = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Fixmode_ALL = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Fixmode_Cur = new System.Windows.Forms.ToolStripMenuItem();
            mnu_DelUtterance = new System.Windows.Forms.ToolStripMenuItem();
            mnu_NewUtterance = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            mnu_Edit_CurT = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Edit_CurE = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem15 = new System.Windows.Forms.ToolStripSeparator();
            mnu_Edit_CurTs = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Edit_CurEs = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            mnu_Edit_FixStart = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_FIxPoint_OwnOnly = new System.Windows.Forms.ToolStripMenuItem();
            mnu_FIxPoint_ALL = new System.Windows.Forms.ToolStripMenuItem();
            mnu_CursorRollUp = new System.Windows.Forms.ToolStripMenuItem();
            mnu_CursorRollDown = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Respeak = new System.Windows.Forms.ToolStripMenuItem();
            mnu_RespeakInputMode = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            mnu_Go_TopUtterance = new System.Windows.Forms.ToolStripMenuItem();
            mnu_revInputline = new System.Windows.Forms.ToolStripMenuItem();
            mnu_fwdInputline = new System.Windows.Forms.ToolStripMenuItem();
            mnu_LastUtterance = new System.Windows.Forms.ToolStripMenuItem();
            Separate1 = new System.Windows.Forms.ToolStripSeparator();
            mnu_ReloadText = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
            mnu_ViewLineSel = new System.Windows.Forms.ToolStripMenuItem();
            mnu_ViewLine2 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_ViewLine3 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_ViewLine5 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_ViewLine10 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_ShowNearView = new System.Windows.Forms.ToolStripMenuItem();
            mnu_OneLine = new System.Windows.Forms.ToolStripMenuItem();
            mnu_AdvancedLockEdit = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            TextInputMode = new System.Windows.Forms.ToolStripMenuItem();
            TextCounter = new System.Windows.Forms.ToolStripMenuItem();
            mnu_WindowClose = new System.Windows.Forms.ToolStripMenuItem();
            colorDialog1 = new System.Windows.Forms.ColorDialog();
            fontDialog1 = new System.Windows.Forms.FontDialog();
            InputText = new IMMTextBox();
            UpperPanel = new System.Windows.Forms.Panel();
            UpperList = new System.Windows.Forms.DataGridView();
            USID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            USLockerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            USText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            PopupMenu_Up = new System.Windows.Forms.ContextMenuStrip(components);
            mnu_UpListFntDlg = new System.Windows.Forms.ToolStripMenuItem();
            mnu_UpListBackDlg = new System.Windows.Forms.ToolStripMenuItem();
            mnu_UpListForeDlg = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem14 = new System.Windows.Forms.ToolStripSeparator();
            mnu_PartnerUnselect = new System.Windows.Forms.ToolStripMenuItem();
            UpperSplit = new System.Windows.Forms.Splitter();
            LowerPanel = new System.Windows.Forms.Panel();
            LowerList = new System.Windows.Forms.DataGridView();
            LSID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            LSLockerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            LSText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            PopupMenu_Lo = new System.Windows.Forms.ContextMenuStrip(components);
            mnu_LoListFntDlg = new System.Windows.Forms.ToolStripMenuItem();
            mnu_LoListBackDlg = new System.Windows.Forms.ToolStripMenuItem();
            mnu_LoListForeDlg = new System.Windows.Forms.ToolStripMenuItem();
            LowerSplit = new System.Windows.Forms.Splitter();
            TextUpdate = new System.Windows.Forms.Timer(components);
            CurSelUnset = new System.Windows.Forms.Timer(components);
            contextMenuStrip1.SuspendLayout();
            menuStrip1.SuspendLayout();
            UpperPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)UpperList).BeginInit();
            PopupMenu_Up.SuspendLayout();
            LowerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)LowerList).BeginInit();
            PopupMenu_Lo.SuspendLayout();
            SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_FontDlg, mnu_BackDlg, mnu_BackColor_NoEdit, mnu_BackColor_NoPick, mnu_ForeDlg });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.OwnerItem = mnu_Option;
            contextMenuStrip1.Size = new System.Drawing.Size(214, 154);
            // 
            // mnu_FontDlg
            // 
            mnu_FontDlg.Image = Properties.Resources.font;
            mnu_FontDlg.Name = "mnu_FontDlg";
            mnu_FontDlg.Size = new System.Drawing.Size(213, 30);
            mnu_FontDlg.Text = "フォント設定(&F)...";
            mnu_FontDlg.Click += mnu_FontDlg_Click;
            // 
            // mnu_BackDlg
            // 
            mnu_BackDlg.Image = Properties.Resources.color_wheel;
            mnu_BackDlg.Name = "mnu_BackDlg";
            mnu_BackDlg.Size = new System.Drawing.Size(213, 30);
            mnu_BackDlg.Text = "背景色[編集可の時](&B)...";
            mnu_BackDlg.Click += mnu_BackDlg_Click;
            // 
            // mnu_BackColor_NoEdit
            // 
            mnu_BackColor_NoEdit.Name = "mnu_BackColor_NoEdit";
            mnu_BackColor_NoEdit.Size = new System.Drawing.Size(213, 30);
            mnu_BackColor_NoEdit.Text = "背景色[編集まちの時](&L)...";
            mnu_BackColor_NoEdit.Click += mnu_BackColor_NoEdit_Click;
            // 
            // mnu_BackColor_NoPick
            // 
            mnu_BackColor_NoPick.Name = "mnu_BackColor_NoPick";
            mnu_BackColor_NoPick.Size = new System.Drawing.Size(213, 30);
            mnu_BackColor_NoPick.Text = "背景色[掴めない時](&T)...";
            mnu_BackColor_NoPick.Click += mnu_BackColor_NoPick_Click;
            // 
            // mnu_ForeDlg
            // 
            mnu_ForeDlg.Image = Properties.Resources.color_swatch;
            mnu_ForeDlg.Name = "mnu_ForeDlg";
            mnu_ForeDlg.Size = new System.Drawing.Size(213, 30);
            mnu_ForeDlg.Text = "文字色(&F)...";
            mnu_ForeDlg.Click += mnu_ForeDlg_Click;
            // 
            // mnu_Option
            // 
            mnu_Option.DropDown = contextMenuStrip1;
            mnu_Option.Image = Properties.Resources.lorry;
            mnu_Option.Name = "mnu_Option";
            mnu_Option.Size = new System.Drawing.Size(104, 29);
            mnu_Option.Text = "オプション(&O)";
            // 
            // bt_TextEnter
            // 
            bt_TextEnter.Location = new System.Drawing.Point(0, 0);
            bt_TextEnter.Name = "bt_TextEnter";
            bt_TextEnter.Size = new System.Drawing.Size(0, 0);
            bt_TextEnter.TabIndex = 1;
            bt_TextEnter.Text = "送信";
            bt_TextEnter.UseVisualStyleBackColor = true;
            bt_TextEnter.Click += bt_TextEnter_Click;
            bt_TextEnter.Enter += bt_TextEnter_Enter;
            // 
            // menuStrip1
            // 
            menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_Assist, mnu_Edit, mnu_Respeak, mnu_Option, toolStripMenuItem8, TextInputMode, TextCounter, mnu_WindowClose });
            menuStrip1.Location = new System.Drawing.Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            menuStrip1.Size = new System.Drawing.Size(1117, 33);
            menuStrip1.TabIndex = 2;
            menuStrip1.TabStop = true;
            menuStrip1.Text = "menuStrip1";
            menuStrip1.ItemClicked += menuStrip1_ItemClicked;
            // 
            // mnu_Assist
            // 
            mnu_Assist.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_Kakko, mnu_SelKakko, toolStripMenuItem3, mnu_Ret_Enter, mnu_Ret_Kuten, mnu_SendInputName, mnu_ChangeTalkerMark, toolStripMenuItem6, mnu_Rubi, mnu_RubiKakko, mnu_RubiSetting, toolStripMenuItem1, mnu_FixSending, mnu_Cursor, toolStripMenuItem11, mnu_NotSendAdviceMsg, mnu_HTMLtagRemoved, toolStripMenuItem12, mnu_BraillAssist });
            mnu_Assist.Image = Properties.Resources.bell;
            mnu_Assist.Name = "mnu_Assist";
            mnu_Assist.Size = new System.Drawing.Size(83, 29);
            mnu_Assist.Text = "支援(&A)";
            mnu_Assist.DropDownOpening += mnu_Assist_DropDownOpening;
            // 
            // mnu_Kakko
            // 
            mnu_Kakko.Image = Properties.Resources.tag;
            mnu_Kakko.Name = "mnu_Kakko";
            mnu_Kakko.ShortcutKeys = System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Control;
            mnu_Kakko.Size = new System.Drawing.Size(297, 22);
            mnu_Kakko.Text = "カッコを付ける";
            mnu_Kakko.Click += mnu_Edit_Handler;
            // 
            // mnu_SelKakko
            // 
            mnu_SelKakko.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_Kakko0, mnu_Kakko1, mnu_Kakko5, mnu_Kakko2, mnu_Kakko3, mnu_Kakko4 });
            mnu_SelKakko.Name = "mnu_SelKakko";
            mnu_SelKakko.Size = new System.Drawing.Size(297, 22);
            mnu_SelKakko.Text = "カッコの種類";
            // 
            // mnu_Kakko0
            // 
            mnu_Kakko0.Checked = true;
            mnu_Kakko0.CheckState = System.Windows.Forms.CheckState.Checked;
            mnu_Kakko0.Name = "mnu_Kakko0";
            mnu_Kakko0.Size = new System.Drawing.Size(146, 22);
            mnu_Kakko0.Text = "\u3000「\u3000」";
            mnu_Kakko0.Click += mnu_Kakko0_Click;
            // 
            // mnu_Kakko1
            // 
            mnu_Kakko1.Name = "mnu_Kakko1";
            mnu_Kakko1.Size = new System.Drawing.Size(146, 22);
            mnu_Kakko1.Text = "\u3000（\u3000）全角";
            mnu_Kakko1.Click += mnu_Kakko0_Click;
            // 
            // mnu_Kakko5
            // 
            mnu_Kakko5.Name = "mnu_Kakko5";
            mnu_Kakko5.Size = new System.Drawing.Size(146, 22);
            mnu_Kakko5.Text = " ( ) 半角";
            // 
            // mnu_Kakko2
            // 
            mnu_Kakko2.Name = "mnu_Kakko2";
            mnu_Kakko2.Size = new System.Drawing.Size(146, 22);
            mnu_Kakko2.Text = "\u3000［\u3000］";
            mnu_Kakko2.Click += mnu_Kakko0_Click;
            // 
            // mnu_Kakko3
            // 
            mnu_Kakko3.Name = "mnu_Kakko3";
            mnu_Kakko3.Size = new System.Drawing.Size(146, 22);
            mnu_Kakko3.Text = "\u3000【\u3000】 ";
            mnu_Kakko3.Click += mnu_Kakko0_Click;
            // 
            // mnu_Kakko4
            // 
            mnu_Kakko4.Name = "mnu_Kakko4";
            mnu_Kakko4.Size = new System.Drawing.Size(146, 22);
            mnu_Kakko4.Text = "\u3000｛\u3000｝";
            mnu_Kakko4.Click += mnu_Kakko0_Click;
            // 
            // toolStripMenuItem3
            // 
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            toolStripMenuItem3.Size = new System.Drawing.Size(294, 6);
            // 
            // mnu_Ret_Enter
            // 
            mnu_Ret_Enter.CheckOnClick = true;
            mnu_Ret_Enter.Image = Properties.Resources.keyboard;
            mnu_Ret_Enter.Name = "mnu_Ret_Enter";
            mnu_Ret_Enter.Size = new System.Drawing.Size(297, 22);
            mnu_Ret_Enter.Text = "Enterのみ送信で改行";
            mnu_Ret_Enter.CheckedChanged += mnu_Ret_Enter_CheckedChanged;
            mnu_Ret_Enter.Click += ColorControl;
            // 
            // mnu_Ret_Kuten
            // 
            mnu_Ret_Kuten.CheckOnClick = true;
            mnu_Ret_Kuten.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_RejectHarfChar });
            mnu_Ret_Kuten.Name = "mnu_Ret_Kuten";
            mnu_Ret_Kuten.Size = new System.Drawing.Size(297, 22);
            mnu_Ret_Kuten.Text = "「。！？」で改行";
            mnu_Ret_Kuten.Click += ColorControl;
            // 
            // mnu_RejectHarfChar
            // 
            mnu_RejectHarfChar.CheckOnClick = true;
            mnu_RejectHarfChar.Name = "mnu_RejectHarfChar";
            mnu_RejectHarfChar.Size = new System.Drawing.Size(202, 22);
            mnu_RejectHarfChar.Text = "半角の「!?」は対象外とする";
            // 
            // mnu_SendInputName
            // 
            mnu_SendInputName.Checked = true;
            mnu_SendInputName.CheckOnClick = true;
            mnu_SendInputName.CheckState = System.Windows.Forms.CheckState.Checked;
            mnu_SendInputName.Image = Properties.Resources.medal_gold_1;
            mnu_SendInputName.Name = "mnu_SendInputName";
            mnu_SendInputName.Size = new System.Drawing.Size(297, 22);
            mnu_SendInputName.Text = "入力時、名前を送る";
            mnu_SendInputName.Click += ColorControl;
            // 
            // mnu_ChangeTalkerMark
            // 
            mnu_ChangeTalkerMark.Name = "mnu_ChangeTalkerMark";
            mnu_ChangeTalkerMark.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
            mnu_ChangeTalkerMark.Size = new System.Drawing.Size(297, 22);
            mnu_ChangeTalkerMark.Text = "話者マークを入れる";
            mnu_ChangeTalkerMark.Click += mnu_ChangeTalkerMark_Click;
            // 
            // toolStripMenuItem6
            // 
            toolStripMenuItem6.Name = "toolStripMenuItem6";
            toolStripMenuItem6.Size = new System.Drawing.Size(294, 6);
            // 
            // mnu_Rubi
            // 
            mnu_Rubi.Image = Properties.Resources.style_edit;
            mnu_Rubi.Name = "mnu_Rubi";
            mnu_Rubi.ShortcutKeys = System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Shift;
            mnu_Rubi.Size = new System.Drawing.Size(297, 22);
            mnu_Rubi.Text = "ルビを振る";
            mnu_Rubi.Click += mnu_Edit_Handler;
            // 
            // mnu_RubiKakko
            // 
            mnu_RubiKakko.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_RubiKakko0, mnu_RubiKakko1, mnu_RubiKakko2, mnu_RubiKakko3 });
            mnu_RubiKakko.Name = "mnu_RubiKakko";
            mnu_RubiKakko.Size = new System.Drawing.Size(297, 22);
            mnu_RubiKakko.Text = "ルビカッコの種類";
            // 
            // mnu_RubiKakko0
            // 
            mnu_RubiKakko0.Checked = true;
            mnu_RubiKakko0.CheckState = System.Windows.Forms.CheckState.Checked;
            mnu_RubiKakko0.Name = "mnu_RubiKakko0";
            mnu_RubiKakko0.Size = new System.Drawing.Size(128, 22);
            mnu_RubiKakko0.Text = " ( )  半角";
            mnu_RubiKakko0.Click += mnu_RubiKakko0_Click;
            // 
            // mnu_RubiKakko1
            // 
            mnu_RubiKakko1.Name = "mnu_RubiKakko1";
            mnu_RubiKakko1.Size = new System.Drawing.Size(128, 22);
            mnu_RubiKakko1.Text = " （ ）全角";
            mnu_RubiKakko1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mnu_RubiKakko2
            // 
            mnu_RubiKakko2.Name = "mnu_RubiKakko2";
            mnu_RubiKakko2.Size = new System.Drawing.Size(128, 22);
            mnu_RubiKakko2.Text = " [ ]";
            // 
            // mnu_RubiKakko3
            // 
            mnu_RubiKakko3.Name = "mnu_RubiKakko3";
            mnu_RubiKakko3.Size = new System.Drawing.Size(128, 22);
            mnu_RubiKakko3.Text = " 【 】";
            // 
            // mnu_RubiSetting
            // 
            mnu_RubiSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_RubiReeditDisable, mnu_RubiExt, mnu_Rubi_Kana, mnu_RejectRubiNum });
            mnu_RubiSetting.Name = "mnu_RubiSetting";
            mnu_RubiSetting.Size = new System.Drawing.Size(297, 22);
            mnu_RubiSetting.Text = "ルビ設定";
            // 
            // mnu_RubiReeditDisable
            // 
            mnu_RubiReeditDisable.Checked = true;
            mnu_RubiReeditDisable.CheckOnClick = true;
            mnu_RubiReeditDisable.CheckState = System.Windows.Forms.CheckState.Checked;
            mnu_RubiReeditDisable.Name = "mnu_RubiReeditDisable";
            mnu_RubiReeditDisable.Size = new System.Drawing.Size(199, 22);
            mnu_RubiReeditDisable.Text = "再編集時、ルビタグを除去";
            // 
            // mnu_RubiExt
            // 
            mnu_RubiExt.CheckOnClick = true;
            mnu_RubiExt.Image = Properties.Resources.text_superscript;
            mnu_RubiExt.Name = "mnu_RubiExt";
            mnu_RubiExt.Size = new System.Drawing.Size(199, 22);
            mnu_RubiExt.Text = "上付きルビ";
            // 
            // mnu_Rubi_Kana
            // 
            mnu_Rubi_Kana.Checked = true;
            mnu_Rubi_Kana.CheckOnClick = true;
            mnu_Rubi_Kana.CheckState = System.Windows.Forms.CheckState.Checked;
            mnu_Rubi_Kana.Image = Properties.Resources.Underline;
            mnu_Rubi_Kana.Name = "mnu_Rubi_Kana";
            mnu_Rubi_Kana.Size = new System.Drawing.Size(199, 22);
            mnu_Rubi_Kana.Text = "ひらがなルビ";
            // 
            // mnu_RejectRubiNum
            // 
            mnu_RejectRubiNum.CheckOnClick = true;
            mnu_RejectRubiNum.Image = Properties.Resources.keyboard_delete;
            mnu_RejectRubiNum.Name = "mnu_RejectRubiNum";
            mnu_RejectRubiNum.Size = new System.Drawing.Size(199, 22);
            mnu_RejectRubiNum.Text = "数詞にルビを付けない";
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new System.Drawing.Size(294, 6);
            // 
            // mnu_FixSending
            // 
            mnu_FixSending.CheckOnClick = true;
            mnu_FixSending.Image = Properties.Resources.pencil;
            mnu_FixSending.Name = "mnu_FixSending";
            mnu_FixSending.Size = new System.Drawing.Size(297, 22);
            mnu_FixSending.Text = "表示順を入力確定順に変える[連係入力用](&I)";
            mnu_FixSending.ToolTipText = "まあちゃん同士のみで有効。入力を確定させた時点で表出します。";
            mnu_FixSending.CheckedChanged += mnu_FixSending_CheckedChanged;
            // 
            // mnu_Cursor
            // 
            mnu_Cursor.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_Cursor_Top, mnu_Cursor_Flex, mnu_Cursor_Bottom });
            mnu_Cursor.Image = Properties.Resources.keyboard;
            mnu_Cursor.Name = "mnu_Cursor";
            mnu_Cursor.Size = new System.Drawing.Size(297, 22);
            mnu_Cursor.Text = "カーソル位置";
            // 
            // mnu_Cursor_Top
            // 
            mnu_Cursor_Top.Name = "mnu_Cursor_Top";
            mnu_Cursor_Top.Size = new System.Drawing.Size(143, 22);
            mnu_Cursor_Top.Text = "先頭(&T)";
            mnu_Cursor_Top.Click += mnu_Cursor_Top_Click;
            // 
            // mnu_Cursor_Flex
            // 
            mnu_Cursor_Flex.Checked = true;
            mnu_Cursor_Flex.CheckState = System.Windows.Forms.CheckState.Checked;
            mnu_Cursor_Flex.Name = "mnu_Cursor_Flex";
            mnu_Cursor_Flex.Size = new System.Drawing.Size(143, 22);
            mnu_Cursor_Flex.Text = "フレキシブル(&F)";
            mnu_Cursor_Flex.Click += mnu_Cursor_Top_Click;
            // 
            // mnu_Cursor_Bottom
            // 
            mnu_Cursor_Bottom.Name = "mnu_Cursor_Bottom";
            mnu_Cursor_Bottom.Size = new System.Drawing.Size(143, 22);
            mnu_Cursor_Bottom.Text = "文末(&B)";
            mnu_Cursor_Bottom.Click += mnu_Cursor_Top_Click;
            // 
            // toolStripMenuItem11
            // 
            toolStripMenuItem11.Name = "toolStripMenuItem11";
            toolStripMenuItem11.Size = new System.Drawing.Size(294, 6);
            // 
            // mnu_NotSendAdviceMsg
            // 
            mnu_NotSendAdviceMsg.Checked = true;
            mnu_NotSendAdviceMsg.CheckOnClick = true;
            mnu_NotSendAdviceMsg.CheckState = System.Windows.Forms.CheckState.Checked;
            mnu_NotSendAdviceMsg.Image = Properties.Resources.error_delete;
            mnu_NotSendAdviceMsg.Name = "mnu_NotSendAdviceMsg";
            mnu_NotSendAdviceMsg.Size = new System.Drawing.Size(297, 22);
            mnu_NotSendAdviceMsg.Text = "ATOK警告文字列を送信しない";
            mnu_NotSendAdviceMsg.ToolTipText = "ATOKが指摘する漢字の誤用などの警告を他機と共有しないようフォローします。";
            // 
            // mnu_HTMLtagRemoved
            // 
            mnu_HTMLtagRemoved.Checked = true;
            mnu_HTMLtagRemoved.CheckOnClick = true;
            mnu_HTMLtagRemoved.CheckState = System.Windows.Forms.CheckState.Checked;
            mnu_HTMLtagRemoved.Image = Properties.Resources.html;
            mnu_HTMLtagRemoved.Name = "mnu_HTMLtagRemoved";
            mnu_HTMLtagRemoved.Size = new System.Drawing.Size(297, 22);
            mnu_HTMLtagRemoved.Text = "HTMLタグを文字として扱う";
            mnu_HTMLtagRemoved.ToolTipText = "「<」や「>」などの記号を文字として扱います。まあちゃんの場合表示画面にHTMLを打つ勝っているためこのチェックを外した場合は入力が画面に影響する場合があります。あえて機能を使いたい場合はチェックをはずします。（例えばマーキーさせたいなど）";
            mnu_HTMLtagRemoved.CheckedChanged += mnu_HTMLtagRemoved_CheckedChanged;
            mnu_HTMLtagRemoved.Click += ColorControl;
            // 
            // toolStripMenuItem12
            // 
            toolStripMenuItem12.Name = "toolStripMenuItem12";
            toolStripMenuItem12.Size = new System.Drawing.Size(294, 6);
            // 
            // mnu_BraillAssist
            // 
            mnu_BraillAssist.CheckOnClick = true;
            mnu_BraillAssist.Image = Properties.Resources.thumb_up;
            mnu_BraillAssist.Name = "mnu_BraillAssist";
            mnu_BraillAssist.Size = new System.Drawing.Size(297, 22);
            mnu_BraillAssist.Text = "点字支援モード";
            mnu_BraillAssist.ToolTipText = "ピンディスプレイで読む場合の支援モード。このモードでは入力ができなくなります。";
            mnu_BraillAssist.Click += mnu_BraillAssist_Click;
            // 
            // mnu_Edit
            // 
            mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_Edit_Undo, mnu_SendText, mnu_Ret_Insert, toolStripMenuItem4, mnu_Edit_Cut, mnu_Edit_Copy, mnu_Edit_Paste, mnu_Edit_Del, mnu_Edit_SelAll, toolStripMenuItem10, mnu_Edit_Cancel, mnu_DelUtterance, mnu_NewUtterance, toolStripMenuItem2, mnu_Edit_CurT, mnu_Edit_CurE, toolStripMenuItem15, mnu_Edit_CurTs, mnu_Edit_CurEs, toolStripMenuItem5, mnu_Edit_FixStart, mnu_CursorRollUp, mnu_CursorRollDown });
            mnu_Edit.Image = Properties.Resources.cog_edit;
            mnu_Edit.Name = "mnu_Edit";
            mnu_Edit.Size = new System.Drawing.Size(105, 29);
            mnu_Edit.Text = "入力編集(&E)";
            // 
            // mnu_Edit_Undo
            // 
            mnu_Edit_Undo.Image = Properties.Resources.page_refresh;
            mnu_Edit_Undo.Name = "mnu_Edit_Undo";
            mnu_Edit_Undo.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
            mnu_Edit_Undo.Size = new System.Drawing.Size(246, 22);
            mnu_Edit_Undo.Text = "元に戻す";
            mnu_Edit_Undo.Click += mnu_Edit_Handler;
            // 
            // mnu_SendText
            // 
            mnu_SendText.Image = Properties.Resources.book_next;
            mnu_SendText.Name = "mnu_SendText";
            mnu_SendText.ShortcutKeyDisplayString = "Enter";
            mnu_SendText.Size = new System.Drawing.Size(246, 22);
            mnu_SendText.Text = "文章送信";
            mnu_SendText.Click += bt_TextEnter_Click;
            // 
            // mnu_Ret_Insert
            // 
            mnu_Ret_Insert.Image = Properties.Resources.arrow_undo;
            mnu_Ret_Insert.Name = "mnu_Ret_Insert";
            mnu_Ret_Insert.ShortcutKeys = System.Windows.Forms.Keys.F12;
            mnu_Ret_Insert.Size = new System.Drawing.Size(246, 22);
            mnu_Ret_Insert.Text = "前改行入れて送信";
            mnu_Ret_Insert.Click += mnu_Edit_Handler;
            // 
            // toolStripMenuItem4
            // 
            toolStripMenuItem4.Name = "toolStripMenuItem4";
            toolStripMenuItem4.Size = new System.Drawing.Size(243, 6);
            // 
            // mnu_Edit_Cut
            // 
            mnu_Edit_Cut.Image = Properties.Resources.cut;
            mnu_Edit_Cut.Name = "mnu_Edit_Cut";
            mnu_Edit_Cut.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control;
            mnu_Edit_Cut.Size = new System.Drawing.Size(246, 22);
            mnu_Edit_Cut.Text = "切り取り";
            mnu_Edit_Cut.Click += mnu_Edit_Handler;
            // 
            // mnu_Edit_Copy
            // 
            mnu_Edit_Copy.Image = Properties.Resources.page_copy;
            mnu_Edit_Copy.Name = "mnu_Edit_Copy";
            mnu_Edit_Copy.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
            mnu_Edit_Copy.Size = new System.Drawing.Size(246, 22);
            mnu_Edit_Copy.Text = "コピー";
            mnu_Edit_Copy.Click += mnu_Edit_Handler;
            // 
            // mnu_Edit_Paste
            // 
            mnu_Edit_Paste.Image = Properties.Resources.paste_plain;
            mnu_Edit_Paste.Name = "mnu_Edit_Paste";
            mnu_Edit_Paste.ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control;
            mnu_Edit_Paste.Size = new System.Drawing.Size(246, 22);
            mnu_Edit_Paste.Text = "貼り付け";
            mnu_Edit_Paste.Click += mnu_Edit_Handler;
            // 
            // mnu_Edit_Del
            // 
            mnu_Edit_Del.Image = Properties.Resources.pencil_delete;
            mnu_Edit_Del.Name = "mnu_Edit_Del";
            mnu_Edit_Del.ShortcutKeys = System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            mnu_Edit_Del.Size = new System.Drawing.Size(246, 22);
            mnu_Edit_Del.Text = "入力オールクリア";
            mnu_Edit_Del.Click += mnu_Edit_Handler;
            // 
            // mnu_Edit_SelAll
            // 
            mnu_Edit_SelAll.Image = Properties.Resources.cursor;
            mnu_Edit_SelAll.Name = "mnu_Edit_SelAll";
            mnu_Edit_SelAll.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
            mnu_Edit_SelAll.Size = new System.Drawing.Size(246, 22);
            mnu_Edit_SelAll.Text = "すべてを選択";
            mnu_Edit_SelAll.Click += mnu_Edit_Handler;
            // 
            // toolStripMenuItem10
            // 
            toolStripMenuItem10.Name = "toolStripMenuItem10";
            toolStripMenuItem10.Size = new System.Drawing.Size(243, 6);
            // 
            // mnu_Edit_Cancel
            // 
            mnu_Edit_Cancel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_Fixmode_Text, mnu_Fixmode_ALL, mnu_Fixmode_Cur });
            mnu_Edit_Cancel.Image = Properties.Resources.page_delete;
            mnu_Edit_Cancel.Name = "mnu_Edit_Cancel";
            mnu_Edit_Cancel.ShortcutKeyDisplayString = "ESC";
            mnu_Edit_Cancel.Size = new System.Drawing.Size(246, 22);
            mnu_Edit_Cancel.Text = "編集をキャンセル";
            mnu_Edit_Cancel.Click += mnu_Edit_Handler;
            // 
            // mnu_Fixmode_Text
            // 
            mnu_Fixmode_Text.BackColor = System.Drawing.SystemColors.ControlLight;
            mnu_Fixmode_Text.ForeColor = System.Drawing.SystemColors.ControlText;
            mnu_Fixmode_Text.Name = "mnu_Fixmode_Text";
            mnu_Fixmode_Text.Size = new System.Drawing.Size(238, 22);
            mnu_Fixmode_Text.Text = "動作モード";
            // 
            // mnu_Fixmode_ALL
            // 
            mnu_Fixmode_ALL.Name = "mnu_Fixmode_ALL";
            mnu_Fixmode_ALL.Size = new System.Drawing.Size(238, 22);
            mnu_Fixmode_ALL.Text = "入力前の状態へすべて戻す(&1)";
            mnu_Fixmode_ALL.ToolTipText = "要約筆記業界のソフトと同じような動作になります。";
            mnu_Fixmode_ALL.Click += mnu_Fixmode_ALL_Click;
            // 
            // mnu_Fixmode_Cur
            // 
            mnu_Fixmode_Cur.Checked = true;
            mnu_Fixmode_Cur.CheckState = System.Windows.Forms.CheckState.Checked;
            mnu_Fixmode_Cur.Name = "mnu_Fixmode_Cur";
            mnu_Fixmode_Cur.Size = new System.Drawing.Size(238, 22);
            mnu_Fixmode_Cur.Text = "現状で確定し、カーソルだけ外す(&2)";
            mnu_Fixmode_Cur.ToolTipText = "ＵＤトーク🄬と同じ方式になります";
            mnu_Fixmode_Cur.Click += mnu_Fixmode_ALL_Click;
            // 
            // mnu_DelUtterance
            // 
            mnu_DelUtterance.Image = Properties.Resources.comment_delete;
            mnu_DelUtterance.Name = "mnu_DelUtterance";
            mnu_DelUtterance.ShortcutKeys = System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control;
            mnu_DelUtterance.Size = new System.Drawing.Size(246, 22);
            mnu_DelUtterance.Text = "発言文の削除";
            mnu_DelUtterance.Click += mnu_DelUtterance_Click;
            // 
            // mnu_NewUtterance
            // 
            mnu_NewUtterance.Image = Properties.Resources.comment_add;
            mnu_NewUtterance.Name = "mnu_NewUtterance";
            mnu_NewUtterance.ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
            mnu_NewUtterance.Size = new System.Drawing.Size(246, 22);
            mnu_NewUtterance.Text = "新規発言文の編集";
            mnu_NewUtterance.Click += mnu_NewUtterance_Click;
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new System.Drawing.Size(243, 6);
            // 
            // mnu_Edit_CurT
            // 
            mnu_Edit_CurT.Image = Properties.Resources.arrow_left;
            mnu_Edit_CurT.Name = "mnu_Edit_CurT";
            mnu_Edit_CurT.ShortcutKeys = System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            mnu_Edit_CurT.Size = new System.Drawing.Size(246, 22);
            mnu_Edit_CurT.Text = "カーソルを文頭へ";
            mnu_Edit_CurT.Click += mnu_Edit_Handler;
            // 
            // mnu_Edit_CurE
            // 
            mnu_Edit_CurE.Image = Properties.Resources.arrow_right;
            mnu_Edit_CurE.Name = "mnu_Edit_CurE";
            mnu_Edit_CurE.ShortcutKeys = System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            mnu_Edit_CurE.Size = new System.Drawing.Size(246, 22);
            mnu_Edit_CurE.Text = "カーソルを文末へ";
            mnu_Edit_CurE.Click += mnu_Edit_Handler;
            // 
            // toolStripMenuItem15
            // 
            toolStripMenuItem15.Name = "toolStripMenuItem15";
            toolStripMenuItem15.Size = new System.Drawing.Size(243, 6);
            // 
            // mnu_Edit_CurTs
            // 
            mnu_Edit_CurTs.Image = Properties.Resources.arrow_left;
            mnu_Edit_CurTs.Name = "mnu_Edit_CurTs";
            mnu_Edit_CurTs.ShortcutKeys = System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Alt;
            mnu_Edit_CurTs.Size = new System.Drawing.Size(246, 22);
            mnu_Edit_CurTs.Text = "文頭～カーソルを選択";
            mnu_Edit_CurTs.Click += mnu_Edit_Handler;
            // 
            // mnu_Edit_CurEs
            // 
            mnu_Edit_CurEs.Image = Properties.Resources.arrow_right;
            mnu_Edit_CurEs.Name = "mnu_Edit_CurEs";
            mnu_Edit_CurEs.ShortcutKeys = System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Alt;
            mnu_Edit_CurEs.Size = new System.Drawing.Size(246, 22);
            mnu_Edit_CurEs.Text = "カーソル～文末を選択";
            mnu_Edit_CurEs.Click += mnu_Edit_Handler;
            // 
            // toolStripMenuItem5
            // 
            toolStripMenuItem5.Name = "toolStripMenuItem5";
            toolStripMenuItem5.Size = new System.Drawing.Size(243, 6);
            // 
            // mnu_Edit_FixStart
            // 
            mnu_Edit_FixStart.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripMenuItem9, mnu_FIxPoint_OwnOnly, mnu_FIxPoint_ALL });
            mnu_Edit_FixStart.Image = Properties.Resources.arrow_rotate_clockwise;
            mnu_Edit_FixStart.Name = "mnu_Edit_FixStart";
            mnu_Edit_FixStart.ShortcutKeys = System.Windows.Forms.Keys.F9;
            mnu_Edit_FixStart.Size = new System.Drawing.Size(246, 22);
            mnu_Edit_FixStart.Text = "直前送信の再編集";
            mnu_Edit_FixStart.Click += mnu_Edit_FixStart_Click;
            // 
            // toolStripMenuItem9
            // 
            toolStripMenuItem9.BackColor = System.Drawing.SystemColors.ControlLight;
            toolStripMenuItem9.ForeColor = System.Drawing.SystemColors.ControlText;
            toolStripMenuItem9.Name = "toolStripMenuItem9";
            toolStripMenuItem9.Size = new System.Drawing.Size(164, 22);
            toolStripMenuItem9.Text = "動作モード";
            // 
            // mnu_FIxPoint_OwnOnly
            // 
            mnu_FIxPoint_OwnOnly.Checked = true;
            mnu_FIxPoint_OwnOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            mnu_FIxPoint_OwnOnly.Name = "mnu_FIxPoint_OwnOnly";
            mnu_FIxPoint_OwnOnly.Size = new System.Drawing.Size(164, 22);
            mnu_FIxPoint_OwnOnly.Text = "自送信分だけ対象";
            mnu_FIxPoint_OwnOnly.Click += mnu_FIxPoint_OwnOnly_Click;
            // 
            // mnu_FIxPoint_ALL
            // 
            mnu_FIxPoint_ALL.Name = "mnu_FIxPoint_ALL";
            mnu_FIxPoint_ALL.Size = new System.Drawing.Size(164, 22);
            mnu_FIxPoint_ALL.Text = "全送信分が対象";
            mnu_FIxPoint_ALL.Click += mnu_FIxPoint_OwnOnly_Click;
            // 
            // mnu_CursorRollUp
            // 
            mnu_CursorRollUp.Image = Properties.Resources.arrow_up;
            mnu_CursorRollUp.Name = "mnu_CursorRollUp";
            mnu_CursorRollUp.ShortcutKeys = System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Alt;
            mnu_CursorRollUp.Size = new System.Drawing.Size(246, 22);
            mnu_CursorRollUp.Text = "原稿選択行を１つ上に";
            mnu_CursorRollUp.Click += mnu_Edit_Handler;
            // 
            // mnu_CursorRollDown
            // 
            mnu_CursorRollDown.Image = Properties.Resources.arrow_down;
            mnu_CursorRollDown.Name = "mnu_CursorRollDown";
            mnu_CursorRollDown.ShortcutKeys = System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Alt;
            mnu_CursorRollDown.Size = new System.Drawing.Size(246, 22);
            mnu_CursorRollDown.Text = "原稿選択行を１つ下に";
            mnu_CursorRollDown.Click += mnu_Edit_Handler;
            // 
            // mnu_Respeak
            // 
            mnu_Respeak.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_RespeakInputMode, toolStripMenuItem7, mnu_Go_TopUtterance, mnu_revInputline, mnu_fwdInputline, mnu_LastUtterance, Separate1, mnu_ReloadText, toolStripMenuItem13, mnu_ViewLineSel, mnu_ShowNearView, mnu_OneLine, mnu_AdvancedLockEdit });
            mnu_Respeak.Image = Properties.Resources.comment;
            mnu_Respeak.Name = "mnu_Respeak";
            mnu_Respeak.Size = new System.Drawing.Size(113, 29);
            mnu_Respeak.Text = "リスピーク用(&R)";
            mnu_Respeak.DropDownOpening += mnu_Respeak_DropDownOpening;
            // 
            // mnu_RespeakInputMode
            // 
            mnu_RespeakInputMode.AutoToolTip = true;
            mnu_RespeakInputMode.CheckOnClick = true;
            mnu_RespeakInputMode.Image = Properties.Resources.sound;
            mnu_RespeakInputMode.Name = "mnu_RespeakInputMode";
            mnu_RespeakInputMode.Size = new System.Drawing.Size(269, 22);
            mnu_RespeakInputMode.Text = "エンターで次行に移動（音声入力向け）";
            mnu_RespeakInputMode.ToolTipText = "エンターで次行に進むよう、動作を変更します。\r\n「Enterで空行送信」の設定が有効でない場合は\r\nエンターキーによる空行入力を受け付けなくなります。\r\nもし空行を入力する場合はShift+Enterを押してください。";
            mnu_RespeakInputMode.Click += ColorControl;
            // 
            // toolStripMenuItem7
            // 
            toolStripMenuItem7.Name = "toolStripMenuItem7";
            toolStripMenuItem7.Size = new System.Drawing.Size(266, 6);
            // 
            // mnu_Go_TopUtterance
            // 
            mnu_Go_TopUtterance.Image = Properties.Resources.arrow_up;
            mnu_Go_TopUtterance.Name = "mnu_Go_TopUtterance";
            mnu_Go_TopUtterance.ShortcutKeys = System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            mnu_Go_TopUtterance.Size = new System.Drawing.Size(269, 22);
            mnu_Go_TopUtterance.Text = "文書先頭へ";
            mnu_Go_TopUtterance.Click += mnu_Go_TopUtterance_Click;
            // 
            // mnu_revInputline
            // 
            mnu_revInputline.Image = Properties.Resources.arrow_redo;
            mnu_revInputline.Name = "mnu_revInputline";
            mnu_revInputline.ShortcutKeys = System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            mnu_revInputline.Size = new System.Drawing.Size(269, 22);
            mnu_revInputline.Text = "１つ前の入力行へ";
            mnu_revInputline.Click += mnu_revInputline_Click;
            // 
            // mnu_fwdInputline
            // 
            mnu_fwdInputline.Image = Properties.Resources.arrow_undo;
            mnu_fwdInputline.Name = "mnu_fwdInputline";
            mnu_fwdInputline.ShortcutKeys = System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            mnu_fwdInputline.Size = new System.Drawing.Size(269, 22);
            mnu_fwdInputline.Text = "一つ後ろの入力行へ";
            mnu_fwdInputline.Click += mnu_fwdInputline_Click;
            // 
            // mnu_LastUtterance
            // 
            mnu_LastUtterance.Image = Properties.Resources.arrow_down;
            mnu_LastUtterance.Name = "mnu_LastUtterance";
            mnu_LastUtterance.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control;
            mnu_LastUtterance.Size = new System.Drawing.Size(269, 22);
            mnu_LastUtterance.Text = "送信済み最終行へ";
            mnu_LastUtterance.Click += mun_LastUtterance_Click;
            // 
            // Separate1
            // 
            Separate1.Name = "Separate1";
            Separate1.Size = new System.Drawing.Size(266, 6);
            // 
            // mnu_ReloadText
            // 
            mnu_ReloadText.Image = Properties.Resources.arrow_refresh;
            mnu_ReloadText.Name = "mnu_ReloadText";
            mnu_ReloadText.ShortcutKeys = System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            mnu_ReloadText.Size = new System.Drawing.Size(269, 22);
            mnu_ReloadText.Text = "再読み込み";
            mnu_ReloadText.Click += mnu_ReloadText_Click;
            // 
            // toolStripMenuItem13
            // 
            toolStripMenuItem13.Name = "toolStripMenuItem13";
            toolStripMenuItem13.Size = new System.Drawing.Size(266, 6);
            // 
            // mnu_ViewLineSel
            // 
            mnu_ViewLineSel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_ViewLine2, mnu_ViewLine3, mnu_ViewLine5, mnu_ViewLine10 });
            mnu_ViewLineSel.Image = Properties.Resources.page_white_find;
            mnu_ViewLineSel.Name = "mnu_ViewLineSel";
            mnu_ViewLineSel.Size = new System.Drawing.Size(269, 22);
            mnu_ViewLineSel.Text = "前後表示枠数";
            // 
            // mnu_ViewLine2
            // 
            mnu_ViewLine2.Name = "mnu_ViewLine2";
            mnu_ViewLine2.Size = new System.Drawing.Size(98, 22);
            mnu_ViewLine2.Text = "2行";
            mnu_ViewLine2.Click += mnu_ViewLine_Click;
            // 
            // mnu_ViewLine3
            // 
            mnu_ViewLine3.Name = "mnu_ViewLine3";
            mnu_ViewLine3.Size = new System.Drawing.Size(98, 22);
            mnu_ViewLine3.Text = "3行";
            mnu_ViewLine3.Click += mnu_ViewLine_Click;
            // 
            // mnu_ViewLine5
            // 
            mnu_ViewLine5.Checked = true;
            mnu_ViewLine5.CheckState = System.Windows.Forms.CheckState.Checked;
            mnu_ViewLine5.Name = "mnu_ViewLine5";
            mnu_ViewLine5.Size = new System.Drawing.Size(98, 22);
            mnu_ViewLine5.Text = "5行";
            mnu_ViewLine5.Click += mnu_ViewLine_Click;
            // 
            // mnu_ViewLine10
            // 
            mnu_ViewLine10.Name = "mnu_ViewLine10";
            mnu_ViewLine10.Size = new System.Drawing.Size(98, 22);
            mnu_ViewLine10.Text = "10行";
            mnu_ViewLine10.Click += mnu_ViewLine_Click;
            // 
            // mnu_ShowNearView
            // 
            mnu_ShowNearView.CheckOnClick = true;
            mnu_ShowNearView.Image = Properties.Resources.table_add;
            mnu_ShowNearView.Name = "mnu_ShowNearView";
            mnu_ShowNearView.Size = new System.Drawing.Size(269, 22);
            mnu_ShowNearView.Text = "前後文章表示を有効化(&N)";
            mnu_ShowNearView.ToolTipText = "編集行の前後状態をモニタ出来るようにします。前後状態を確認しながら編集が可能です。";
            mnu_ShowNearView.CheckedChanged += mnu_ShowNearView_CheckedChanged;
            // 
            // mnu_OneLine
            // 
            mnu_OneLine.Image = Properties.Resources.package_green;
            mnu_OneLine.Name = "mnu_OneLine";
            mnu_OneLine.Size = new System.Drawing.Size(269, 22);
            mnu_OneLine.Text = "モニターを改行せず1行で表示(&L)";
            mnu_OneLine.ToolTipText = "改行を記号で表示することでモニター画面右側の空間を有効活用します。";
            mnu_OneLine.Click += mun_OneLine_Click;
            // 
            // mnu_AdvancedLockEdit
            // 
            mnu_AdvancedLockEdit.CheckOnClick = true;
            mnu_AdvancedLockEdit.Image = Properties.Resources.locked;
            mnu_AdvancedLockEdit.Name = "mnu_AdvancedLockEdit";
            mnu_AdvancedLockEdit.Size = new System.Drawing.Size(269, 22);
            mnu_AdvancedLockEdit.Text = "状況次第でロック前から編集可にする";
            mnu_AdvancedLockEdit.ToolTipText = "上級者向け。ロックできる確度が高い場合はロック許可前に編集を許可します。誤用はトラブル発生のもと。使いたい場合は、入力を最優先する人１名のみがこの機能を使います。";
            // 
            // toolStripMenuItem8
            // 
            toolStripMenuItem8.Name = "toolStripMenuItem8";
            toolStripMenuItem8.Size = new System.Drawing.Size(22, 29);
            toolStripMenuItem8.Text = "|";
            // 
            // TextInputMode
            // 
            TextInputMode.AutoSize = false;
            TextInputMode.Name = "TextInputMode";
            TextInputMode.Size = new System.Drawing.Size(120, 29);
            TextInputMode.Text = "新規編集";
            // 
            // TextCounter
            // 
            TextCounter.Name = "TextCounter";
            TextCounter.Size = new System.Drawing.Size(52, 29);
            TextCounter.Text = " 0文字";
            // 
            // mnu_WindowClose
            // 
            mnu_WindowClose.Image = Properties.Resources.door_out;
            mnu_WindowClose.Name = "mnu_WindowClose";
            mnu_WindowClose.Size = new System.Drawing.Size(163, 29);
            mnu_WindowClose.Text = "入力ウィンドウを閉じる(&C)";
            mnu_WindowClose.Click += mnu_WindowClose_Click;
            // 
            // InputText
            // 
            InputText.AccessibleDescription = "";
            InputText.AccessibleName = "入力ウィンドウ";
            InputText.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            InputText.CausesValidation = false;
            InputText.ContextMenuStrip = contextMenuStrip1;
            InputText.Dock = System.Windows.Forms.DockStyle.Fill;
            InputText.Font = new System.Drawing.Font("ＭＳ ゴシック", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            InputText.HideSelection = false;
            InputText.Location = new System.Drawing.Point(0, 276);
            InputText.Multiline = true;
            InputText.Name = "InputText";
            InputText.Size = new System.Drawing.Size(1117, 70);
            InputText.TabIndex = 0;
            InputText.ImeCompositionHira += InputText_ImeCompositionHira;
            InputText.ImeCompositedHira += InputText_ImeCompositedHira;
            InputText.ImeCompositedKata += InputText_ImeCompositedKata;
            InputText.ImeInputText += InputText_ImeInputText;
            InputText.ImeCompositionEnd += InputText_ImeCompositionEnd;
            InputText.TextChanged += InputText_TextChanged;
            InputText.Enter += Machan_InputWnd_Activated;
            InputText.KeyDown += InputText_KeyDown;
            InputText.KeyPress += InputText_KeyPress;
            InputText.KeyUp += InputText_KeyUp;
            InputText.Leave += Machan_InputWnd_Deactivate;
            // 
            // UpperPanel
            // 
            UpperPanel.Controls.Add(UpperList);
            UpperPanel.Dock = System.Windows.Forms.DockStyle.Top;
            UpperPanel.Location = new System.Drawing.Point(0, 33);
            UpperPanel.Name = "UpperPanel";
            UpperPanel.Size = new System.Drawing.Size(1117, 238);
            UpperPanel.TabIndex = 3;
            UpperPanel.Visible = false;
            UpperPanel.Resize += InputHeightCalc;
            // 
            // UpperList
            // 
            UpperList.AllowUserToAddRows = false;
            UpperList.AllowUserToDeleteRows = false;
            UpperList.AllowUserToResizeRows = false;
            UpperList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            UpperList.ColumnHeadersVisible = false;
            UpperList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { USID, USLockerName, USText });
            UpperList.ContextMenuStrip = PopupMenu_Up;
            UpperList.Dock = System.Windows.Forms.DockStyle.Fill;
            UpperList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            UpperList.Location = new System.Drawing.Point(0, 0);
            UpperList.MultiSelect = false;
            UpperList.Name = "UpperList";
            UpperList.ReadOnly = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            UpperList.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            UpperList.RowHeadersVisible = false;
            UpperList.RowTemplate.Height = 27;
            UpperList.ScrollBars = System.Windows.Forms.ScrollBars.None;
            UpperList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            UpperList.ShowCellErrors = false;
            UpperList.ShowCellToolTips = false;
            UpperList.ShowEditingIcon = false;
            UpperList.ShowRowErrors = false;
            UpperList.Size = new System.Drawing.Size(1117, 238);
            UpperList.StandardTab = true;
            UpperList.TabIndex = 0;
            UpperList.VirtualMode = true;
            UpperList.CellClick += UpperList_CellClick;
            UpperList.CellValueNeeded += UpperList_CellValueNeeded;
            UpperList.ColumnWidthChanged += UpperList_ColumnWidthChanged;
            UpperList.Resize += UpperPanel_Resize;
            // 
            // USID
            // 
            USID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            USID.HeaderText = "UtteranceID";
            USID.Name = "USID";
            USID.ReadOnly = true;
            USID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            USID.Visible = false;
            // 
            // USLockerName
            // 
            USLockerName.HeaderText = "LockerName";
            USLockerName.Name = "USLockerName";
            USLockerName.ReadOnly = true;
            USLockerName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // USText
            // 
            USText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            USText.HeaderText = "UtteranceText";
            USText.Name = "USText";
            USText.ReadOnly = true;
            USText.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // PopupMenu_Up
            // 
            PopupMenu_Up.ImageScalingSize = new System.Drawing.Size(24, 24);
            PopupMenu_Up.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_UpListFntDlg, mnu_UpListBackDlg, mnu_UpListForeDlg, toolStripMenuItem14, mnu_PartnerUnselect });
            PopupMenu_Up.Name = "contextMenuStrip1";
            PopupMenu_Up.Size = new System.Drawing.Size(189, 130);
            // 
            // mnu_UpListFntDlg
            // 
            mnu_UpListFntDlg.Image = Properties.Resources.font;
            mnu_UpListFntDlg.Name = "mnu_UpListFntDlg";
            mnu_UpListFntDlg.Size = new System.Drawing.Size(188, 30);
            mnu_UpListFntDlg.Text = "フォント設定(&F)...";
            mnu_UpListFntDlg.Click += mnu_UpListFntDlg_Click;
            // 
            // mnu_UpListBackDlg
            // 
            mnu_UpListBackDlg.Image = Properties.Resources.color_wheel;
            mnu_UpListBackDlg.Name = "mnu_UpListBackDlg";
            mnu_UpListBackDlg.Size = new System.Drawing.Size(188, 30);
            mnu_UpListBackDlg.Text = "背景色(&B)...";
            mnu_UpListBackDlg.Click += mnu_BackDlg_Click;
            // 
            // mnu_UpListForeDlg
            // 
            mnu_UpListForeDlg.Image = Properties.Resources.color_swatch;
            mnu_UpListForeDlg.Name = "mnu_UpListForeDlg";
            mnu_UpListForeDlg.Size = new System.Drawing.Size(188, 30);
            mnu_UpListForeDlg.Text = "文字色(&F)...";
            mnu_UpListForeDlg.Click += mnu_ForeDlg_Click;
            // 
            // toolStripMenuItem14
            // 
            toolStripMenuItem14.Name = "toolStripMenuItem14";
            toolStripMenuItem14.Size = new System.Drawing.Size(185, 6);
            // 
            // mnu_PartnerUnselect
            // 
            mnu_PartnerUnselect.Name = "mnu_PartnerUnselect";
            mnu_PartnerUnselect.Size = new System.Drawing.Size(188, 30);
            mnu_PartnerUnselect.Text = "連係相手の指定解除";
            mnu_PartnerUnselect.Click += mnu_PartnerUnselect_Click;
            // 
            // UpperSplit
            // 
            UpperSplit.BackColor = System.Drawing.SystemColors.ActiveCaption;
            UpperSplit.Dock = System.Windows.Forms.DockStyle.Top;
            UpperSplit.Location = new System.Drawing.Point(0, 271);
            UpperSplit.MinExtra = 0;
            UpperSplit.MinSize = 0;
            UpperSplit.Name = "UpperSplit";
            UpperSplit.Size = new System.Drawing.Size(1117, 5);
            UpperSplit.TabIndex = 4;
            UpperSplit.TabStop = false;
            UpperSplit.Visible = false;
            // 
            // LowerPanel
            // 
            LowerPanel.Controls.Add(LowerList);
            LowerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            LowerPanel.Location = new System.Drawing.Point(0, 346);
            LowerPanel.Name = "LowerPanel";
            LowerPanel.Size = new System.Drawing.Size(1117, 233);
            LowerPanel.TabIndex = 5;
            LowerPanel.Visible = false;
            LowerPanel.Resize += InputHeightCalc;
            // 
            // LowerList
            // 
            LowerList.AllowUserToAddRows = false;
            LowerList.AllowUserToDeleteRows = false;
            LowerList.AllowUserToResizeRows = false;
            LowerList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            LowerList.ColumnHeadersVisible = false;
            LowerList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { LSID, LSLockerName, LSText });
            LowerList.ContextMenuStrip = PopupMenu_Lo;
            LowerList.Dock = System.Windows.Forms.DockStyle.Fill;
            LowerList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            LowerList.Location = new System.Drawing.Point(0, 0);
            LowerList.MultiSelect = false;
            LowerList.Name = "LowerList";
            LowerList.ReadOnly = true;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            LowerList.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            LowerList.RowHeadersVisible = false;
            LowerList.RowTemplate.Height = 27;
            LowerList.ScrollBars = System.Windows.Forms.ScrollBars.None;
            LowerList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            LowerList.ShowCellErrors = false;
            LowerList.ShowCellToolTips = false;
            LowerList.ShowEditingIcon = false;
            LowerList.ShowRowErrors = false;
            LowerList.Size = new System.Drawing.Size(1117, 233);
            LowerList.StandardTab = true;
            LowerList.TabIndex = 1;
            LowerList.VirtualMode = true;
            LowerList.CellClick += UpperList_CellClick;
            LowerList.CellValueNeeded += LowerList_CellValueNeeded;
            LowerList.ColumnWidthChanged += LowerList_ColumnWidthChanged;
            LowerList.Resize += LowerPanel_Resize;
            // 
            // LSID
            // 
            LSID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            LSID.HeaderText = "UtteranceID";
            LSID.Name = "LSID";
            LSID.ReadOnly = true;
            LSID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            LSID.Visible = false;
            // 
            // LSLockerName
            // 
            LSLockerName.HeaderText = "LockerName";
            LSLockerName.Name = "LSLockerName";
            LSLockerName.ReadOnly = true;
            LSLockerName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // LSText
            // 
            LSText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            LSText.HeaderText = "UtteranceText";
            LSText.Name = "LSText";
            LSText.ReadOnly = true;
            LSText.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // PopupMenu_Lo
            // 
            PopupMenu_Lo.ImageScalingSize = new System.Drawing.Size(24, 24);
            PopupMenu_Lo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_LoListFntDlg, mnu_LoListBackDlg, mnu_LoListForeDlg });
            PopupMenu_Lo.Name = "contextMenuStrip1";
            PopupMenu_Lo.Size = new System.Drawing.Size(163, 94);
            // 
            // mnu_LoListFntDlg
            // 
            mnu_LoListFntDlg.Image = Properties.Resources.font;
            mnu_LoListFntDlg.Name = "mnu_LoListFntDlg";
            mnu_LoListFntDlg.Size = new System.Drawing.Size(162, 30);
            mnu_LoListFntDlg.Text = "フォント設定(&F)...";
            mnu_LoListFntDlg.Click += mnu_LoListFntDlg_Click;
            // 
            // mnu_LoListBackDlg
            // 
            mnu_LoListBackDlg.Image = Properties.Resources.color_wheel;
            mnu_LoListBackDlg.Name = "mnu_LoListBackDlg";
            mnu_LoListBackDlg.Size = new System.Drawing.Size(162, 30);
            mnu_LoListBackDlg.Text = "背景色(&B)...";
            mnu_LoListBackDlg.Click += mnu_BackDlg_Click;
            // 
            // mnu_LoListForeDlg
            // 
            mnu_LoListForeDlg.Image = Properties.Resources.color_swatch;
            mnu_LoListForeDlg.Name = "mnu_LoListForeDlg";
            mnu_LoListForeDlg.Size = new System.Drawing.Size(162, 30);
            mnu_LoListForeDlg.Text = "文字色(&F)...";
            mnu_LoListForeDlg.Click += mnu_ForeDlg_Click;
            // 
            // LowerSplit
            // 
            LowerSplit.BackColor = System.Drawing.SystemColors.ActiveCaption;
            LowerSplit.Dock = System.Windows.Forms.DockStyle.Bottom;
            LowerSplit.Location = new System.Drawing.Point(0, 341);
            LowerSplit.MinExtra = 0;
            LowerSplit.MinSize = 0;
            LowerSplit.Name = "LowerSplit";
            LowerSplit.Size = new System.Drawing.Size(1117, 5);
            LowerSplit.TabIndex = 6;
            LowerSplit.TabStop = false;
            LowerSplit.Visible = false;
            // 
            // TextUpdate
            // 
            TextUpdate.Interval = 50;
            TextUpdate.Tick += TextUpdate_Tick;
            // 
            // CurSelUnset
            // 
            CurSelUnset.Interval = 70;
            CurSelUnset.Tick += UnselectTimer_Tick;
            // 
            // Machan_InputWnd
            // 
            AcceptButton = bt_TextEnter;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(1117, 579);
            ContextMenuStrip = contextMenuStrip1;
            Controls.Add(LowerSplit);
            Controls.Add(InputText);
            Controls.Add(LowerPanel);
            Controls.Add(bt_TextEnter);
            Controls.Add(UpperSplit);
            Controls.Add(UpperPanel);
            Controls.Add(menuStrip1);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            KeyPreview = true;
            MainMenuStrip = menuStrip1;
            Name = "Machan_InputWnd";
            Text = "入力ウィンドウ(CTRL+ALT+I)";
            Activated += Machan_InputWnd_Activated;
            Deactivate += Machan_InputWnd_Deactivate;
            FormClosing += Machan_InputWnd_FormClosing;
            Load += Machan_InputWnd_Load;
            Shown += Machan_InputWnd_Shown;
            KeyDown += InputText_KeyDown;
            KeyPress += InputText_KeyPress;
            KeyUp += InputText_KeyUp;
            contextMenuStrip1.ResumeLayout(false);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            UpperPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)UpperList).EndInit();
            PopupMenu_Up.ResumeLayout(false);
            LowerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)LowerList).EndInit();
            PopupMenu_Lo.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
