using System;
using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_MecabResultFix
    {
        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip { Name = "menuStrip1" };
            this.FixList = new DataGridView { Name = "FixList", Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            this.FixList.Columns.AddRange(new DataGridViewColumn[] {
                new DataGridViewTextBoxColumn { Name = "Written", HeaderText = "表記" },
                new DataGridViewTextBoxColumn { Name = "Reading", HeaderText = "解析結果の読み" },
                new DataGridViewTextBoxColumn { Name = "Fixed", HeaderText = "修正後の読み" } });
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.mnu_Commit = new ToolStripMenuItem("反映", null, this.mnu_Commit_Click, "mnu_Commit"),
                this.mnu_DeleteRow = new ToolStripMenuItem("行削除", null, this.mnu_DeleteRow_Click, "mnu_DeleteRow"),
                this.mnu_AnalyzeText = new ToolStripTextBox { Name = "mnu_AnalyzeText", ToolTipText = "解析する文" },
                this.mnu_Analyze = new ToolStripMenuItem("解析して追加", null, this.mnu_Analyze_Click, "mnu_Analyze"),
                this.mnu_WindowClose = new ToolStripMenuItem("閉じる", null, this.mnu_WindowClose_Click, "mnu_WindowClose") });
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.FixList);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_MecabResultFix";
            this.Text = "ルビ辞書修正";
            this.FormClosing += new FormClosingEventHandler(this.Machan_MecabResultFix_FormClosing);
        }

        private MenuStrip menuStrip1;
        private DataGridView FixList;
        private ToolStripMenuItem mnu_Commit, mnu_DeleteRow, mnu_Analyze, mnu_WindowClose;
        private ToolStripTextBox mnu_AnalyzeText;
    }
}
