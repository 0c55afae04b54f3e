namespace DalnoRo
{
    partial class ControlMain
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
            this.ConnectBtn = new System.Windows.Forms.Button();
            this.RuleList = new System.Windows.Forms.DataGridView();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FilterMode = new System.Windows.Forms.ToolStripMenuItem();
            this.ReplaceExecute = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.OpenFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.dataSet1 = new System.Data.DataSet();
            this.RuleDataSet = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.ruleEnabledDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ruleTimingDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.RulePreReq = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ruleTextTagDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ruleMethodDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ruleMatch1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ruleMatch2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.RuleList)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RuleDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // ConnectBtn
            // 
            this.ConnectBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.ConnectBtn.Location = new System.Drawing.Point(0, 24);
            this.ConnectBtn.Margin = new System.Windows.Forms.Padding(2);
            this.ConnectBtn.Name = "ConnectBtn";
            this.ConnectBtn.Size = new System.Drawing.Size(826, 26);
            this.ConnectBtn.TabIndex = 1;
            this.ConnectBtn.Text = "接続するにはここを押してください";
            this.ConnectBtn.UseVisualStyleBackColor = true;
            this.ConnectBtn.Click += new System.EventHandler(this.ConnectBtn_Click);
            // 
            // RuleList
            // 
            this.RuleList.AutoGenerateColumns = false;
            this.RuleList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.RuleList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ruleEnabledDataGridViewCheckBoxColumn,
            this.ruleTimingDataGridViewTextBoxColumn,
            this.RulePreReq,
            this.ruleTextTagDataGridViewTextBoxColumn,
            this.ruleMethodDataGridViewTextBoxColumn,
            this.ruleMatch1DataGridViewTextBoxColumn,
            this.ruleMatch2DataGridViewTextBoxColumn});
            this.RuleList.DataMember = "RuleDataSet";
            this.RuleList.DataSource = this.dataSet1;
            this.RuleList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RuleList.Location = new System.Drawing.Point(0, 50);
            this.RuleList.Name = "RuleList";
            this.RuleList.RowTemplate.Height = 21;
            this.RuleList.Size = new System.Drawing.Size(826, 378);
            this.RuleList.TabIndex = 2;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem,
            this.FilterMode});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(826, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // ファイルFToolStripMenuItem
            // 
            this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenFilter,
            this.SaveFilter});
            this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
            this.ファイルFToolStripMenuItem.Size = new System.Drawing.Size(66, 20);
            this.ファイルFToolStripMenuItem.Text = "ファイル(&F)";
            this.ファイルFToolStripMenuItem.Click += new System.EventHandler(this.ファイルFToolStripMenuItem_Click);
            // 
            // FilterMode
            // 
            this.FilterMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ReplaceExecute});
            this.FilterMode.Name = "FilterMode";
            this.FilterMode.Size = new System.Drawing.Size(68, 20);
            this.FilterMode.Text = "動作モード";
            // 
            // ReplaceExecute
            // 
            this.ReplaceExecute.Checked = true;
            this.ReplaceExecute.CheckOnClick = true;
            this.ReplaceExecute.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ReplaceExecute.Name = "ReplaceExecute";
            this.ReplaceExecute.Size = new System.Drawing.Size(176, 22);
            this.ReplaceExecute.Text = "フィルターを有効にする";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "fil";
            this.openFileDialog1.FileName = "言語フィルター.fil";
            this.openFileDialog1.Filter = "フィルターデータ(*.fil)|*.fil";
            this.openFileDialog1.Title = "フィルターデータを開く";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "fil";
            this.saveFileDialog1.FileName = "言語フィルター.fil";
            this.saveFileDialog1.Filter = "フィルターデータ(*.fil)|*.fil";
            this.saveFileDialog1.Title = "フィルターデータをの保存";
            // 
            // OpenFilter
            // 
            this.OpenFilter.Name = "OpenFilter";
            this.OpenFilter.Size = new System.Drawing.Size(169, 22);
            this.OpenFilter.Text = "フィルターを読み込む";
            this.OpenFilter.Click += new System.EventHandler(this.OpenFilter_Click);
            // 
            // SaveFilter
            // 
            this.SaveFilter.Name = "SaveFilter";
            this.SaveFilter.Size = new System.Drawing.Size(169, 22);
            this.SaveFilter.Text = "フィルターを保存する";
            this.SaveFilter.Click += new System.EventHandler(this.SaveFilter_Click);
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.RuleDataSet});
            // 
            // RuleDataSet
            // 
            this.RuleDataSet.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7});
            this.RuleDataSet.TableName = "RuleDataSet";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "適用";
            this.dataColumn1.ColumnName = "RuleEnabled";
            this.dataColumn1.DataType = typeof(bool);
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "RuleTiming";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "RuleTextTag";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "RuleMethod";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "Rule_Match1";
            // 
            // dataColumn6
            // 
            this.dataColumn6.ColumnName = "Rule_Match2";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "RulePreReq";
            // 
            // ruleEnabledDataGridViewCheckBoxColumn
            // 
            this.ruleEnabledDataGridViewCheckBoxColumn.DataPropertyName = "RuleEnabled";
            this.ruleEnabledDataGridViewCheckBoxColumn.HeaderText = "適用";
            this.ruleEnabledDataGridViewCheckBoxColumn.Name = "ruleEnabledDataGridViewCheckBoxColumn";
            // 
            // ruleTimingDataGridViewTextBoxColumn
            // 
            this.ruleTimingDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.ruleTimingDataGridViewTextBoxColumn.DataPropertyName = "RuleTiming";
            this.ruleTimingDataGridViewTextBoxColumn.HeaderText = "対象";
            this.ruleTimingDataGridViewTextBoxColumn.Items.AddRange(new object[] {
            "品詞ごと",
            "全体"});
            this.ruleTimingDataGridViewTextBoxColumn.Name = "ruleTimingDataGridViewTextBoxColumn";
            this.ruleTimingDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ruleTimingDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ruleTimingDataGridViewTextBoxColumn.Width = 54;
            // 
            // RulePreReq
            // 
            this.RulePreReq.DataPropertyName = "RulePreReq";
            this.RulePreReq.HeaderText = "条件";
            this.RulePreReq.Items.AddRange(new object[] {
            "毎回",
            "2回目以降"});
            this.RulePreReq.Name = "RulePreReq";
            this.RulePreReq.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.RulePreReq.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ruleTextTagDataGridViewTextBoxColumn
            // 
            this.ruleTextTagDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.ruleTextTagDataGridViewTextBoxColumn.DataPropertyName = "RuleTextTag";
            this.ruleTextTagDataGridViewTextBoxColumn.HeaderText = "適用品詞";
            this.ruleTextTagDataGridViewTextBoxColumn.Items.AddRange(new object[] {
            "全て",
            "名詞",
            "動詞",
            "副詞",
            "接続詞",
            "助動詞",
            "助詞",
            "形容詞",
            "記号",
            "感動詞",
            "フィラー",
            "その他"});
            this.ruleTextTagDataGridViewTextBoxColumn.Name = "ruleTextTagDataGridViewTextBoxColumn";
            this.ruleTextTagDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ruleTextTagDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ruleTextTagDataGridViewTextBoxColumn.Width = 78;
            // 
            // ruleMethodDataGridViewTextBoxColumn
            // 
            this.ruleMethodDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.ruleMethodDataGridViewTextBoxColumn.DataPropertyName = "RuleMethod";
            this.ruleMethodDataGridViewTextBoxColumn.HeaderText = "手段";
            this.ruleMethodDataGridViewTextBoxColumn.Items.AddRange(new object[] {
            "置き換え",
            "パターン（正規）"});
            this.ruleMethodDataGridViewTextBoxColumn.Name = "ruleMethodDataGridViewTextBoxColumn";
            this.ruleMethodDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ruleMethodDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ruleMethodDataGridViewTextBoxColumn.Width = 54;
            // 
            // ruleMatch1DataGridViewTextBoxColumn
            // 
            this.ruleMatch1DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ruleMatch1DataGridViewTextBoxColumn.DataPropertyName = "Rule_Match1";
            this.ruleMatch1DataGridViewTextBoxColumn.HeaderText = "置換前文字・パターン";
            this.ruleMatch1DataGridViewTextBoxColumn.Name = "ruleMatch1DataGridViewTextBoxColumn";
            // 
            // ruleMatch2DataGridViewTextBoxColumn
            // 
            this.ruleMatch2DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.ruleMatch2DataGridViewTextBoxColumn.DataPropertyName = "Rule_Match2";
            this.ruleMatch2DataGridViewTextBoxColumn.HeaderText = "置き換え文字列";
            this.ruleMatch2DataGridViewTextBoxColumn.Name = "ruleMatch2DataGridViewTextBoxColumn";
            this.ruleMatch2DataGridViewTextBoxColumn.Width = 78;
            // 
            // ControlMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(826, 428);
            this.Controls.Add(this.RuleList);
            this.Controls.Add(this.ConnectBtn);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ControlMain";
            this.Text = "入力文章フィルター機能";
            ((System.ComponentModel.ISupportInitialize)(this.RuleList)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RuleDataSet)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button ConnectBtn;
        private System.Windows.Forms.DataGridView RuleList;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ファイルFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FilterMode;
        private System.Windows.Forms.ToolStripMenuItem ReplaceExecute;
        private System.Windows.Forms.ToolStripMenuItem OpenFilter;
        private System.Windows.Forms.ToolStripMenuItem SaveFilter;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Data.DataSet dataSet1;
        private System.Data.DataTable RuleDataSet;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ruleEnabledDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn ruleTimingDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn RulePreReq;
        private System.Windows.Forms.DataGridViewComboBoxColumn ruleTextTagDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn ruleMethodDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ruleMatch1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ruleMatch2DataGridViewTextBoxColumn;
        private System.Data.DataColumn dataColumn7;
    }
}
