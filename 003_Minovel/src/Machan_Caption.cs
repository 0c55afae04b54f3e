/*
 * Drives a dockable caption controller. It loads timed caption lines from an oxk project (plain
 * XML or a decrypted stream) or from a saved package into the SSCData table that the ProjectData
 * grid is bound to, and sends them out as JSON commands through MainWindow.CommandRequest. The
 * TimeUpdate timer turns wall-clock time minus StartRealTime plus OffsetTime into a playback
 * position and shows it in TimerEdit. When that position enters or leaves the current row's
 * start/end window, the timer sends a DIRECT line or a DEL/blank and steps the cursor down. Manual
 * actions (send line, blank line, scroll out, step back, scene jump) share SendedFlag and
 * SendingID with the timer, so a later DEL names the last DIRECT message. After a load, a second
 * timer, MakeHTMLData, renders each row's caption HTML into a bitmap one row per tick and then
 * swaps the text column for the image column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.ServiceModel;

namespace Minovel
{
    /// <summary>
    /// A user close only hides this window (see FormClosing), so the same instance keeps its loaded
    /// project and clock state when it is shown again.
    /// </summary>
    public class Machan_Caption : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        private enum MainWndTag
        {
            md_TimeSt = 1,
            md_TimeEd = 2,
            md_Text = 3,
            md_Data = 7,
            md_Image = 8
        }

        /// <summary>
        /// Holds the one user32 import. MakeHTMLData_Tick passes it the off-screen WebBrowser's
        /// handle and a bitmap's device context.
        /// </summary>
        internal static class NativeMethods
        {
            [DllImport("USER32.dll", EntryPoint = "SendMessage", CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        }
        /// <summary>
        /// MsgID of the last DIRECT line sent. DEL commands reuse it so they target that message,
        /// TIMER reports carry it, and Stop resets it to empty.
        /// </summary>
        string SendingID = "";
        /// <summary>
        /// Current grid font. Setting_Load reapplies it from settings, Setting_Save writes it back,
        /// and MakeHTMLData_Tick passes its Size into each row's HTML.
        /// </summary>
        private Font i_Font = Minovel.Properties.Settings.Default.Font_RespeakWnd;
        /// <summary>
        /// Row back and fore colours, persisted by Setting_Save and reapplied by Setting_Load the
        /// same way as the font.
        /// </summary>
        private Color i_BackColor = Color.White;
        private Color i_ForeColor = Color.Black;

        /// <summary>
        /// True while the current row's line counts as on air. It is set after a DIRECT send and
        /// cleared when the row's end passes, by Stop, or before a DEL. The timer sends at most one
        /// DIRECT per row while it stays true.
        /// </summary>
        private bool SendedFlag = false;
        /// <summary>
        /// Whole second of the position last reported in a TIMER command. The cast truncates toward
        /// zero, so -0.5 s and 0.4 s both give 0 and only one TIMER goes out across them.
        /// </summary>
        private int SendedTime = 0;

        /// <summary>
        /// Index of the next grid row that MakeHTMLData_Tick renders. LoadOxk and a confirmed font
        /// change set it to 0, and so does the finished branch after the last row.
        /// </summary>
        private int makeImagePos = 0;
        /// <summary>
        /// HTML template read from subtitle.html under OxkRoot_Path on each LoadOxk; it is empty if
        /// that read fails. It is passed to makeHTML for every row.
        /// </summary>
        private string BaseHTMLData = "";
        /// <summary>
        /// Re-entry guard for ProjectData_CellEnter, so a CellEnter raised while one is being
        /// handled returns at once.
        /// </summary>
        private bool NowCursorUpdating = false;
        /// <summary>
        /// Owner window. It supplies the user IDs, the oxk root path, the log and CommandRequest,
        /// through which every JSON command in this class is sent.
        /// </summary>
        private readonly Machan_MainWindow MainWindow;
        private readonly Machan_Playback PlayBackWnd;
        private System.Data.DataTable TimeCode;
        private System.Data.DataTable SubLineData;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataColumn dataColumn11;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn13;
        private System.Data.DataTable GuideLineData;
        private System.Data.DataColumn dataColumn14;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn16;
        private System.Data.DataColumn dataColumn17;
        private System.Data.DataColumn dataColumn18;
        private System.Data.DataColumn dataColumn19;
        private System.Data.DataColumn dataColumn20;
        private System.Data.DataColumn dataColumn21;
        private System.Data.DataColumn dataColumn22;
        /// <summary>
        /// Its filter offers .oxk and .oxc files; LoadOxk picks plain XML or decryption from the
        /// path alone.
        /// </summary>
        private OpenFileDialog openOxkFile;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_ProjectFile;
        private System.Windows.Forms.ToolStripMenuItem mnu_OpenOxk;
        /// <summary>
        /// Receives the raw oxk XML. Its SubLineData table (Start/End as double seconds, Title,
        /// Text, Alignment, Arrangement, Comment) is copied row by row into dataSet1.
        /// </summary>
        private System.Data.DataSet dataSet_Oxk;
        /// <summary>
        /// Holds the SSCData table the grid is bound to; package save and load write and read this
        /// set as XML.
        /// </summary>
        private DataSet dataSet1;
        private DataTable dataTable1;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        private DataColumn dataColumn23;
        private DataColumn dataColumn24;

        private DataTable dataTable2;
        private DataColumn dataColumn25;
        private DataColumn dataColumn26;
        private DataColumn dataColumn27;

        private BindingSource programBindingSource;
        private Panel panel1;

        /// <summary>
        /// Shows and edits the playback position. The mask is a sign followed by HH:mm:ss.fff, e.g.
        /// +00:01:05.250, and the box is disabled while TimeUpdate runs.
        /// </summary>
        public MaskedTextBox TimerEdit;
        /// <summary>
        /// Time of day, as ticks since midnight, when Start was pressed. Each tick computes
        /// position = now - StartRealTime + OffsetTime.
        /// </summary>
        private TimeSpan StartRealTime;
        /// <summary>
        /// Position at the moment of Start, parsed from TimerEdit. The ±0.5 buttons nudge it by 500
        /// ms, which shifts the running position at once.
        /// </summary>
        private TimeSpan OffsetTime;
        private IContainer components;
        private BindingSource bindingSource1;
        /// <summary>
        /// Playback clock whose Tick does all timed sending. Start enables it; Stop and Pause
        /// disable it.
        /// </summary>
        private System.Windows.Forms.Timer TimeUpdate;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnu_ProjectClear;
        private ToolStripMenuItem mnu_Option;
        /// <summary>
        /// When checked, passing a row's end time sends DEL for the last message instead of a blank
        /// DIRECT line.
        /// </summary>
        private ToolStripMenuItem mnu_DelAtTimeUP;
        private DataColumn dataColumn28;
        /// <summary>
        /// When checked, Start ignores TimerEdit. StartRealTime and OffsetTime become zero, so the
        /// position equals the time of day.
        /// </summary>
        private ToolStripMenuItem CountFromRTC;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem mnu_FontDlg;
        private ToolStripMenuItem mnu_BackDlg;
        private ToolStripMenuItem mnu_ForeDlg;
        private ColorDialog colorDialog1;
        private FontDialog fontDialog1;
        private ImageList imageList1;
        private DataColumn dataColumn29;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem mnu_SetInTime;
        /// <summary>
        /// The code reads cells by index, following the column order set in InitializeComponent: 1
        /// StartTime, 2 EndTime, 3 Text, 7 oxk_data, 8 SendImage.
        /// </summary>
        public DataGridView ProjectData;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem mnu_SendLine;
        private ToolStripMenuItem mnu_Send1Line;
        private ToolStripMenuItem mnu_Scrollout;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        /// <summary>
        /// Shown over the grid only while LoadOxk runs.
        /// </summary>
        private Panel LoadingPanel;
        private Label label1;
        private ToolStripMenuItem mnu_WindowClose;
        private ToolStripMenuItem mnu_BackCursor;
        private DataGridViewImageColumn dataGridViewImageColumn2;
        private DataGridViewImageColumn dataGridViewImageColumn3;
        private ToolStripMenuItem mnu_Load_IPtalkSlide;
        private OpenFileDialog openSL1File;
        private DataGridViewImageColumn dataGridViewImageColumn4;
        /// <summary>
        /// Renders one row image per tick. Each tick disables it first and re-enables it at the
        /// end, so ticks never overlap.
        /// </summary>
        private System.Windows.Forms.Timer MakeHTMLData;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem mnu_HideTimeLine;
        private DataGridViewImageColumn dataGridViewImageColumn5;
        private ToolStripMenuItem mnu_OpenSound;
        private DataGridViewImageColumn dataGridViewImageColumn6;
        private OpenFileDialog openSoundFile;
        /// <summary>
        /// Lists JumpTag entries of the form NNNNN:Title-Comment, where NNNNN is the 1-based row
        /// number; choosing one jumps the grid there.
        /// </summary>
        private ComboBox SceneSelect;
        private Label label2;
        private ToolStripMenuItem mnu_SavePackage;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem mnu_LoadPackage;
        private ToolStripSeparator toolStripMenuItem6;
        private OpenFileDialog openPackageFile;
        private DataColumn dataColumn30;
        private SaveFileDialog savePackageFile;
        private ToolStripMenuItem timeOfs_m5;
        private ToolStripMenuItem cap_Start;
        private ToolStripMenuItem time_Ofs_p5;
        private ToolStripMenuItem cap_Pause;
        private ToolStripMenuItem cap_Stop;
        private StatusStrip statusStrip1;
        /// <summary>
        /// Shows image generation progress as current/total and then a finished message.
        /// </summary>
        private ToolStripStatusLabel StatusLabel;
        private DataGridViewTextBoxColumn iDDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn startTimeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn endTimeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn textDataGridViewTextBoxColumn;
        private DataGridViewCheckBoxColumn enabledDataGridViewCheckBoxColumn;
        private DataGridViewTextBoxColumn msgTypeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn waveDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn oxk_data;
        private DataGridViewImageColumn SendImage;
        private DataGridViewTextBoxColumn JumpTag;
        /// <summary>
        /// When checked, LoadOxk and font changes skip image generation, and the text column stays
        /// visible.
        /// </summary>
        private ToolStripMenuItem mnu_NomakePict;

        /// <summary>
        /// LoadOxk sets this to false after a successful ReadXml.
        /// </summary>
        public bool AllowDataSave = true;

        /// <summary>
        /// Both window arguments are dereferenced later without checks, by the UDP sends and by
        /// every command, so they must not be null.
        /// </summary>
        public Machan_Caption(Machan_MainWindow tMainWindow, Machan_Playback tPlayBackWnd)
        {
            InitializeComponent();
            this.MainWindow = tMainWindow;
            this.PlayBackWnd = tPlayBackWnd;
            // DoubleBuffered is protected on DataGridView, so it is set through reflection; the
            // grid repaints on every cursor step the timer makes.
            var dgvType = typeof(DataGridView);
            var propertyInfo = dgvType.GetProperty("DoubleBuffered",System.Reflection.BindingFlags.Instance |System.Reflection.BindingFlags.NonPublic);
            propertyInfo.SetValue(this.ProjectData, true, null);
        }
        /// <summary>
        /// Only a user close is cancelled and turned into Hide; other close reasons let the form
        /// close normally.
        /// </summary>
        private void Machan_Caption_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// Starts the clock and the linked player. The starting position comes from TimerEdit: a
        /// leading '+' or '-' gives the sign and the rest parses as HH:mm:ss.fff, so
        /// "-00:00:02.000" gives an OffsetTime of -2 s.
        /// </summary>
        private void cap_Start_Click(object sender, EventArgs e)
        {
            DateTime dateTime = System.DateTime.Now;
            // Only the time of day is kept, with days set to 0, so StartRealTime counts ticks
            // since midnight; the tick builds its "now" the same way.
            TimeSpan tem_TimeSpan = new TimeSpan(0,
                            dateTime.Hour,
                            dateTime.Minute,
                            dateTime.Second,
                            dateTime.Millisecond);
            StartRealTime = new TimeSpan(tem_TimeSpan.Ticks);

            DateTime tp;
            // If TryParseExact fails, tp stays default(DateTime), whose TimeOfDay is zero, so an
            // unreadable field starts the clock from 0.
            if ((TimerEdit.Text.Substring(0, 1) == "+") || (TimerEdit.Text.Substring(0, 1) == "-"))
            {
                DateTime.TryParseExact(TimerEdit.Text.Substring(1, TimerEdit.Text.Length - 1), "HH:mm:ss.fff", null, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowInnerWhite, out tp);
                if (TimerEdit.Text.Substring(0, 1) == "-")
                {
                    OffsetTime = tp.TimeOfDay.Negate();
                }
                else
                {
                    OffsetTime = tp.TimeOfDay;
                }
            }
            else
            {
                DateTime.TryParseExact(TimerEdit.Text, "HH:mm:ss.fff", null, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowInnerWhite, out tp);
                OffsetTime = tp.TimeOfDay;
            }
            // The player gets tp's unsigned seconds, e.g. 65.25 for 00:01:05.250; the sign only
            // affects OffsetTime.
            var str = tp.TimeOfDay.TotalSeconds.ToString();
             // SETPOS is sent before PLAY, so the player is positioned first. PLAY carries this
             // window's handle as a decimal number.
             PlayBackWnd.UDPs.Transmit("127.0.0.1", PlayBackWnd.UDPs.Port - 1, "CMD" + "\n" + "SETPOS" + "\n" + str + "\n", false, false);
            PlayBackWnd.UDPs.Transmit("127.0.0.1", PlayBackWnd.UDPs.Port - 1, "CMD" + "\n" + "PLAY" + "\n" + this.Handle.ToInt32().ToString() + "\n", false, false);
            // Here the cursor is walked past every row whose start and end are already behind the
            // current time. It stops at the first row not yet ended, or at the last row.
            if (CountFromRTC.Checked)
            {
                TimeSpan tim = new TimeSpan(tem_TimeSpan.Ticks);
                StartRealTime = new TimeSpan(0);
                OffsetTime = new TimeSpan(0);
                if (ProjectData.CurrentRow != null)
                {
                    int Index = ProjectData.CurrentRow.Index;
                    while (Index + 1 < ProjectData.Rows.Count)
                    {
                        TimeSpan StartTime = (TimeSpan)ProjectData.CurrentRow.Cells[1].Value;
                        TimeSpan EndTime = (TimeSpan)ProjectData.CurrentRow.Cells[2].Value;
                        // Example: at 10:00:05, rows ending at 10:00:00 and 10:00:03 are skipped,
                        // and a row ending at 10:00:08 stops the walk.
                        if (tim.TotalSeconds >= StartTime.TotalSeconds && tim.TotalSeconds >= EndTime.TotalSeconds)
                        {
                            Index = ProjectData.CurrentRow.Index;
                            if (Index + 1 < ProjectData.Rows.Count)
                            {
                                ProjectData.CurrentCell = ProjectData.Rows[Index + 1].Cells[ProjectData.CurrentCell.ColumnIndex];
                            }
                        }else
                        {
                            break;
                        }
                    }
                }

            }
            // TimerEdit is locked while the tick writes into it; Pause and Stop unlock it.
            TimerEdit.Enabled = false;
            TimeUpdate.Enabled = true;
        }
        /// <summary>
        /// Clears the on-air state (SendedFlag false, SendingID empty), so the next Start sends the
        /// current row afresh. It resets TimerEdit to +00:00:00.000 and tells the player STOP; no
        /// DEL is sent.
        /// </summary>
        private void cap_Stop_Click(object sender, EventArgs e)
        {
            TimerEdit.Enabled = true;
            TimeUpdate.Enabled = false;
            SendedFlag = false;
            this.SendingID = "";

            TimerEdit.Text = "+" + String.Format("{0:00}{1:00}{2:00}{3:000}",
                                00, 00, 00, 0);
            string oxk_data = "";
            PlayBackWnd.UDPs.Transmit("127.0.0.1", PlayBackWnd.UDPs.Port - 1, "CMD" + "\n" + "STOP" + "\n" + oxk_data + "\n", false, false);
        }
        /// <summary>
        /// Works as a toggle. When TimerEdit is enabled, the clock is stopped and the call resumes
        /// through cap_Start_Click, which reparses the position the tick last wrote. SendedFlag and
        /// SendingID are kept, so the line on air is not resent on resume.
        /// </summary>
        private void cap_Pause_Click(object sender, EventArgs e)
        {
            if(TimerEdit.Enabled == true)
            {
                cap_Start_Click(sender, e);
                return;
            }
            TimerEdit.Enabled = true;
            TimeUpdate.Enabled = false;
            string oxk_data = "";
            PlayBackWnd.UDPs.Transmit("127.0.0.1", PlayBackWnd.UDPs.Port - 1, "CMD" + "\n" + "STOP" + "\n" + oxk_data + "\n", false, false);
        }

        /// <summary>
        /// Each dialog handler is called with a null sender, which skips the dialog and only
        /// applies the stored value. A failure such as a missing setting is swallowed and leaves
        /// the remaining settings unapplied.
        /// </summary>
        public void Setting_Load()
        {
            try
            {
                i_BackColor = Minovel.Properties.Settings.Default.BackColor_RespeakWnd;
                colorDialog1.Color = i_BackColor;
                mnu_BackDlg_Click(null, null);

                i_ForeColor = Minovel.Properties.Settings.Default.ForeColor_RespeakWnd;
                colorDialog1.Color = i_ForeColor;
                mnu_ForeDlg_Click(null, null);

                i_Font = Minovel.Properties.Settings.Default.Font_RespeakWnd;
                fontDialog1.Font = i_Font;
                mnu_FontDlg_Click(null, null);

                // mnu_HideTimeLine_Click flips Checked, so it is preset to the inverse. After the
                // call, Checked equals the stored value and the columns match it.
                mnu_HideTimeLine.Checked = !Minovel.Properties.Settings.Default.mnu_HideTimeLine_CaptionWnd;
                mnu_HideTimeLine_Click(null, null);

                mnu_NomakePict.Checked = Minovel.Properties.Settings.Default.mnu_NomakePict_CaptionWnd;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the current values into Settings.Default; it does not call Save on the settings
        /// object.
        /// </summary>
        public void Setting_Save()
        {
            Minovel.Properties.Settings.Default.BackColor_RespeakWnd = this.i_BackColor;
            Minovel.Properties.Settings.Default.ForeColor_RespeakWnd = this.i_ForeColor;
            Minovel.Properties.Settings.Default.Font_RespeakWnd = this.i_Font;

            Minovel.Properties.Settings.Default.mnu_HideTimeLine_CaptionWnd = this.mnu_HideTimeLine.Checked;
            Minovel.Properties.Settings.Default.mnu_NomakePict_CaptionWnd = this.mnu_NomakePict.Checked;
         }

        /// <summary>
        /// The position is recomputed from the wall clock on each tick rather than by adding the
        /// interval, so late ticks don't drift. A TIMER command goes out when the whole second
        /// changes. Then the current row is checked: entering [Start, End) sends one DIRECT line,
        /// and passing End sends DEL or a blank line and steps to the next row.
        /// </summary>
        void TimeUpdate_Tick(object sender, EventArgs e)
        {
            TimeSpan tim;
            DateTime dateTime = System.DateTime.Now;
            TimeSpan tem_TimeSpan = new TimeSpan(0,
                            dateTime.Hour,
                            dateTime.Minute,
                            dateTime.Second,
                            dateTime.Millisecond);
            // Midnight wrap. If "now" is smaller than the start, the start moves back 24 h. E.g.
            // started at 23:59:50, at 00:00:05 the start becomes -10 s and the position is 15 s
            // plus the offset.
            if (new TimeSpan(tem_TimeSpan.Ticks) < StartRealTime)
                StartRealTime = StartRealTime.Add(new TimeSpan(0, -24, 0, 0, 0));
            tim = new TimeSpan(tem_TimeSpan.Ticks) - StartRealTime + OffsetTime;
            
            // A position below zero, from a negative offset, is shown with '-' in front.
            if (tim.TotalMilliseconds >= 0)
            {               
                TimerEdit.Text = "+" + string.Format("{0:00}{1:00}{2:00}{3:000}",
                    tim.Hours, tim.Minutes, tim.Seconds, tim.Milliseconds);
            }else
            {
                TimerEdit.Text = "-" + String.Format("{0:00}{1:00}{2:00}{3:000}",
                    tim.Hours, tim.Minutes, tim.Seconds, tim.Milliseconds);
            }
            // Time carries fractional seconds while the check uses whole seconds. MsgID ties the
            // report to the line on air and is empty after Stop.
            if (SendedTime != (int)tim.TotalSeconds)
            {
                SendedTime = (int)tim.TotalSeconds;
                TelvaNia.JsonConverter jsn = new TelvaNia.JsonConverter();
                jsn.Item["Method"] = "INPUT";
                jsn.Item["Mode"] = "DATA";
                jsn.Item["Action"] = "TIMER";
                jsn.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                jsn.Item["SenderID"] = MainWindow.MyUserID;
                jsn.Item["MsgID"] = SendingID;
                jsn.Item["Time"] = tim.TotalSeconds;
                jsn.Item["Offset"] = "0";
                jsn.Item["CR"] = "RETURN";
                MainCommand_Invoke(jsn);
            }
            {
                // With no current row, e.g. an empty grid, only the clock and the TIMER reports
                // run.
                if (ProjectData.CurrentRow == null) return;
                TimeSpan StartTime = (TimeSpan)ProjectData.CurrentRow.Cells[1].Value;
                TimeSpan EndTime = (TimeSpan)ProjectData.CurrentRow.Cells[2].Value;

                // Start is inclusive and End exclusive: at exactly End the row counts as finished.
                if (tim.TotalSeconds >= StartTime.TotalSeconds)
                {
                    if (tim.TotalSeconds < EndTime.TotalSeconds)
                    {
                        if (SendedFlag == false)
                        {
                            try
                            {
                                // A new GUID per DIRECT line becomes SendingID, so a later DEL
                                // names exactly this message. Any exception is swallowed, yet
                                // SendedFlag is still set, so a failing row is not retried on
                                // every tick.
                                this.SendingID = Guid.NewGuid().ToString();
                                TelvaNia.JsonConverter jsn = new TelvaNia.JsonConverter();
                                jsn.Item["Method"]= "INPUT";
                                jsn.Item["Mode"] = "DATA";
                                jsn.Item["Action"] = "DIRECT";
                                jsn.Item["AuthorID"] = MainWindow.MyUserID;
                                jsn.Item["SenderID"] = MainWindow.MyUserID;
                                jsn.Item["MsgID"] = SendingID;
                                jsn.Item["oxk"] = (string)ProjectData.CurrentRow.Cells[7].Value;
                                jsn.Item["MsgTxt"] = (string)ProjectData.CurrentRow.Cells[3].Value;
                                jsn.Item["CR"] = "RETURN";
                                MainCommand_Invoke(jsn);
                            }
                            catch
                            {
                            }
                            SendedFlag = true;
                        }
                    }
                    else
                    {
                        // Only a row that was actually sent gets a DEL or a blank line; the step
                        // to the next row below happens either way.
                        if (SendedFlag == true)
                        {
                            SendedFlag = false;
                            if (mnu_DelAtTimeUP.Checked)
                            {
                                TelvaNia.JsonConverter jsn = new TelvaNia.JsonConverter();
                                jsn.Item["Method"] = "INPUT";
                                jsn.Item["Mode"] = "DATA";
                                jsn.Item["Action"] = "DEL";
                                jsn.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                                jsn.Item["SenderID"] = MainWindow.MyUserID;
                                jsn.Item["MsgID"] = SendingID;
                                jsn.Item["oxk"] = (string)ProjectData.CurrentRow.Cells[7].Value;
                                jsn.Item["MsgTxt"] = (string)ProjectData.CurrentRow.Cells[3].Value;
                                jsn.Item["CR"] = "RETURN";
                                MainCommand_Invoke(jsn);
                            }
                            else
                            {
                                // Without the DEL option, an empty DIRECT line under a new GUID is
                                // sent instead.
                                this.SendingID = Guid.NewGuid().ToString();
                                TelvaNia.JsonConverter jsn = new TelvaNia.JsonConverter();
                                jsn.Item["Method"] = "INPUT";
                                jsn.Item["Mode"] = "DATA";
                                jsn.Item["Action"] = "DIRECT";
                                jsn.Item["AuthorID"] = MainWindow.MyUserID;
                                jsn.Item["SenderID"] = MainWindow.MyUserID;
                                jsn.Item["MsgID"] = SendingID;
                                jsn.Item["MsgTxt"] = "";
                                jsn.Item["CR"] = "RETURN";
                                MainCommand_Invoke(jsn);
                            }
                        }
                        // Moves one row per tick and keeps the column. Setting CurrentCell raises
                        // CellEnter, which sends a MONITOR for the new row. On the last row the
                        // cursor stays put, and later ticks send nothing because SendedFlag is
                        // false.
                        int Index = ProjectData.CurrentRow.Index;
                        if (Index + 1 < ProjectData.Rows.Count)
                        {
                            ProjectData.CurrentCell = ProjectData.Rows[Index + 1].Cells[ProjectData.CurrentCell.ColumnIndex];
                            // Scrolls the view by one row with the cursor, so the current row
                            // keeps its place on screen.
                            if (ProjectData.FirstDisplayedCell != null) ProjectData.FirstDisplayedCell = ProjectData.Rows[ProjectData.FirstDisplayedCell.RowIndex + 1].Cells[ProjectData.CurrentCell.ColumnIndex];

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every JSON command in this window passes through here to MainWindow.CommandRequest, with
        /// 1 as the second argument.
        /// </summary>
        private void MainCommand_Invoke(TelvaNia.JsonConverter Command)
        {
            MainWindow.CommandRequest(Command, 1);
        }

        /// <summary>
        /// Replaces the whole project with one file. The wait cursor and loading panel are reset in
        /// finally, but a read error on a plain XML file still propagates to the caller.
        /// </summary>
        public void LoadOxk(string Filename)
        {
            this.Cursor = Cursors.WaitCursor;
            LoadingPanel.Visible = true;
            try
            {
                // The template is read before the data; a missing file gives an empty template,
                // not an error.
                var sr = new StreamReader(MainWindow.OxkRoot_Path + "\\subtitle.html");
                BaseHTMLData = sr.ReadToEnd();
                sr.Close();
            }
            catch
            {
                BaseHTMLData = "";
            }
            try
            {
                // All views of the previous project are emptied first, so its rows, images and
                // scene entries don't mix with the new file's.
                imageList1.Images.Clear();
                dataSet1.Tables[0].Clear();
                SceneSelect.Items.Clear();
                dataSet_Oxk.Clear();
                try
                {
                    // BeginLoadData suspends notifications, index upkeep and constraints during
                    // ReadXml; the finally makes sure EndLoadData runs even if reading throws.
                    foreach (DataTable t in dataSet_Oxk.Tables)
                    {
                        t.BeginLoadData();
                    }

                    // ".oxk" is matched anywhere after the first character of the lower-cased
                    // path, e.g. "a.oxk" or "a.oxk.bak"; every other path goes through the
                    // decryptor.
                    if (Filename.ToLower().IndexOf(".oxk") > 0)
                    {
                        dataSet_Oxk.ReadXml(Filename, System.Data.XmlReadMode.Auto);
                        AllowDataSave = false;
                    }else
                    {
                        try
                        {
                            // If decryption or reading throws, the empty catch leaves the tables
                            // empty and AllowDataSave unchanged.
                            using (Stream s = Masc.OxcDecryptor.Decryptor.Decrypt(Filename, "OXC_DECRYPT_KEY_PLACEHOLDER"))
                            {
                                dataSet_Oxk.ReadXml(s, System.Data.XmlReadMode.Auto);
                                AllowDataSave = false;
                            }
                        }catch{}
                    }

                }
                finally
                {
                    foreach(DataTable t in dataSet_Oxk.Tables)
                    {
                        t.EndLoadData();
                    }
                }

                // Until images exist, the text column fills the width and the image column is
                // hidden; MakeHTMLData_Tick swaps them when it finishes.
                ProjectData.Columns[3].Visible = true;
                ProjectData.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                ProjectData.Columns[8].Visible = false;
                ProjectData.Columns[8].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;


                // Converts each SubLineData row: Start/End seconds become TimeSpans, HTML text
                // becomes plain text, and the layout fields become a JSON string kept in oxk_data
                // for sending and rendering.
                for (int i = 0; i < dataSet_Oxk.Tables["SubLineData"].Rows.Count; i++)
                {
                    DataRow cur = dataSet1.Tables["SSCData"].NewRow();
                    TimeSpan tmStart = new TimeSpan();
                    TimeSpan tmEnd = new TimeSpan();

                    // A DBNull Start or End is written back as 0.0 in dataSet_Oxk itself, so the
                    // double casts below succeed.
                    if (dataSet_Oxk.Tables["SubLineData"].Rows[i]["Start"].GetType().ToString() == "System.DBNull")
                    {
                        dataSet_Oxk.Tables["SubLineData"].Rows[i]["Start"] = 0.0;
                    }
                    if (dataSet_Oxk.Tables["SubLineData"].Rows[i]["End"].GetType().ToString() == "System.DBNull")
                    {
                        dataSet_Oxk.Tables["SubLineData"].Rows[i]["End"] = 0.0;
                    }

                    // NaN or infinite seconds leave the TimeSpan at zero; TimeSpan.FromSeconds
                    // throws on NaN and overflows on infinity.
                    if (!Double.IsNaN((double)dataSet_Oxk.Tables["SubLineData"].Rows[i]["Start"]) && !Double.IsInfinity((double)dataSet_Oxk.Tables["SubLineData"].Rows[i]["Start"]))
                    {
                        tmStart = TimeSpan.FromSeconds((double)dataSet_Oxk.Tables["SubLineData"].Rows[i]["Start"]);
                    }
                    if (!Double.IsNaN((double)dataSet_Oxk.Tables["SubLineData"].Rows[i]["End"]) && !Double.IsInfinity((double)dataSet_Oxk.Tables["SubLineData"].Rows[i]["End"]))
                    {
                        tmEnd = TimeSpan.FromSeconds((double)dataSet_Oxk.Tables["SubLineData"].Rows[i]["End"]);
                    }

                    // A DBNull Title or Comment makes this cast throw, which leaves LoadOxk
                    // through its finally.
                    string SceneTitle = (string)dataSet_Oxk.Tables["SubLineData"].Rows[i]["Title"];
                    string SceneComment = (string)dataSet_Oxk.Tables["SubLineData"].Rows[i]["Comment"];
                    string JumpTag = "";

                    // Rows with a title or comment become scene targets. E.g. the 12th row, titled
                    // "Opening" with comment "A", gives "00012:Opening-A", and SceneSelect parses
                    // the 12 back.
                    if (String.IsNullOrEmpty(SceneTitle) == false || String.IsNullOrEmpty(SceneComment) == false)
                    {
                        JumpTag = string.Format("{0:00000}:{1}-{2}", i+1, SceneTitle, SceneComment);
                        SceneSelect.Items.Add(JumpTag);
                    }

                    // The grid shows plain text converted from the row's HTML; the original HTML
                    // goes into oxk_data.
                    string TextData = UDTalk.OxkConverter.makeHTMLtoText((string)dataSet_Oxk.Tables["SubLineData"].Rows[i]["Text"]);
                    var cl = new Dictionary<string, object>();
                    // s and e stay 0.0 when parsing their string form fails.
                    double s = 0.0;
                    double e = 0.0;
                    try { 
                        Double.TryParse(dataSet_Oxk.Tables["SubLineData"].Rows[i]["Start"].ToString(), out s);
                    } catch {}
                    try
                    {
                        Double.TryParse(dataSet_Oxk.Tables["SubLineData"].Rows[i]["End"].ToString(), out e);
                    }
                    catch { }
                    cl["Start"] = s;
                    cl["End"] = e;
                    cl["Alignment"] = dataSet_Oxk.Tables["SubLineData"].Rows[i]["Alignment"].ToString();
                    cl["Arrangement"] = dataSet_Oxk.Tables["SubLineData"].Rows[i]["Arrangement"].ToString();
                    cl["Text"] = dataSet_Oxk.Tables["SubLineData"].Rows[i]["Text"].ToString();
                    // This JSON (Start, End, Alignment, Arrangement, Text) is the row's oxk_data.
                    // The send paths load it back with DivideTransact_Message and may override
                    // Start and End.
                    string TextOXK = Newtonsoft.Json.JsonConvert.SerializeObject(cl);

                    cur["ID"] = dataSet_Oxk.Tables["SubLineData"].Rows[i]["Title"];
                    cur["msgType"] = "Caption";
                    cur["StartTime"] = tmStart;
                    cur["EndTime"] = tmEnd;
                    cur["Text"] = TextData;
                    cur["Enabled"] = true;
                    cur["Wave"] = "";
                    cur["oxk_data"] = TextOXK;
                    cur["JumpTag"] = JumpTag;
                    this.dataSet1.Tables["SSCData"].Rows.Add(cur);
                    // Selection is set as soon as the first row exists in the bound grid.
                    if (i == 0)
                    {
                        ProjectData.Rows[0].Selected = true;
                        if (ProjectData.CurrentCell == null) ProjectData.CurrentCell = ProjectData.Rows[0].Cells[3]; // .NET sets it on binding; Mono does not
                    }

                }
            }
            finally
            {
                this.Cursor =  Cursors.Default;
                LoadingPanel.Visible = false;
            }
            // Rendering restarts from the first row after every load unless image generation is
            // turned off.
            makeImagePos = 0;
            if (mnu_NomakePict.Checked == false)
            {
                MakeHTMLData.Enabled = true;
            }
        }

        /// <summary>
        /// Renders one row per tick. It loads the row's oxk_data, builds HTML with the font size
        /// and a 397-pixel width, loads it into a fresh off-screen WebBrowser, waits for it to
        /// finish, and stores a 397x96 bitmap of it in the SendImage cell.
        /// </summary>
        private void MakeHTMLData_Tick(object sender, EventArgs e)
        {
            // Disabled first so that no further tick fires while Application.DoEvents below pumps
            // messages during the wait.
            MakeHTMLData.Enabled = false;
            if (Type.GetType("Mono.Runtime") != null) return; // no engine behind WebBrowser under Mono: the rows keep their text
            try
            {
                // After the last row, the image column replaces the text column. With 3 rows,
                // ticks render rows 0, 1 and 2, and the fourth tick lands here.
                if (makeImagePos >= ProjectData.Rows.Count)
                {
                    makeImagePos = 0;
                    MakeHTMLData.Enabled = false;
                    ProjectData.Columns[3].Visible = false;
                    ProjectData.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    ProjectData.Columns[8].Visible = true;
                    ProjectData.Columns[8].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    StatusLabel.Text = "画像生成処理-終了";
                    return;

                }
                // Progress is shown 1-based: (5/20) while index 4 is being rendered.
                StatusLabel.Text = "画像生成処理-処理中…(" + (makeImagePos + 1).ToString() + "/" + ProjectData.Rows.Count.ToString() + ")";
                TelvaNia.JsonConverter jsn = new TelvaNia.JsonConverter();

                jsn.Clear();
                // After DivideTransact_Message, the Item entries Text, Arrangement and Alignment
                // are read; these are the keys LoadOxk serialized into this cell.
                jsn.Text = (string)ProjectData.Rows[makeImagePos].Cells[7].Value;
                jsn.DivideTransact_Message();


                WebBrowser webBrowser1 = new WebBrowser();
                // Every generated image has this size, and the width is also passed into the HTML.
                webBrowser1.Width = 397;
                webBrowser1.Height = 96;
                webBrowser1.ScrollBarsEnabled = false;

                string HTMLTEXT = UDTalk.OxkConverter.makeHTML(jsn.Item["Text"].ToString(), jsn.Item["Arrangement"].ToString(), jsn.Item["Alignment"].ToString(), string.Format("{0}", i_Font.Size), webBrowser1.Width.ToString(), BaseHTMLData);
                int tid = 0;
                webBrowser1.DocumentText = HTMLTEXT;
                webBrowser1.Refresh();
                // Polls every 10 ms, pumping messages so the browser can load. The count caps the
                // wait at 10000 polls, at least 100 s, after which the bitmap is taken anyway.
                while (webBrowser1.IsBusy == true || webBrowser1.ReadyState != WebBrowserReadyState.Complete)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                    tid++;
                    if (tid > 10000) break;
                }

                // The HDC is taken from the bitmap's Graphics only for the SendMessage call and
                // released before the Graphics is disposed.
                Bitmap print = new Bitmap(webBrowser1.Width, webBrowser1.Height);
                using (Graphics g = Graphics.FromImage(print))
                {
                    IntPtr hdc = g.GetHdc();
                    NativeMethods.SendMessage(webBrowser1.Handle, 0x0317, hdc, (IntPtr)20);
                    g.ReleaseHdc(hdc);
                }
                ProjectData.Rows[makeImagePos].Cells[8].Value = print;
                print = null;
                // Each row gets its own WebBrowser, which is stopped and disposed here once the
                // bitmap is stored.
                webBrowser1.Stop();
                webBrowser1.Dispose();
                webBrowser1 = null;
            }
            catch (Exception ex)
            {
                MainWindow.cls_Function.LogRecoder("Caption", "ERROR", "送出イメージ生成時エラー：" + ex.Message + ex.StackTrace.ToString(), ex.Message, ex);
            }
            makeImagePos++; // a row that fails is passed, not retried for ever
            // The timer is re-enabled after each row so the next tick takes the following one.
            // Only the finished branch (and Mono) returns before reaching this.
            MakeHTMLData.Enabled = true;
        }


        /// <summary>
        /// Cancelling the dialog leaves the current project untouched.
        /// </summary>
        private void mnu_OpenOxk_Click(object sender, EventArgs e)
        {
            if (this.openOxkFile.ShowDialog() == DialogResult.OK)
            {
                this.LoadOxk(this.openOxkFile.FileName);
            }
        }

        /// <summary>
        /// Clears the grid, images, raw oxk data and scene list. If rendering is still running, its
        /// next tick finds makeImagePos at or past the row count of zero and ends.
        /// </summary>
        private void mnu_ProjectClear_Click(object sender, EventArgs e)
        {
            imageList1.Images.Clear();
            dataSet1.Tables["SSCData"].Clear();
            dataSet_Oxk.Clear();
            SceneSelect.Items.Clear();
        }
        /// <summary>
        /// A right-click moves the cursor to the clicked row, keeping the column, so context menu
        /// actions such as setting the start time act on that row. Header clicks give RowIndex -1,
        /// which throws, and the catch ignores it.
        /// </summary>
        private void ProjectData_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    var SelectedIndex = ProjectData.SelectedRows;
                    int i = e.RowIndex;
                    ProjectData.CurrentCell = ProjectData.Rows[i].Cells[ProjectData.CurrentCell.ColumnIndex];
                }
            }
            catch
            {

            }
        }
        private void ProjectData_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Adds 0.5 s to the running position at once, since each tick adds OffsetTime afresh;
        /// three clicks move it 1.5 s.
        /// </summary>
        private void TimeOfs_p5_Click(object sender, EventArgs e)
        {
            OffsetTime = OffsetTime.Add(TimeSpan.FromMilliseconds(500));
        }

        /// <summary>
        /// Subtracts 0.5 s in the same way as the +0.5 button.
        /// </summary>
        private void TimeOfs_m5_Click(object sender, EventArgs e)
        {
            OffsetTime = OffsetTime.Add(TimeSpan.FromMilliseconds(-500));
        }

        /// <summary>
        /// A null sender (from Setting_Load) only applies i_Font. A real click shows the dialog
        /// and, when images are enabled, can restart rendering from row 0 so the images pick up the
        /// new font size.
        /// </summary>
        void mnu_FontDlg_Click(object sender, EventArgs e)
        {
            if ((sender == null || this.fontDialog1.ShowDialog() == DialogResult.OK))
            {
                if (sender != null)
                {
                    i_Font = fontDialog1.Font;

                    if (mnu_NomakePict.Checked == false)
                    {
                        if (MessageBox.Show("フォントを反映するために画像を再生成しますか？", "確認", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // Turning the timer off and on again drops the pending tick, and
                            // makeImagePos 0 makes the next tick start over.
                            MakeHTMLData.Enabled = false;
                            makeImagePos = 0;
                            MakeHTMLData.Enabled = true;
                        }
                    }
                }
                // The font is set on the row default style, the row template and the grid, so
                // existing and future rows both change.
                ProjectData.RowsDefaultCellStyle.Font = i_Font;
                ProjectData.RowTemplate.DefaultCellStyle.Font = i_Font;
                ProjectData.Font = i_Font;
                ProjectData.Invalidate();
                Invalidate();
            }
        }
        /// <summary>
        /// The dialog is preloaded with the current colour. A null sender skips the dialog and
        /// reapplies i_BackColor; a cancelled dialog changes nothing.
        /// </summary>
        void mnu_BackDlg_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = this.i_BackColor;
            if ((sender == null || colorDialog1.ShowDialog() == DialogResult.OK))
            {
                if (sender != null)
                {
                    i_BackColor = colorDialog1.Color;
                }
                ProjectData.RowsDefaultCellStyle.BackColor = i_BackColor;
                ProjectData.RowTemplate.DefaultCellStyle.BackColor = i_BackColor;
                ProjectData.Invalidate();
                Invalidate();
            }
        }
        /// <summary>
        /// Same pattern as mnu_BackDlg_Click, for the text colour.
        /// </summary>
        void mnu_ForeDlg_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = this.i_ForeColor;
            if ((sender == null || colorDialog1.ShowDialog() == DialogResult.OK))
            {
                if (sender != null)
                {
                    i_ForeColor = colorDialog1.Color;
                }
                ProjectData.RowsDefaultCellStyle.ForeColor = i_ForeColor;
                ProjectData.RowTemplate.DefaultCellStyle.ForeColor = i_ForeColor;
                ProjectData.Invalidate();
                Invalidate();
            }
        }

        /// <summary>
        /// Makes the current row's start the clock position: StartRealTime becomes now and
        /// OffsetTime the row's StartTime. If the clock is running, cap_Start_Click resyncs from
        /// the text written here; if it is stopped, only the player is told to seek.
        /// </summary>
        private void mnu_SetInTime_Click(object sender, EventArgs e)
        {
            DateTime dateTime = System.DateTime.Now;
            TimeSpan tem_TimeSpan = new TimeSpan(0,
                            dateTime.Hour,
                            dateTime.Minute,
                            dateTime.Second,
                            dateTime.Millisecond);
            StartRealTime = new TimeSpan(tem_TimeSpan.Ticks);

            if (ProjectData.CurrentRow != null)
            {
                OffsetTime = ((TimeSpan)ProjectData.CurrentRow.Cells[1].Value);
                if (OffsetTime.TotalMilliseconds >= 0)
                {
                    // E.g. a StartTime of 1 min 5.25 s gives +000105250, which the mask shows as
                    // +00:01:05.250.
                    this.TimerEdit.Text = "+" + string.Format("{0:00}{1:00}{2:00}{3:000}",
                        OffsetTime.Hours, OffsetTime.Minutes, OffsetTime.Seconds, OffsetTime.Milliseconds);
                }else
                {
                    this.TimerEdit.Text = "-" + String.Format("{0:00}{1:00}{2:00}{3:000}",
                        OffsetTime.Hours, OffsetTime.Minutes, OffsetTime.Seconds, OffsetTime.Milliseconds);
                }
                if (this.TimeUpdate.Enabled == true)
                {
                    cap_Start_Click(sender, e);
                }else
                {
                    var str = OffsetTime.TotalSeconds.ToString();
                    PlayBackWnd.UDPs.Transmit("127.0.0.1", PlayBackWnd.UDPs.Port - 1, "CMD" + "\n" + "SETPOS" + "\n" + str + "\n", false, false);
                }

            }
        }

        /// <summary>
        /// Sends the current row by hand, whatever the time (F1). It first retracts the line on air
        /// with DEL if that option is on. Then it sends the row as DIRECT, moves the cursor and
        /// view down one, and sends a MONITOR of the row just sent plus the one after it.
        /// </summary>
        public void mnu_SendLine_Click(object sender, EventArgs e)
        {
            if (ProjectData.CurrentRow != null)
            {
                    if (SendedFlag == true)
                {
                    SendedFlag = false;
                    if (mnu_DelAtTimeUP.Checked)
                    {
                        TelvaNia.JsonConverter jsn = new TelvaNia.JsonConverter();
                        jsn.Item["Method"] = "INPUT";
                        jsn.Item["Mode"] = "DATA";
                        jsn.Item["Action"] = "DEL";
                        jsn.Item["Target"] = "CAPTION";
                        jsn.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                        jsn.Item["SenderID"] = MainWindow.MyUserID;
                        jsn.Item["MsgID"] = SendingID;
                        jsn.Item["MsgTxt"] = (string)ProjectData.CurrentRow.Cells[3].Value;
                        jsn.Item["CR"] = "RETURN";
                        jsn.Item["oxk"] = (string)ProjectData.CurrentRow.Cells[7].Value;
                        MainCommand_Invoke(jsn);
                    }
                }
                TelvaNia.JsonConverter cmd =new TelvaNia.JsonConverter();
                cmd.Text = (string)ProjectData.CurrentRow.Cells[7].Value;
                cmd.DivideTransact_Message();
                // In the copy that is sent, the row's own times are replaced by a range from 0 to
                // about 999999999 s.
                cmd.Item["Start"] = "0.0";
                cmd.Item["End"] = " 999999999.999";
                {
                    try
                    {
                        this.SendingID = Guid.NewGuid().ToString();
                        TelvaNia.JsonConverter jsn = new TelvaNia.JsonConverter();
                        jsn.Item["Method"] = "INPUT";
                        jsn.Item["Mode"] = "DATA";
                        jsn.Item["Action"] = "DIRECT";
                        jsn.Item["Target"] = "CAPTION";
                        jsn.Item["AuthorID"] = MainWindow.MyUserID;
                        jsn.Item["SenderID"] = MainWindow.MyUserID;
                        jsn.Item["MsgID"] = SendingID;
                        jsn.Item["MsgTxt"] = (string)ProjectData.CurrentRow.Cells[3].Value;
                        jsn.Item["CR"] = "RETURN";
                        jsn.Item["oxk"] = cmd.ToString();
                        MainCommand_Invoke(jsn);
                    }
                    catch
                    {
                    }
                }
                // Marks the line as on air, so the next F1, F4 or the timer's end branch can
                // retract it.
                SendedFlag = true;
                int Index = ProjectData.CurrentRow.Index;
                if (Index + 1 < ProjectData.Rows.Count)
                {
                    // Any exception from moving the cursor or scrolling is ignored; the MONITOR
                    // below still goes out.
                    try
                    {
                        ProjectData.CurrentCell = ProjectData.Rows[Index + 1].Cells[ProjectData.CurrentCell.ColumnIndex];
                        ProjectData.FirstDisplayedScrollingRowIndex++;
                    }
                    catch (Exception)
                    {
                    }
                }
                cmd.Clear();
                // Index still names the row that was sent. The MONITOR shows it as current and the
                // following row, when there is one, as next.
                if (Index < ProjectData.Rows.Count)
                {
                    cmd.Text = (string)ProjectData.Rows[Index].Cells[7].Value;
                    cmd.DivideTransact_Message();
                    cmd.Item["Start"] = "0.0";
                    cmd.Item["End"] = " 999999999.999";
                    try
                    {
                        string MonitorID = Guid.NewGuid().ToString();
                        TelvaNia.JsonConverter jsn = new TelvaNia.JsonConverter();
                        jsn.Item["Method"] = "CAPTION";
                        jsn.Item["Mode"] = "MONITOR";
                        jsn.Item["Target"] = "ALL";
                        jsn.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                        jsn.Item["SenderID"] = MainWindow.MyUserID;
                        jsn.Item["MsgID"] = MonitorID;
                        jsn.Item["CR"] = "RETURN";
                        jsn.Item["MsgTxt"] = (string)ProjectData.Rows[Index].Cells[3].Value;
                        jsn.Item["oxk"] = cmd.ToString();
                        if (Index + 1 < ProjectData.Rows.Count)
                        {
                            cmd.Clear();
                            cmd.Text = (string)ProjectData.Rows[Index+1].Cells[7].Value;
                            cmd.DivideTransact_Message();
                            jsn.Item["MsgTxt_Next"] = (string)ProjectData.Rows[Index + 1].Cells[3].Value;
                            jsn.Item["oxk_next"] = cmd.ToString();
                        }
                        MainCommand_Invoke(jsn);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Builds a MONITOR for all receivers with the row above the cursor as current and the
        /// cursor row as next. With Brank true the current part is blank; the row above is first
        /// put in the next fields, but the second block then sets them to the cursor row.
        /// </summary>
        public void Sending_NowCursor(bool Brank, string SendID)
        {
            string MsgID;
            // An empty SendID gets a fresh GUID; callers pass SendingID to tie the monitor to the
            // message just sent.
            if (SendID == "")
            {
                MsgID = System.Guid.NewGuid().ToString();
            }
            else
            {
                MsgID = SendID;
            }
            TelvaNia.JsonConverter jsn = new TelvaNia.JsonConverter();
            jsn.Clear();
            jsn.Item["Method"] = "CAPTION";
            jsn.Item["Mode"] = "MONITOR";
            jsn.Item["Target"] = "ALL";
            jsn.Item["AuthorID"] = MainWindow.InputDataAuthorID;
            jsn.Item["SenderID"] = MainWindow.MyUserID;
            jsn.Item["MsgID"] = MsgID;
            jsn.Item["CR"] = "RETURN";
            try
            {
                if (ProjectData.CurrentRow != null)
                {
                    // On the first row there is no row above, so the current part is blank.
                    if (ProjectData.CurrentRow.Index - 1 >= 0 && ProjectData.CurrentRow.Index - 1 < ProjectData.Rows.Count)
                    {
                        var jsn2 = new TelvaNia.JsonConverter();
                        jsn2.Text = (string)ProjectData.Rows[ProjectData.CurrentRow.Index - 1].Cells[7].Value;
                        jsn2.DivideTransact_Message();
                        jsn2.Item["Start"] = "0.0";
                        jsn2.Item["End"] = " 999999999.999";
                        if (Brank)
                        {
                            jsn.Item["MsgTxt"] = "";
                            jsn.Item["oxk"] = "";
                            jsn.Item["MsgTxt_Next"] = (string)ProjectData.Rows[ProjectData.CurrentRow.Index - 1].Cells[3].Value;
                            jsn.Item["oxk_next"] = jsn2.ToString() ;
                        }
                        else
                        {
                            jsn.Item["MsgTxt"] = (string)ProjectData.Rows[ProjectData.CurrentRow.Index - 1].Cells[3].Value; ;
                            jsn.Item["oxk"] = jsn2.ToString();

                        }

                    }
                    else
                    {
                        jsn.Item["MsgTxt"] = "";
                        jsn.Item["oxk"] = "";
                    }

                    if (ProjectData.CurrentRow.Index >= 0 && ProjectData.CurrentRow.Index < ProjectData.Rows.Count)
                    {
                        var jsn2 = new TelvaNia.JsonConverter(); ;
                        jsn2.Clear();
                        jsn2.Text = (string)ProjectData.Rows[ProjectData.CurrentRow.Index].Cells[7].Value;
                        jsn2.DivideTransact_Message();
                        jsn2.Item["Start"] = "0.0";
                        jsn2.Item["End"] = " 999999999.999";
                        jsn.Item["MsgTxt_Next"] = (string)ProjectData.Rows[ProjectData.CurrentRow.Index].Cells[3].Value;
                        jsn.Item["oxk_next"] = jsn2.ToString();
                    }
                    else
                    {
                        jsn.Item["MsgTxt_Next"] = "";
                        jsn.Item["oxk_next"] = "";
                    }
                    // Nothing is sent when there is no current row. Exceptions, e.g. from casting
                    // a DBNull cell, are swallowed.
                    MainCommand_Invoke(jsn);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Sends an empty DIRECT line under a new SendingID (F2), then a MONITOR with a blank
        /// current line and the cursor row as next. The cursor does not move.
        /// </summary>
        public void mnu_Send1Line_Click(object sender, EventArgs e)
        {
            SendingID = System.Guid.NewGuid().ToString();
            TelvaNia.JsonConverter jsn = new TelvaNia.JsonConverter();
            jsn.Item["Method"] = "INPUT";
            jsn.Item["Mode"] = "DATA";
            jsn.Item["Action"] = "DIRECT";
            jsn.Item["AuthorID"] = MainWindow.MyUserID;
            jsn.Item["SenderID"] = MainWindow.MyUserID;
            jsn.Item["MsgID"] = SendingID;
            jsn.Item["MsgTxt"] = "";
            jsn.Item["CR"] = "RETURN";
            MainCommand_Invoke(jsn);
            Sending_NowCursor(true , SendingID);
        }

        /// <summary>
        /// Sends ten single-space DIRECT lines, then a MONITOR tied to the last of them (F3).
        /// </summary>
        public void mnu_Scrollout_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < 10; i++)
            {
                SendingID = System.Guid.NewGuid().ToString();
                TelvaNia.JsonConverter jsn = new TelvaNia.JsonConverter();
                jsn.Item["Method"] = "INPUT";
                jsn.Item["Mode"] = "DATA";
                jsn.Item["Action"] = "DIRECT";
                jsn.Item["AuthorID"] = MainWindow.MyUserID;
                jsn.Item["SenderID"] = MainWindow.MyUserID;
                jsn.Item["MsgID"] = SendingID;
                jsn.Item["MsgTxt"] = " ";
                jsn.Item["CR"] = "RETURN";
                MainCommand_Invoke(jsn);
                // The Sleep runs on the UI thread, so the ten sends take about one second, during
                // which the window handles no input.
                System.Threading.Thread.Sleep(100);
            }
            Sending_NowCursor(true, SendingID);
        }
        /// <summary>
        /// Hides the window rather than closing it, the same as a user close.
        /// </summary>
        private void mnu_WindowClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Steps back: retracts the line on air if DEL is on, moves the cursor up two rows, and
        /// resends through mnu_SendLine_Click, which moves down one again. E.g. after row 4 was
        /// sent the cursor is on 5; this goes to 3, sends row 3 and ends on row 4.
        /// </summary>
        public void mnu_BackCursor_Click(object sender, EventArgs e)
        {
            try
            {
                if (SendedFlag == true)
                {
                    SendedFlag = false;
                    if (mnu_DelAtTimeUP.Checked && ProjectData.CurrentRow != null)
                    {
                        TelvaNia.JsonConverter jsn = new TelvaNia.JsonConverter();
                        jsn.Item["Method"] = "INPUT";
                        jsn.Item["Mode"] = "DATA";
                        jsn.Item["Action"] = "DEL";
                        jsn.Item["Target"] = "CAPTION";
                        jsn.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                        jsn.Item["SenderID"] = MainWindow.MyUserID;
                        jsn.Item["MsgID"] = SendingID;
                        jsn.Item["MsgTxt"] = (string)ProjectData.CurrentRow.Cells[3].Value;
                        jsn.Item["CR"] = "RETURN";
                        jsn.Item["oxk"] = (string)ProjectData.CurrentRow.Cells[7].Value;
                        MainCommand_Invoke(jsn);
                    }
                }
                // With no current row, e.g. after a scene jump past the end, the cursor goes to
                // the first displayed row, in whichever of the text or image column is visible,
                // and a blank MONITOR is sent.
                if (ProjectData.CurrentRow == null)
                {
                    try
                    {
                        if (ProjectData.Rows.Count > 0)
                        {
                            ProjectData.ClearSelection();
                            if (ProjectData.Rows[ProjectData.FirstDisplayedScrollingRowIndex].Cells[3].Visible == true)
                            {
                                ProjectData.CurrentCell = ProjectData.Rows[ProjectData.FirstDisplayedScrollingRowIndex].Cells[3];
                            }else if(ProjectData.Rows[ProjectData.FirstDisplayedScrollingRowIndex].Cells[8].Visible == true)
                            {
                                ProjectData.CurrentCell = ProjectData.Rows[ProjectData.FirstDisplayedScrollingRowIndex].Cells[8];
                            }

                        }
                        Sending_NowCursor(true, SendingID);
                    }
                    catch (Exception)
                    {
                    }
                    return;
                }
                if (ProjectData.CurrentRow != null)
                {
                    try
                    {
                        SendedFlag = true;
                        for (int i = 1; i <= 2; i++)
                        {
                            int Index = ProjectData.CurrentRow.Index;
                            if (Index - 1 >= 0)
                            {
                                ProjectData.CurrentCell = ProjectData.Rows[Index - 1].Cells[ProjectData.CurrentCell.ColumnIndex];
                                // The view scrolls up with the cursor unless it is already at the
                                // top.
                                if (ProjectData.FirstDisplayedScrollingRowIndex > 0)
                                    ProjectData.FirstDisplayedScrollingRowIndex--;
                            }
                            else
                            {
                                // Reaching row 0 on either step sends a blank line instead of a
                                // resend, and the cursor stays on row 0.
                                mnu_Send1Line_Click(sender, e);
                                return;
                            }
                        }
                        mnu_SendLine_Click(sender, e);
                    }
                    catch (Exception)
                    {
                    }
                }
            }catch (Exception)
            {
            }
        }

        /// <summary>
        /// Every cursor move, whether by the user or by code such as the timer's step, sends a
        /// MONITOR preview for the new position.
        /// </summary>
        public void ProjectData_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (NowCursorUpdating == true) return;
            {
                try
                {
                    NowCursorUpdating = true;
                    Sending_NowCursor(false, "");
                }
                finally
                {
                    NowCursorUpdating = false;
                }
            }
        }


        private void mnu_Load_IPtalkSlide_Click(object sender, EventArgs e)
        {
            if (openSL1File.ShowDialog() == DialogResult.OK)
            {
                this.LoadSL1(openSL1File.FileName);
            }
        }
        private void LoadSL1(string Filename)
        {

        }


        /// <summary>
        /// Toggles Checked here because the item has no CheckOnClick. Checked hides the start and
        /// end columns and shows row headers.
        /// </summary>
        private void mnu_HideTimeLine_Click(object sender, EventArgs e)
        {
            mnu_HideTimeLine.Checked = !mnu_HideTimeLine.Checked;
            ProjectData.Columns[1].Visible = !mnu_HideTimeLine.Checked;
            ProjectData.Columns[2].Visible = !mnu_HideTimeLine.Checked;
            ProjectData.RowHeadersVisible = mnu_HideTimeLine.Checked;
        }

        /// <summary>
        /// Only the chosen path is sent to the player as OPEN; nothing is loaded into this window.
        /// </summary>
        private void mnu_OpenSound_Click(object sender, EventArgs e)
        {
            if (openSoundFile.ShowDialog() == DialogResult.OK)
            {
                PlayBackWnd.UDPs.Transmit("127.0.0.1", PlayBackWnd.UDPs.Port - 1, "CMD" + "\n" + "OPEN" + "\n" + openSoundFile.FileName  + "\n", false, false);
            }
        }

        /// <summary>
        /// Jumps to the 1-based row number before the first ':' and keeps the cursor at the same
        /// distance from the top of the view. E.g. with the cursor 3 rows below the top, choosing
        /// "00040:..." makes row 39 current and row 36 the first displayed.
        /// </summary>
        private void SceneSelect_SelectedValueChanged(object sender, EventArgs e)
        {
            // Entries come from JumpTag values, which LoadOxk always builds with a ':'.
            string SceneIndex = SceneSelect.Text.Substring(0,SceneSelect.Text.IndexOf(":"));
            int JumpIndex = 0;
            if(ProjectData.CurrentCell != null)
            {
                JumpIndex = ProjectData.CurrentCell.RowIndex + 1 ;
            }
                Int32.TryParse(SceneIndex, out JumpIndex);
            JumpIndex = JumpIndex - 1;
            int NowIndex = ProjectData.FirstDisplayedScrollingRowIndex;
            int YaziRusi = ProjectData.CurrentCell.RowIndex - NowIndex;
            // With SendedFlag true, the timer sends no DIRECT for the target row while its window
            // is open, and its end branch sends DEL or a blank for SendingID.
            SendedFlag = true;
            if (JumpIndex < ProjectData.Rows.Count)
            {
                ProjectData.CurrentCell = ProjectData.Rows[JumpIndex].Cells[ProjectData.CurrentCell.ColumnIndex];
                ProjectData.FirstDisplayedScrollingRowIndex = Math.Max(0, JumpIndex - YaziRusi);

            }else
            {
                // A row number past the end clears the cursor; mnu_BackCursor_Click handles that
                // state by reselecting the first displayed row.
                ProjectData.CurrentCell = null;
            }
        }

        /// <summary>
        /// Writes the SSCData rows with their schema, so LoadPackage can rebuild the grid without
        /// the oxk file. Write errors are shown in a message box.
        /// </summary>
        private void mnu_SavePackage_Click(object sender, EventArgs e)
        {
            if (savePackageFile.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    this.dataSet1.RemotingFormat = System.Data.SerializationFormat.Binary;
                    this.dataSet1.WriteXml(savePackageFile.FileName ,  System.Data.XmlWriteMode.WriteSchema);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("字幕パッケージの保存に失敗しました：" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        private void mnu_LoadPackage_Click(object sender, EventArgs e)
        {
            if (openPackageFile.ShowDialog() == DialogResult.OK)
            {
                LoadPackage(openPackageFile.FileName);
            }
        }
        /// <summary>
        /// Clears the same state as LoadOxk, then reads with IgnoreSchema, so only columns already
        /// defined in dataSet1 are filled. Scene entries are rebuilt from non-empty JumpTag values.
        /// Read errors are swallowed, and no image generation or column swap is started here.
        /// </summary>
        public void LoadPackage(string Filename)
        {
            imageList1.Images.Clear();
            dataSet1.Tables["SSCData"].Clear();
            SceneSelect.Items.Clear();
            dataSet_Oxk.Clear();
            try
            {
                dataSet1.ReadXml(Filename, XmlReadMode.IgnoreSchema);
                for (int i = 0; i < dataSet1.Tables["SSCData"].Rows.Count; i++)
                {
                    if (dataSet1.Tables["SSCData"].Rows[i]["JumpTag"].ToString() != "")
                    {
                        SceneSelect.Items.Add(dataSet1.Tables["SSCData"].Rows[i]["JumpTag"].ToString());
                    }
                }
                if (ProjectData.CurrentCell == null && ProjectData.RowCount > 0) ProjectData.CurrentCell = ProjectData.Rows[0].Cells[3]; // as LoadOxk: .NET sets it on binding; Mono does not
            }
            catch
            {
            }
        }

        /// <summary>
        /// When the dock panel's theme has a palette, its menu colours are copied to the top panel,
        /// its label and TimerEdit.
        /// </summary>
        private void Machan_Caption_Shown(object sender, EventArgs e)
        {
            if(MainWindow.dockPanel1.Theme.ColorPalette != null)
            {
                panel1.BackColor = MainWindow.dockPanel1.Theme.ColorPalette.CommandBarMenuDefault.Background;
                label2.ForeColor = MainWindow.dockPanel1.Theme.ColorPalette.CommandBarMenuDefault.Text;

                TimerEdit.BackColor = MainWindow.dockPanel1.Theme.ColorPalette.CommandBarMenuDefault.Background;
                TimerEdit.ForeColor = MainWindow.dockPanel1.Theme.ColorPalette.CommandBarMenuDefault.Text;
            }
        }

        /// <summary>
        /// Double-clicking the menu bar cycles the item style: image and text, then image only,
        /// then text only, then back.
        /// </summary>
        private void MainMenu_DoubleClick(object sender, EventArgs e)
        {
            int Mode = GetIconViewMode();
            Mode++;
            MenuIconViewChanged(Mode);
        }

        /// <summary>
        /// Reads the mode from mnu_ProjectFile's style alone, as all top items share it; any other
        /// style reads as 0.
        /// </summary>
        private int GetIconViewMode()
        {
            int Mode = 0;
            if (mnu_ProjectFile.DisplayStyle == ToolStripItemDisplayStyle.ImageAndText) Mode = 0;
            if (mnu_ProjectFile.DisplayStyle == ToolStripItemDisplayStyle.Image) Mode = 1;
            if (mnu_ProjectFile.DisplayStyle == ToolStripItemDisplayStyle.Text) Mode = 2;
            return Mode;
        }

        private void MenuIconViewChanged(int Mode)
        {
            // The mode wraps modulo 3, so 2 + 1 = 3 gives 0, image and text. Only top-level items
            // change.
            Mode = Mode % 3;
            ToolStripItemDisplayStyle TStyle = ToolStripItemDisplayStyle.ImageAndText;
            if (Mode == 1) TStyle = ToolStripItemDisplayStyle.Image;
            if (Mode == 2) TStyle = ToolStripItemDisplayStyle.Text;
            foreach (ToolStripItem Mitem in menuStrip1.Items)
            {
                Mitem.DisplayStyle = TStyle;
            }
        }

        /// <summary>
        /// Walks the menu tree depth-first and clicks every menu item whose ShortcutKeys equals the
        /// pressed key data, not just the first match.
        /// </summary>
        private void KeyHandler(ToolStripItemCollection RootItem, PreviewKeyDownEventArgs e)
        {
            for (int i = 0; i < RootItem.Count; i++)
            {
                // The type name is compared, so only exact ToolStripMenuItem instances are
                // handled; separators and subclasses are skipped.
                if (RootItem[i].GetType().Name == "ToolStripMenuItem")
                {
                    ToolStripMenuItem vi = (ToolStripMenuItem)RootItem[i];
                    if (RootItem[i].GetType().Name == "ToolStripMenuItem")
                    {
                        if (e.KeyData == vi.ShortcutKeys)
                        {
                            vi.PerformClick();
                        }
                    }
                    if (vi.DropDownItems.Count > 0)
                    {

                        KeyHandler(vi.DropDownItems, e);
                    }

                }
            }
        }
        private void ProjectData_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            KeyHandler(menuStrip1.Items, e);
        }

        /// <summary>
        /// Shows or hides the Close item in the menu bar.
        /// </summary>
        public void CloseStatuChange(bool State)
        {
            mnu_WindowClose.Visible = State;
        }
        

        /// <summary>
        /// Disposing the designer container also disposes the timers, binding sources, image list
        /// and context menu created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// Builds the controls and both DataSets with their column schemas, and wires the event
        /// handlers. The numeric cell indexes used in this class depend on the ProjectData column
        /// order set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Machan_Caption));
            this.dataSet_Oxk = new System.Data.DataSet();
            this.TimeCode = new System.Data.DataTable();
            this.SubLineData = new System.Data.DataTable();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn11 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.GuideLineData = new System.Data.DataTable();
            this.dataColumn14 = new System.Data.DataColumn();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dataColumn17 = new System.Data.DataColumn();
            this.dataColumn18 = new System.Data.DataColumn();
            this.dataColumn19 = new System.Data.DataColumn();
            this.dataColumn20 = new System.Data.DataColumn();
            this.dataColumn21 = new System.Data.DataColumn();
            this.dataColumn22 = new System.Data.DataColumn();
            this.openOxkFile = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu_ProjectFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_OpenOxk = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_LoadPackage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Load_IPtalkSlide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_SavePackage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_OpenSound = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_ProjectClear = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Option = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_DelAtTimeUP = new System.Windows.Forms.ToolStripMenuItem();
            this.CountFromRTC = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_SendLine = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Send1Line = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Scrollout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_BackCursor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_HideTimeLine = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_NomakePict = new System.Windows.Forms.ToolStripMenuItem();
            this.timeOfs_m5 = new System.Windows.Forms.ToolStripMenuItem();
            this.cap_Start = new System.Windows.Forms.ToolStripMenuItem();
            this.time_Ofs_p5 = new System.Windows.Forms.ToolStripMenuItem();
            this.cap_Pause = new System.Windows.Forms.ToolStripMenuItem();
            this.cap_Stop = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_WindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.dataSet1 = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn23 = new System.Data.DataColumn();
            this.dataColumn24 = new System.Data.DataColumn();
            this.dataColumn27 = new System.Data.DataColumn();
            this.dataColumn28 = new System.Data.DataColumn();
            this.dataColumn29 = new System.Data.DataColumn();
            this.dataColumn30 = new System.Data.DataColumn();
            this.dataTable2 = new System.Data.DataTable();
            this.dataColumn25 = new System.Data.DataColumn();
            this.dataColumn26 = new System.Data.DataColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SceneSelect = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TimerEdit = new System.Windows.Forms.MaskedTextBox();
            this.ProjectData = new System.Windows.Forms.DataGridView();
            this.iDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.startTimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.endTimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.enabledDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.msgTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.waveDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oxk_data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SendImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.JumpTag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnu_FontDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_BackDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ForeDlg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_SetInTime = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.TimeUpdate = new System.Windows.Forms.Timer(this.components);
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.programBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.LoadingPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn3 = new System.Windows.Forms.DataGridViewImageColumn();
            this.openSL1File = new System.Windows.Forms.OpenFileDialog();
            this.dataGridViewImageColumn4 = new System.Windows.Forms.DataGridViewImageColumn();
            this.MakeHTMLData = new System.Windows.Forms.Timer(this.components);
            this.dataGridViewImageColumn5 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn6 = new System.Windows.Forms.DataGridViewImageColumn();
            this.openSoundFile = new System.Windows.Forms.OpenFileDialog();
            this.openPackageFile = new System.Windows.Forms.OpenFileDialog();
            this.savePackageFile = new System.Windows.Forms.SaveFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet_Oxk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SubLineData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GuideLineData)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProjectData)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.programBindingSource)).BeginInit();
            this.LoadingPanel.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataSet_Oxk
            // 
            this.dataSet_Oxk.DataSetName = "OxkData";
            this.dataSet_Oxk.Namespace = "http://www.w3.org/2001/XMLSchema";
            this.dataSet_Oxk.Prefix = "OxkData";
            this.dataSet_Oxk.Tables.AddRange(new System.Data.DataTable[] {
            this.TimeCode,
            this.SubLineData,
            this.GuideLineData});
            // 
            // TimeCode
            // 
            this.TimeCode.TableName = "TimeCode";
            // 
            // SubLineData
            // 
            this.SubLineData.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn10,
            this.dataColumn11,
            this.dataColumn12,
            this.dataColumn13});
            this.SubLineData.Namespace = "";
            this.SubLineData.Prefix = "SubData";
            this.SubLineData.TableName = "SubLineData";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "ID";
            this.dataColumn5.ColumnName = "ID";
            this.dataColumn5.DataType = typeof(short);
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "Title";
            this.dataColumn6.ColumnName = "Title";
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "Start";
            this.dataColumn7.ColumnName = "Start";
            this.dataColumn7.DataType = typeof(double);
            // 
            // dataColumn8
            // 
            this.dataColumn8.Caption = "End";
            this.dataColumn8.ColumnName = "End";
            this.dataColumn8.DataType = typeof(double);
            // 
            // dataColumn9
            // 
            this.dataColumn9.Caption = "Text";
            this.dataColumn9.ColumnName = "Text";
            // 
            // dataColumn10
            // 
            this.dataColumn10.Caption = "Alignment";
            this.dataColumn10.ColumnName = "Alignment";
            // 
            // dataColumn11
            // 
            this.dataColumn11.Caption = "Arrangement";
            this.dataColumn11.ColumnName = "Arrangement";
            // 
            // dataColumn12
            // 
            this.dataColumn12.Caption = "Id";
            this.dataColumn12.ColumnName = "Id";
            // 
            // dataColumn13
            // 
            this.dataColumn13.Caption = "Comment";
            this.dataColumn13.ColumnName = "Comment";
            // 
            // GuideLineData
            // 
            this.GuideLineData.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn14,
            this.dataColumn15,
            this.dataColumn16,
            this.dataColumn17,
            this.dataColumn18,
            this.dataColumn19,
            this.dataColumn20,
            this.dataColumn21,
            this.dataColumn22});
            this.GuideLineData.Namespace = "";
            this.GuideLineData.Prefix = "GuideData";
            this.GuideLineData.TableName = "GuideLineData";
            // 
            // dataColumn14
            // 
            this.dataColumn14.Caption = "Id";
            this.dataColumn14.ColumnName = "Id";
            // 
            // dataColumn15
            // 
            this.dataColumn15.Caption = "Kind";
            this.dataColumn15.ColumnName = "Kind";
            // 
            // dataColumn16
            // 
            this.dataColumn16.Caption = "KindStr";
            this.dataColumn16.ColumnName = "KindStr";
            // 
            // dataColumn17
            // 
            this.dataColumn17.Caption = "Title";
            this.dataColumn17.ColumnName = "Title";
            // 
            // dataColumn18
            // 
            this.dataColumn18.Caption = "Start";
            this.dataColumn18.ColumnName = "Start";
            this.dataColumn18.DataType = typeof(double);
            // 
            // dataColumn19
            // 
            this.dataColumn19.Caption = "End";
            this.dataColumn19.ColumnName = "End";
            this.dataColumn19.DataType = typeof(double);
            // 
            // dataColumn20
            // 
            this.dataColumn20.Caption = "Memo";
            this.dataColumn20.ColumnName = "Memo";
            // 
            // dataColumn21
            // 
            this.dataColumn21.Caption = "Text";
            this.dataColumn21.ColumnName = "Text";
            // 
            // dataColumn22
            // 
            this.dataColumn22.Caption = "Comment";
            this.dataColumn22.ColumnName = "Comment";
            // 
            // openOxkFile
            // 
            this.openOxkFile.DefaultExt = "oxk";
            this.openOxkFile.FileName = "名称未設定.oxk";
            this.openOxkFile.Filter = "おこ助３プロジェクト(*.oxk)|*.oxk|おこ助Community(*.oxc)|*.oxc";
            this.openOxkFile.Title = "おこ助のプロジェクトファイルを開く";
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_ProjectFile,
            this.mnu_Option,
            this.timeOfs_m5,
            this.cap_Start,
            this.time_Ofs_p5,
            this.cap_Pause,
            this.cap_Stop,
            this.mnu_WindowClose});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(790, 45);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.TabStop = true;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.DoubleClick += new System.EventHandler(this.MainMenu_DoubleClick);
            // 
            // mnu_ProjectFile
            // 
            this.mnu_ProjectFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_OpenOxk,
            this.mnu_LoadPackage,
            this.mnu_Load_IPtalkSlide,
            this.toolStripMenuItem1,
            this.mnu_SavePackage,
            this.toolStripMenuItem6,
            this.mnu_OpenSound,
            this.toolStripMenuItem5,
            this.mnu_ProjectClear});
            this.mnu_ProjectFile.Image = global::Minovel.Properties.Resources.folder;
            this.mnu_ProjectFile.Name = "mnu_ProjectFile";
            this.mnu_ProjectFile.Size = new System.Drawing.Size(86, 43);
            this.mnu_ProjectFile.Text = "プロジェクト(&P)";
            this.mnu_ProjectFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // mnu_OpenOxk
            // 
            this.mnu_OpenOxk.Image = global::Minovel.Properties.Resources.page_attach;
            this.mnu_OpenOxk.Name = "mnu_OpenOxk";
            this.mnu_OpenOxk.Size = new System.Drawing.Size(217, 30);
            this.mnu_OpenOxk.Text = "プロジェクトを読み込む(&O)";
            this.mnu_OpenOxk.Click += new System.EventHandler(this.mnu_OpenOxk_Click);
            // 
            // mnu_LoadPackage
            // 
            this.mnu_LoadPackage.Name = "mnu_LoadPackage";
            this.mnu_LoadPackage.Size = new System.Drawing.Size(217, 30);
            this.mnu_LoadPackage.Text = "字幕パッケージを読み込む(&J)";
            this.mnu_LoadPackage.Click += new System.EventHandler(this.mnu_LoadPackage_Click);
            // 
            // mnu_Load_IPtalkSlide
            // 
            this.mnu_Load_IPtalkSlide.Name = "mnu_Load_IPtalkSlide";
            this.mnu_Load_IPtalkSlide.Size = new System.Drawing.Size(217, 30);
            this.mnu_Load_IPtalkSlide.Text = "IPtalkスライドを読み込む(S)";
            this.mnu_Load_IPtalkSlide.Visible = false;
            this.mnu_Load_IPtalkSlide.Click += new System.EventHandler(this.mnu_Load_IPtalkSlide_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(214, 6);
            // 
            // mnu_SavePackage
            // 
            this.mnu_SavePackage.Name = "mnu_SavePackage";
            this.mnu_SavePackage.Size = new System.Drawing.Size(217, 30);
            this.mnu_SavePackage.Text = "字幕パッケージを保存(&A)";
            this.mnu_SavePackage.Click += new System.EventHandler(this.mnu_SavePackage_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(214, 6);
            // 
            // mnu_OpenSound
            // 
            this.mnu_OpenSound.Name = "mnu_OpenSound";
            this.mnu_OpenSound.Size = new System.Drawing.Size(217, 30);
            this.mnu_OpenSound.Text = "音声ファイルを連動(&V)..";
            this.mnu_OpenSound.Click += new System.EventHandler(this.mnu_OpenSound_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(214, 6);
            // 
            // mnu_ProjectClear
            // 
            this.mnu_ProjectClear.Image = global::Minovel.Properties.Resources.page_white_delete;
            this.mnu_ProjectClear.Name = "mnu_ProjectClear";
            this.mnu_ProjectClear.Size = new System.Drawing.Size(217, 30);
            this.mnu_ProjectClear.Text = "画面クリア(&C)";
            this.mnu_ProjectClear.Click += new System.EventHandler(this.mnu_ProjectClear_Click);
            // 
            // mnu_Option
            // 
            this.mnu_Option.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_DelAtTimeUP,
            this.CountFromRTC,
            this.toolStripMenuItem3,
            this.mnu_SendLine,
            this.mnu_Send1Line,
            this.mnu_Scrollout,
            this.mnu_BackCursor,
            this.toolStripMenuItem4,
            this.mnu_HideTimeLine,
            this.mnu_NomakePict});
            this.mnu_Option.Image = global::Minovel.Properties.Resources.basket;
            this.mnu_Option.Name = "mnu_Option";
            this.mnu_Option.Size = new System.Drawing.Size(80, 43);
            this.mnu_Option.Text = "オプション(&O)";
            this.mnu_Option.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // mnu_DelAtTimeUP
            // 
            this.mnu_DelAtTimeUP.CheckOnClick = true;
            this.mnu_DelAtTimeUP.Image = global::Minovel.Properties.Resources.package;
            this.mnu_DelAtTimeUP.Name = "mnu_DelAtTimeUP";
            this.mnu_DelAtTimeUP.Size = new System.Drawing.Size(194, 22);
            this.mnu_DelAtTimeUP.Text = "時間が過ぎたら消す(&D)";
            // 
            // CountFromRTC
            // 
            this.CountFromRTC.CheckOnClick = true;
            this.CountFromRTC.Image = global::Minovel.Properties.Resources.clock;
            this.CountFromRTC.Name = "CountFromRTC";
            this.CountFromRTC.Size = new System.Drawing.Size(194, 22);
            this.CountFromRTC.Text = "実時間に沿って動かす(&T)";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(191, 6);
            // 
            // mnu_SendLine
            // 
            this.mnu_SendLine.Image = global::Minovel.Properties.Resources.arrow_right;
            this.mnu_SendLine.Name = "mnu_SendLine";
            this.mnu_SendLine.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.mnu_SendLine.Size = new System.Drawing.Size(194, 22);
            this.mnu_SendLine.Text = "選択行送付";
            this.mnu_SendLine.Click += new System.EventHandler(this.mnu_SendLine_Click);
            // 
            // mnu_Send1Line
            // 
            this.mnu_Send1Line.Name = "mnu_Send1Line";
            this.mnu_Send1Line.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.mnu_Send1Line.Size = new System.Drawing.Size(194, 22);
            this.mnu_Send1Line.Text = "空行送信(&K)";
            this.mnu_Send1Line.Click += new System.EventHandler(this.mnu_Send1Line_Click);
            // 
            // mnu_Scrollout
            // 
            this.mnu_Scrollout.Image = global::Minovel.Properties.Resources.mouse;
            this.mnu_Scrollout.Name = "mnu_Scrollout";
            this.mnu_Scrollout.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.mnu_Scrollout.Size = new System.Drawing.Size(194, 22);
            this.mnu_Scrollout.Text = "スクロール(&S)";
            this.mnu_Scrollout.Click += new System.EventHandler(this.mnu_Scrollout_Click);
            // 
            // mnu_BackCursor
            // 
            this.mnu_BackCursor.Name = "mnu_BackCursor";
            this.mnu_BackCursor.ShortcutKeyDisplayString = "F4";
            this.mnu_BackCursor.Size = new System.Drawing.Size(194, 22);
            this.mnu_BackCursor.Text = "1つ前に(&B)";
            this.mnu_BackCursor.Click += new System.EventHandler(this.mnu_BackCursor_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(191, 6);
            // 
            // mnu_HideTimeLine
            // 
            this.mnu_HideTimeLine.Name = "mnu_HideTimeLine";
            this.mnu_HideTimeLine.Size = new System.Drawing.Size(194, 22);
            this.mnu_HideTimeLine.Text = "時間軸を隠す";
            this.mnu_HideTimeLine.Click += new System.EventHandler(this.mnu_HideTimeLine_Click);
            // 
            // mnu_NomakePict
            // 
            this.mnu_NomakePict.CheckOnClick = true;
            this.mnu_NomakePict.Name = "mnu_NomakePict";
            this.mnu_NomakePict.Size = new System.Drawing.Size(194, 22);
            this.mnu_NomakePict.Text = "画像生成しない";
            // 
            // timeOfs_m5
            // 
            this.timeOfs_m5.Image = global::Minovel.Properties.Resources.rev;
            this.timeOfs_m5.Name = "timeOfs_m5";
            this.timeOfs_m5.Size = new System.Drawing.Size(39, 43);
            this.timeOfs_m5.Text = "-0.5";
            this.timeOfs_m5.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.timeOfs_m5.Click += new System.EventHandler(this.TimeOfs_m5_Click);
            // 
            // cap_Start
            // 
            this.cap_Start.Image = global::Minovel.Properties.Resources.play;
            this.cap_Start.Name = "cap_Start";
            this.cap_Start.Size = new System.Drawing.Size(43, 43);
            this.cap_Start.Text = "再生";
            this.cap_Start.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.cap_Start.Click += new System.EventHandler(this.cap_Start_Click);
            // 
            // time_Ofs_p5
            // 
            this.time_Ofs_p5.Image = global::Minovel.Properties.Resources.foward;
            this.time_Ofs_p5.Name = "time_Ofs_p5";
            this.time_Ofs_p5.Size = new System.Drawing.Size(42, 43);
            this.time_Ofs_p5.Text = "+0.5";
            this.time_Ofs_p5.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.time_Ofs_p5.Click += new System.EventHandler(this.TimeOfs_p5_Click);
            // 
            // cap_Pause
            // 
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
            this.mnu_WindowClose.Size = new System.Drawing.Size(64, 43);
            this.mnu_WindowClose.Text = "閉じる(&C)";
            this.mnu_WindowClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mnu_WindowClose.Click += new System.EventHandler(this.mnu_WindowClose_Click);
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "Machan";
            this.dataSet1.Namespace = "http://www.w3.org/2001/XMLSchema";
            this.dataSet1.Prefix = "MachanCaption";
            this.dataSet1.RemotingFormat = System.Data.SerializationFormat.Binary;
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1,
            this.dataTable2});
            // 
            // dataTable1
            // 
            this.dataTable1.CaseSensitive = false;
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn23,
            this.dataColumn24,
            this.dataColumn27,
            this.dataColumn28,
            this.dataColumn29,
            this.dataColumn30});
            this.dataTable1.RemotingFormat = System.Data.SerializationFormat.Binary;
            this.dataTable1.TableName = "SSCData";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "ID";
            this.dataColumn1.DefaultValue = "";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "台本文章";
            this.dataColumn2.ColumnName = "Text";
            this.dataColumn2.DefaultValue = "";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "音声";
            this.dataColumn3.ColumnName = "Wave";
            this.dataColumn3.DefaultValue = "";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "開始時間";
            this.dataColumn4.ColumnName = "StartTime";
            this.dataColumn4.DataType = typeof(System.TimeSpan);
            // 
            // dataColumn23
            // 
            this.dataColumn23.Caption = "有効？";
            this.dataColumn23.ColumnName = "Enabled";
            this.dataColumn23.DataType = typeof(bool);
            this.dataColumn23.DefaultValue = true;
            // 
            // dataColumn24
            // 
            this.dataColumn24.Caption = "種類";
            this.dataColumn24.ColumnName = "msgType";
            // 
            // dataColumn27
            // 
            this.dataColumn27.Caption = "終了時間";
            this.dataColumn27.ColumnName = "EndTime";
            this.dataColumn27.DataType = typeof(System.TimeSpan);
            // 
            // dataColumn28
            // 
            this.dataColumn28.ColumnName = "oxk_data";
            // 
            // dataColumn29
            // 
            this.dataColumn29.ColumnName = "SendImage";
            this.dataColumn29.DataType = typeof(byte[]);
            // 
            // dataColumn30
            // 
            this.dataColumn30.ColumnName = "JumpTag";
            this.dataColumn30.DefaultValue = "";
            // 
            // dataTable2
            // 
            this.dataTable2.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn25,
            this.dataColumn26});
            this.dataTable2.RemotingFormat = System.Data.SerializationFormat.Binary;
            this.dataTable2.TableName = "ProjectData";
            // 
            // dataColumn25
            // 
            this.dataColumn25.ColumnName = "Name";
            // 
            // dataColumn26
            // 
            this.dataColumn26.Caption = "Value";
            this.dataColumn26.ColumnName = "Value";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SceneSelect);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.TimerEdit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 45);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(790, 43);
            this.panel1.TabIndex = 4;
            this.panel1.TabStop = true;
            // 
            // SceneSelect
            // 
            this.SceneSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SceneSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SceneSelect.FormattingEnabled = true;
            this.SceneSelect.Location = new System.Drawing.Point(332, 6);
            this.SceneSelect.Name = "SceneSelect";
            this.SceneSelect.Size = new System.Drawing.Size(455, 20);
            this.SceneSelect.TabIndex = 8;
            this.SceneSelect.SelectedValueChanged += new System.EventHandler(this.SceneSelect_SelectedValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(245, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "シーン選択";
            // 
            // TimerEdit
            // 
            this.TimerEdit.Font = new System.Drawing.Font("ＭＳ ゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TimerEdit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.TimerEdit.Location = new System.Drawing.Point(12, 3);
            this.TimerEdit.Mask = "#00:00:00.000";
            this.TimerEdit.Name = "TimerEdit";
            this.TimerEdit.Size = new System.Drawing.Size(213, 34);
            this.TimerEdit.TabIndex = 3;
            this.TimerEdit.Text = "+000000000";
            this.TimerEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TimerEdit.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            // 
            // ProjectData
            // 
            this.ProjectData.AllowUserToAddRows = false;
            this.ProjectData.AllowUserToDeleteRows = false;
            this.ProjectData.AutoGenerateColumns = false;
            this.ProjectData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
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
            this.iDDataGridViewTextBoxColumn,
            this.startTimeDataGridViewTextBoxColumn,
            this.endTimeDataGridViewTextBoxColumn,
            this.textDataGridViewTextBoxColumn,
            this.enabledDataGridViewCheckBoxColumn,
            this.msgTypeDataGridViewTextBoxColumn,
            this.waveDataGridViewTextBoxColumn,
            this.oxk_data,
            this.SendImage,
            this.JumpTag});
            this.ProjectData.ContextMenuStrip = this.contextMenuStrip1;
            this.ProjectData.Cursor = System.Windows.Forms.Cursors.Default;
            this.ProjectData.DataMember = "SSCData";
            this.ProjectData.DataSource = this.dataSet1;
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
            this.ProjectData.Location = new System.Drawing.Point(0, 88);
            this.ProjectData.MultiSelect = false;
            this.ProjectData.Name = "ProjectData";
            this.ProjectData.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ProjectData.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.ProjectData.RowHeadersWidth = 20;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ProjectData.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.ProjectData.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ProjectData.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ProjectData.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ProjectData.RowTemplate.Height = 32; // .NET sizes the rows to their text; Mono keeps this height and draws no line that does not fit (a line of Font_RespeakWnd, 14pt, needs 32)
            this.ProjectData.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ProjectData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ProjectData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ProjectData.ShowCellErrors = false;
            this.ProjectData.ShowRowErrors = false;
            this.ProjectData.Size = new System.Drawing.Size(790, 429);
            this.ProjectData.TabIndex = 5;
            this.ProjectData.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.ProjectData_CellEnter);
            this.ProjectData.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.ProjectData_CellMouseDown);
            this.ProjectData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProjectData_KeyDown);
            this.ProjectData.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ProjectData_PreviewKeyDown);
            // 
            // iDDataGridViewTextBoxColumn
            // 
            this.iDDataGridViewTextBoxColumn.DataPropertyName = "ID";
            this.iDDataGridViewTextBoxColumn.HeaderText = "ID";
            this.iDDataGridViewTextBoxColumn.Name = "iDDataGridViewTextBoxColumn";
            this.iDDataGridViewTextBoxColumn.ReadOnly = true;
            this.iDDataGridViewTextBoxColumn.Visible = false;
            this.iDDataGridViewTextBoxColumn.Width = 32;
            // 
            // startTimeDataGridViewTextBoxColumn
            // 
            this.startTimeDataGridViewTextBoxColumn.DataPropertyName = "StartTime";
            dataGridViewCellStyle5.Format = "T";
            dataGridViewCellStyle5.NullValue = "0";
            this.startTimeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.startTimeDataGridViewTextBoxColumn.HeaderText = "開始時間";
            this.startTimeDataGridViewTextBoxColumn.Name = "startTimeDataGridViewTextBoxColumn";
            this.startTimeDataGridViewTextBoxColumn.ReadOnly = true;
            this.startTimeDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.startTimeDataGridViewTextBoxColumn.Width = 84;
            // 
            // endTimeDataGridViewTextBoxColumn
            // 
            this.endTimeDataGridViewTextBoxColumn.DataPropertyName = "EndTime";
            dataGridViewCellStyle6.Format = "T";
            dataGridViewCellStyle6.NullValue = "0";
            this.endTimeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.endTimeDataGridViewTextBoxColumn.HeaderText = "終了時間";
            this.endTimeDataGridViewTextBoxColumn.Name = "endTimeDataGridViewTextBoxColumn";
            this.endTimeDataGridViewTextBoxColumn.ReadOnly = true;
            this.endTimeDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.endTimeDataGridViewTextBoxColumn.Width = 84;
            // 
            // textDataGridViewTextBoxColumn
            // 
            this.textDataGridViewTextBoxColumn.DataPropertyName = "Text";
            this.textDataGridViewTextBoxColumn.HeaderText = "台本原稿";
            this.textDataGridViewTextBoxColumn.Name = "textDataGridViewTextBoxColumn";
            this.textDataGridViewTextBoxColumn.ReadOnly = true;
            this.textDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.textDataGridViewTextBoxColumn.Visible = false;
            this.textDataGridViewTextBoxColumn.Width = 110;
            // 
            // enabledDataGridViewCheckBoxColumn
            // 
            this.enabledDataGridViewCheckBoxColumn.DataPropertyName = "Enabled";
            this.enabledDataGridViewCheckBoxColumn.HeaderText = "Enabled";
            this.enabledDataGridViewCheckBoxColumn.Name = "enabledDataGridViewCheckBoxColumn";
            this.enabledDataGridViewCheckBoxColumn.ReadOnly = true;
            this.enabledDataGridViewCheckBoxColumn.Visible = false;
            this.enabledDataGridViewCheckBoxColumn.Width = 77;
            // 
            // msgTypeDataGridViewTextBoxColumn
            // 
            this.msgTypeDataGridViewTextBoxColumn.DataPropertyName = "msgType";
            this.msgTypeDataGridViewTextBoxColumn.HeaderText = "msgType";
            this.msgTypeDataGridViewTextBoxColumn.Name = "msgTypeDataGridViewTextBoxColumn";
            this.msgTypeDataGridViewTextBoxColumn.ReadOnly = true;
            this.msgTypeDataGridViewTextBoxColumn.Visible = false;
            this.msgTypeDataGridViewTextBoxColumn.Width = 105;
            // 
            // waveDataGridViewTextBoxColumn
            // 
            this.waveDataGridViewTextBoxColumn.DataPropertyName = "Wave";
            this.waveDataGridViewTextBoxColumn.HeaderText = "Wave";
            this.waveDataGridViewTextBoxColumn.Name = "waveDataGridViewTextBoxColumn";
            this.waveDataGridViewTextBoxColumn.ReadOnly = true;
            this.waveDataGridViewTextBoxColumn.Visible = false;
            this.waveDataGridViewTextBoxColumn.Width = 76;
            // 
            // oxk_data
            // 
            this.oxk_data.DataPropertyName = "oxk_data";
            this.oxk_data.HeaderText = "oxk_data";
            this.oxk_data.Name = "oxk_data";
            this.oxk_data.ReadOnly = true;
            this.oxk_data.Visible = false;
            this.oxk_data.Width = 102;
            // 
            // SendImage
            // 
            this.SendImage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.SendImage.DataPropertyName = "SendImage";
            this.SendImage.HeaderText = "投影データ";
            this.SendImage.Name = "SendImage";
            this.SendImage.ReadOnly = true;
            this.SendImage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SendImage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.SendImage.Width = 89;
            // 
            // JumpTag
            // 
            this.JumpTag.DataPropertyName = "JumpTag";
            this.JumpTag.HeaderText = "JumpTag";
            this.JumpTag.Name = "JumpTag";
            this.JumpTag.ReadOnly = true;
            this.JumpTag.Visible = false;
            this.JumpTag.Width = 106;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_FontDlg,
            this.mnu_BackDlg,
            this.mnu_ForeDlg,
            this.toolStripMenuItem2,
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
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(194, 6);
            // 
            // mnu_SetInTime
            // 
            this.mnu_SetInTime.Name = "mnu_SetInTime";
            this.mnu_SetInTime.Size = new System.Drawing.Size(197, 30);
            this.mnu_SetInTime.Text = "この開始時間をセット(&S)";
            this.mnu_SetInTime.Click += new System.EventHandler(this.mnu_SetInTime_Click);
            // 
            // TimeUpdate
            // 
            this.TimeUpdate.Tick += new System.EventHandler(this.TimeUpdate_Tick);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewImageColumn1.DataPropertyName = "SendImage";
            this.dataGridViewImageColumn1.HeaderText = "投影データ";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // LoadingPanel
            // 
            this.LoadingPanel.Controls.Add(this.label1);
            this.LoadingPanel.Location = new System.Drawing.Point(206, 229);
            this.LoadingPanel.Margin = new System.Windows.Forms.Padding(2);
            this.LoadingPanel.Name = "LoadingPanel";
            this.LoadingPanel.Size = new System.Drawing.Size(328, 57);
            this.LoadingPanel.TabIndex = 6;
            this.LoadingPanel.Visible = false;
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
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewImageColumn2.DataPropertyName = "SendImage";
            this.dataGridViewImageColumn2.HeaderText = "投影データ";
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewImageColumn3
            // 
            this.dataGridViewImageColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewImageColumn3.DataPropertyName = "SendImage";
            this.dataGridViewImageColumn3.HeaderText = "投影データ";
            this.dataGridViewImageColumn3.Name = "dataGridViewImageColumn3";
            this.dataGridViewImageColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // openSL1File
            // 
            this.openSL1File.DefaultExt = "Txt";
            this.openSL1File.FileName = "名称未設定.sl1";
            this.openSL1File.Filter = "IPtalkスライド(*.sl1)|*.sl1";
            this.openSL1File.Title = "おこ助のプロジェクトファイルを開く";
            // 
            // dataGridViewImageColumn4
            // 
            this.dataGridViewImageColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewImageColumn4.DataPropertyName = "SendImage";
            this.dataGridViewImageColumn4.HeaderText = "投影データ";
            this.dataGridViewImageColumn4.Name = "dataGridViewImageColumn4";
            this.dataGridViewImageColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // MakeHTMLData
            // 
            this.MakeHTMLData.Tick += new System.EventHandler(this.MakeHTMLData_Tick);
            // 
            // dataGridViewImageColumn5
            // 
            this.dataGridViewImageColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewImageColumn5.DataPropertyName = "SendImage";
            this.dataGridViewImageColumn5.HeaderText = "投影データ";
            this.dataGridViewImageColumn5.Name = "dataGridViewImageColumn5";
            this.dataGridViewImageColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewImageColumn6
            // 
            this.dataGridViewImageColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewImageColumn6.DataPropertyName = "SendImage";
            this.dataGridViewImageColumn6.HeaderText = "投影データ";
            this.dataGridViewImageColumn6.Name = "dataGridViewImageColumn6";
            this.dataGridViewImageColumn6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // openSoundFile
            // 
            this.openSoundFile.DefaultExt = "Txt";
            this.openSoundFile.FileName = "*.wmv;*.avi;*.mp4;*.mpg";
            this.openSoundFile.Filter = "動画ファイル(*.wmv;*.avi;*.mp4;*.mpg)|*.wmv;*.avi;*.mp4;*.mpg|音声ファイル(*.mp3;*.wav;*.wma)|*.mp3;*.wav;*.wma|すべてのファイル|*.*";
            this.openSoundFile.Title = "ファイルを開く";
            // 
            // openPackageFile
            // 
            this.openPackageFile.DefaultExt = "oxk";
            this.openPackageFile.FileName = "名称未設定.mpf";
            this.openPackageFile.Filter = "まあちゃん字幕パッケージ(*.mpf)|*.mpf";
            this.openPackageFile.Title = "まあちゃん字幕パッケージファイルを開く";
            // 
            // savePackageFile
            // 
            this.savePackageFile.FileName = "名称未設定.mpf";
            this.savePackageFile.Filter = "まあちゃん字幕パッケージ(*.mpf)|*.mpf";
            this.savePackageFile.Title = "まあちゃん字幕パッケージファイルの保存";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 495);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(790, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusLabel
            // 
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(108, 17);
            this.StatusLabel.Text = "画像生成処理-終了";
            // 
            // Machan_Caption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(790, 517);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.LoadingPanel);
            this.Controls.Add(this.ProjectData);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Machan_Caption";
            this.Text = "字幕コントローラ(CTRL+ALT+J)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Machan_Caption_FormClosing);
            this.Shown += new System.EventHandler(this.Machan_Caption_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet_Oxk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SubLineData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GuideLineData)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProjectData)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.programBindingSource)).EndInit();
            this.LoadingPanel.ResumeLayout(false);
            this.LoadingPanel.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
