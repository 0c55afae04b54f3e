/*
 * Records and replays a timed log of JSON commands in a dockable window, keeping playback in step
 * with a media player and with position messages that arrive through UDPs. Log entries live in
 * MainWindow's RecordListDB, RecordListIdx and RecordListTime. The virtual-mode grid reads them
 * through CellValueNeeded, and loading from .mpl XML or from debug text logs fills them through
 * MainWindow.PlayBack_DataAdd. cap_Start_Click fixes a start time of day and a start position; the
 * TimeUpdate timer then turns wall-clock time into a playback position and dispatches each record
 * whose time has been reached. Dispatch goes through MainCommand_Invoke into a concurrent queue,
 * which a background thread drains on the main window's UI thread via MainWindow.CommandRequest,
 * while PlayingIndex and Sended carry the playback cursor between ticks, slider moves and grid
 * clicks.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using TelvaNia;

namespace Minovel
{
    /// <summary>
    /// Dockable window that owns the playback clock, the send queue and its worker thread. When the
    /// user closes it, it is only hidden, so its state survives until a close for any other reason.
    /// </summary>
    public class Machan_Playback : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Maps a SenderID to "AuthorName(SenderID)". It is filled from REGIST/UPDATE records while
        /// a debug log is read and is used to put names on later records from the same sender.
        /// Nothing in this class clears it, so its entries persist from one load to the next.
        /// </summary>
        private readonly Dictionary<string, string> TargetListDB = new Dictionary<string, string>();

        /// <summary>
        /// Collaborators passed to the constructor. MainWindow holds the record collections and the
        /// command entry point, and frm_MediaPlayer hosts the media player that every transport
        /// action drives through Invoke.
        /// </summary>
        public readonly Machan_MainWindow MainWindow;
        public readonly MachanFunction cls_Function;
        public readonly Machan_PartnerWnd frm_Parther;
        public readonly Machan_MediaPlayer frm_MediaPlayer;
        public readonly Machan_Config_Wnd frm_ConfigWnd;

        /// <summary>
        /// Background thread running loop(). The constructor starts it, and it ends when
        /// abortSendDataThread is set and sendDataEvent is signalled.
        /// </summary>
        private Thread sendDataTask;
        /// <summary>
        /// Set only from FormClosing on a non-user close. loop checks it both before and after
        /// waiting, so a wake-up given for shutdown is not treated as queued work.
        /// </summary>
        private bool abortSendDataThread;
        /// <summary>
        /// Commands waiting to be handed to MainWindow.CommandRequest. Producers call
        /// MainCommand_Invoke; loop is the only consumer.
        /// </summary>
        private ConcurrentQueue<JsonConverter> sendDataList;
        /// <summary>
        /// Manual-reset event: after a wake-up it stays signalled until loop finds the queue empty
        /// and resets it, and every enqueue sets it again.
        /// </summary>
        private ManualResetEvent sendDataEvent = new ManualResetEvent(false);
        private object sendDataListSyncObject = new object();

        /// <summary>
        /// Counts double-clicks on the offset caption; at five, the hidden playback-target menu is
        /// shown.
        /// </summary>
        private int ClickCounter = 0;

        /// <summary>
        /// Key into MainWindow.RecordListDB of the next record to dispatch. It is reset to 0 on
        /// stop, clear and load, and moved by the position slider, grid clicks and the
        /// set-start-time command.
        /// </summary>
        private int PlayingIndex = 0;
        /// <summary>
        /// True while a recording session is active. cap_Start_Click keeps it true when called from
        /// pause, so resuming does not switch to playback.
        /// </summary>
        public bool NowRecording = false;
        /// <summary>
        /// Cleared by PlaySetting_Init; the debug-log reader stops its loops as soon as it becomes
        /// false.
        /// </summary>
        public bool NowLoading = false;

        /// <summary>
        /// Time of day at which the playback clock started. The media and UDP resync code shifts it
        /// so that position = now - StartRealTime + OffsetTime.
        /// </summary>
        TimeSpan StartRealTime;
        /// <summary>
        /// Playback position the clock started from, parsed from TimerEdit or taken from the slider
        /// or the selected row.
        /// </summary>
        TimeSpan OffsetTime;

        /// <summary>
        /// Used to turn DateTime.UtcNow into Unix seconds for the Time field of dispatched records.
        /// </summary>
        private static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #region Windowsフォーム デザイナによって生成されたコード
        //--------------------------------------------
        // 変数宣言
        //--------------------------------------------

        private enum MainWndTag
        {
            /// <summary>
            /// Member order matches the grid columns Time, Raw, InputName and TextData, so a member
            /// cast to int equals the ColumnIndex that CellValueNeeded compares against.
            /// </summary>
            md_Time,
            md_Raw,
            md_InputName,
            md_InputText
        }

        /// <summary>
        /// Current grid font and colours. Setting_Load fills them from the settings, the dialog
        /// handlers apply them, and Setting_Save writes them back.
        /// </summary>
        Font i_Font = Properties.Settings.Default.Font_PlaybackWnd;
        Color i_BackColor = System.Drawing.Color.White;
        Color i_ForeColor = System.Drawing.Color.Black;

        /// <summary>
        /// Hides rather than closes, so the window and its running worker thread can be shown
        /// again.
        /// </summary>
        private void mnu_WindowClose_Click(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Lock object entered by the timer tick, the position slider handler and the
        /// set-start-time command; each of them releases it in a finally block.
        /// </summary>
        private object syncObject = new object();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_ProjectFile;
        private System.Windows.Forms.ToolStripMenuItem mnu_OpenLog;
        private System.Windows.Forms.ToolStripMenuItem mnu_ProjectClear;
        private System.Windows.Forms.ToolStripMenuItem mnu_WindowClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel LoadingPanel;
        internal System.Windows.Forms.OpenFileDialog opeLogFile;
        private System.Data.DataSet dataSet1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_FontDlg;
        private System.Windows.Forms.ToolStripMenuItem mnu_BackDlg;
        private System.Windows.Forms.ToolStripMenuItem mnu_ForeDlg;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnu_SetInTime;
        internal System.Windows.Forms.ColorDialog colorDialog1;
        internal System.Windows.Forms.FontDialog fontDialog1;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn TimeLine;
        private System.Data.DataColumn RawData;
        private System.Data.DataColumn UserName;
        private System.Data.DataColumn InputText;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.MaskedTextBox TimerEdit;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ToolStripMenuItem mnu_SaveLog;
        internal System.Windows.Forms.SaveFileDialog saveLogFile;
        private System.Windows.Forms.ToolStripMenuItem mnu_LoadDebugLog;
        internal System.Windows.Forms.OpenFileDialog openFileDialog_Tlog;
        public System.Windows.Forms.Timer TimeUpdate;
        private System.Windows.Forms.ToolStripMenuItem mnu_OpenSound;
        internal System.Windows.Forms.OpenFileDialog openSoundFile;
        internal System.Windows.Forms.ToolStripMenuItem mnu_PlaybackTarget;
        private System.Windows.Forms.ToolStripComboBox PlayTarget;
        private System.Windows.Forms.ToolStripMenuItem cap_Rec;
        private System.Windows.Forms.ToolStripMenuItem cap_Play;
        private System.Windows.Forms.ToolStripMenuItem cap_Pause;
        private System.Windows.Forms.ToolStripMenuItem cap_Stop;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.MaskedTextBox SoundTimeOfs;
        private System.Windows.Forms.TrackBar TimerEditSlide;
        private System.Windows.Forms.DataGridViewTextBoxColumn Time;
        private System.Windows.Forms.DataGridViewTextBoxColumn Raw;
        private System.Windows.Forms.DataGridViewTextBoxColumn InputName;
        private System.Windows.Forms.DataGridViewTextBoxColumn TextData;
        private System.Windows.Forms.ToolStripMenuItem mnu_DisplayClear;
        public System.Windows.Forms.DataGridView ProjectData;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.ToolStripMenuItem mnu_ClearDispOtherMachine;
        private System.Windows.Forms.ToolStripMenuItem mnu_MediaClose;
        public System.Windows.Forms.TrackBar SoundTimeOfsSlide;

        /// <summary>
        /// Standard designer disposal of the components container, followed by the base DockContent
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. ProjectData runs in virtual mode, so its cells come from
        /// ProjectData_CellValueNeeded and its length is set through RowCount. dataSet1 defines the
        /// Log table (TimeLine as TimeSpan, RawData, UserName, InputText) that mnu_OpenLog_Click
        /// reads XML into. TimerEdit and SoundTimeOfs use the mask "#00:00:00.000" with
        /// IncludePromptAndLiterals, so their Text carries a sign and separators in the form
        /// cap_Start_Click parses. TimeUpdate keeps the default 100 ms interval.
        /// </summary>
        internal void InitializeComponent(){
         this.components = new System.ComponentModel.Container();
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Machan_Playback));
         this.menuStrip1 = new System.Windows.Forms.MenuStrip();
         this.mnu_ProjectFile = new System.Windows.Forms.ToolStripMenuItem();
         this.mnu_ProjectClear = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
         this.mnu_OpenLog = new System.Windows.Forms.ToolStripMenuItem();
         this.mnu_LoadDebugLog = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
         this.mnu_SaveLog = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
         this.mnu_OpenSound = new System.Windows.Forms.ToolStripMenuItem();
         this.mnu_MediaClose = new System.Windows.Forms.ToolStripMenuItem();
         this.mnu_DisplayClear = new System.Windows.Forms.ToolStripMenuItem();
         this.mnu_ClearDispOtherMachine = new System.Windows.Forms.ToolStripMenuItem();
         this.mnu_PlaybackTarget = new System.Windows.Forms.ToolStripMenuItem();
         this.PlayTarget = new System.Windows.Forms.ToolStripComboBox();
         this.cap_Rec = new System.Windows.Forms.ToolStripMenuItem();
         this.cap_Play = new System.Windows.Forms.ToolStripMenuItem();
         this.cap_Pause = new System.Windows.Forms.ToolStripMenuItem();
         this.cap_Stop = new System.Windows.Forms.ToolStripMenuItem();
         this.mnu_WindowClose = new System.Windows.Forms.ToolStripMenuItem();
         this.label1 = new System.Windows.Forms.Label();
         this.LoadingPanel = new System.Windows.Forms.Panel();
         this.ProjectData = new System.Windows.Forms.DataGridView();
         this.Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.Raw = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.InputName = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.TextData = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.mnu_FontDlg = new System.Windows.Forms.ToolStripMenuItem();
         this.mnu_BackDlg = new System.Windows.Forms.ToolStripMenuItem();
         this.mnu_ForeDlg = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
         this.mnu_SetInTime = new System.Windows.Forms.ToolStripMenuItem();
         this.dataSet1 = new System.Data.DataSet();
         this.dataTable1 = new System.Data.DataTable();
         this.TimeLine = new System.Data.DataColumn();
         this.RawData = new System.Data.DataColumn();
         this.UserName = new System.Data.DataColumn();
         this.InputText = new System.Data.DataColumn();
         this.opeLogFile = new System.Windows.Forms.OpenFileDialog();
         this.TimeUpdate = new System.Windows.Forms.Timer(this.components);
         this.colorDialog1 = new System.Windows.Forms.ColorDialog();
         this.fontDialog1 = new System.Windows.Forms.FontDialog();
         this.splitter1 = new System.Windows.Forms.Splitter();
         this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
         this.panel2 = new System.Windows.Forms.Panel();
         this.TimerEdit = new System.Windows.Forms.MaskedTextBox();
         this.panel3 = new System.Windows.Forms.Panel();
         this.panel5 = new System.Windows.Forms.Panel();
         this.textBox1 = new System.Windows.Forms.TextBox();
         this.TimerEditSlide = new System.Windows.Forms.TrackBar();
         this.panel1 = new System.Windows.Forms.Panel();
         this.SoundTimeOfs = new System.Windows.Forms.MaskedTextBox();
         this.panel4 = new System.Windows.Forms.Panel();
         this.textBox2 = new System.Windows.Forms.TextBox();
         this.SoundTimeOfsSlide = new System.Windows.Forms.TrackBar();
         this.saveLogFile = new System.Windows.Forms.SaveFileDialog();
         this.openFileDialog_Tlog = new System.Windows.Forms.OpenFileDialog();
         this.openSoundFile = new System.Windows.Forms.OpenFileDialog();
         this.menuStrip1.SuspendLayout();
         this.LoadingPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.ProjectData)).BeginInit();
         this.contextMenuStrip1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
         this.flowLayoutPanel1.SuspendLayout();
         this.panel2.SuspendLayout();
         this.panel5.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.TimerEditSlide)).BeginInit();
         this.panel1.SuspendLayout();
         this.panel4.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.SoundTimeOfsSlide)).BeginInit();
         this.SuspendLayout();
         // 
         // menuStrip1
         // 
         this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
         this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_ProjectFile,
            this.mnu_DisplayClear,
            this.mnu_PlaybackTarget,
            this.cap_Rec,
            this.cap_Play,
            this.cap_Pause,
            this.cap_Stop,
            this.mnu_WindowClose});
         this.menuStrip1.Location = new System.Drawing.Point(0, 0);
         this.menuStrip1.Name = "menuStrip1";
         this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
         this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
         this.menuStrip1.Size = new System.Drawing.Size(687, 45);
         this.menuStrip1.TabIndex = 7;
         this.menuStrip1.TabStop = true;
         this.menuStrip1.Text = "menuStrip1";
         this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
         this.menuStrip1.DoubleClick += new System.EventHandler(this.menuStrip1_DoubleClick);
         // 
         // mnu_ProjectFile
         // 
         this.mnu_ProjectFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_ProjectClear,
            this.toolStripMenuItem1,
            this.mnu_OpenLog,
            this.mnu_LoadDebugLog,
            this.toolStripMenuItem3,
            this.mnu_SaveLog,
            this.toolStripMenuItem2,
            this.mnu_OpenSound,
            this.mnu_MediaClose});
         this.mnu_ProjectFile.Image = global::Minovel.Properties.Resources.folder;
         this.mnu_ProjectFile.Name = "mnu_ProjectFile";
         this.mnu_ProjectFile.Size = new System.Drawing.Size(51, 43);
         this.mnu_ProjectFile.Text = "ログ(&L)";
         this.mnu_ProjectFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
         this.mnu_ProjectFile.Click += new System.EventHandler(this.mnu_ProjectFile_Click);
         // 
         // mnu_ProjectClear
         // 
         this.mnu_ProjectClear.Image = global::Minovel.Properties.Resources.page_white_delete;
         this.mnu_ProjectClear.Name = "mnu_ProjectClear";
         this.mnu_ProjectClear.Size = new System.Drawing.Size(232, 30);
         this.mnu_ProjectClear.Text = "データをクリア(&C)";
         this.mnu_ProjectClear.Click += new System.EventHandler(this.mnu_ProjectClear_Click);
         // 
         // toolStripMenuItem1
         // 
         this.toolStripMenuItem1.Name = "toolStripMenuItem1";
         this.toolStripMenuItem1.Size = new System.Drawing.Size(229, 6);
         // 
         // mnu_OpenLog
         // 
         this.mnu_OpenLog.Image = global::Minovel.Properties.Resources.page_attach;
         this.mnu_OpenLog.Name = "mnu_OpenLog";
         this.mnu_OpenLog.Size = new System.Drawing.Size(232, 30);
         this.mnu_OpenLog.Text = "以前のデータを読み込む(&O)..";
         this.mnu_OpenLog.Click += new System.EventHandler(this.mnu_OpenLog_Click);
         // 
         // mnu_LoadDebugLog
         // 
         this.mnu_LoadDebugLog.Name = "mnu_LoadDebugLog";
         this.mnu_LoadDebugLog.Size = new System.Drawing.Size(232, 30);
         this.mnu_LoadDebugLog.Text = "検証用動作ログを読みこむ(&D)..";
         this.mnu_LoadDebugLog.Click += new System.EventHandler(this.mnu_LoadDebugLog_Click);
         // 
         // toolStripMenuItem3
         // 
         this.toolStripMenuItem3.Name = "toolStripMenuItem3";
         this.toolStripMenuItem3.Size = new System.Drawing.Size(229, 6);
         // 
         // mnu_SaveLog
         // 
         this.mnu_SaveLog.Name = "mnu_SaveLog";
         this.mnu_SaveLog.Size = new System.Drawing.Size(232, 30);
         this.mnu_SaveLog.Text = "データを保存／エクスポート(&S)..";
         this.mnu_SaveLog.Click += new System.EventHandler(this.mnu_SaveLog_Click);
         // 
         // toolStripMenuItem2
         // 
         this.toolStripMenuItem2.Name = "toolStripMenuItem2";
         this.toolStripMenuItem2.Size = new System.Drawing.Size(229, 6);
         // 
         // mnu_OpenSound
         // 
         this.mnu_OpenSound.Name = "mnu_OpenSound";
         this.mnu_OpenSound.Size = new System.Drawing.Size(232, 30);
         this.mnu_OpenSound.Text = "音声ファイルと連動(&V)..";
         this.mnu_OpenSound.Click += new System.EventHandler(this.mnu_OpenSound_Click);
         // 
         // mnu_MediaClose
         // 
         this.mnu_MediaClose.Name = "mnu_MediaClose";
         this.mnu_MediaClose.Size = new System.Drawing.Size(232, 30);
         this.mnu_MediaClose.Text = "音声連動をやめる";
         this.mnu_MediaClose.Click += new System.EventHandler(this.mnu_MediaClose_Click);
         // 
         // mnu_DisplayClear
         // 
         this.mnu_DisplayClear.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_ClearDispOtherMachine});
         this.mnu_DisplayClear.Image = global::Minovel.Properties.Resources.new_id;
         this.mnu_DisplayClear.Name = "mnu_DisplayClear";
         this.mnu_DisplayClear.Size = new System.Drawing.Size(69, 43);
         this.mnu_DisplayClear.Text = "画面クリア";
         this.mnu_DisplayClear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
         this.mnu_DisplayClear.Click += new System.EventHandler(this.mnu_DisplayClear_Click);
         // 
         // mnu_ClearDispOtherMachine
         // 
         this.mnu_ClearDispOtherMachine.CheckOnClick = true;
         this.mnu_ClearDispOtherMachine.Name = "mnu_ClearDispOtherMachine";
         this.mnu_ClearDispOtherMachine.Size = new System.Drawing.Size(208, 22);
         this.mnu_ClearDispOtherMachine.Text = "繋がってる他機の画面もけす";
         // 
         // mnu_PlaybackTarget
         // 
         this.mnu_PlaybackTarget.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PlayTarget});
         this.mnu_PlaybackTarget.Enabled = false;
         this.mnu_PlaybackTarget.Image = global::Minovel.Properties.Resources.bullet_wrench;
         this.mnu_PlaybackTarget.Name = "mnu_PlaybackTarget";
         this.mnu_PlaybackTarget.Size = new System.Drawing.Size(67, 43);
         this.mnu_PlaybackTarget.Text = "再現対象";
         this.mnu_PlaybackTarget.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
         this.mnu_PlaybackTarget.Visible = false;
         // 
         // PlayTarget
         // 
         this.PlayTarget.Name = "PlayTarget";
         this.PlayTarget.Size = new System.Drawing.Size(121, 23);
         // 
         // cap_Rec
         // 
         this.cap_Rec.Image = global::Minovel.Properties.Resources.record;
         this.cap_Rec.Name = "cap_Rec";
         this.cap_Rec.Size = new System.Drawing.Size(43, 43);
         this.cap_Rec.Text = "記録";
         this.cap_Rec.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
         this.cap_Rec.Click += new System.EventHandler(this.cap_Rec_Click);
         // 
         // cap_Play
         // 
         this.cap_Play.Image = global::Minovel.Properties.Resources.play;
         this.cap_Play.Name = "cap_Play";
         this.cap_Play.Size = new System.Drawing.Size(43, 43);
         this.cap_Play.Text = "再生";
         this.cap_Play.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
         this.cap_Play.Click += new System.EventHandler(this.cap_Start_Click);
         // 
         // cap_Pause
         // 
         this.cap_Pause.Enabled = false;
         this.cap_Pause.Image = global::Minovel.Properties.Resources.pause;
         this.cap_Pause.Name = "cap_Pause";
         this.cap_Pause.Size = new System.Drawing.Size(67, 43);
         this.cap_Pause.Text = "一時停止";
         this.cap_Pause.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
         this.cap_Pause.Click += new System.EventHandler(this.cap_Pause_Click);
         // 
         // cap_Stop
         // 
         this.cap_Stop.Image = global::Minovel.Properties.Resources.stop1;
         this.cap_Stop.Name = "cap_Stop";
         this.cap_Stop.Size = new System.Drawing.Size(43, 43);
         this.cap_Stop.Text = "停止";
         this.cap_Stop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
         this.cap_Stop.Click += new System.EventHandler(this.cap_Stop_Click);
         // 
         // mnu_WindowClose
         // 
         this.mnu_WindowClose.Image = global::Minovel.Properties.Resources.door_out;
         this.mnu_WindowClose.Name = "mnu_WindowClose";
         this.mnu_WindowClose.Size = new System.Drawing.Size(127, 43);
         this.mnu_WindowClose.Text = "プレイバックを閉じる(&C)";
         this.mnu_WindowClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
         this.mnu_WindowClose.Click += new System.EventHandler(this.mnu_WindowClose_Click);
         // 
         // label1
         // 
         this.label1.AccessibleDescription = "ただいま字幕を読み込んでいます。";
         this.label1.AccessibleName = "読み込み中";
         this.label1.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
         this.label1.AutoSize = true;
         this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.label1.Font = new System.Drawing.Font("メイリオ", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
         this.label1.Location = new System.Drawing.Point(0, 0);
         this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(340, 48);
         this.label1.TabIndex = 0;
         this.label1.Text = "字幕データ読み込み中";
         this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.label1.Click += new System.EventHandler(this.label1_Click);
         // 
         // LoadingPanel
         // 
         this.LoadingPanel.Controls.Add(this.label1);
         this.LoadingPanel.Location = new System.Drawing.Point(75, 189);
         this.LoadingPanel.Margin = new System.Windows.Forms.Padding(2);
         this.LoadingPanel.Name = "LoadingPanel";
         this.LoadingPanel.Size = new System.Drawing.Size(350, 48);
         this.LoadingPanel.TabIndex = 10;
         this.LoadingPanel.Visible = false;
         // 
         // ProjectData
         // 
         this.ProjectData.AllowUserToAddRows = false;
         this.ProjectData.AllowUserToDeleteRows = false;
         this.ProjectData.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
         dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
         dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
         dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
         dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
         dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
         dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
         dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
         this.ProjectData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
         this.ProjectData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         this.ProjectData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Time,
            this.Raw,
            this.InputName,
            this.TextData});
         this.ProjectData.ContextMenuStrip = this.contextMenuStrip1;
         this.ProjectData.Cursor = System.Windows.Forms.Cursors.Default;
         dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
         dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
         dataGridViewCellStyle2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
         dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
         dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
         dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
         dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
         this.ProjectData.DefaultCellStyle = dataGridViewCellStyle2;
         this.ProjectData.Dock = System.Windows.Forms.DockStyle.Fill;
         this.ProjectData.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
         this.ProjectData.Location = new System.Drawing.Point(0, 152);
         this.ProjectData.MultiSelect = false;
         this.ProjectData.Name = "ProjectData";
         this.ProjectData.ReadOnly = true;
         this.ProjectData.RowHeadersVisible = false;
         dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
         dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
         this.ProjectData.RowsDefaultCellStyle = dataGridViewCellStyle3;
         this.ProjectData.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
         this.ProjectData.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
         this.ProjectData.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
         this.ProjectData.RowTemplate.Height = 28; // .NET sizes the rows to their text; Mono keeps this height and draws no line that does not fit (a 12pt line needs 28)
         this.ProjectData.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
         this.ProjectData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
         this.ProjectData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
         this.ProjectData.Size = new System.Drawing.Size(687, 255);
         this.ProjectData.TabIndex = 9;
         this.ProjectData.VirtualMode = true;
         this.ProjectData.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ProjectData_CellClick);
         this.ProjectData.CellErrorTextChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.ProjectData_CellErrorTextChanged);
         this.ProjectData.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.ProjectData_CellValueNeeded);
         this.ProjectData.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.ProjectData_ColumnHeaderMouseClick);
         this.ProjectData.Click += new System.EventHandler(this.mnu_SetInTime_Click);
         // 
         // Time
         // 
         this.Time.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
         this.Time.HeaderText = "時刻";
         this.Time.Name = "Time";
         this.Time.ReadOnly = true;
         this.Time.Width = 58;
         // 
         // Raw
         // 
         this.Raw.HeaderText = "生データ";
         this.Raw.Name = "Raw";
         this.Raw.ReadOnly = true;
         this.Raw.Visible = false;
         this.Raw.Width = 5;
         // 
         // InputName
         // 
         this.InputName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
         this.InputName.HeaderText = "入力者名";
         this.InputName.Name = "InputName";
         this.InputName.ReadOnly = true;
         this.InputName.Width = 84;
         // 
         // TextData
         // 
         this.TextData.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
         this.TextData.HeaderText = "入力データ";
         this.TextData.Name = "TextData";
         this.TextData.ReadOnly = true;
         // 
         // contextMenuStrip1
         // 
         this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
         this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_FontDlg,
            this.mnu_BackDlg,
            this.mnu_ForeDlg,
            this.toolStripSeparator3,
            this.mnu_SetInTime});
         this.contextMenuStrip1.Name = "contextMenuStrip1";
         this.contextMenuStrip1.Size = new System.Drawing.Size(198, 130);
         // 
         // mnu_FontDlg
         // 
         this.mnu_FontDlg.Image = global::Minovel.Properties.Resources.font;
         this.mnu_FontDlg.Name = "mnu_FontDlg";
         this.mnu_FontDlg.Size = new System.Drawing.Size(197, 30);
         this.mnu_FontDlg.Text = "フォント設定(&F)...";
         this.mnu_FontDlg.Click += new System.EventHandler(this.mnu_FontDlg_Click);
         // 
         // mnu_BackDlg
         // 
         this.mnu_BackDlg.Image = global::Minovel.Properties.Resources.color_wheel;
         this.mnu_BackDlg.Name = "mnu_BackDlg";
         this.mnu_BackDlg.Size = new System.Drawing.Size(197, 30);
         this.mnu_BackDlg.Text = "背景色(&B)...";
         this.mnu_BackDlg.Click += new System.EventHandler(this.mnu_BackDlg_Click);
         // 
         // mnu_ForeDlg
         // 
         this.mnu_ForeDlg.Image = global::Minovel.Properties.Resources.color_swatch;
         this.mnu_ForeDlg.Name = "mnu_ForeDlg";
         this.mnu_ForeDlg.Size = new System.Drawing.Size(197, 30);
         this.mnu_ForeDlg.Text = "文字色(&F)...";
         this.mnu_ForeDlg.Click += new System.EventHandler(this.mnu_ForeDlg_Click);
         // 
         // toolStripSeparator3
         // 
         this.toolStripSeparator3.Name = "toolStripSeparator3";
         this.toolStripSeparator3.Size = new System.Drawing.Size(194, 6);
         // 
         // mnu_SetInTime
         // 
         this.mnu_SetInTime.Name = "mnu_SetInTime";
         this.mnu_SetInTime.Size = new System.Drawing.Size(197, 30);
         this.mnu_SetInTime.Text = "この開始時間をセット(&S)";
         this.mnu_SetInTime.Click += new System.EventHandler(this.mnu_SetInTime_Click);
         // 
         // dataSet1
         // 
         this.dataSet1.DataSetName = "SubSoundChannel";
         this.dataSet1.Namespace = "http://www.w3.org/2001/XMLSchema";
         this.dataSet1.Prefix = "Machan";
         this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
         // 
         // dataTable1
         // 
         this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.TimeLine,
            this.RawData,
            this.UserName,
            this.InputText});
         this.dataTable1.TableName = "Log";
         // 
         // TimeLine
         // 
         this.TimeLine.Caption = "時刻";
         this.TimeLine.ColumnName = "TimeLine";
         this.TimeLine.DataType = typeof(System.TimeSpan);
         // 
         // RawData
         // 
         this.RawData.Caption = "データ";
         this.RawData.ColumnName = "RawData";
         this.RawData.DefaultValue = "{}";
         // 
         // UserName
         // 
         this.UserName.Caption = "名前";
         this.UserName.ColumnName = "UserName";
         this.UserName.DefaultValue = "\"\"";
         // 
         // InputText
         // 
         this.InputText.Caption = "文章";
         this.InputText.ColumnName = "InputText";
         this.InputText.DefaultValue = "””";
         // 
         // opeLogFile
         // 
         this.opeLogFile.DefaultExt = "Txt";
         this.opeLogFile.FileName = "*.MPL";
         this.opeLogFile.Filter = "まあちゃんプレイバックログ(*.mpl)|*.mpl";
         this.opeLogFile.Title = "ファイルを開く";
         // 
         // TimeUpdate
         // 
         this.TimeUpdate.Tick += new System.EventHandler(this.TimeUpdate_Tick);
         // 
         // splitter1
         // 
         this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
         this.splitter1.Location = new System.Drawing.Point(0, 150);
         this.splitter1.Margin = new System.Windows.Forms.Padding(2);
         this.splitter1.Name = "splitter1";
         this.splitter1.Size = new System.Drawing.Size(687, 2);
         this.splitter1.TabIndex = 11;
         this.splitter1.TabStop = false;
         // 
         // flowLayoutPanel1
         // 
         this.flowLayoutPanel1.AutoSize = true;
         this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.flowLayoutPanel1.Controls.Add(this.panel2);
         this.flowLayoutPanel1.Controls.Add(this.panel1);
         this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
         this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 45);
         this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
         this.flowLayoutPanel1.Name = "flowLayoutPanel1";
         this.flowLayoutPanel1.Size = new System.Drawing.Size(687, 105);
         this.flowLayoutPanel1.TabIndex = 12;
         // 
         // panel2
         // 
         this.panel2.Controls.Add(this.TimerEdit);
         this.panel2.Controls.Add(this.panel3);
         this.panel2.Controls.Add(this.panel5);
         this.panel2.Controls.Add(this.TimerEditSlide);
         this.panel2.Location = new System.Drawing.Point(2, 2);
         this.panel2.Margin = new System.Windows.Forms.Padding(2);
         this.panel2.Name = "panel2";
         this.panel2.Size = new System.Drawing.Size(336, 101);
         this.panel2.TabIndex = 0;
         // 
         // TimerEdit
         // 
         this.TimerEdit.Dock = System.Windows.Forms.DockStyle.Top;
         this.TimerEdit.Font = new System.Drawing.Font("ＭＳ ゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
         this.TimerEdit.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.TimerEdit.Location = new System.Drawing.Point(0, 20);
         this.TimerEdit.Mask = "#00:00:00.000";
         this.TimerEdit.Name = "TimerEdit";
         this.TimerEdit.Size = new System.Drawing.Size(336, 34);
         this.TimerEdit.TabIndex = 4;
         this.TimerEdit.Text = "+000000000";
         this.TimerEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.TimerEdit.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
         // 
         // panel3
         // 
         this.panel3.AutoSize = true;
         this.panel3.Location = new System.Drawing.Point(334, 31);
         this.panel3.Margin = new System.Windows.Forms.Padding(2);
         this.panel3.Name = "panel3";
         this.panel3.Size = new System.Drawing.Size(0, 0);
         this.panel3.TabIndex = 1;
         // 
         // panel5
         // 
         this.panel5.Controls.Add(this.textBox1);
         this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
         this.panel5.Location = new System.Drawing.Point(0, 0);
         this.panel5.Name = "panel5";
         this.panel5.Size = new System.Drawing.Size(336, 20);
         this.panel5.TabIndex = 10;
         // 
         // textBox1
         // 
         this.textBox1.BackColor = System.Drawing.SystemColors.Control;
         this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.textBox1.Location = new System.Drawing.Point(0, 0);
         this.textBox1.Name = "textBox1";
         this.textBox1.ReadOnly = true;
         this.textBox1.Size = new System.Drawing.Size(336, 19);
         this.textBox1.TabIndex = 0;
         this.textBox1.TabStop = false;
         this.textBox1.Text = "再生位置";
         this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         // 
         // TimerEditSlide
         // 
         this.TimerEditSlide.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.TimerEditSlide.LargeChange = 1;
         this.TimerEditSlide.Location = new System.Drawing.Point(0, 56);
         this.TimerEditSlide.Maximum = 1;
         this.TimerEditSlide.Name = "TimerEditSlide";
         this.TimerEditSlide.Size = new System.Drawing.Size(336, 45);
         this.TimerEditSlide.TabIndex = 6;
         this.TimerEditSlide.TickStyle = System.Windows.Forms.TickStyle.Both;
         this.TimerEditSlide.ValueChanged += new System.EventHandler(this.TimerEditSlide_ValueChanged);
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.SoundTimeOfs);
         this.panel1.Controls.Add(this.panel4);
         this.panel1.Controls.Add(this.SoundTimeOfsSlide);
         this.panel1.Location = new System.Drawing.Point(342, 2);
         this.panel1.Margin = new System.Windows.Forms.Padding(2);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(336, 101);
         this.panel1.TabIndex = 2;
         // 
         // SoundTimeOfs
         // 
         this.SoundTimeOfs.Dock = System.Windows.Forms.DockStyle.Top;
         this.SoundTimeOfs.Font = new System.Drawing.Font("ＭＳ ゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
         this.SoundTimeOfs.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.SoundTimeOfs.Location = new System.Drawing.Point(0, 20);
         this.SoundTimeOfs.Mask = "#00:00:00.000";
         this.SoundTimeOfs.Name = "SoundTimeOfs";
         this.SoundTimeOfs.Size = new System.Drawing.Size(336, 34);
         this.SoundTimeOfs.TabIndex = 4;
         this.SoundTimeOfs.Text = "+000000000";
         this.SoundTimeOfs.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.SoundTimeOfs.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
         this.SoundTimeOfs.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SoundTimeOfs_KeyPress);
         // 
         // panel4
         // 
         this.panel4.Controls.Add(this.textBox2);
         this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
         this.panel4.Location = new System.Drawing.Point(0, 0);
         this.panel4.Name = "panel4";
         this.panel4.Size = new System.Drawing.Size(336, 20);
         this.panel4.TabIndex = 9;
         // 
         // textBox2
         // 
         this.textBox2.BackColor = System.Drawing.SystemColors.Control;
         this.textBox2.Dock = System.Windows.Forms.DockStyle.Fill;
         this.textBox2.Location = new System.Drawing.Point(0, 0);
         this.textBox2.Name = "textBox2";
         this.textBox2.ReadOnly = true;
         this.textBox2.Size = new System.Drawing.Size(336, 19);
         this.textBox2.TabIndex = 1;
         this.textBox2.TabStop = false;
         this.textBox2.Text = "再生オフセット";
         this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.textBox2.DoubleClick += new System.EventHandler(this.textBox2_DoubleClick);
         // 
         // SoundTimeOfsSlide
         // 
         this.SoundTimeOfsSlide.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.SoundTimeOfsSlide.LargeChange = 1;
         this.SoundTimeOfsSlide.Location = new System.Drawing.Point(0, 56);
         this.SoundTimeOfsSlide.Maximum = 1;
         this.SoundTimeOfsSlide.Name = "SoundTimeOfsSlide";
         this.SoundTimeOfsSlide.Size = new System.Drawing.Size(336, 45);
         this.SoundTimeOfsSlide.TabIndex = 8;
         this.SoundTimeOfsSlide.TickStyle = System.Windows.Forms.TickStyle.Both;
         this.SoundTimeOfsSlide.ValueChanged += new System.EventHandler(this.SoundTimeOfsSlide_ValueChanged);
         // 
         // saveLogFile
         // 
         this.saveLogFile.DefaultExt = "mpl";
         this.saveLogFile.FileName = "名称未設定.MPL";
         this.saveLogFile.Filter = "まあちゃんプレイバックログ(*.mpl)|*.mpl|おこ助形式(*.oxk)|*.oxk";
         // 
         // openFileDialog_Tlog
         // 
         this.openFileDialog_Tlog.DefaultExt = "Txt";
         this.openFileDialog_Tlog.FileName = "*.log;*.tlog";
         this.openFileDialog_Tlog.Filter = "まあちゃん動作検証ログ(*.tlog;*.log)|*.tlog;*.log";
         this.openFileDialog_Tlog.Title = "ファイルを開く";
         // 
         // openSoundFile
         // 
         this.openSoundFile.DefaultExt = "Txt";
         this.openSoundFile.FileName = "*.wmv;*.avi;*.mp4;*.mpg";
         this.openSoundFile.Filter = "動画ファイル(*.wmv;*.avi;*.mp4;*.mpg)|*.wmv;*.avi;*.mp4;*.mpg|音声ファイル(*.mp3;*.wav;*.wm" +
    "a)|*.mp3;*.wav;*.wma|すべてのファイル|*.*";
         this.openSoundFile.Title = "ファイルを開く";
         // 
         // Machan_Playback
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.ClientSize = new System.Drawing.Size(687, 407);
         this.ContextMenuStrip = this.contextMenuStrip1;
         this.Controls.Add(this.LoadingPanel);
         this.Controls.Add(this.ProjectData);
         this.Controls.Add(this.splitter1);
         this.Controls.Add(this.flowLayoutPanel1);
         this.Controls.Add(this.menuStrip1);
         this.DoubleBuffered = true;
         this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MainMenuStrip = this.menuStrip1;
         this.Margin = new System.Windows.Forms.Padding(2);
         this.Name = "Machan_Playback";
         this.Text = "プレイバック(CTRL+ALT+L)";
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Machan_Playback_FormClosing);
         this.Load += new System.EventHandler(this.Machan_Playback_Load);
         this.menuStrip1.ResumeLayout(false);
         this.menuStrip1.PerformLayout();
         this.LoadingPanel.ResumeLayout(false);
         this.LoadingPanel.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.ProjectData)).EndInit();
         this.contextMenuStrip1.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
         this.flowLayoutPanel1.ResumeLayout(false);
         this.panel2.ResumeLayout(false);
         this.panel2.PerformLayout();
         this.panel5.ResumeLayout(false);
         this.panel5.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.TimerEditSlide)).EndInit();
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.panel4.ResumeLayout(false);
         this.panel4.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.SoundTimeOfsSlide)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Run ID to restore on stop; cap_Stop_Click re-registers it through ChangeRunID only when
        /// it is not empty.
        /// </summary>
        private string MyUserID_Backup = "";
        /// <summary>
        /// Index of the last record dispatched, or -1 for none. The tick compares it with
        /// PlayingIndex so the same record is not sent twice in a row.
        /// </summary>
        private int Sended = -1;
        /// <summary>
        /// When true, each dispatched record gets CR set to "RETURN".
        /// </summary>
        public bool CRmode = true;
        /// <summary>
        /// Media offset held as a DateTime whose TimeOfDay carries the value; it is parsed from
        /// SoundTimeOfs and used to position the media player.
        /// </summary>
        private DateTime SoundOffset = new DateTime(0L);

        /// <summary>
        /// The collaborators must be assigned before PlaySetting_Init runs, because it clears
        /// MainWindow's record collections.
        /// </summary>
        public Machan_Playback(Machan_MainWindow tW, MachanFunction tF, Machan_PartnerWnd tP, Machan_MediaPlayer tM, Machan_Config_Wnd tC)
        {
            InitializeComponent();
            MainWindow = tW;
            cls_Function = tF;
            frm_Parther = tP;
            frm_MediaPlayer = tM;
            frm_ConfigWnd = tC;
            // The worker blocks on sendDataEvent before it touches sendDataList, and only
            // MainCommand_Invoke sets that event after enqueueing. The queue created below is
            // therefore in place before the worker first reads it.
            sendDataTask = new Thread(new ThreadStart(loop));
            // A background thread, so it does not keep the process alive at exit.
            sendDataTask.IsBackground = true;
            sendDataTask.Start();

            Type dgvType = typeof(DataGridView);
            sendDataList = new ConcurrentQueue<JsonConverter>();
            // DataGridView.DoubleBuffered is not public, so reflection is used to turn on
            // double-buffered painting for the grid, which is redrawn on every tick.
            dgvType.GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ProjectData, true, null);

            // Starts from an empty session: sliders, Log table, grid and record collections are
            // all reset.
            PlaySetting_Init();
            try
            {
                // UDPs is initialised at its declaration, which runs before this constructor body.
                // recv is attached before Start. Any failure while starting is swallowed, leaving
                // the window without UDP sync.
                UDPs.Addr = "127.0.0.1";
                UDPs.Port = 20451;
                UDPs.Receive += new TelvaNia.Net.UDPService.GetCommandHandler_Str(recv);
                UDPs.UseAllAddr = true;
                UDPs.Start();
            }
            catch {
            }

        }

        /// <summary>
        /// A close by the user only hides the window. Any other close reason, such as application
        /// exit, stops the send thread by setting the flag and waking it.
        /// </summary>
        private void Machan_Playback_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                Hide();
            }
            else
            {
                abortSendDataThread = true;
                sendDataEvent.Set();
            }
        }

        /// <summary>
        /// Holds OffsetTime - StartRealTime; adding it to the current time of day gives the
        /// playback position.
        /// </summary>
        public TimeSpan OffsetTimer = new TimeSpan(0);
        /// <summary>
        /// UDP endpoint whose Receive event delivers position messages to recv.
        /// </summary>
        public TelvaNia.Net.UDPService UDPs = new TelvaNia.Net.UDPService();

        /// <summary>
        /// Handles newline-separated messages with at least three fields: field 0 names the command
        /// and field 1 is a number of seconds. LEN sets the offset slider range, POS either resyncs
        /// the running clock or moves a slider, and STOP stops playback. A field 1 that does not
        /// parse yields 0. Slider changes are posted to the UI thread with BeginInvoke, and any
        /// exception is ignored.
        /// </summary>
        private void recv(IPEndPoint groupEP, string data)
        {
            string[] datas = data.Split('\n');

            try
            {
                if (datas.Count() >= 3)
                {
                    // The slider is reset to 0 before its Maximum becomes the whole-second length.
                    // For example, "LEN\n125.7\n..." gives a range of 0..125.
                    if (datas[0] == "LEN")
                    {
                        int tpos;
                        double dTemp;
                        double.TryParse(datas[1], out dTemp);
                        tpos = (int)dTemp;
                        BeginInvoke(new Action(() =>
                        {
                            SoundTimeOfsSlide.Value = 0;
                            SoundTimeOfsSlide.Maximum = tpos;
                        }));
                    }

                    // While the offset is still editable, POS messages move the offset slider;
                    // once the offset is locked they move the playback position instead.
                    if (SoundTimeOfs.Enabled)
                    {
                        if (datas[0] == "POS")
                        {
                            int tpos;
                            double dTemp;
                            double.TryParse(datas[1], out dTemp);
                            tpos = (int)dTemp;
                            // While playing, the clock is shifted so its position equals the
                            // reported one. Example: clock at 12.5 s and reported 10.0 s move
                            // StartRealTime 2.5 s later, so the next computed position is 10.0 s.
                            if (TimeUpdate.Enabled)
                            {
                                DateTime time = DateTime.Now;
                                TimeSpan tim = time.TimeOfDay - StartRealTime + OffsetTime;
                                StartRealTime = StartRealTime.Add(TimeSpan.FromSeconds(tim.TotalSeconds - dTemp));
                            }
                            else if (IsHandleCreated)
                            {
                                BeginInvoke(new Action(() =>
                                {
                                    // The range grows when the reported position exceeds it, so
                                    // the new Value stays within Maximum.
                                    if (SoundTimeOfsSlide.Maximum < tpos) SoundTimeOfsSlide.Maximum = tpos;
                                    SoundTimeOfsSlide.Value = tpos;
                                }));
                            }
                        }
                    }
                    else
                    {
                        if (datas[0] == "POS")
                        {
                            int tpos;
                            double dTemp;
                            double.TryParse(datas[1], out dTemp);
                            tpos = (int)dTemp;
                            if (TimeUpdate.Enabled)
                            {
                                DateTime time = DateTime.Now;
                                TimeSpan tim = time.TimeOfDay - StartRealTime + OffsetTime;
                                StartRealTime = StartRealTime.Add(TimeSpan.FromSeconds(tim.TotalSeconds - dTemp));
                            }
                            else if (IsHandleCreated)
                            {
                                BeginInvoke(new Action(() =>
                                {
                                    // The playback position is the reported media position minus
                                    // the offset slider. Example: media at 30 s with offset 45 s
                                    // gives -15, so Minimum is lowered to -15 before Value is set;
                                    // a positive result resets Minimum to 0.
                                    if (TimerEditSlide.Maximum < tpos) TimerEditSlide.Maximum = tpos;
                                    if ((tpos - SoundTimeOfsSlide.Value) > 0)
                                    {
                                        TimerEditSlide.Minimum = 0;
                                        TimerEditSlide.Value = tpos - SoundTimeOfsSlide.Value;
                                    }
                                    else
                                    {
                                        TimerEditSlide.Minimum = tpos - SoundTimeOfsSlide.Value;
                                        TimerEditSlide.Value = tpos - SoundTimeOfsSlide.Value;
                                    }

                                }));
                            }
                        }
                        // STOP runs the same handler as the stop button, on the UI thread.
                        if (datas[0] == "STOP")
                        {
                            BeginInvoke(new Action(() =>
                            {
                                cap_Stop_Click(null, null);
                            }));
                        }
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Queues a command for the worker thread and signals it; the call returns without waiting
        /// for the command to be processed.
        /// </summary>
        private void MainCommand_Invoke(JsonConverter Command)
        {
            sendDataList.Enqueue(Command);
            sendDataEvent.Set();
        }

        private void mnu_ProjectFile_Click(object sender, EventArgs e)
        {
        }

        //--------------------------------------------
        // GUI : プロジェクト|テスト再生ファイル|停止
        //--------------------------------------------
        private void cap_Stop_Click(object sender, EventArgs e)
        {
            // Returns to the stopped state: the timer is off, the position is editable, the cursor
            // is back at the first record, and the media is stopped at the sound offset. It is
            // also called for a UDP STOP, from the tick when no records exist, and from
            // Setting_Save, and it does not use sender or e.
            if (MyUserID_Backup != "")
            {
                ChangeRunID(MyUserID_Backup);
            }
            PlayTarget.Enabled = true;
            TimerEdit.Enabled = true;
            TimeUpdate.Enabled = false;
            cap_Pause.Enabled = false;
            cap_Play.Enabled = true;
            // After a recording stops, recording and offset editing stay disabled until
            // mnu_ProjectClear_Click and PlaySetting_Init enable them again.
            if (NowRecording)
            {
                cap_Rec.Enabled = false;
                SoundTimeOfs.Enabled = false;
                SoundTimeOfsSlide.Enabled = false;
            }
            NowRecording = false;
            // Clearing Sended and PlayingIndex makes the next start dispatch from the first record
            // again.
            Sended = -1;
            PlayingIndex = 0;

            if (ProjectData.RowCount > 0)
            {
                ProjectData.Rows[0].Selected = true;
                if (ProjectData.FirstDisplayedCell != null)
                {
                    // Any failure while scrolling, for example when there is no current cell, is
                    // ignored.
                    try
                    {
                        ProjectData.FirstDisplayedCell = ProjectData.Rows[0].Cells[ProjectData.CurrentCell.ColumnIndex];
                    }
                    catch
                    {
                    }
                }
            }
            // Resets the displayed position to the offset text, so the next start begins there.
            TimerEdit.Text = SoundTimeOfs.Text;

            // Invoke runs the player calls on the media window's thread and blocks until they
            // finish.
            frm_MediaPlayer.Invoke(new Action(() =>
            {
                frm_MediaPlayer.axWindowsMediaPlayer1.Ctlcontrols.stop();
                frm_MediaPlayer.axWindowsMediaPlayer1.Ctlcontrols.currentPosition = SoundOffset.TimeOfDay.TotalSeconds;
            }));
        }

        //--------------------------------------------
        // GUI : プロジェクト|テスト再生ファイル|一時停止
        //--------------------------------------------
        private void cap_Pause_Click(object sender, EventArgs e)
        {
            // Acts as a toggle keyed on TimerEdit.Enabled. An editable position means paused or
            // stopped, so the click resumes; otherwise it pauses.
            if (TimerEdit.Enabled)
            {
                TimerEdit.Enabled = false;
                TimeUpdate.Enabled = true;
                SoundTimeOfs.Enabled = false;
                SoundTimeOfsSlide.Enabled = false;

                // cap_Start_Click re-reads TimerEdit, which the last tick left at the paused
                // position, so the clock resumes from there. NowRecording is kept because the
                // sender is not cap_Rec, and in recording mode another OFFSET record is appended.
                cap_Start_Click(sender, e);

                cap_Play.Enabled = false;
                cap_Rec.Enabled = false;
                cap_Pause.Enabled = true;

                frm_MediaPlayer.Invoke(new Action(() =>
                {
                    frm_MediaPlayer.axWindowsMediaPlayer1.Ctlcontrols.play();
                }));
                return;
            }
            // Pausing stops the timer, keeps the last displayed position in TimerEdit and
            // re-enables the button for the current mode. cap_Pause stays enabled so the next
            // click resumes.
            TimerEdit.Enabled = true;
            TimeUpdate.Enabled = false;
            SoundTimeOfs.Enabled = false;
            SoundTimeOfsSlide.Enabled = false;
            cap_Pause.Enabled = true;

            if (NowRecording)
                cap_Rec.Enabled = true;
            else
                cap_Play.Enabled = true;

            frm_MediaPlayer.Invoke(new Action(() =>
            {
                frm_MediaPlayer.axWindowsMediaPlayer1.Ctlcontrols.pause();
            }));
        }


        private void cap_Start_Click(object sender, EventArgs e)
        {
            // Starts playback or recording from the position in TimerEdit. It records the current
            // time of day as StartRealTime, parses OffsetTime and SoundOffset, starts the media,
            // locks the editors and enables TimeUpdate.
            DateTime oTime;

            // NowRecording becomes true when called for the record button and otherwise keeps its
            // current value if that is true; this is how pause and resume stay in recording mode.
            if (sender == cap_Rec || NowRecording)
            {
                NowRecording = true;
            }
            else
            {
                NowRecording = false;
            }
            // The target list is locked while the clock runs; cap_Stop_Click unlocks it.
            PlayTarget.Enabled = false;

            DateTime ts = DateTime.Now;
            // Only the time of day is kept, to the millisecond, so the clock is measured against
            // DateTime.Now.TimeOfDay; the tick handles a pass through midnight.
            TimeSpan time = new TimeSpan(0, ts.Hour, ts.Minute, ts.Second, ts.Millisecond);
            StartRealTime = new TimeSpan(time.Ticks);

            // Text looks like "+00:01:30.500". The sign is stripped, the rest is parsed as
            // HH:mm:ss.fff, and the result is negated for '-'. A failed parse leaves oTime at
            // DateTime.MinValue, whose TimeOfDay is zero.
            if (TimerEdit.Text.Substring(0, 1) == "+" || TimerEdit.Text.Substring(0, 1) == "-")
            {
                DateTime.TryParseExact(TimerEdit.Text.Substring(1, TimerEdit.Text.Length - 1), "HH:mm:ss.fff"
                    , null, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowInnerWhite, out oTime);
                if (TimerEdit.Text.Substring(0, 1) == "-")
                {
                    OffsetTime = oTime.TimeOfDay.Negate();
                }
                else
                {
                    OffsetTime = oTime.TimeOfDay;
                }
            }
            else
            {
                DateTime.TryParseExact(TimerEdit.Text, "HH:mm:ss.fff"
                    , null, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowInnerWhite, out oTime);

                OffsetTime = oTime.TimeOfDay;
            }

            SoundOffset = new DateTime((long)0);
            SoundTimeOfs.Enabled = false;
            // Only the magnitude of the sound offset is kept, because the sign character is
            // dropped. Without a sign character, TimerEdit's text is parsed instead.
            if (SoundTimeOfs.Text.Substring(0, 1) == "+" || SoundTimeOfs.Text.Substring(0, 1) == "-")
            {
                DateTime.TryParseExact(SoundTimeOfs.Text.Substring(1, SoundTimeOfs.Text.Length - 1), "HH:mm:ss.fff"
                    , null, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowInnerWhite, out SoundOffset);
            }
            else
            {
                DateTime.TryParseExact(TimerEdit.Text, "HH:mm:ss.fff"
                    , null, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowInnerWhite, out SoundOffset);
            }

            // In recording mode, a CONFIG/SOUND/OFFSET record at time zero stores position plus
            // offset in seconds, which mnu_OpenLog_Click later reads to restore both sliders.
            // Example: position 5 s and offset 60 s give Time 65, and the media starts at 65 s.
            if (NowRecording)
            {
                JsonConverter m_value = new JsonConverter();
                m_value.Item["Time"] = oTime.TimeOfDay.TotalSeconds + SoundOffset.TimeOfDay.TotalSeconds;
                m_value.Item["Method"] = "CONFIG";
                m_value.Item["Mode"] = "SOUND";
                m_value.Item["SenderID"] = MainWindow.MyUserID;
                m_value.Item["Action"] = "OFFSET";
                MainWindow.PlayBack_DataAdd(m_value, TimeSpan.Zero, true, false);

                frm_MediaPlayer.Invoke(new Action(() =>
                {
                    double sdouble = oTime.TimeOfDay.TotalSeconds + SoundOffset.TimeOfDay.TotalSeconds;
                    frm_MediaPlayer.axWindowsMediaPlayer1.Ctlcontrols.play();
                    frm_MediaPlayer.axWindowsMediaPlayer1.Ctlcontrols.currentPosition =
                        sdouble;
                }));
            }
            else
            {
                // In playback mode, the media is positioned at the start position alone, without
                // the offset.
                frm_MediaPlayer.Invoke(new Action(() =>
                {
                    double sdouble = oTime.TimeOfDay.TotalSeconds;
                    frm_MediaPlayer.axWindowsMediaPlayer1.Ctlcontrols.play();
                    frm_MediaPlayer.axWindowsMediaPlayer1.Ctlcontrols.currentPosition =
                        sdouble;
                }));
            }
            // While the clock runs, only pause and stop remain usable.
            cap_Play.Enabled = false;
            cap_Rec.Enabled = false;
            cap_Pause.Enabled = true;
            TimerEdit.Enabled = false;
            SoundTimeOfs.Enabled = false;
            // Sended is cleared so the first due record can be dispatched on the first tick.
            Sended = -1;
            TimeUpdate.Enabled = true;
        }

        private void cap_Rec_Click(object sender, EventArgs e)
        {
            // Recording first clears the session, asking when data exists. It starts only if the
            // grid is then empty, meaning the clear was confirmed or there was nothing to clear.
            if (MainWindow.AllowSaveCheck())
            {
                mnu_ProjectClear_Click(sender, e);
                if (ProjectData.RowCount == 0)
                {
                    cap_Start_Click(cap_Rec, e);
                }
            }
        }

        //--------------------------------------------
        // GUI : プロジェクト|テスト再生ファイル|クリアー
        //--------------------------------------------
        private void mnu_ProjectClear_Click(object sender, EventArgs e)
        {
            // A null sender clears without asking. A non-null sender asks only when the grid has
            // rows: the prompt text is first sent as a BRAILLE-mode INPUT/SET command through the
            // send queue, then the message box appears. If the answer is No the rows stay, which
            // callers detect through ProjectData.RowCount.
            DialogResult ret = DialogResult.Yes;
            if (sender != null)
            {
                if (ProjectData.RowCount > 0)
                {
                    // ++ メッセージ送信
                    JsonConverter Command = new JsonConverter();
                    Command.Item["Method"] = "INPUT";
                    Command.Item["AuthorID"] = MainWindow.MyUserID;
                    Command.Item["SenderID"] = MainWindow.MyUserID;
                    Command.Item["Action"] = "SET";
                    Command.Item["Mode"] = "BRAILLE";
                    Command.Item["MsgID"] = Guid.NewGuid().ToString();
                    Command.Item["MsgTxt"] = "現状のプレイバッグログをクリアしますか？";
                    Command.Item["CR"] = false;
                    Command.Item["X1"] = 0;
                    Command.Item["X2"] = 0;
                    MainCommand_Invoke(Command);

                    ret = MessageBox.Show("現状のプレイバッグログをクリアしますか？", "確認", MessageBoxButtons.YesNo);
                }
            }
            if (ret == DialogResult.Yes)
            {
                PlaySetting_Init();
                cap_Play.Enabled = true;
                cap_Rec.Enabled = true;

                // Only the menu item's own click moves the media and the offset slider and resets
                // the position text to zero. Clearing for a new recording or a load leaves them
                // alone. Any exception in this block is ignored.
                if (sender == mnu_ProjectClear)
                {
                    try
                    {
                        if (SoundTimeOfsSlide.Maximum < TimerEditSlide.Maximum) SoundTimeOfsSlide.Maximum = TimerEditSlide.Maximum;
                        SoundTimeOfsSlide.Value += TimerEditSlide.Maximum - 1;
                        SoundOffset.AddSeconds(SoundTimeOfsSlide.Value);

                        frm_MediaPlayer.Invoke(new Action(() =>
                        {
                            frm_MediaPlayer.axWindowsMediaPlayer1.Ctlcontrols.currentPosition = SoundTimeOfsSlide.Value;
                        }));
                        TimerEditSlide.Value = 0;
                        TimerEdit.Text = "+000000000";
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        //--------------------------------------------
        // プレイバック状態初期化
        //--------------------------------------------
        private void PlaySetting_Init()
        {
            // Returns to an empty session: it clears the Log table, empties the virtual grid by
            // setting RowCount to 0, clears MainWindow's three record collections, zeroes the
            // sound offset and re-enables offset editing. Transport buttons are left for the
            // callers to set.
            TimerEditSlide.Minimum = 0;
            TimerEditSlide.Maximum = 999999;
            TimerEditSlide.Value = 0;
            NowLoading = false;
            dataSet1.Tables["Log"].Clear();
            ProjectData.RowCount = 0;

            TimerEditSlide.Minimum = 0;
            PlayingIndex = 0;
            Sended = -1;
            MainWindow.RecordListDB.Clear();
            MainWindow.RecordListIdx.Clear();
            MainWindow.RecordListTime.Clear();
            SoundOffset = new DateTime((long)0);
            SoundTimeOfs.Enabled = true;
            SoundTimeOfsSlide.Enabled = true;
            // The position slider ends with a range of 0..1 until a load, a media length or a
            // recording widens it.
            TimerEditSlide.Maximum = 1;
            // Recomputed from the current StartRealTime and OffsetTime.
            OffsetTimer = ((-StartRealTime) + OffsetTime);

        }
        //--------------------------------------------
        // プレイバック タイマー
        //--------------------------------------------
        private void TimeUpdate_Tick(object sender, EventArgs e)
        {
            // Runs on each timer interval while playing or recording. It derives the position,
            // resyncs with the media player, updates TimerEdit and the slider, then dispatches
            // each record whose time has been reached, so several overdue records can go out in
            // one tick.
            try
            {
                System.Threading.Monitor.TryEnter(this.syncObject);

                DateTime nTime = DateTime.Now;
                // A current time earlier than the start means midnight has passed, so the start
                // moves back a day. Example: start 23:59:50 and now 00:00:05 make StartRealTime
                // -00:00:10, giving 15 s elapsed.
                if (nTime.TimeOfDay < StartRealTime)
                {
                    StartRealTime = StartRealTime.Add(new TimeSpan(0, -24, 0, 0, 0));
                }
                // Position = now - StartRealTime + OffsetTime. Example: start 10:00:00, OffsetTime
                // 00:01:00 and now 10:00:05 give 00:01:05.
                OffsetTimer = ((-StartRealTime) + OffsetTime);
                TimeSpan tim = nTime.TimeOfDay + OffsetTimer;

                // While the media plays, the clock is pulled to the media position in whole
                // seconds only, since the difference is truncated to int. Example: clock 65.8 s
                // and media 64.2 s give a difference of 1.6, which becomes 1; StartRealTime moves
                // 1 s later and the position becomes 64.8 s.
                if (frm_MediaPlayer.axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsPlaying)
                {
                    double dpos = frm_MediaPlayer.axWindowsMediaPlayer1.Ctlcontrols.currentPosition;
                    StartRealTime = StartRealTime.Add(new TimeSpan(0, 0, (int)((tim.TotalSeconds) - dpos)));
                    tim = nTime.TimeOfDay - StartRealTime + OffsetTime;
                }


                if (tim.TotalMilliseconds >= 0)
                {
                    // Digits only; the mask adds the separators. For example, 00:01:05.250 becomes
                    // "+000105250", shown as +00:01:05.250.
                    TimerEdit.Text = String.Format("+{0:00}{1:00}{2:00}{3:000}", tim.Hours, tim.Minutes, tim.Seconds, tim.Milliseconds);
                }
                else
                {
                    TimerEdit.Text = String.Format("-{0:00}{1:00}{2:00}{3:000}", tim.Hours, tim.Minutes, tim.Seconds, tim.Milliseconds);
                }

                // While recording, the slider's range follows the elapsed whole seconds.
                if (NowRecording)
                {
                    TimerEditSlide.Maximum = (int)tim.TotalSeconds;
                }

                // With no current row, the cursor comes from the current cell's row through
                // RecordListIdx's key order, or else falls back to the first record and the first
                // cell.
                if (ProjectData.CurrentRow == null)
                {
                    if (ProjectData.CurrentCell?.RowIndex > 0)
                    {
                        PlayingIndex = MainWindow.RecordListIdx.Keys.ToArray<int>()[ProjectData.CurrentCell.RowIndex];
                    }
                    else
                    {
                        PlayingIndex = 0;
                        if (ProjectData.Rows.Count > 0)
                        {
                            ProjectData.CurrentCell = ProjectData.Rows[0].Cells[0];
                        }
                    }
                }

                // An empty record store stops playback at once.
                if (MainWindow.RecordListDB.Count <= 0)
                {
                    cap_Stop_Click(sender, e);
                    return;
                }

                // Walks the records from PlayingIndex: each one that is due and not yet sent is
                // rebuilt from its raw text and queued, and the handler returns at the first
                // record still in the future. In recording mode, the first record present ends the
                // tick, so nothing is dispatched while recording.
                while (MainWindow.RecordListDB.ContainsKey(PlayingIndex))
                {
                    //メッセージの送信
                    Machan_MainWindow.MemoryData memData = MainWindow.RecordListDB[PlayingIndex];

                    TimeSpan memTime = memData.Time;
                    if (!NowRecording && tim.TotalSeconds >= memTime.TotalSeconds && (Sended != PlayingIndex))
                    {
                        try
                        {
                            try
                            {
                                JsonConverter value = new JsonConverter();
                                value.Text = memData.Raw;
                                value.DivideTransact_Message();

                                if (memData.InputName != null)
                                {
                                    value.Item["Name"] = memData.InputName;
                                }

                                // Marks the copy as a playback replay routed as OUTER, stamps it
                                // with the current Unix time in seconds, and adds the recorded
                                // author name when one is present.
                                value.Item["ChainNG"] = "FALSE";
                                value.Item["PlaybackFlag"] = "TRUE";
                                if (CRmode) value.Item["CR"] = "RETURN";

                                // Ticks are 100 ns units, so dividing the tick difference by
                                // 10,000,000 gives seconds since the Unix epoch.
                                value.Item["Time"] = (DateTime.UtcNow.Ticks - UNIX_EPOCH.Ticks) / 10000000.00;
                                value.Item["DataRoute"] = "OUTER";
                                Sended = PlayingIndex;

                                MainCommand_Invoke(value);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        finally
                        {
                            // Advances even when building the command failed, so a bad record is
                            // skipped instead of being retried on every tick.
                            PlayingIndex++;
                        }

                        if (ProjectData.CurrentRow == null)
                        {
                            if (ProjectData.RowCount > 0)
                            {
                                ProjectData.Rows[0].Selected = true;
                                ProjectData.CurrentCell = ProjectData.Rows[0].Cells[0];
                            }
                        }

                        // Only indices that appear in RecordListIdx have grid rows; reaching one
                        // moves the current cell and the first displayed row down by one.
                        if (MainWindow.RecordListIdx.ContainsKey(PlayingIndex))
                        {
                            if (ProjectData.CurrentRow?.Index < ProjectData.RowCount - 1)
                            {
                                ProjectData.CurrentCell = ProjectData.Rows[ProjectData.CurrentRow.Index + 1].Cells[ProjectData.CurrentCell.ColumnIndex];
                                if (ProjectData.FirstDisplayedCell != null)
                                {
                                    try
                                    {
                                        ProjectData.FirstDisplayedCell = ProjectData.Rows[ProjectData.FirstDisplayedCell.RowIndex + 1].Cells[ProjectData.CurrentCell.ColumnIndex];
                                    }
                                    catch
                                    {
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        return;
                    }

                    // Stops when the cursor passes the record count.
                    if (MainWindow.RecordListDB.Count <= PlayingIndex)
                    {
                        break;
                    }
                }

                // Reached when the loop ended on a missing key while records remain past the
                // cursor; that gap is logged.
                if (MainWindow.RecordListDB.Count > PlayingIndex)
                {
                    //ERROR
                    string Index = "Index=" + PlayingIndex + "/ALL=" + MainWindow.RecordListDB.Count;
                    MainWindow.cls_Function.LogRecoder("Playback.TimeUpdate_Tick[Logic]", "ERROR", "データが見つからない：" + Index, "");
                }
            }
            catch (Exception ex)
            {
                //ERROR
                string Index = "Index=" + PlayingIndex + "/ALL=" + MainWindow.RecordListDB.Count;
                // Any failure is logged with the cursor position and the exception.
                MainWindow.cls_Function.LogRecoder("Playback.TimeUpdate_Tick", "ERROR", "再生ロジックでエラー：" + Index, ex.Message + ex.StackTrace, ex);
            }
            finally
            {
                // Releases the lock taken at the start of the tick.
                System.Threading.Monitor.Exit(this.syncObject);
            }
        }

        private void mnu_FontDlg_Click(object sender, EventArgs e)
        {
            // A null sender applies the stored i_Font without showing the dialog, which is how
            // Setting_Load reapplies saved settings. The two colour handlers below follow the same
            // pattern.
            if ((sender == null) || (fontDialog1.ShowDialog() == DialogResult.OK))
            {
                if (sender != null) i_Font = fontDialog1.Font;
                ProjectData.RowsDefaultCellStyle.Font = i_Font;
                ProjectData.Font = i_Font;
                Invalidate();
            }
        }

        private void mnu_BackDlg_Click(object sender, EventArgs e)
        {
            // The dialog is preset to the current colour, so Cancel changes nothing.
            colorDialog1.Color = i_BackColor;
            if ((sender == null) || (colorDialog1.ShowDialog() == DialogResult.OK))
            {
                if (sender != null) i_BackColor = colorDialog1.Color;
                ProjectData.RowsDefaultCellStyle.BackColor = i_BackColor;
                Invalidate();
            }
        }

        private void mnu_ForeDlg_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = i_ForeColor;
            if ((sender == null) || (colorDialog1.ShowDialog() == DialogResult.OK))
            {
                if (sender != null) i_ForeColor = colorDialog1.Color;
                ProjectData.RowsDefaultCellStyle.ForeColor = i_ForeColor;
                Invalidate();
            }
        }


        private void Machan_Playback_Load(object sender, EventArgs e)
        {
        }

        //--------------------------------------------
        // GUI : プロジェクト|プロジェクトファイル|開く
        //--------------------------------------------
        private void mnu_OpenLog_Click(object sender, EventArgs e)
        {
            // Loads a saved .mpl file. It clears first and reads only if the grid is then empty
            // and a file was chosen. ReadXml fills dataSet1's Log table, and each row is then
            // turned into a record through MainWindow.PlayBack_DataAdd.
            NowLoading = false;
            mnu_ProjectClear_Click(sender, e);
            if ((ProjectData.RowCount == 0) && (opeLogFile.ShowDialog() == DialogResult.OK))
            {
                SoundTimeOfsSlide.Value = 0;
                try
                {
                    try
                    {
                        // BeginLoadData suspends notifications, index maintenance and constraints
                        // while ReadXml adds rows. EndLoadData runs in finally, so the tables
                        // leave load mode even when reading fails.
                        foreach (DataTable table in dataSet1.Tables)
                        {
                            table.BeginLoadData();
                        }
                        dataSet1.ReadXml(opeLogFile.FileName, XmlReadMode.Auto);

                    }
                    finally
                    {
                        foreach (DataTable table in dataSet1.Tables)
                        {
                            table.EndLoadData();
                        }
                    }

                    try
                    {
                        bool CheckArraived = false;
                        TimeSpan SpanMax = new TimeSpan();
                        MainWindow.RecordListDB.Clear();
                        for (int i = 0; i < dataSet1.Tables["Log"].Rows.Count; i++)
                        {
                            JsonConverter value = new JsonConverter();
                            // ItemArray follows column order: TimeLine, RawData, UserName,
                            // InputText.
                            TimeSpan wkTime = (TimeSpan)dataSet1.Tables["Log"].Rows[i].ItemArray[0];
                            value.Text = (string)dataSet1.Tables["Log"].Rows[i].ItemArray[1];
                            value.DivideTransact_Message();
                            string autName = (string)dataSet1.Tables["Log"].Rows[i].ItemArray[2];

                            // A sender not yet known to the main data is added as an author, using
                            // the name stored in the row.
                            if (value.ContainsKey("SenderID") && (MainWindow.cls_DS.DataSearch_Author(MainWindow.MachanData, (string)value.Item["SenderID"]) == null))
                            {
                                TelvaNia.Minovel_Components.AuthorClass wkAut = new TelvaNia.Minovel_Components.AuthorClass();
                                wkAut.ID = (string)value.Item["SenderID"];
                                wkAut.Name = autName;
                                MainWindow.cls_DS.DataAdd(MainWindow.MachanData, wkAut, frm_Parther, MainWindow.MyUserID);
                            }

                            try
                            {
                                // Only the first CONFIG/SOUND/OFFSET record restores the sliders,
                                // truncating its seconds to int. A Time that is not a double makes
                                // the cast throw, and the record is then skipped for this purpose
                                // only.
                                if (!CheckArraived)
                                {
                                    if ((string)value.Item["Method"] == "CONFIG" && (string)value.Item["Mode"] == "SOUND" && (string)value.Item["Action"] == "OFFSET")
                                    {
                                        double wtim = (double)value.Item["Time"];
                                        if (SoundTimeOfsSlide.Maximum < wtim)
                                        {
                                            SoundTimeOfsSlide.Maximum = (int)wtim;
                                        }
                                        SoundTimeOfsSlide.Value = (int)wtim;

                                        if (TimerEditSlide.Maximum < wtim)
                                        {
                                            TimerEditSlide.Maximum = (int)wtim;
                                        }
                                        TimerEditSlide.Value = (int)wtim;
                                        CheckArraived = true;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            // Every row is added as a record, whatever the offset handling above
                            // did.
                            MainWindow.PlayBack_DataAdd(value, wkTime, true, true);

                            if (wkTime > SpanMax)
                            {
                                SpanMax = wkTime;
                            }
                        }

                        // The slider covers the last record's time, rounded up by one second; for
                        // example, a last record at 83.4 s gives Maximum 84.
                        if (TimerEditSlide.Maximum < SpanMax.TotalSeconds)
                        {
                            TimerEditSlide.Maximum = (int)(SpanMax.TotalSeconds) + 1;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
                catch
                {
                }

                // After a load the offset is locked and recording is disabled, so only playback of
                // the loaded data is offered.
                NowLoading = false;
                LoadingPanel.Visible = false;
                SoundTimeOfs.Enabled = false;
                SoundTimeOfsSlide.Enabled = false;
                cap_Play.Enabled = true;
                cap_Rec.Enabled = false;
                PlayingIndex = 0;
                Sended = -1;
                if (ProjectData.Rows.Count > 0)
                {
                    ProjectData.CurrentCell = ProjectData.Rows[0].Cells[0];
                }
                try
                {
                    // Scrolling to the top may throw, for example when the grid is empty; that is
                    // ignored.
                    ProjectData.FirstDisplayedScrollingRowIndex = 0;
                }
                catch
                {
                }
            }
        }

        //--------------------------------------------
        // GUI : プロジェクト|プロジェクトファイル|保存
        //--------------------------------------------
        private void mnu_SaveLog_Click(object sender, EventArgs e)
        {
            // Writes the records either as an OxkData XML document for the .oxk extension or, for
            // any other extension, as the .mpl XML that mnu_OpenLog_Click reads.
            if (saveLogFile.ShowDialog() == DialogResult.OK)
            {
                LoadingPanel.Visible = true;
                if (System.IO.Path.GetExtension(saveLogFile.FileName).ToLower() == ".oxk")
                {
                    try
                    {
                        // For .oxk, one entry is written per MsgID, built from INPUT/DATA records:
                        // a SET record fixes the entry's start, and a FIN or DIRECT record fixes
                        // its end and its text.
                        int cnt = 0;
                        SortedDictionary<long, string> wkTime = new SortedDictionary<long, string>();
                        Dictionary<string, long> wkHiaraki = new Dictionary<string, long>();
                        Dictionary<string, JsonConverter> wkTextList = new Dictionary<string, JsonConverter>();

                        DateTime StartTime = new DateTime(0);
                        for (int i = 0; i < MainWindow.RecordListDB.Count; i++)
                        {
                            try
                            {
                                Machan_MainWindow.MemoryData memData = MainWindow.RecordListDB[i];
                                JsonConverter json = new JsonConverter();
                                json.Text = memData.Raw;
                                json.DivideTransact_Message();

                                // StartTime comes from the first record that carries a Time; every
                                // start and end value is written relative to it.
                                if (StartTime.Ticks == 0 && json.ContainsKey("Time"))
                                {
                                    StartTime = new DateTime((long)json.Item["Time"]);
                                }

                                // Only the first SET for each MsgID counts.
                                if ((string)json.Item["Method"] == "INPUT" && (string)json.Item["Mode"] == "DATA" && (string)json.Item["Action"] == "SET")
                                    if (!wkHiaraki.ContainsKey((string)json.Item["MsgID"]))
                                    {
                                        wkHiaraki[(string)json.Item["MsgID"]] = new DateTime((long)json.Item["Time"]).Ticks;
                                    }

                                if ((string)json.Item["Method"] == "INPUT" && (string)json.Item["Mode"] == "DATA")
                                {
                                    // wkTime is ordered by time in ticks and keeps the first
                                    // FIN/DIRECT time of each MsgID; a second message with the
                                    // same tick replaces the first. wkTextList keeps the last
                                    // FIN/DIRECT record, which supplies the text.
                                    if ((string)json.Item["Action"] == "FIN" || (string)json.Item["Action"] == "DIRECT")
                                    {
                                        if (wkTime.Values.Contains((string)json.Item["MsgID"]) == false)
                                        {
                                            wkTime[new DateTime((long)json.Item["Time"]).Ticks] = (string)json.Item["MsgID"];
                                        }
                                        wkTextList[(string)json.Item["MsgID"]] = json;
                                    }
                                }
                            }
                            catch (Exception EXCP1)
                            {
                            }
                        }

                        XmlDocument OxkDoc = new XmlDocument();

                        //宣言部分
                        XmlDeclaration Declare = OxkDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                        //ルート節
                        XmlElement root = OxkDoc.CreateElement("OxkData");
                        //OxkDocにDeclare、rootを追加
                        OxkDoc.AppendChild(Declare);
                        OxkDoc.AppendChild(root);


                        // Fixed header values written before the entries.
                        XmlElement wkTimeCode = OxkDoc.CreateElement("TimeCode");
                        wkTimeCode.InnerText = "NonDropFrames29_97";
                        root.AppendChild(wkTimeCode);

                        XmlElement wkFrameUnit = OxkDoc.CreateElement("FrameUnit");
                        wkFrameUnit.InnerText = "Normal";
                        root.AppendChild(wkFrameUnit);

                        XmlElement wkSubData = OxkDoc.CreateElement("SubData");

                        foreach (var item in wkTime)
                        {
                            // End is the FIN/DIRECT time minus StartTime. Start uses the SET time
                            // when one exists and otherwise equals End.
                            DateTime Timup = (new DateTime(item.Key)).AddTicks(0 - StartTime.Ticks);
                            DateTime Timup2 = new DateTime(Timup.Ticks, DateTimeKind.Local);
                            if (wkHiaraki.ContainsKey(item.Value))
                            {
                                Timup2 = new DateTime(wkHiaraki[item.Value]).AddTicks(0 - StartTime.Ticks);
                            }

                            XmlElement subLineData = OxkDoc.CreateElement("SubLineData");
                            XmlElement wkTitle = OxkDoc.CreateElement("Title");
                            // Title and Id are both the running position in time order, starting
                            // at 0.
                            wkTitle.InnerText = cnt.ToString();
                            subLineData.AppendChild(wkTitle);

                            XmlElement wktId = OxkDoc.CreateElement("Id");
                            wktId.InnerText = cnt.ToString();
                            subLineData.AppendChild(wktId);

                            XmlElement wkStart = OxkDoc.CreateElement("Start");
                            wkStart.InnerText = (new TimeSpan(Timup2.Ticks)).TotalSeconds.ToString();
                            subLineData.AppendChild(wkStart);

                            XmlElement wkEnd = OxkDoc.CreateElement("End");
                            wkEnd.InnerText = (new TimeSpan(Timup.Ticks)).TotalSeconds.ToString();
                            subLineData.AppendChild(wkEnd);

                            XmlElement wkOriginalText = OxkDoc.CreateElement("OriginalText");
                            wkOriginalText.InnerText = "";
                            subLineData.AppendChild(wkOriginalText);

                            XmlElement wkComment = OxkDoc.CreateElement("Comment");
                            wkComment.InnerText = "";
                            subLineData.AppendChild(wkComment);


                            XmlElement wkAlignment = OxkDoc.CreateElement("Alignment");
                            wkAlignment.InnerText = "bottom";
                            subLineData.AppendChild(wkAlignment);


                            XmlElement wkArrangement = OxkDoc.CreateElement("Arrangement");
                            wkArrangement.InnerText = "head";
                            subLineData.AppendChild(wkArrangement);

                            JsonConverter wktxt = wkTextList[item.Value];
                            // The text is split by MainWindow.MakeMecabMorph. Where a morph's
                            // writtenForm differs from its spokenForm, both are written between
                            // {\r1}, {\r2} and {\r0} markers; for example, writtenForm A and
                            // spokenForm B give {\r1}A{\r2}B{\r0}.
                            Machan_MainWindow.MorphResult wkRes = MainWindow.MakeMecabMorph((string)wktxt.Item["MsgTxt"], false, false, false);
                            string wkFullText = "";
                            foreach (var eitem in wkRes.MorphList)
                            {
                                if (eitem["writtenForm"] != eitem["spokenForm"])
                                {
                                    wkFullText += "{\\r1}" + eitem["writtenForm"] + "{\\r2}" + eitem["spokenForm"] + "{\\r0}";
                                }
                                else
                                {
                                    wkFullText += eitem["writtenForm"];
                                }
                            }
                            XmlElement wkText = OxkDoc.CreateElement("Text");
                            wkText.InnerText = wkFullText;
                            subLineData.AppendChild(wkText);

                            wkSubData.AppendChild(subLineData);
                            cnt++;
                        }
                        root.AppendChild(wkSubData);
                        /*             組み立て完了              */
                        OxkDoc.Save(saveLogFile.FileName);

                    }
                    catch (Exception EXCP1)
                    {
                        // Any failure here aborts the save and shows the message; records that
                        // failed to parse earlier were simply skipped.
                        MessageBox.Show("保存できませんでした。" + EXCP1.Message, "エラー");
                    }
                }
                else
                {
                    try
                    {
                        // For .mpl, the root is named Machan:SubSoundChannel in the XML Schema
                        // namespace, matching dataSet1's Prefix, DataSetName and Namespace. It
                        // holds one Log element per record, whose children match the Log table's
                        // columns.
                        XmlDocument doc = new XmlDocument();
                        XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                        XmlElement rootnode = doc.CreateElement("Machan:SubSoundChannel", "http://www.w3.org/2001/XMLSchema");
                        XmlElement rootnode2 = doc.CreateElement("SubSoundChannel", "http://www.w3.org/2001/XMLSchema");
                        doc.AppendChild(declaration);
                        doc.AppendChild(rootnode);

                        for (int i = 0; i < MainWindow.RecordListDB.Count; i++)
                        {
                            try
                            {
                                Machan_MainWindow.MemoryData memData = MainWindow.RecordListDB[i];
                                JsonConverter json = new JsonConverter();
                                json.Text = memData.Raw;
                                json.DivideTransact_Message();

                                XmlElement wkLog = doc.CreateElement("Log", "http://www.w3.org/2001/XMLSchema");
                                XmlElement wkTL = doc.CreateElement("TimeLine", "http://www.w3.org/2001/XMLSchema");
                                // Written as an xs:duration, the form the TimeSpan column TimeLine
                                // is read from; for example, 83.25 s becomes "PT83.25S".
                                wkTL.InnerText = "PT" + MainWindow.RecordListDB[i].Time.TotalSeconds.ToString() + "S";
                                wkLog.AppendChild(wkTL);
                                XmlElement wkUN = doc.CreateElement("UserName", "http://www.w3.org/2001/XMLSchema");
                                wkUN.InnerText = MainWindow.RecordListDB[i].InputName;
                                wkLog.AppendChild(wkUN);
                                XmlElement wkIT = doc.CreateElement("InputText", "http://www.w3.org/2001/XMLSchema");
                                wkIT.InnerText = MainWindow.RecordListDB[i].Text;
                                wkLog.AppendChild(wkIT);

                                XmlElement wkRD = doc.CreateElement("RawData", "http://www.w3.org/2001/XMLSchema");
                                wkRD.InnerText = memData.Raw;
                                wkLog.AppendChild(wkRD);


                                rootnode.AppendChild(wkLog);
                            }
                            catch (Exception EXCP1)
                            {

                            }
                        }
                        // An empty SubSoundChannel element follows the Log elements.
                        rootnode.AppendChild(rootnode2);
                        doc.Save(saveLogFile.FileName);
                    }
                    catch (Exception EXCP1)
                    {
                        MessageBox.Show("保存できませんでした。" + EXCP1.Message, "エラー");
                    }
                }
                // The loading panel is hidden again, whichever branch ran.
                LoadingPanel.Visible = false;
            }
        }

        //--------------------------------------------------
        // 設定保存
        //--------------------------------------------------
        public void Setting_Load()
        {
            // Reapplies the saved colours and font through the dialog handlers with a null sender,
            // so no dialog appears. Any failure leaves the current values in place.
            try
            {
                i_BackColor = Properties.Settings.Default.BackColor_PlaybackWnd;
                colorDialog1.Color = i_BackColor;
                mnu_BackDlg_Click(null, null);

                i_ForeColor = Properties.Settings.Default.ForeColor_PlaybackWnd;
                colorDialog1.Color = i_ForeColor;
                mnu_ForeDlg_Click(null, null);

                i_Font = Properties.Settings.Default.Font_PlaybackWnd;
                fontDialog1.Font = i_Font;
                mnu_FontDlg_Click(null, null);

                mnu_ClearDispOtherMachine.Checked = Properties.Settings.Default.mnu_ClearDispOtherMachine_PlaybackWnd;

            }
            catch (Exception EXCP1)
            {
            }
        }
        public void Setting_Save()
        {
            // Stops playback first, then copies the current look and the clear-other-machines
            // option into the settings object.
            cap_Stop_Click(null, null);
            Properties.Settings.Default.BackColor_PlaybackWnd = i_BackColor;
            Properties.Settings.Default.ForeColor_PlaybackWnd = i_ForeColor;
            Properties.Settings.Default.Font_PlaybackWnd = i_Font;
            Properties.Settings.Default.mnu_ClearDispOtherMachine_PlaybackWnd = mnu_ClearDispOtherMachine.Checked;

        }
        //--------------------------------------------
        // GUI : プロジェクト|プロジェクトファイル|デバック用ログを開く
        //--------------------------------------------
        private void mnu_LoadDebugLog_Click(object sender, EventArgs e)
        {
            // Reads a text log: each line is split into a key of its first 10 characters and the
            // rest after one separator character, and the entries are then taken in key order.
            // Lines with the DEBUG marker and lines with the ERROR marker both become records.
            // Each record goes into the Log table and through MainWindow.PlayBack_DataAdd.
            NowLoading = false;
            Dictionary<string, string> wkChkMsgID = new Dictionary<string, string>();
            DateTime wkTime = new DateTime(0);
            mnu_ProjectClear_Click(sender, e);
            if ((ProjectData.RowCount == 0) && (openFileDialog_Tlog.ShowDialog() == DialogResult.OK))
            {
                LoadingPanel.Visible = true;
                NowLoading = true;
                PlayTarget.Items.Clear();
                // Disabling the menu keeps its commands from running while the DoEvents call below
                // processes input.
                menuStrip1.Enabled = false;
                // 読み込む
                TimeSpan SpanMax = new TimeSpan();
                try
                {
                    dataSet1.Tables["Log"].Clear();
                    SortedList<string, string> Jikan = new SortedList<string, string>();

                    System.IO.StreamReader sr = new System.IO.StreamReader(openFileDialog_Tlog.FileName);
                    // Lines of 10 characters or fewer are skipped, and a repeated key replaces the
                    // earlier line; SortedList orders keys with the default string comparer.
                    // Example: "0123456789 text" gives key "0123456789" and value "text".
                    while (!sr.EndOfStream && NowLoading)
                    {
                        string Lintxt = sr.ReadLine();
                        if (Lintxt.Length > 10)
                        {
                            string Date = Lintxt.Substring(0, 10);
                            Jikan[Date] = Lintxt.Substring(11, Lintxt.Length - 11);
                        }
                    }
                    sr.Close();

                    TimeSpan StartTime = new TimeSpan(0);
                    // Both loops end early once NowLoading becomes false, which PlaySetting_Init
                    // does.
                    for (int i = 0; i < Jikan.Count; i++)
                    {
                        if (!NowLoading)
                        {
                            break;
                        }
                        string data = Jikan[Jikan.Keys[i]];
                        string m = "[DEBUG] <CommandRequest> 受  [OP]->{";
                        string n = "[ERROR] <CommandRequest> ログ処理中にエラー返答 ;";
                        string n2 = "[OP]->";
                        int deb = data.IndexOf(m);
                        int err = data.IndexOf(n);
                        if (deb >= 0)
                        {
                            // The command text starts one character before the end of the marker,
                            // at its '{', so the JSON keeps its opening brace.
                            string op = data.Substring(m.Length - 1 + deb, data.Length - (m.Length - 1 + deb));
                            JsonConverter value = new JsonConverter();
                            try
                            {
                                value.Text = op;
                                value.DivideTransact_Message();
                                DataRow rw = dataSet1.Tables["Log"].NewRow();
                                string Nm2 = "";
                                // Stored names look like "Name(ID)" and are looked up by SenderID.
                                // The tail, as long as AuthorID plus the two parentheses, is cut
                                // off; for example, "abc(42)" with AuthorID "42" gives "abc".
                                if (value.ContainsKey("AuthorID") && TargetListDB.ContainsKey((string)value.Item["SenderID"]))
                                {
                                    Nm2 = TargetListDB[(string)value.Item["SenderID"]];
                                    Nm2 = Nm2.Substring(0, Nm2.Length - 2 - value.Item["AuthorID"].ToString().Length);
                                }

                                // A non-TIMER record with a TimeStamp sets SpanMax to the stamp's
                                // distance from the first stamp. An Int64 stamp is read as ticks
                                // and divided by 10,000,000, and a double is read as seconds.
                                // Example: a first stamp of 1000.0 s and a later one of 1003.5 s
                                // give SpanMax 3.5 s.
                                if (value.ContainsKey("TimeStamp"))
                                {
                                    if (!value.ContainsKey("Action") || (string)value.Item["Action"] != "TIMER")
                                    {
                                        double stp = 0;
                                        if (value.Item["TimeStamp"].GetType().ToString() == "System.Int64")
                                        {
                                            Double.TryParse(((long)value.Item["TimeStamp"] / 10000000.0).ToString(), out stp);
                                        }
                                        else if (value.Item["TimeStamp"].GetType().ToString() == "System.String")
                                        {
                                            stp = SpanMax.TotalMilliseconds;
                                        }
                                        else
                                        {
                                            stp = (double)value.Item["TimeStamp"];
                                        }

                                        if (wkTime.Ticks == 0)
                                        {
                                            double mse = (double)stp;
                                            wkTime = wkTime.AddSeconds(mse);
                                        }
                                        {
                                            DateTime dtm = new DateTime(0);
                                            dtm = dtm.AddSeconds(stp);
                                            SpanMax = dtm.Subtract(wkTime);
                                        }
                                    }
                                }
                                string mid = "";
                                if (wkChkMsgID.ContainsKey("MsgID"))
                                {
                                    mid = wkChkMsgID["MsgID"];
                                }
                                string txt = (value.ContainsKey("MsgTxt") ? (string)value.Item["MsgTxt"] : "");
                                if (mid.Length >= txt.Length * 2)
                                {
                                    rw["InputText"] = "■チェック》" + txt;
                                }
                                else
                                {
                                    rw["InputText"] = txt;
                                }

                                rw["UserName"] = Nm2;
                                rw["RawData"] = value.Text;
                                rw["TimeLine"] = SpanMax;


                                // AuthorName falls back to the looked-up name.
                                if (!(value.ContainsKey("AuthorName"))) value.Item["AuthorName"] = Nm2;
                                MainWindow.PlayBack_DataAdd(value, SpanMax, true, true);
                                // Each DEBUG record moves SpanMax 10 ms on and each ERROR record
                                // 200 ms on, so records without a stamp still get increasing
                                // times; a later stamp recomputes SpanMax from the first stamp.
                                SpanMax = SpanMax.Add(new TimeSpan(0, 0, 0, 0, 10));

                                dataSet1.Tables["Log"].Rows.Add(rw);

                                // A REGIST/UPDATE record registers "AuthorName(SenderID)", so
                                // later records from that sender get a name.
                                if ((value.ContainsKey("Method") && (string)value.Item["Method"] == "REGIST") && ((string)value.Item["Mode"] == "UPDATE"))
                                {
                                    TargetListDB[(string)value.Item["SenderID"]] = (string)value.Item["AuthorName"] + "(" + (string)value.Item["SenderID"] + ")";
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        else if (err >= 0)
                        {
                            // For ERROR lines, the command text is everything after the first
                            // "[OP]->", and the name is cut using SenderID's length.
                            int op = data.IndexOf(n2);
                            JsonConverter value = new JsonConverter();
                            string m2 = data.Substring(op + n2.Length, data.Length - op - n2.Length);
                            try
                            {
                                value.Text = m2;
                                value.DivideTransact_Message();
                                string Nm2 = "";
                                if (value.ContainsKey("SenderID") && TargetListDB.ContainsKey((string)value.Item["SenderID"]))
                                {
                                    Nm2 = TargetListDB[(string)value.Item["SenderID"]];
                                    Nm2 = Nm2.Substring(0, Nm2.Length - 2 - value.Item["SenderID"].ToString().Length);
                                }

                                DataRow rw = dataSet1.Tables["Log"].NewRow();
                                rw["InputText"] = (value.ContainsKey("MsgTxt") ? value.Item["MsgTxt"] : "");
                                rw["UserName"] = Nm2;
                                rw["TimeLine"] = SpanMax;
                                rw["RawData"] = value.Text;
                                if (!(value.ContainsKey("AuthorName"))) value.Item["AuthorName"] = Nm2;

                                // Added with false as the last argument, unlike DEBUG records.
                                MainWindow.PlayBack_DataAdd(value, SpanMax, true, false);
                                SpanMax = SpanMax.Add(new TimeSpan(0, 0, 0, 0, 200));

                                dataSet1.Tables["Log"].Rows.Add(rw);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        if (SpanMax > StartTime)
                        {
                            StartTime = SpanMax;
                        }

                        // Whenever the record count is a multiple of 200, pending UI messages are
                        // processed. This also holds while the count is still 0, so each line
                        // before the first record pumps messages.
                        if (MainWindow.RecordListDB.Count % 200 == 0)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(0);
                        }

                    }

                }
                catch (Exception ex)
                {

                }

                // The slider covers the last record's time plus one second, as after an .mpl load.
                if (TimerEditSlide.Maximum < SpanMax.TotalSeconds)
                {
                    TimerEditSlide.Maximum = (int)(SpanMax.TotalSeconds) + 1;
                }


                // Each known sender becomes an entry of the playback-target list.
                if (TargetListDB.Count > 0)
                {
                    bool CheckOwner = true;
                    foreach (var item in TargetListDB)
                    {
                        if (item.Key == MainWindow.MyUserID)
                        {
                            CheckOwner = true;
                        }
                        try
                        {
                            PlayTarget.Items.Add(item.Value);
                        }
                        catch (Exception EXCP2)
                        {
                        }
                    }
                    if (CheckOwner)
                    {
                        PlayTarget.Text = "";
                    }
                    else
                    {
                        PlayTarget.Text = PlayTarget.Items[0].ToString();
                    }
                }
                wkChkMsgID.Clear();

                // Same end state as after an .mpl load, with the menu enabled again.
                LoadingPanel.Visible = false;
                NowLoading = false;
                SoundTimeOfs.Enabled = false;
                SoundTimeOfsSlide.Enabled = false;
                cap_Play.Enabled = true;
                cap_Rec.Enabled = false;
                menuStrip1.Enabled = true;
                PlayingIndex = 0;
                Sended = -1;
                if (ProjectData.Rows.Count > 0)
                {
                    ProjectData.CurrentCell = ProjectData.Rows[0].Cells[0];
                }
                try
                {
                    ProjectData.FirstDisplayedScrollingRowIndex = 0;
                }
                catch
                {
                }


            }
        }


        //--------------------------------------------
        // GUI : プロジェクト|プロジェクトファイル|開始時間を設定
        //--------------------------------------------
        private void mnu_SetInTime_Click(object sender, EventArgs e)
        {
            // Wired to both the context-menu item and any click on the grid. It takes the selected
            // row's time as the new start position, updates TimerEdit, re-reads the sound offset,
            // moves the cursor to that row's record and seeks the media to row time plus offset.
            // Example: a row at 12 s with offset 60 s seeks the media to 72 s.
            try
            {
                System.Threading.Monitor.TryEnter(this.syncObject);
                if (ProjectData.CurrentRow != null)
                {
                    // Column 0 is the Time column, whose cell value CellValueNeeded supplies as a
                    // TimeSpan.
                    OffsetTime = (TimeSpan)ProjectData.CurrentRow.Cells[0].Value;

                    if (OffsetTime.TotalMilliseconds >= 0)
                        TimerEdit.Text = String.Format("+{0:00}{1:00}{2:00}{3:000}", OffsetTime.Hours, OffsetTime.Minutes, OffsetTime.Seconds, OffsetTime.Milliseconds);
                    else
                        TimerEdit.Text = String.Format("-{0:00}{1:00}{2:00}{3:000}", OffsetTime.Hours, OffsetTime.Minutes, OffsetTime.Seconds, OffsetTime.Milliseconds);
                }
                if (SoundTimeOfs.Text.Substring(0, 1) == "+" || SoundTimeOfs.Text.Substring(0, 1) == "-")
                {
                    DateTime.TryParseExact(SoundTimeOfs.Text.Substring(1, SoundTimeOfs.Text.Length - 1), "HH:mm:ss.fff"
                        , null, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowInnerWhite, out SoundOffset);
                }
                else
                {
                    DateTime.TryParseExact(TimerEdit.Text, "HH:mm:ss.fff"
                        , null, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowInnerWhite, out SoundOffset);
                }
                StartRealTime = ((System.DateTime.Now - OffsetTime) - SoundOffset);
                try
                {
                    if (ProjectData.CurrentRow != null && MainWindow.RecordListIdx.Count > 0)
                    {
                        // The row index maps to a record key by position in RecordListIdx's key
                        // order.
                        PlayingIndex = MainWindow.RecordListIdx.Keys.ToArray<int>()[ProjectData.CurrentRow.Index];
                    }
                    else
                    {
                        PlayingIndex = 0;
                    }
                    Sended = -1;
                    frm_MediaPlayer.Invoke(new Action(() =>
                    {
                        frm_MediaPlayer.axWindowsMediaPlayer1.Ctlcontrols.currentPosition = OffsetTime.TotalSeconds + SoundOffset.TimeOfDay.TotalSeconds;
                    }));
                }
                catch (Exception EXC1)
                {
                }
            }
            finally
            {
                // Releases the lock taken at the start of the handler.
                System.Threading.Monitor.Exit(this.syncObject);
            }


        }

        private void ChangeRunID(String CheckID)
        {
            // Re-registers the given ID through MainWindow.RegistMyData.
            MainWindow.RegistMyData(CheckID);
        }

        private void mnu_OpenSound_Click(object sender, EventArgs e)
        {
            // Loads a media file into the player window and measures its length to size both
            // sliders. It then leaves the media stopped and proposes a save name from the media
            // file name; for example, talk.mp4 gives talk.MPL.
            if (openSoundFile.ShowDialog() == DialogResult.OK)
            {

                frm_MediaPlayer.Invoke(new Action(() =>
                {
                    frm_MediaPlayer.axWindowsMediaPlayer1.close();
                    frm_MediaPlayer.axWindowsMediaPlayer1.settings.autoStart = true;
                    frm_MediaPlayer.axWindowsMediaPlayer1.URL = "file:///" + openSoundFile.FileName;
                    if (frm_MediaPlayer.IsHidden)
                    {
                        frm_MediaPlayer.Show(DockPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockBottom);
                    }
                    // Polls up to 200 times at 100 ms, about 20 s, pumping messages between polls
                    // so the player can change state. The first Transitioning state triggers one
                    // play(). On Playing, the duration sets both slider maxima in whole seconds: a
                    // duration call that throws leaves 10, and one that does not parse leaves 0.
                    int Tressy = 200;
                    bool Firster = true;
                    while (Tressy > 0)
                    {
                        if (frm_MediaPlayer.axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsTransitioning)
                        {
                            if (Firster)
                            {
                                frm_MediaPlayer.axWindowsMediaPlayer1.Ctlcontrols.play();
                                Firster = false;
                            }
                        }
                        if (frm_MediaPlayer.axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsPlaying)
                        {
                            double Temp = 10;
                            try
                            {
                                Double.TryParse(frm_MediaPlayer.axWindowsMediaPlayer1.currentMedia.getItemInfo("duration"), out Temp);
                            }
                            catch
                            {
                            }
                            TimerEditSlide.Maximum = (int)Temp;
                            SoundTimeOfsSlide.Maximum = (int)Temp;
                            break;
                        }
                        Tressy--;
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                    }
                    // Stopped whether or not the media reached Playing.
                    frm_MediaPlayer.axWindowsMediaPlayer1.Ctlcontrols.stop();
                }));



                String sTerm = System.IO.Path.GetFileNameWithoutExtension(openSoundFile.FileName) + ".MPL";
                saveLogFile.FileName = sTerm;
            }
        }


        private void SoundTimeOfs_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void TimerEditSlide_ValueChanged(object sender, EventArgs e)
        {
            // Turns the slider's whole seconds into TimerEdit text and OffsetTime, then moves the
            // cursor and the grid selection near that time.
            try
            {
                Monitor.TryEnter(syncObject);
                TimeSpan tim = new TimeSpan(0, 0, 0, TimerEditSlide.Value, 0);
                if (TimerEditSlide.Value >= 0)
                {
                    TimerEdit.Text = String.Format("+{0:00}{1:00}{2:00}{3:000}", tim.Hours, tim.Minutes, tim.Seconds, tim.Milliseconds);
                }
                else
                {
                    TimerEdit.Text = String.Format("-{0:00}{1:00}{2:00}{3:000}", tim.Hours, tim.Minutes, tim.Seconds, tim.Milliseconds);
                }
                OffsetTime = tim;

                //逐次順序再生
                for (int i = 1; (i + 1) < MainWindow.RecordListDB.Count; i++)
                {
                    // Scans from record 1 for the first record i+1 whose whole seconds exceed the
                    // slider; the cursor goes to i-1, and the grid row comes from RecordListTime
                    // for record i's time. Example: times 0, 2, 5 and 9 s with the slider at 4 s
                    // stop at record 2 (5 s), so PlayingIndex becomes 0 and the 2 s record's row
                    // is selected. With fewer than three records nothing moves.
                    if ((int)MainWindow.RecordListDB[i + 1].Time.TotalSeconds > tim.TotalSeconds)
                    {
                        PlayingIndex = i - 1;
                        Sended = -1;
                        int wkIdx = MainWindow.RecordListTime[MainWindow.RecordListDB[i].Time.TotalSeconds];
                        // The row index is clamped to the grid's range.
                        if (0 > wkIdx) wkIdx = 0;
                        if (ProjectData.Rows.Count <= wkIdx)
                        {
                            wkIdx = ProjectData.Rows.Count - 1;
                        }
                        ProjectData.Rows[wkIdx].Selected = true;
                        ProjectData.CurrentCell = ProjectData.Rows[wkIdx].Cells[ProjectData.CurrentCell.ColumnIndex];
                        if (ProjectData.FirstDisplayedCell != null)
                        {
                            try
                            {
                                ProjectData.FirstDisplayedCell = ProjectData.Rows[wkIdx].Cells[ProjectData.CurrentCell.ColumnIndex];
                            }
                            catch
                            {
                            }
                        }
                        break;
                    }
                }
            }
            finally
            {
                Monitor.Exit(syncObject);
            }

        }

        private void SoundTimeOfsSlide_ValueChanged(object sender, EventArgs e)
        {
            // Always written with a '+' sign; a slider value of 75 gives "+000115000", shown as
            // +00:01:15.000.
            TimeSpan tim = new TimeSpan(0, 0, 0, SoundTimeOfsSlide.Value, 0);
            SoundTimeOfs.Text = String.Format("+{0:00}{1:00}{2:00}{3:000}", tim.Hours, tim.Minutes, tim.Seconds, tim.Milliseconds);
        }

        private void ProjectData_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Rows map to records by position in RecordListIdx's key order, and the key array is
            // rebuilt for each cell. Rows outside the range get zero time and "*" placeholders.
            if ((e.RowIndex >= 0) && (ProjectData.RowCount > e.RowIndex))
            {
                Machan_MainWindow.MemoryData memData = MainWindow.RecordListIdx[MainWindow.RecordListIdx.Keys.ToArray<int>()[e.RowIndex]];
                if (e.ColumnIndex == (int)MainWndTag.md_Time)
                {
                    e.Value = memData.Time;
                }
                if (e.ColumnIndex == (int)MainWndTag.md_Raw)
                {
                    e.Value = memData.Raw;
                }
                if (e.ColumnIndex == (int)MainWndTag.md_InputName)
                {
                    e.Value = memData.InputName;
                }
                if (e.ColumnIndex == (int)MainWndTag.md_InputText)
                {
                    e.Value = memData.Text;
                }
            }
            else
            {
                if (e.ColumnIndex == (int)MainWndTag.md_Time)
                {
                    e.Value = TimeSpan.Zero;
                }
                if (e.ColumnIndex == (int)MainWndTag.md_Raw)
                {
                    e.Value = "";
                }
                if (e.ColumnIndex == (int)MainWndTag.md_InputName)
                {
                    e.Value = "*";
                }
                if (e.ColumnIndex == (int)MainWndTag.md_InputText)
                {
                    e.Value = "*";
                }
            }
        }

        private void ProjectData_CellErrorTextChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void ProjectData_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Acts only while stopped or paused: the clicked row's record becomes the cursor, and
            // the slider moves to its time, widening the range if needed. If the slider value
            // changes, TimerEditSlide_ValueChanged runs and may replace PlayingIndex with its own
            // choice. Failures, such as a header click with no records, are ignored.
            if (!TimeUpdate.Enabled)
            {
                try
                {
                    if (e.RowIndex >= 0)
                    {
                        PlayingIndex = MainWindow.RecordListIdx.Keys.ToArray<int>()[e.RowIndex];
                    }
                    else
                    {
                        PlayingIndex = 0;
                    }
                    Sended = -1;

                    if (TimerEditSlide.Maximum < (int)MainWindow.RecordListDB[PlayingIndex].Time.TotalSeconds)
                    {
                        TimerEditSlide.Maximum = (int)MainWindow.RecordListDB[PlayingIndex].Time.TotalSeconds;
                    }
                    TimerEditSlide.Value = (int)MainWindow.RecordListDB[PlayingIndex].Time.TotalSeconds;
                }
                catch (Exception ex)
                {

                }
            }
        }


        /// <summary>
        /// Worker thread body. It waits for sendDataEvent, then runs on the main window's thread
        /// through Invoke and passes each queued command to MainWindow.CommandRequest with 1 as the
        /// second argument, ignoring exceptions and pumping messages between commands. The event is
        /// reset once the queue is found empty, so the thread sleeps until the next enqueue.
        /// </summary>
        private void loop()
        {
            // 送信用の常駐スレッド（バックグラウンド）
            while (!abortSendDataThread)
            {
                // シグナリングオブジェクトの待機
                sendDataEvent.WaitOne();
                // A wake-up for shutdown exits before touching the UI.
                if (abortSendDataThread) { break; }
                JsonConverter jf = null;

                // Invoke blocks this thread until the queue has been drained on the UI thread.
                MainWindow.Invoke(new MethodInvoker(() =>
                {
                    while (sendDataList.Count > 0)
                    {
                        if (sendDataList.Count > 0)
                        {
                            sendDataList.TryDequeue(out jf);
                        }
                        if (sendDataList.Count == 0)
                        {
                            sendDataEvent.Reset();
                        }

                        //ここに投げ込む
                        try
                        {
                            MainWindow.CommandRequest(jf, 1);
                        }
                        catch (Exception ex)
                        {
                        }
                        Application.DoEvents();
                    }
                }));
                System.Threading.Thread.Sleep(1);
            }
        }

        private void mnu_DisplayClear_Click(object sender, EventArgs e)
        {
            // Clears the main window's log through its own handler, on its thread. If the option
            // is checked, it also queues an INPUT/DATA/MSG command to MSGWND whose text is "@clear
            // " followed by the trimmed remote-control password from the config window.
            MainWindow.Invoke(new MethodInvoker(() =>
            {
                MainWindow.mnu_Log_New_Click(null, null);
            }));
            if (mnu_ClearDispOtherMachine.Checked)
            {
                JsonConverter mData = new JsonConverter();
                mData.Item["Method"] = "INPUT";
                mData.Item["Mode"] = "DATA";
                mData.Item["Action"] = "MSG";
                mData.Item["Target"] = "MSGWND";
                mData.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                mData.Item["SenderID"] = MainWindow.MyUserID;
                mData.Item["MsgID"] = Guid.NewGuid().ToString();
                mData.Item["MsgTxt"] = "@clear " + frm_ConfigWnd.RemoteControlPassword.Text.Trim();
                MainCommand_Invoke(mData);
            }
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        private void menuStrip1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the menu bar toggles every item between image-only and
            // image-with-text, using the first item's current style to decide.
            if (menuStrip1.Items[0].DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
            {
                foreach (ToolStripItem item in menuStrip1.Items)
                {
                    item.DisplayStyle = ToolStripItemDisplayStyle.Image;
                }
            }
            else
            {
                foreach (ToolStripItem item in menuStrip1.Items)
                {
                    item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                }
            }

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void mnu_MediaClose_Click(object sender, EventArgs e)
        {
            // Closes the media in the player window, ending the link between playback and media.
            frm_MediaPlayer.Invoke(new Action(() =>
                {
                    frm_MediaPlayer.axWindowsMediaPlayer1.close();
                }));
        }

        private void ProjectData_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }
        private void textBox2_DoubleClick(object sender, EventArgs e)
        {
            // The counter never resets, so from the fifth double-click onward the hidden
            // playback-target menu stays enabled and visible.
            ClickCounter++;
            if (ClickCounter >= 5)
            {
                mnu_PlaybackTarget.Enabled = true;
                mnu_PlaybackTarget.Visible = true;
            }
        }

        public void CloseStatuChange(Boolean State)
        {
            // Shows or hides the close item on the menu bar.
            this.mnu_WindowClose.Visible = State;
        }

        /// <summary>
        /// P/Invoke declaration of the Win32 SendMessage function from user32.
        /// </summary>
        internal static class NativeMethods
        {
            [System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "SendMessage")]
            public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        }
    }
}
