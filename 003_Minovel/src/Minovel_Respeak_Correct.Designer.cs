namespace Minovel
{
    partial class Machan_Respeak_Correct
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Machan_Respeak_Correct));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnu_FontDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_BackDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ForeDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_BackColor_OkEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ForeColor_OkEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_LimitOverLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_BraillView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ViewItemSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_vc_Corrector = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_vc_Author = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_vc_Sended = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_vc_Text = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_vc_FirstInput = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_vc_Transrate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_vc_LastUpdater = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_AdjLineHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Option = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.DataList2 = new System.Windows.Forms.DataGridView();
            this.rw_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rw_Corrector = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rw_Author = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rw_Sended = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rw_Text = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rw_FirstInput = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rw_Translate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rw_LastUpdater = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rw_LockerID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu_WindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataList2)).BeginInit();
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
            this.toolStripMenuItem3,
            this.mnu_BackColor_OkEdit,
            this.mnu_ForeColor_OkEdit,
            this.toolStripMenuItem1,
            this.mnu_LimitOverLine,
            this.toolStripMenuItem2,
            this.mnu_BraillView,
            this.mnu_ViewItemSelect,
            this.mnu_AdjLineHeight});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.OwnerItem = this.mnu_Option;
            this.contextMenuStrip1.Size = new System.Drawing.Size(227, 292);
            // 
            // mnu_FontDlg
            // 
            this.mnu_FontDlg.Image = global::Minovel.Properties.Resources.font;
            this.mnu_FontDlg.Name = "mnu_FontDlg";
            this.mnu_FontDlg.Size = new System.Drawing.Size(226, 30);
            this.mnu_FontDlg.Text = "フォント設定(&F)...";
            this.mnu_FontDlg.Click += new System.EventHandler(this.mnu_FontDlg_Click);
            // 
            // mnu_BackDlg
            // 
            this.mnu_BackDlg.Image = global::Minovel.Properties.Resources.color_wheel;
            this.mnu_BackDlg.Name = "mnu_BackDlg";
            this.mnu_BackDlg.Size = new System.Drawing.Size(226, 30);
            this.mnu_BackDlg.Text = "背景色(&B)...";
            this.mnu_BackDlg.Click += new System.EventHandler(this.mnu_BackDlg_Click);
            // 
            // mnu_ForeDlg
            // 
            this.mnu_ForeDlg.Image = global::Minovel.Properties.Resources.color_swatch;
            this.mnu_ForeDlg.Name = "mnu_ForeDlg";
            this.mnu_ForeDlg.Size = new System.Drawing.Size(226, 30);
            this.mnu_ForeDlg.Text = "文字色(&F)...";
            this.mnu_ForeDlg.Click += new System.EventHandler(this.mnu_ForeDlg_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(223, 6);
            // 
            // mnu_BackColor_OkEdit
            // 
            this.mnu_BackColor_OkEdit.Name = "mnu_BackColor_OkEdit";
            this.mnu_BackColor_OkEdit.Size = new System.Drawing.Size(226, 30);
            this.mnu_BackColor_OkEdit.Text = "背景色[編集可]の時(&L)...";
            this.mnu_BackColor_OkEdit.Click += new System.EventHandler(this.mnu_BackColor_NoEdit_Click);
            // 
            // mnu_ForeColor_OkEdit
            // 
            this.mnu_ForeColor_OkEdit.Name = "mnu_ForeColor_OkEdit";
            this.mnu_ForeColor_OkEdit.Size = new System.Drawing.Size(226, 30);
            this.mnu_ForeColor_OkEdit.Text = "文字色[編集可]の時(&O)...";
            this.mnu_ForeColor_OkEdit.Click += new System.EventHandler(this.mnu_ForeColor_NoEdit_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(223, 6);
            // 
            // mnu_LimitOverLine
            // 
            this.mnu_LimitOverLine.Checked = true;
            this.mnu_LimitOverLine.CheckOnClick = true;
            this.mnu_LimitOverLine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_LimitOverLine.Name = "mnu_LimitOverLine";
            this.mnu_LimitOverLine.Size = new System.Drawing.Size(226, 30);
            this.mnu_LimitOverLine.Text = "行移動は最上下段を超えない";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(223, 6);
            // 
            // mnu_BraillView
            // 
            this.mnu_BraillView.CheckOnClick = true;
            this.mnu_BraillView.Name = "mnu_BraillView";
            this.mnu_BraillView.Size = new System.Drawing.Size(226, 30);
            this.mnu_BraillView.Text = "簡易表示(&T)";
            this.mnu_BraillView.Click += new System.EventHandler(this.mnu_BraillView_Click);
            // 
            // mnu_ViewItemSelect
            // 
            this.mnu_ViewItemSelect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_vc_Corrector,
            this.mnu_vc_Author,
            this.mnu_vc_Sended,
            this.mnu_vc_Text,
            this.mnu_vc_FirstInput,
            this.mnu_vc_Transrate,
            this.mnu_vc_LastUpdater});
            this.mnu_ViewItemSelect.Name = "mnu_ViewItemSelect";
            this.mnu_ViewItemSelect.Size = new System.Drawing.Size(226, 30);
            this.mnu_ViewItemSelect.Text = "表示項目の選択(&V)";
            // 
            // mnu_vc_Corrector
            // 
            this.mnu_vc_Corrector.Checked = true;
            this.mnu_vc_Corrector.CheckOnClick = true;
            this.mnu_vc_Corrector.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_vc_Corrector.Name = "mnu_vc_Corrector";
            this.mnu_vc_Corrector.Size = new System.Drawing.Size(134, 22);
            this.mnu_vc_Corrector.Text = "修正者名";
            this.mnu_vc_Corrector.Click += new System.EventHandler(this.mnu_vc_Click);
            // 
            // mnu_vc_Author
            // 
            this.mnu_vc_Author.CheckOnClick = true;
            this.mnu_vc_Author.Name = "mnu_vc_Author";
            this.mnu_vc_Author.Size = new System.Drawing.Size(134, 22);
            this.mnu_vc_Author.Text = "入力者名";
            this.mnu_vc_Author.Click += new System.EventHandler(this.mnu_vc_Click);
            // 
            // mnu_vc_Sended
            // 
            this.mnu_vc_Sended.Checked = true;
            this.mnu_vc_Sended.CheckOnClick = true;
            this.mnu_vc_Sended.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_vc_Sended.Name = "mnu_vc_Sended";
            this.mnu_vc_Sended.Size = new System.Drawing.Size(134, 22);
            this.mnu_vc_Sended.Text = "送信チェック";
            this.mnu_vc_Sended.Click += new System.EventHandler(this.mnu_vc_Click);
            // 
            // mnu_vc_Text
            // 
            this.mnu_vc_Text.Checked = true;
            this.mnu_vc_Text.CheckOnClick = true;
            this.mnu_vc_Text.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_vc_Text.Name = "mnu_vc_Text";
            this.mnu_vc_Text.Size = new System.Drawing.Size(134, 22);
            this.mnu_vc_Text.Text = "文章";
            this.mnu_vc_Text.Click += new System.EventHandler(this.mnu_vc_Click);
            // 
            // mnu_vc_FirstInput
            // 
            this.mnu_vc_FirstInput.CheckOnClick = true;
            this.mnu_vc_FirstInput.Name = "mnu_vc_FirstInput";
            this.mnu_vc_FirstInput.Size = new System.Drawing.Size(134, 22);
            this.mnu_vc_FirstInput.Text = "初期入力文";
            this.mnu_vc_FirstInput.Click += new System.EventHandler(this.mnu_vc_Click);
            // 
            // mnu_vc_Transrate
            // 
            this.mnu_vc_Transrate.CheckOnClick = true;
            this.mnu_vc_Transrate.Name = "mnu_vc_Transrate";
            this.mnu_vc_Transrate.Size = new System.Drawing.Size(134, 22);
            this.mnu_vc_Transrate.Text = "翻訳文";
            this.mnu_vc_Transrate.Click += new System.EventHandler(this.mnu_vc_Click);
            // 
            // mnu_vc_LastUpdater
            // 
            this.mnu_vc_LastUpdater.CheckOnClick = true;
            this.mnu_vc_LastUpdater.Name = "mnu_vc_LastUpdater";
            this.mnu_vc_LastUpdater.Size = new System.Drawing.Size(134, 22);
            this.mnu_vc_LastUpdater.Text = "最終編集者";
            this.mnu_vc_LastUpdater.Click += new System.EventHandler(this.mnu_vc_Click);
            // 
            // mnu_AdjLineHeight
            // 
            this.mnu_AdjLineHeight.Checked = true;
            this.mnu_AdjLineHeight.CheckOnClick = true;
            this.mnu_AdjLineHeight.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnu_AdjLineHeight.Name = "mnu_AdjLineHeight";
            this.mnu_AdjLineHeight.Size = new System.Drawing.Size(226, 30);
            this.mnu_AdjLineHeight.Text = "行の高さを等間隔にする";
            this.mnu_AdjLineHeight.Click += new System.EventHandler(this.mnu_AdjLineHeight_Click);
            // 
            // mnu_Option
            // 
            this.mnu_Option.DropDown = this.contextMenuStrip1;
            this.mnu_Option.Image = global::Minovel.Properties.Resources.lorry;
            this.mnu_Option.Name = "mnu_Option";
            this.mnu_Option.Size = new System.Drawing.Size(104, 28);
            this.mnu_Option.Text = "オプション(&O)";
            // 
            // DataList2
            // 
            this.DataList2.AllowUserToAddRows = false;
            this.DataList2.AllowUserToDeleteRows = false;
            this.DataList2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.DataList2.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Empty;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Empty;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataList2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DataList2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.rw_ID,
            this.rw_Corrector,
            this.rw_Author,
            this.rw_Sended,
            this.rw_Text,
            this.rw_FirstInput,
            this.rw_Translate,
            this.rw_LastUpdater,
            this.rw_LockerID});
            this.DataList2.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("ＭＳ ゴシック", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataList2.DefaultCellStyle = dataGridViewCellStyle2;
            this.DataList2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataList2.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.DataList2.Location = new System.Drawing.Point(0, 30);
            this.DataList2.Margin = new System.Windows.Forms.Padding(2);
            this.DataList2.MultiSelect = false;
            this.DataList2.Name = "DataList2";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.Empty;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Empty;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Empty;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Empty;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataList2.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.DataList2.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("ＭＳ ゴシック", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.DataList2.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.DataList2.RowTemplate.Height = 27;
            this.DataList2.RowTemplate.ReadOnly = true;
            this.DataList2.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DataList2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DataList2.ShowCellErrors = false;
            this.DataList2.ShowCellToolTips = false;
            this.DataList2.ShowEditingIcon = false;
            this.DataList2.ShowRowErrors = false;
            this.DataList2.Size = new System.Drawing.Size(847, 292);
            this.DataList2.TabIndex = 1;
            this.DataList2.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataList2_CellClick);
            // 
            // rw_ID
            // 
            this.rw_ID.HeaderText = "ID";
            this.rw_ID.Name = "rw_ID";
            this.rw_ID.ReadOnly = true;
            this.rw_ID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.rw_ID.Visible = false;
            this.rw_ID.Width = 22;
            // 
            // rw_Corrector
            // 
            this.rw_Corrector.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.rw_Corrector.HeaderText = "修正";
            this.rw_Corrector.Name = "rw_Corrector";
            this.rw_Corrector.ReadOnly = true;
            this.rw_Corrector.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.rw_Corrector.Width = 150;
            // 
            // rw_Author
            // 
            this.rw_Author.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.rw_Author.HeaderText = "入力者";
            this.rw_Author.Name = "rw_Author";
            this.rw_Author.ReadOnly = true;
            this.rw_Author.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.rw_Author.Visible = false;
            this.rw_Author.Width = 150;
            // 
            // rw_Sended
            // 
            this.rw_Sended.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.rw_Sended.HeaderText = "送";
            this.rw_Sended.Name = "rw_Sended";
            this.rw_Sended.ReadOnly = true;
            this.rw_Sended.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.rw_Sended.Width = 32;
            // 
            // rw_Text
            // 
            this.rw_Text.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.rw_Text.HeaderText = "文章";
            this.rw_Text.Name = "rw_Text";
            this.rw_Text.ReadOnly = true;
            this.rw_Text.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // rw_FirstInput
            // 
            this.rw_FirstInput.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.rw_FirstInput.HeaderText = "初期入力値";
            this.rw_FirstInput.Name = "rw_FirstInput";
            this.rw_FirstInput.ReadOnly = true;
            this.rw_FirstInput.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.rw_FirstInput.Visible = false;
            this.rw_FirstInput.Width = 134;
            // 
            // rw_Translate
            // 
            this.rw_Translate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.rw_Translate.HeaderText = "翻訳文";
            this.rw_Translate.Name = "rw_Translate";
            this.rw_Translate.ReadOnly = true;
            this.rw_Translate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.rw_Translate.Visible = false;
            this.rw_Translate.Width = 98;
            // 
            // rw_LastUpdater
            // 
            this.rw_LastUpdater.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.rw_LastUpdater.HeaderText = "最終編集";
            this.rw_LastUpdater.Name = "rw_LastUpdater";
            this.rw_LastUpdater.ReadOnly = true;
            this.rw_LastUpdater.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.rw_LastUpdater.Visible = false;
            this.rw_LastUpdater.Width = 116;
            // 
            // rw_LockerID
            // 
            this.rw_LockerID.HeaderText = "ロックID";
            this.rw_LockerID.Name = "rw_LockerID";
            this.rw_LockerID.ReadOnly = true;
            this.rw_LockerID.Visible = false;
            this.rw_LockerID.Width = 65;
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Option,
            this.mnu_WindowClose});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(847, 30);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.TabStop = true;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnu_WindowClose
            // 
            this.mnu_WindowClose.Image = global::Minovel.Properties.Resources.door_out;
            this.mnu_WindowClose.Name = "mnu_WindowClose";
            this.mnu_WindowClose.Size = new System.Drawing.Size(140, 28);
            this.mnu_WindowClose.Text = "リスピークを閉じる(&C)";
            this.mnu_WindowClose.Click += new System.EventHandler(this.mnu_WindowClose_Click);
            // 
            // Machan_Respeak_Correct
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(847, 322);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.DataList2);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Machan_Respeak_Correct";
            this.Text = "リスピーク・点字向け表示(CTRL+ALT+R)";
            this.Activated += new System.EventHandler(this.Minovel_Respeak_Correct_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Minovel_Respeak_Correct_FormClosing);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataList2)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_FontDlg;
        private System.Windows.Forms.ToolStripMenuItem mnu_BackDlg;
        private System.Windows.Forms.ToolStripMenuItem mnu_ForeDlg;
        private System.Windows.Forms.DataGridView DataList2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        public System.Windows.Forms.ToolStripMenuItem mnu_BraillView;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_WindowClose;
        private System.Windows.Forms.ToolStripMenuItem mnu_BackColor_OkEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem mnu_ForeColor_OkEdit;
        public System.Windows.Forms.ToolStripMenuItem mnu_LimitOverLine;
        private System.Windows.Forms.ToolStripMenuItem mnu_ViewItemSelect;
        private System.Windows.Forms.ToolStripMenuItem mnu_vc_Corrector;
        private System.Windows.Forms.ToolStripMenuItem mnu_vc_Author;
        private System.Windows.Forms.ToolStripMenuItem mnu_vc_Sended;
        private System.Windows.Forms.ToolStripMenuItem mnu_vc_Text;
        private System.Windows.Forms.ToolStripMenuItem mnu_vc_FirstInput;
        private System.Windows.Forms.ToolStripMenuItem mnu_vc_Transrate;
        private System.Windows.Forms.ToolStripMenuItem mnu_vc_LastUpdater;
        private System.Windows.Forms.ToolStripMenuItem mnu_AdjLineHeight;
        private System.Windows.Forms.ToolStripMenuItem mnu_Option;
        private System.Windows.Forms.DataGridViewTextBoxColumn rw_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn rw_Corrector;
        private System.Windows.Forms.DataGridViewTextBoxColumn rw_Author;
        private System.Windows.Forms.DataGridViewTextBoxColumn rw_Sended;
        private System.Windows.Forms.DataGridViewTextBoxColumn rw_Text;
        private System.Windows.Forms.DataGridViewTextBoxColumn rw_FirstInput;
        private System.Windows.Forms.DataGridViewTextBoxColumn rw_Translate;
        private System.Windows.Forms.DataGridViewTextBoxColumn rw_LastUpdater;
        private System.Windows.Forms.DataGridViewTextBoxColumn rw_LockerID;
    }
}
