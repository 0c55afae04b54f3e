/*
 * A dockable window that shows a read-only snapshot of the main window's MachanData in three grids
 * on separate tabs: view entries, author entries and input entries. The reload menu item queues
 * DisplayUpdate onto the main window's thread, and DisplayUpdate rebuilds every grid from the
 * current dictionaries, so nothing on screen changes until the next reload. Closing by the user
 * only hides the window, so the same instance and its last snapshot survive until it is shown
 * again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using static TelvaNia.Minovel_Components;

namespace Minovel
{
    public class Machan_DataManage : DockContent
    {
        /// <summary>
        /// The creator sets this; this window only reads MachanData through it.
        /// </summary>
        public Machan_MainWindow MainWindow;

        private IContainer components;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem ReloadData;
        private TabControl TabPage;
        private TabPage tp_Message;
        private DataGridView CaptionData;
        private TabPage tp_Setting;
        private DataGridView AuthorList;
        private TabPage tp_input;
        private DataGridView InputMonList;
        private DataGridViewTextBoxColumn InputID;
        private DataGridViewTextBoxColumn InputText;
        private DataGridViewTextBoxColumn InputName;
        private DataGridViewTextBoxColumn AuthorID2;
        private DataGridViewTextBoxColumn CommStatus;
        private DataGridViewTextBoxColumn ID;
        private DataGridViewTextBoxColumn Name2;
        private DataGridViewTextBoxColumn IP;
        private DataGridViewTextBoxColumn Port;
        private DataGridViewTextBoxColumn CommType;
        private DataGridViewTextBoxColumn ToolName;
        private ToolStripMenuItem mnu_WindowClose;
        private DataGridViewTextBoxColumn MsgID;
        private DataGridViewTextBoxColumn MsgType;
        private DataGridViewTextBoxColumn MsgData;
        private DataGridViewTextBoxColumn AuthorID;
        private DataGridViewTextBoxColumn MsgSubData;
        private DataGridViewTextBoxColumn MsgForeColor;
        private DataGridViewTextBoxColumn LockerID;
        private DataGridViewCheckBoxColumn Enabled1;
        private DataGridViewCheckBoxColumn CarrigeReturn;
        private DataGridViewTextBoxColumn FirstUpdate;
        private DataGridViewTextBoxColumn LastUpdate;

        public Machan_DataManage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only a user-initiated close is cancelled; any other close reason still closes the form
        /// for real.
        /// </summary>
        private void Minovel_DataManage_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                this.Hide();
            }
        }
        private void ReloadData_Click(object sender, EventArgs e)
        {
            // BeginInvoke returns at once, and DisplayUpdate runs later on the thread that owns
            // the main window, which is also where MachanData is read.
            MainWindow.BeginInvoke(new MethodInvoker(() =>
            {
                DisplayUpdate(MainWindow);
            }));
        }

        /// <summary>
        /// Each grid is emptied and then gets one row per dictionary value, in the dictionary's
        /// enumeration order; the dictionary keys themselves are not shown. For example, three view
        /// entries leave CaptionData with rows 0 to 2. Cells are looked up by column Name, so these
        /// strings must match the Name values set in InitializeComponent.
        /// </summary>
        private void DisplayUpdate(Machan_MainWindow MainHwd)
        {
            // A null window returns early and leaves all three grids showing their previous
            // contents.
            if (MainHwd == null) return;
            Dictionary<string, AuthorClass> All_A = MainHwd.MachanData.Data_Auth;
            Dictionary<string, InputDataClass> All_I = MainHwd.MachanData.Data_Input;
            Dictionary<string, ViewDataClass> All_V = MainHwd.MachanData.Data_View;

            CaptionData.RowCount = 0;
            foreach (KeyValuePair<string, ViewDataClass> item in All_V)
            {
                // Rows.Add returns the index of the new row. Because AllowUserToAddRows is false,
                // there is no trailing blank row, so this index equals the row count before the
                // add.
                int Index = CaptionData.Rows.Add(1);
                CaptionData.Rows[Index].Cells["MsgID"].Value = item.Value.MsgID;
                CaptionData.Rows[Index].Cells["MsgType"].Value = item.Value.MsgType;
                CaptionData.Rows[Index].Cells["MsgData"].Value = item.Value.MsgData;
                CaptionData.Rows[Index].Cells["AuthorID"].Value = item.Value.AuthorID;
                CaptionData.Rows[Index].Cells["MsgSubData"].Value = item.Value.MsgSubData;
                CaptionData.Rows[Index].Cells["MsgForeColor"].Value = item.Value.MsgForeColor;
                // Enabled1 and CarrigeReturn are checkbox columns, so these cells hold the values
                // shown as check marks.
                CaptionData.Rows[Index].Cells["Enabled1"].Value = item.Value.Enabled;
                CaptionData.Rows[Index].Cells["CarrigeReturn"].Value = item.Value.CarrigeReturn;
                CaptionData.Rows[Index].Cells["LockerID"].Value = item.Value.LockerID;
                CaptionData.Rows[Index].Cells["LastUpdate"].Value = item.Value.LastDate;
                CaptionData.Rows[Index].Cells["FirstUpdate"].Value = item.Value.FirstDate; 
            }

            AuthorList.RowCount = 0;
            foreach (KeyValuePair<string, AuthorClass> item in All_A)
            {
                int Index = AuthorList.Rows.Add(1);
                AuthorList.Rows[Index].Cells["ID"].Value = item.Value.ID;
                // The cell is looked up as Name2, even though its header text reads Name.
                AuthorList.Rows[Index].Cells["Name2"].Value = item.Value.Name;
                AuthorList.Rows[Index].Cells["IP"].Value = item.Value.IP;
                AuthorList.Rows[Index].Cells["Port"].Value = item.Value.Port;
                AuthorList.Rows[Index].Cells["CommType"].Value = item.Value.CommType;
                AuthorList.Rows[Index].Cells["ToolName"].Value = item.Value.ToolName;
            }

            InputMonList.RowCount = 0;
            foreach (KeyValuePair<string, InputDataClass> item in All_I)
            {
                int Index = InputMonList.Rows.Add(1);
                InputMonList.Rows[Index].Cells["InputText"].Value = item.Value.InputText;
                InputMonList.Rows[Index].Cells["InputName"].Value = item.Value.InputName;
                // The grid column is named AuthorID2 because the field AuthorID already holds
                // CaptionData's column; its header still reads AuthorID.
                InputMonList.Rows[Index].Cells["AuthorID2"].Value = item.Value.AuthorID;
                InputMonList.Rows[Index].Cells["CommStatus"].Value = item.Value.CommStatus;
                InputMonList.Rows[Index].Cells["InputID"].Value = item.Value.InputID;
            }
        }

        private void mnu_WindowClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Shows the close menu item when State is true and hides it when State is false; the
        /// caller decides which.
        /// </summary>
        public void CloseStatuChange(bool State)
        {

            mnu_WindowClose.Visible = State;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu and a tab control with three tabs, each holding one read-only grid
        /// docked to Fill. The menu strip is added to Controls after the tab control, so it is
        /// docked first and takes the top, and the tab control fills the space left below it.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle captionHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle captionCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle authorHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle authorCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle inputHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle inputCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Machan_DataManage));
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.menuStrip1 = new MenuStrip();
            this.ReloadData = new ToolStripMenuItem();
            this.mnu_WindowClose = new ToolStripMenuItem();
            this.TabPage = new TabControl();
            this.tp_Message = new TabPage();
            this.CaptionData = new DataGridView();
            this.tp_Setting = new TabPage();
            this.AuthorList = new DataGridView();
            this.ID = new DataGridViewTextBoxColumn();
            this.Name2 = new DataGridViewTextBoxColumn();
            this.IP = new DataGridViewTextBoxColumn();
            this.Port = new DataGridViewTextBoxColumn();
            this.CommType = new DataGridViewTextBoxColumn();
            this.ToolName = new DataGridViewTextBoxColumn();
            this.tp_input = new TabPage();
            this.InputMonList = new DataGridView();
            this.InputID = new DataGridViewTextBoxColumn();
            this.InputText = new DataGridViewTextBoxColumn();
            this.InputName = new DataGridViewTextBoxColumn();
            this.AuthorID2 = new DataGridViewTextBoxColumn();
            this.CommStatus = new DataGridViewTextBoxColumn();
            this.MsgID = new DataGridViewTextBoxColumn();
            this.MsgType = new DataGridViewTextBoxColumn();
            this.MsgData = new DataGridViewTextBoxColumn();
            this.AuthorID = new DataGridViewTextBoxColumn();
            this.MsgSubData = new DataGridViewTextBoxColumn();
            this.MsgForeColor = new DataGridViewTextBoxColumn();
            this.LockerID = new DataGridViewTextBoxColumn();
            this.Enabled1 = new DataGridViewCheckBoxColumn();
            this.CarrigeReturn = new DataGridViewCheckBoxColumn();
            this.FirstUpdate = new DataGridViewTextBoxColumn();
            this.LastUpdate = new DataGridViewTextBoxColumn();
            this.menuStrip1.SuspendLayout();
            this.TabPage.SuspendLayout();
            this.tp_Message.SuspendLayout();
            ((ISupportInitialize)(this.CaptionData)).BeginInit();
            this.tp_Setting.SuspendLayout();
            ((ISupportInitialize)(this.AuthorList)).BeginInit();
            this.tp_input.SuspendLayout();
            ((ISupportInitialize)(this.InputMonList)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "MsgData";
            this.dataGridViewTextBoxColumn1.HeaderText = "MsgData";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new Size(24, 24);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.ReloadData,
                this.mnu_WindowClose});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = ToolStripRenderMode.System;
            this.menuStrip1.Size = new Size(976, 32);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.TabStop = true;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // ReloadData
            // 
            this.ReloadData.Image = Properties.Resources.Reload;
            this.ReloadData.Name = "ReloadData";
            this.ReloadData.Size = new Size(82, 28);
            this.ReloadData.Text = "更新(&R)";
            this.ReloadData.Click += new EventHandler(this.ReloadData_Click);
            // 
            // mnu_WindowClose
            // 
            this.mnu_WindowClose.Image = Properties.Resources.door_out;
            this.mnu_WindowClose.Name = "mnu_WindowClose";
            this.mnu_WindowClose.Size = new Size(168, 28);
            this.mnu_WindowClose.Text = "データマネージャを閉じる(&C)";
            this.mnu_WindowClose.Click += new EventHandler(this.mnu_WindowClose_Click);
            // 
            // TabPage
            // 
            this.TabPage.Controls.Add(this.tp_Message);
            this.TabPage.Controls.Add(this.tp_Setting);
            this.TabPage.Controls.Add(this.tp_input);
            this.TabPage.Dock = DockStyle.Fill;
            this.TabPage.Location = new Point(0, 32);
            this.TabPage.Name = "TabPage";
            this.TabPage.SelectedIndex = 0;
            this.TabPage.Size = new Size(976, 386);
            this.TabPage.TabIndex = 3;
            // 
            // tp_Message
            // 
            this.tp_Message.Controls.Add(this.CaptionData);
            this.tp_Message.Location = new Point(4, 22);
            this.tp_Message.Name = "tp_Message";
            this.tp_Message.Padding = new Padding(3);
            this.tp_Message.Size = new Size(968, 360);
            this.tp_Message.TabIndex = 0;
            this.tp_Message.Text = "字幕保存データ";
            this.tp_Message.UseVisualStyleBackColor = true;
            // 
            // CaptionData
            // 
            this.CaptionData.AllowUserToAddRows = false;
            this.CaptionData.AllowUserToDeleteRows = false;
            captionHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            captionHeaderStyle.BackColor = SystemColors.Control;
            captionHeaderStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            captionHeaderStyle.ForeColor = SystemColors.WindowText;
            captionHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            captionHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            captionHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.CaptionData.ColumnHeadersDefaultCellStyle = captionHeaderStyle;
            this.CaptionData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CaptionData.Columns.AddRange(new DataGridViewColumn[] {
                this.MsgID,
                this.MsgType,
                this.MsgData,
                this.AuthorID,
                this.MsgSubData,
                this.MsgForeColor,
                this.LockerID,
                this.Enabled1,
                this.CarrigeReturn,
                this.FirstUpdate,
                this.LastUpdate});
            captionCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            captionCellStyle.BackColor = SystemColors.Window;
            captionCellStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            captionCellStyle.ForeColor = SystemColors.ControlText;
            captionCellStyle.SelectionBackColor = SystemColors.Highlight;
            captionCellStyle.SelectionForeColor = SystemColors.HighlightText;
            captionCellStyle.WrapMode = DataGridViewTriState.False;
            this.CaptionData.DefaultCellStyle = captionCellStyle;
            this.CaptionData.Dock = DockStyle.Fill;
            this.CaptionData.Location = new Point(3, 3);
            this.CaptionData.Name = "CaptionData";
            this.CaptionData.ReadOnly = true;
            this.CaptionData.RowTemplate.Height = 27;
            this.CaptionData.Size = new Size(962, 354);
            this.CaptionData.TabIndex = 1;
            // 
            // tp_Setting
            // 
            this.tp_Setting.Controls.Add(this.AuthorList);
            this.tp_Setting.Location = new Point(4, 22);
            this.tp_Setting.Name = "tp_Setting";
            this.tp_Setting.Padding = new Padding(3);
            this.tp_Setting.Size = new Size(968, 360);
            this.tp_Setting.TabIndex = 1;
            this.tp_Setting.Text = "設定データ";
            this.tp_Setting.UseVisualStyleBackColor = true;
            // 
            // AuthorList
            // 
            this.AuthorList.AllowUserToAddRows = false;
            this.AuthorList.AllowUserToDeleteRows = false;
            authorHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            authorHeaderStyle.BackColor = SystemColors.Control;
            authorHeaderStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            authorHeaderStyle.ForeColor = SystemColors.WindowText;
            authorHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            authorHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            authorHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.AuthorList.ColumnHeadersDefaultCellStyle = authorHeaderStyle;
            this.AuthorList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.AuthorList.Columns.AddRange(new DataGridViewColumn[] {
                this.ID,
                this.Name2,
                this.IP,
                this.Port,
                this.CommType,
                this.ToolName});
            authorCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            authorCellStyle.BackColor = SystemColors.Window;
            authorCellStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            authorCellStyle.ForeColor = SystemColors.ControlText;
            authorCellStyle.SelectionBackColor = SystemColors.Highlight;
            authorCellStyle.SelectionForeColor = SystemColors.HighlightText;
            authorCellStyle.WrapMode = DataGridViewTriState.False;
            this.AuthorList.DefaultCellStyle = authorCellStyle;
            this.AuthorList.Dock = DockStyle.Fill;
            this.AuthorList.Location = new Point(3, 3);
            this.AuthorList.Name = "AuthorList";
            this.AuthorList.ReadOnly = true;
            this.AuthorList.RowTemplate.Height = 27;
            this.AuthorList.Size = new Size(962, 354);
            this.AuthorList.TabIndex = 1;
            // 
            // ID
            // 
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            // 
            // Name2
            // 
            this.Name2.HeaderText = "Name";
            this.Name2.Name = "Name2";
            this.Name2.ReadOnly = true;
            // 
            // IP
            // 
            this.IP.HeaderText = "IP";
            this.IP.Name = "IP";
            this.IP.ReadOnly = true;
            // 
            // Port
            // 
            this.Port.HeaderText = "Port";
            this.Port.Name = "Port";
            this.Port.ReadOnly = true;
            // 
            // CommType
            // 
            this.CommType.HeaderText = "CommType";
            this.CommType.Name = "CommType";
            this.CommType.ReadOnly = true;
            // 
            // ToolName
            // 
            this.ToolName.HeaderText = "ToolName";
            this.ToolName.Name = "ToolName";
            this.ToolName.ReadOnly = true;
            // 
            // tp_input
            // 
            this.tp_input.Controls.Add(this.InputMonList);
            this.tp_input.Location = new Point(4, 22);
            this.tp_input.Name = "tp_input";
            this.tp_input.Padding = new Padding(3);
            this.tp_input.Size = new Size(968, 360);
            this.tp_input.TabIndex = 2;
            this.tp_input.Text = "入力データ";
            this.tp_input.UseVisualStyleBackColor = true;
            // 
            // InputMonList
            // 
            this.InputMonList.AllowUserToAddRows = false;
            this.InputMonList.AllowUserToDeleteRows = false;
            inputHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            inputHeaderStyle.BackColor = SystemColors.Control;
            inputHeaderStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            inputHeaderStyle.ForeColor = SystemColors.WindowText;
            inputHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            inputHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            inputHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.InputMonList.ColumnHeadersDefaultCellStyle = inputHeaderStyle;
            this.InputMonList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.InputMonList.Columns.AddRange(new DataGridViewColumn[] {
                this.InputID,
                this.InputText,
                this.InputName,
                this.AuthorID2,
                this.CommStatus});
            inputCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            inputCellStyle.BackColor = SystemColors.Window;
            inputCellStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            inputCellStyle.ForeColor = SystemColors.ControlText;
            inputCellStyle.SelectionBackColor = SystemColors.Highlight;
            inputCellStyle.SelectionForeColor = SystemColors.HighlightText;
            inputCellStyle.WrapMode = DataGridViewTriState.False;
            this.InputMonList.DefaultCellStyle = inputCellStyle;
            this.InputMonList.Dock = DockStyle.Fill;
            this.InputMonList.Location = new Point(3, 3);
            this.InputMonList.Name = "InputMonList";
            this.InputMonList.ReadOnly = true;
            this.InputMonList.RowTemplate.Height = 27;
            this.InputMonList.Size = new Size(962, 354);
            this.InputMonList.TabIndex = 2;
            // 
            // InputID
            // 
            this.InputID.HeaderText = "InputID";
            this.InputID.Name = "InputID";
            this.InputID.ReadOnly = true;
            // 
            // InputText
            // 
            this.InputText.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.InputText.HeaderText = "InputText";
            this.InputText.Name = "InputText";
            this.InputText.ReadOnly = true;
            // 
            // InputName
            // 
            this.InputName.HeaderText = "InputName";
            this.InputName.Name = "InputName";
            this.InputName.ReadOnly = true;
            // 
            // AuthorID2
            // 
            this.AuthorID2.HeaderText = "AuthorID";
            this.AuthorID2.Name = "AuthorID2";
            this.AuthorID2.ReadOnly = true;
            // 
            // CommStatus
            // 
            this.CommStatus.HeaderText = "CommStatus";
            this.CommStatus.Name = "CommStatus";
            this.CommStatus.ReadOnly = true;
            // 
            // MsgID
            // 
            this.MsgID.HeaderText = "MsgID";
            this.MsgID.Name = "MsgID";
            this.MsgID.ReadOnly = true;
            // 
            // MsgType
            // 
            this.MsgType.HeaderText = "MsgType";
            this.MsgType.Name = "MsgType";
            this.MsgType.ReadOnly = true;
            // 
            // MsgData
            // 
            this.MsgData.HeaderText = "MsgData";
            this.MsgData.Name = "MsgData";
            this.MsgData.ReadOnly = true;
            // 
            // AuthorID
            // 
            this.AuthorID.HeaderText = "AuthorID";
            this.AuthorID.Name = "AuthorID";
            this.AuthorID.ReadOnly = true;
            // 
            // MsgSubData
            // 
            this.MsgSubData.HeaderText = "MsgSubData";
            this.MsgSubData.Name = "MsgSubData";
            this.MsgSubData.ReadOnly = true;
            // 
            // MsgForeColor
            // 
            this.MsgForeColor.HeaderText = "MsgForeColor";
            this.MsgForeColor.Name = "MsgForeColor";
            this.MsgForeColor.ReadOnly = true;
            // 
            // LockerID
            // 
            this.LockerID.HeaderText = "LocketID";
            this.LockerID.Name = "LockerID";
            this.LockerID.ReadOnly = true;
            // 
            // Enabled1
            // 
            this.Enabled1.HeaderText = "Enabled";
            this.Enabled1.Name = "Enabled1";
            this.Enabled1.ReadOnly = true;
            // 
            // CarrigeReturn
            // 
            this.CarrigeReturn.HeaderText = "CarrigeReturn";
            this.CarrigeReturn.Name = "CarrigeReturn";
            this.CarrigeReturn.ReadOnly = true;
            // 
            // FirstUpdate
            // 
            this.FirstUpdate.HeaderText = "FirstUpdate";
            this.FirstUpdate.Name = "FirstUpdate";
            this.FirstUpdate.ReadOnly = true;
            // 
            // LastUpdate
            // 
            this.LastUpdate.HeaderText = "LastUpdate";
            this.LastUpdate.Name = "LastUpdate";
            this.LastUpdate.ReadOnly = true;
            // 
            // Machan_DataManage
            // 
            this.ClientSize = new Size(976, 418);
            this.Controls.Add(this.TabPage);
            this.Controls.Add(this.menuStrip1);
            this.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Machan_DataManage";
            this.Text = "内部データマネージャー[開発用] (CTRL+SHIFT+ALT+D)";
            this.FormClosing += new FormClosingEventHandler(this.Minovel_DataManage_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.TabPage.ResumeLayout(false);
            this.tp_Message.ResumeLayout(false);
            ((ISupportInitialize)(this.CaptionData)).EndInit();
            this.tp_Setting.ResumeLayout(false);
            ((ISupportInitialize)(this.AuthorList)).EndInit();
            this.tp_input.ResumeLayout(false);
            ((ISupportInitialize)(this.InputMonList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
