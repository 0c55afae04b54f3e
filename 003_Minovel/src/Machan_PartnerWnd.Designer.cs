namespace Minovel
{
    partial class Machan_PartnerWnd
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
            System.Windows.Forms.DataGridViewCellStyle columnHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle editCountStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle micStatusStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Machan_PartnerWnd));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnu_FontDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_BackDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ForeDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_ChangeLineHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ViewMine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_TitleHidden = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ViewSel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_View_Status = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_View_Name = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_View_EditCount = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_View_Mic = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_View_Input = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_SenectPartner = new System.Windows.Forms.ToolStripMenuItem();
            this.InputList = new System.Windows.Forms.DataGridView();
            this.LinkStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AuthorName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EditCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MicStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AuthorID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InputText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu_Option = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_WindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_UnSenectPartner = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InputList)).BeginInit();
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
            this.toolStripMenuItem1,
            this.mnu_ChangeLineHeight,
            this.mnu_ViewMine,
            this.toolStripMenuItem2,
            this.mnu_TitleHidden,
            this.mnu_ViewSel,
            this.toolStripMenuItem3,
            this.mnu_SenectPartner,
            this.mnu_UnSenectPartner});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(201, 292);
            // 
            // mnu_FontDlg
            // 
            this.mnu_FontDlg.Image = global::Minovel.Properties.Resources.font;
            this.mnu_FontDlg.Name = "mnu_FontDlg";
            this.mnu_FontDlg.Size = new System.Drawing.Size(200, 30);
            this.mnu_FontDlg.Text = "フォント設定(&F)...";
            this.mnu_FontDlg.Click += new System.EventHandler(this.mnu_FontDlg_Click);
            // 
            // mnu_BackDlg
            // 
            this.mnu_BackDlg.Image = global::Minovel.Properties.Resources.color_wheel;
            this.mnu_BackDlg.Name = "mnu_BackDlg";
            this.mnu_BackDlg.Size = new System.Drawing.Size(200, 30);
            this.mnu_BackDlg.Text = "背景色(&B)...";
            this.mnu_BackDlg.Click += new System.EventHandler(this.mnu_BackDlg_Click);
            // 
            // mnu_ForeDlg
            // 
            this.mnu_ForeDlg.Image = global::Minovel.Properties.Resources.color_swatch;
            this.mnu_ForeDlg.Name = "mnu_ForeDlg";
            this.mnu_ForeDlg.Size = new System.Drawing.Size(200, 30);
            this.mnu_ForeDlg.Text = "文字色(&F)...";
            this.mnu_ForeDlg.Click += new System.EventHandler(this.mnu_ForeDlg_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(197, 6);
            // 
            // mnu_ChangeLineHeight
            // 
            this.mnu_ChangeLineHeight.Image = global::Minovel.Properties.Resources.arrow_refresh_small;
            this.mnu_ChangeLineHeight.Name = "mnu_ChangeLineHeight";
            this.mnu_ChangeLineHeight.Size = new System.Drawing.Size(200, 30);
            this.mnu_ChangeLineHeight.Text = "縦幅調整の切り替え(&W)";
            this.mnu_ChangeLineHeight.Click += new System.EventHandler(this.mnu_ChangeLineHeight_Click);
            // 
            // mnu_ViewMine
            // 
            this.mnu_ViewMine.CheckOnClick = true;
            this.mnu_ViewMine.Name = "mnu_ViewMine";
            this.mnu_ViewMine.Size = new System.Drawing.Size(200, 30);
            this.mnu_ViewMine.Text = "自分の入力を表示";
            this.mnu_ViewMine.Click += new System.EventHandler(this.mnu_ViewMine_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(197, 6);
            // 
            // mnu_TitleHidden
            // 
            this.mnu_TitleHidden.CheckOnClick = true;
            this.mnu_TitleHidden.Name = "mnu_TitleHidden";
            this.mnu_TitleHidden.Size = new System.Drawing.Size(200, 30);
            this.mnu_TitleHidden.Text = "タイトルバー非表示(&H)";
            this.mnu_TitleHidden.CheckedChanged += new System.EventHandler(this.mnu_TitleHidden_CheckedChanged);
            // 
            // mnu_ViewSel
            // 
            this.mnu_ViewSel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_View_Status,
            this.mnu_View_Name,
            this.mnu_View_EditCount,
            this.mnu_View_Mic,
            this.mnu_View_Input});
            this.mnu_ViewSel.Name = "mnu_ViewSel";
            this.mnu_ViewSel.Size = new System.Drawing.Size(200, 30);
            this.mnu_ViewSel.Text = "表示項目の選択(&V)";
            // 
            // mnu_View_Status
            // 
            this.mnu_View_Status.Checked = true;
            this.mnu_View_Status.CheckOnClick = true;
            this.mnu_View_Status.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_View_Status.Name = "mnu_View_Status";
            this.mnu_View_Status.Size = new System.Drawing.Size(134, 22);
            this.mnu_View_Status.Text = "状態";
            this.mnu_View_Status.CheckedChanged += new System.EventHandler(this.mnu_View_CheckedChanged);
            // 
            // mnu_View_Name
            // 
            this.mnu_View_Name.Checked = true;
            this.mnu_View_Name.CheckOnClick = true;
            this.mnu_View_Name.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_View_Name.Enabled = false;
            this.mnu_View_Name.Name = "mnu_View_Name";
            this.mnu_View_Name.Size = new System.Drawing.Size(134, 22);
            this.mnu_View_Name.Text = "入力者名";
            this.mnu_View_Name.CheckedChanged += new System.EventHandler(this.mnu_View_CheckedChanged);
            // 
            // mnu_View_EditCount
            // 
            this.mnu_View_EditCount.Checked = true;
            this.mnu_View_EditCount.CheckOnClick = true;
            this.mnu_View_EditCount.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_View_EditCount.Name = "mnu_View_EditCount";
            this.mnu_View_EditCount.Size = new System.Drawing.Size(134, 22);
            this.mnu_View_EditCount.Text = "編集数";
            this.mnu_View_EditCount.CheckedChanged += new System.EventHandler(this.mnu_View_CheckedChanged);
            // 
            // mnu_View_Mic
            // 
            this.mnu_View_Mic.Checked = true;
            this.mnu_View_Mic.CheckOnClick = true;
            this.mnu_View_Mic.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_View_Mic.Name = "mnu_View_Mic";
            this.mnu_View_Mic.Size = new System.Drawing.Size(134, 22);
            this.mnu_View_Mic.Text = "Mic";
            this.mnu_View_Mic.CheckedChanged += new System.EventHandler(this.mnu_View_CheckedChanged);
            // 
            // mnu_View_Input
            // 
            this.mnu_View_Input.Checked = true;
            this.mnu_View_Input.CheckOnClick = true;
            this.mnu_View_Input.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_View_Input.Enabled = false;
            this.mnu_View_Input.Name = "mnu_View_Input";
            this.mnu_View_Input.Size = new System.Drawing.Size(134, 22);
            this.mnu_View_Input.Text = "入力中文字";
            this.mnu_View_Input.CheckedChanged += new System.EventHandler(this.mnu_View_CheckedChanged);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(197, 6);
            // 
            // mnu_SenectPartner
            // 
            this.mnu_SenectPartner.Name = "mnu_SenectPartner";
            this.mnu_SenectPartner.Size = new System.Drawing.Size(200, 30);
            this.mnu_SenectPartner.Text = "連係相手の表示選択";
            this.mnu_SenectPartner.Click += new System.EventHandler(this.mnu_SenectPartner_Click);
            // 
            // InputList
            // 
            this.InputList.AllowUserToAddRows = false;
            this.InputList.AllowUserToDeleteRows = false;
            this.InputList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            columnHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            columnHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeaderStyle.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            columnHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeaderStyle.SelectionBackColor = System.Drawing.Color.Empty;
            columnHeaderStyle.SelectionForeColor = System.Drawing.Color.Empty;
            columnHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.InputList.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.InputList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.InputList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LinkStatus,
            this.AuthorName,
            this.EditCount,
            this.MicStatus,
            this.AuthorID,
            this.InputText,
            this.LastDate});
            this.InputList.ContextMenuStrip = this.contextMenuStrip1;
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("ＭＳ ゴシック", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.InputList.DefaultCellStyle = defaultCellStyle;
            this.InputList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InputList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.InputList.Location = new System.Drawing.Point(0, 32);
            this.InputList.MultiSelect = false;
            this.InputList.Name = "InputList";
            this.InputList.ReadOnly = true;
            rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = System.Drawing.Color.Empty;
            rowHeaderStyle.SelectionForeColor = System.Drawing.Color.Empty;
            rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.InputList.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.InputList.RowHeadersVisible = false;
            this.InputList.RowTemplate.Height = 54;
            this.InputList.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.InputList.Size = new System.Drawing.Size(983, 110);
            this.InputList.TabIndex = 0;
            this.InputList.VirtualMode = true;
            this.InputList.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.InputList_CellMouseClick);
            this.InputList.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.InputList_CellMouseDoubleClick);
            this.InputList.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.InputList_CellValueNeeded);
            // 
            // LinkStatus
            // 
            this.LinkStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.LinkStatus.HeaderText = "♥";
            this.LinkStatus.Name = "LinkStatus";
            this.LinkStatus.ReadOnly = true;
            this.LinkStatus.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.LinkStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LinkStatus.Width = 50;
            // 
            // AuthorName
            // 
            this.AuthorName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.AuthorName.HeaderText = "入力者";
            this.AuthorName.Name = "AuthorName";
            this.AuthorName.ReadOnly = true;
            this.AuthorName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.AuthorName.ToolTipText = "名前をクリック後、移動先をクリックすると行の入れ替えができます。";
            this.AuthorName.Width = 87;
            // 
            // EditCount
            // 
            editCountStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.EditCount.DefaultCellStyle = editCountStyle;
            this.EditCount.HeaderText = "編集";
            this.EditCount.Name = "EditCount";
            this.EditCount.ReadOnly = true;
            this.EditCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.EditCount.Width = 33;
            // 
            // MicStatus
            // 
            micStatusStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.MicStatus.DefaultCellStyle = micStatusStyle;
            this.MicStatus.HeaderText = "Mic";
            this.MicStatus.Name = "MicStatus";
            this.MicStatus.ReadOnly = true;
            this.MicStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.MicStatus.ToolTipText = "ダブルクリックでマイクをON/OFFできます。";
            this.MicStatus.Width = 27;
            // 
            // AuthorID
            // 
            this.AuthorID.HeaderText = "入力者ID";
            this.AuthorID.Name = "AuthorID";
            this.AuthorID.ReadOnly = true;
            this.AuthorID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.AuthorID.Visible = false;
            this.AuthorID.Width = 58;
            // 
            // InputText
            // 
            this.InputText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.InputText.HeaderText = "入力中文字";
            this.InputText.Name = "InputText";
            this.InputText.ReadOnly = true;
            this.InputText.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.InputText.ToolTipText = "マウス中ボタンをクリックすると文をコピーできます。";
            // 
            // LastDate
            // 
            this.LastDate.HeaderText = "時刻";
            this.LastDate.Name = "LastDate";
            this.LastDate.ReadOnly = true;
            this.LastDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LastDate.Visible = false;
            this.LastDate.Width = 35;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.menuStrip1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Option,
            this.mnu_WindowClose});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(983, 32);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.TabStop = true;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.DoubleClick += new System.EventHandler(this.menuStrip1_DoubleClick);
            // 
            // mnu_Option
            // 
            this.mnu_Option.DropDown = this.contextMenuStrip1;
            this.mnu_Option.Image = global::Minovel.Properties.Resources.lorry;
            this.mnu_Option.Name = "mnu_Option";
            this.mnu_Option.Size = new System.Drawing.Size(108, 28);
            this.mnu_Option.Text = "オプション(&O)";
            // 
            // mnu_WindowClose
            // 
            this.mnu_WindowClose.Image = global::Minovel.Properties.Resources.door_out;
            this.mnu_WindowClose.Name = "mnu_WindowClose";
            this.mnu_WindowClose.Size = new System.Drawing.Size(168, 28);
            this.mnu_WindowClose.Text = "入力モニターを閉じる(&C)";
            this.mnu_WindowClose.Click += new System.EventHandler(this.mnu_WindowClose_Click);
            // 
            // mnu_UnSenectPartner
            // 
            this.mnu_UnSenectPartner.Name = "mnu_UnSenectPartner";
            this.mnu_UnSenectPartner.Size = new System.Drawing.Size(200, 30);
            this.mnu_UnSenectPartner.Text = "連係相手の選択解除";
            this.mnu_UnSenectPartner.Click += new System.EventHandler(this.mnu_UnSenectPartner_Click);
            // 
            // Machan_PartnerWnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(983, 142);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.InputList);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_PartnerWnd";
            this.TabPageContextMenuStrip = this.contextMenuStrip1;
            this.Text = "入力モニター(CTRL+ALT+N)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Machan_PartnerWnd_FormClosing);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InputList)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_FontDlg;
        private System.Windows.Forms.ToolStripMenuItem mnu_BackDlg;
        private System.Windows.Forms.ToolStripMenuItem mnu_ForeDlg;
        public System.Windows.Forms.DataGridView InputList;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnu_ChangeLineHeight;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_WindowClose;
        public System.Windows.Forms.ToolStripMenuItem mnu_ViewMine;
        private System.Windows.Forms.ToolStripMenuItem mnu_Option;
        private System.Windows.Forms.DataGridViewTextBoxColumn LinkStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn AuthorName;
        private System.Windows.Forms.DataGridViewTextBoxColumn EditCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn MicStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn AuthorID;
        private System.Windows.Forms.DataGridViewTextBoxColumn InputText;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastDate;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnu_TitleHidden;
        private System.Windows.Forms.ToolStripMenuItem mnu_ViewSel;
        private System.Windows.Forms.ToolStripMenuItem mnu_View_Status;
        private System.Windows.Forms.ToolStripMenuItem mnu_View_Name;
        private System.Windows.Forms.ToolStripMenuItem mnu_View_EditCount;
        private System.Windows.Forms.ToolStripMenuItem mnu_View_Mic;
        private System.Windows.Forms.ToolStripMenuItem mnu_View_Input;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem mnu_SenectPartner;
        private System.Windows.Forms.ToolStripMenuItem mnu_UnSenectPartner;
    }
}
