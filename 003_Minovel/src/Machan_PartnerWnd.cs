/*
 * Shows other users' in-progress input in a dockable window whose grid runs in virtual mode: rows
 * are never stored in the grid, and InputList_CellValueNeeded reads each cell from InputListDB.
 * Code that changes InputListDB must also set InputList.RowCount to its Count and invalidate the
 * grid, as mnu_ViewMine_Click does. Menu handlers and grid clicks turn user actions into
 * JsonConverter commands passed to MainWindow.CommandRequest. Setting_Load calls the same handlers
 * with a null sender so they skip their dialogs and only re-send the stored configuration.
 * Setting_Save writes that state back, and closing the window by the user only hides it.
 */
using TelvaNia;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Reflection;
using System.Windows.Threading;
using System.Collections.Generic;
using System;

namespace Minovel
{
    public partial class Machan_PartnerWnd : DockContent
    {
        // MachanWindowクラスへの参照用のフィールド
        readonly Machan_MainWindow MainWindow;
        /// <summary>
        /// Input window used to run the partner-selection code on its thread and to read the
        /// current PartnerID when resetting.
        /// </summary>
        readonly Machan_InputWnd pInpuwWnd;
        /// <summary>
        /// Dispatcher of the thread that constructed this window, captured so other code can
        /// marshal work onto it.
        /// </summary>
        public Dispatcher _dispacher;
        /// <summary>
        /// Current appearance values, changed by the dialogs and saved by Setting_Save; i_Font
        /// stays null until a setting or the font dialog supplies one.
        /// </summary>
        Font i_Font;
        Color i_BackColor = Color.White;
        Color i_ForeColor = Color.Black;
        //  --------------------------------------
        // コンストラクタ
        //  --------------------------------------

        public Machan_PartnerWnd(Machan_MainWindow tMainWindow, Machan_InputWnd tInputWnd)
        {
            //MachanWindowクラスへの参照を取得
            MainWindow = tMainWindow;
            // Kept for Invoke in mnu_SenectPartner_Click and PartnerID in
            // mnu_UnSenectPartner_Click.
            pInpuwWnd = tInputWnd;
            //Dispatcherを取得(UIスレッドにアクセスするため)
            _dispacher = Dispatcher.CurrentDispatcher;
            //ウィンドウを初期化
            this.InitializeComponent();
            // DoubleBuffered is protected on DataGridView, so reflection is the only way to turn
            // it on from outside; it cuts flicker when the grid is invalidated often.
            typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(this.InputList, true, null);
        }

        /// <summary>
        /// A user close is cancelled and turned into Hide, so this instance and its InputListDB
        /// survive and can be shown again; closes for other reasons, such as application shutdown,
        /// go ahead.
        /// </summary>
        private void Machan_PartnerWnd_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                Hide();
                return;
            }
        }

        /// <summary>
        /// Restores saved appearance and menu state, then calls each handler with null arguments to
        /// apply it without opening a dialog.
        /// </summary>
        public void Setting_Load()
        {
            // Any exception ends the remaining steps, and the items not yet reached keep their
            // designer defaults.
            try
            {
                i_BackColor = Minovel.Properties.Settings.Default.BackColor_PartnerWnd;
                mnu_BackDlg_Click(null, null);
                i_ForeColor = Minovel.Properties.Settings.Default.ForeColor_PartnerWnd;
                mnu_ForeDlg_Click(null, null);

                i_Font = Minovel.Properties.Settings.Default.Font_PartnerWnd;
                mnu_FontDlg_Click(null, null);

                // The saved flag is inverted here because mnu_ChangeLineHeight_Click toggles it: a
                // saved true sets WrapMode False, and the toggle turns it back to True with
                // per-cell styles and row auto-sizing applied.
                this.InputList.DefaultCellStyle.WrapMode = Minovel.Properties.Settings.Default.mnu_InputListWordrap_InputWnd ? DataGridViewTriState.False : DataGridViewTriState.True;
                mnu_ChangeLineHeight_Click(null, null);

                // mnu_ViewMine reacts to Click rather than CheckedChanged, so setting Checked runs
                // no handler and the explicit call below is needed.
                mnu_ViewMine.Checked = Minovel.Properties.Settings.Default.mnu_ViewMine_PartnerWnd;
                mnu_ViewMine_Click(null, null);

                mnu_View_Status.Checked = Minovel.Properties.Settings.Default.mnu_View_Status_PartnerWnd;
                mnu_View_Name.Checked = Minovel.Properties.Settings.Default.mnu_View_Name_PartnerWnd;
                mnu_View_EditCount.Checked = Minovel.Properties.Settings.Default.mnu_View_EditCount_PartnerWnd;
                mnu_View_Mic.Checked = Minovel.Properties.Settings.Default.mnu_View_Mic_PartnerWnd;
                mnu_View_Input.Checked = Minovel.Properties.Settings.Default.mnu_View_Input_PartnerWnd;
                // Setting an unchanged Checked value raises no event, so one explicit call applies
                // all five column flags in any case.
                mnu_View_CheckedChanged(null, null);

                mnu_TitleHidden.Checked = Minovel.Properties.Settings.Default.mnu_TitleHidden_PartnerWnd;
                mnu_TitleHidden_CheckedChanged(null, null);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Only updates the in-memory Settings.Default values; nothing in this method writes them
        /// to storage.
        /// </summary>
        public void Setting_Save()
        {
            Minovel.Properties.Settings.Default.BackColor_PartnerWnd = i_BackColor;
            Minovel.Properties.Settings.Default.ForeColor_PartnerWnd = i_ForeColor;
            Minovel.Properties.Settings.Default.Font_PartnerWnd = i_Font;
            // Stored as true when wrapping is on, the opposite of the inversion in Setting_Load.
            Minovel.Properties.Settings.Default.mnu_InputListWordrap_InputWnd = (this.InputList.DefaultCellStyle.WrapMode == DataGridViewTriState.True);
            Minovel.Properties.Settings.Default.mnu_ViewMine_PartnerWnd = mnu_ViewMine.Checked;
            Minovel.Properties.Settings.Default.mnu_View_Status_PartnerWnd = mnu_View_Status.Checked;
            Minovel.Properties.Settings.Default.mnu_View_Name_PartnerWnd = mnu_View_Name.Checked;
            Minovel.Properties.Settings.Default.mnu_View_EditCount_PartnerWnd = mnu_View_EditCount.Checked;
            Minovel.Properties.Settings.Default.mnu_View_Mic_PartnerWnd = mnu_View_Mic.Checked;
            Minovel.Properties.Settings.Default.mnu_View_Input_PartnerWnd = mnu_View_Input.Checked;
            Minovel.Properties.Settings.Default.mnu_TitleHidden_PartnerWnd = mnu_TitleHidden.Checked;

        }

        /// <summary>
        /// A non-null sender means a real menu click, which must end with OK to change i_Font; a
        /// null sender comes from Setting_Load and re-sends the current font. The window's own font
        /// is not set here; the CONFIG command carries the name and size.
        /// </summary>
        private void mnu_FontDlg_Click(object sender, System.EventArgs e)
        {
            if (sender != null && this.fontDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (sender != null)
            {
                i_Font = this.fontDialog1.Font;
                this.Invalidate();
            }
            // With a null i_Font this line throws, which Setting_Load's catch absorbs.
            JsonConverter cf = new JsonConverter();
            cf.Item["Method"] = "PARTNERWND";
            cf.Item["Mode"] = "CONFIG";
            cf.Item["Action"] = "FONT";
            cf.Item["FontName"] = i_Font.FontFamily.Name;
            cf.Item["FontSize"] = i_Font.Size.ToString();
            MainCommand_Invoke(cf);

        }

        private void mnu_BackDlg_Click(object sender, System.EventArgs e)
        {
            // The dialog is seeded with the current colour so Cancel or OK with no change keeps
            // it.
            this.colorDialog1.Color = i_BackColor;
            if (sender != null && this.colorDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (sender != null)
            {
                i_BackColor = this.colorDialog1.Color;
                this.Invalidate();
            }
            JsonConverter cf = new JsonConverter();
            cf.Item["Method"] = "PARTNERWND";
            cf.Item["Mode"] = "CONFIG";
            cf.Item["Action"] = "BC";
            // The colour goes out in the text form produced by MainWindow.ColorToHtml.
            cf.Item["BackColor"] = MainWindow.ColorToHtml(i_BackColor);
            MainCommand_Invoke(cf);

        }

        private void mnu_ForeDlg_Click(object sender, System.EventArgs e)
        {
            // Same flow as the background colour, for the text colour under Action FC.
            this.colorDialog1.Color = i_ForeColor;
            if (sender != null && this.colorDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (sender != null)
            {
                i_ForeColor = this.colorDialog1.Color;
                this.Invalidate();
            }
            JsonConverter cf = new JsonConverter();
            cf.Item["Method"] = "PARTNERWND";
            cf.Item["Mode"] = "CONFIG";
            cf.Item["Action"] = "FC";
            cf.Item["ForeColor"] = MainWindow.ColorToHtml(i_ForeColor);
            MainCommand_Invoke(cf);
        }

        /// <summary>
        /// Backing store for the virtual grid: row index i in the grid is element i here, so order
        /// in this collection is display order.
        /// </summary>
        public SynchronizedCollection<MemoryData> InputListDB = new SynchronizedCollection<MemoryData>();
        /// <summary>
        /// One partner row; Message, when not empty, replaces LinkStatus in the first column.
        /// </summary>
        public class MemoryData
        {
            public string AuthorID;
            public string Message;
            public string LinkStatus;
            public DateTime LastDate;

            public string AuthorName;
            public string InputText;
            public string MicStatus;
            public int EditCount;

        }
        private void MainCommand_Invoke(JsonConverter Command)
        {
            // Every command from this window goes through here, always passing 1 as the second
            // argument.
            MainWindow.CommandRequest(Command, 1);
        }

        /// <summary>
        /// Row picked by the first left click of a two-click row swap; -1 means no first click is
        /// pending.
        /// </summary>
        int SelectedIndex = -1;
        private void InputList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A middle click on column index 3 copies that row's Message when it has text.
            if ((e.Button & MouseButtons.Middle) == MouseButtons.Middle)
            {
                if (e.ColumnIndex == 3 && e.RowIndex >= 0 && !string.IsNullOrEmpty(InputListDB[e.RowIndex].Message))
                {
                    Clipboard.SetText(InputListDB[e.RowIndex].Message);
                }
            }

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Only the status and name columns (indexes 0 and 1) take part in swapping.
                if (e.ColumnIndex >= 2)
                {
                    return;
                }
                // A first click on a header has RowIndex -1, which leaves SelectedIndex at -1 so
                // the next click still counts as the first.
                if (SelectedIndex == -1)
                {
                    SelectedIndex = e.RowIndex;
                   
                    return;
                }
                else
                {
                    // Holds the grid's monitor while the four collection steps run, so other code
                    // locking InputList does not see a half-swapped list.
                    lock (this.InputList)
                    {
                        int a = SelectedIndex;
                        int b = e.RowIndex;
                        try
                        {
                            // The indexes are ordered so a is the smaller one, which keeps each
                            // Insert and RemoveAt pair from shifting the other position.
                            if (b < a)
                            {
                                b = SelectedIndex;
                                a = e.RowIndex;
                            }
                            if (b >= 0 && a >= 0)
                            {
                                // With rows [A,B,C,D], a=1 and b=3: Insert(4,B) and RemoveAt(3)
                                // give [A,B,C,B], then Insert(2,D) and RemoveAt(1) give [A,D,C,B].
                                // If a equals b, the list ends unchanged.
                                var cls_AA = this.InputListDB[b];
                                var cls_BB = this.InputListDB[a];
                                this.InputListDB.Insert(b + 1, cls_BB);
                                this.InputListDB.RemoveAt(b);
                                this.InputListDB.Insert(a + 1, cls_AA);
                                this.InputListDB.RemoveAt(a);
                                this.InputList.Invalidate();
                            }

                            // Runs even when either index was negative, so a header click as the
                            // second click cancels the pending swap.
                            this.InputList.ClearSelection();
                            SelectedIndex = -1;

                        }
                        catch (System.ArgumentOutOfRangeException ex)
                        {
                            // A stored index past the end of a list that shrank between clicks
                            // lands here; the swap is dropped and the indexes are logged.
                            SelectedIndex = -1;
                            MainWindow.cls_Function.LogRecoder("PartnerWnd", "DEBUG", "Out of Index > RowCount=" + this.InputList.RowCount.ToString() + "/Row a=" + a.ToString() + "/Row b=" + b.ToString(), ex.Message, ex);
                        }
                    }
                }

            }
        }

        private void InputList_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Double-clicking the Mic column sends a voice switch aimed at that row's author.
            if (e.ColumnIndex == 3 && e.RowIndex >= 0)
            {
                JsonConverter cf = new JsonConverter();
                cf.Item["Method"] = "VOICE";
                cf.Item["Mode"] = "CONTROL";
                cf.Item["Action"] = "SWITCH";
                cf.Item["SenderID"] = MainWindow.MyUserID;
                cf.Item["Target"] = InputListDB[e.RowIndex].AuthorID;
                MainCommand_Invoke(cf);
            }
            // Double-clicking the name column asks to set that row's author as partner, with the
            // ID in both AuthorID and Target.
            if (e.ColumnIndex == 1 && e.RowIndex >= 0)
            {
                JsonConverter cf = new JsonConverter();
                cf.Item["Method"] = "INPUT";
                cf.Item["Mode"] = "PARTNER";
                cf.Item["Action"] = "SET";
                cf.Item["SenderID"] = MainWindow.MyUserID;
                cf.Item["AuthorID"] = InputListDB[e.RowIndex].AuthorID;
                cf.Item["Target"] = InputListDB[e.RowIndex].AuthorID;

                MainCommand_Invoke(cf);
            }

        }

        private void mnu_ChangeLineHeight_Click(object sender, System.EventArgs e)
        {
            // WrapMode True means rows grow to wrapped text; this toggles between that and
            // single-line rows.
            if (this.InputList.DefaultCellStyle.WrapMode == DataGridViewTriState.True)
            {
                this.InputList.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
                // Each cell's own style is set as well, because a WrapMode stored on a cell style
                // overrides the grid default.
                for (int i = 0; i < this.InputList.RowCount; i++)
                {
                    int max = this.InputList.Rows[i].Cells.Count;
                    for (int k = 0; k < max; k++)
                    {
                        this.InputList.Rows[i].Cells[k].Style.WrapMode = DataGridViewTriState.False;
                    }
                }
                // With auto-sizing off, rows keep their current height instead of shrinking to one
                // line.
                this.InputList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            }
            else
            {
                this.InputList.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                this.InputList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;

                for (int i = 0; i < this.InputList.RowCount; i++)
                {
                    int max = this.InputList.Rows[i].Cells.Count;
                    for (int k = 0; k < max; k++)
                    {
                        this.InputList.Rows[i].Cells[k].Style.WrapMode = DataGridViewTriState.True;
                    }
                }
                this.InputList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            }
        }

        private void mnu_WindowClose_Click(object sender, System.EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Rebuilds the user's own row: any existing one is removed, and the row is added again at
        /// the end when the item is checked.
        /// </summary>
        public void mnu_ViewMine_Click(object sender, System.EventArgs e)
        {
            if (this.Created)
            {

                // The loop bound is the grid's RowCount, so this relies on RowCount matching
                // InputListDB.Count; only the first matching row is removed.
                int max = this.InputList.RowCount;
                for (int i = 0; i < max; i++)
                {
                    if (InputListDB[i].AuthorID == MainWindow.MyUserID)
                    {
                        InputListDB.RemoveAt(i);
                        break;
                    }
                }
            }
            if (mnu_ViewMine.Checked)
            {
                MemoryData cf = new MemoryData();
                var inputClass = MainWindow.cls_DS.DataSearch_Input(MainWindow.MachanData, MainWindow.MyUserID);
                // 自分が未入力でも、表示は行うようにする。
                if (inputClass != null)
                {
                    cf.AuthorID = inputClass.AuthorID;
                    cf.AuthorName = inputClass.InputName;
                    cf.EditCount = inputClass.EditCount;
                    cf.InputText = inputClass.InputText;
                    cf.LinkStatus = inputClass.CommStatus;
                }
                else
                {
                    // With no input record, the row holds only ID and screen name, so EditCount is
                    // 0 and the text fields stay null.
                    cf.AuthorID = MainWindow.MyUserID;
                    cf.AuthorName = MainWindow.MyScreenName;
                }

                InputListDB.Add(cf);
            }
            // The virtual grid learns about the new or removed row only through this RowCount
            // update.
            this.InputList.RowCount = InputListDB.Count;
            this.InputList.Invalidate();
        }

        /// <summary>
        /// Virtual-mode callback that supplies one cell per call; column indexes follow the
        /// designer order: 0 status, 1 name, 2 edit count, 3 mic, 4 ID, 5 input text, 6 time.
        /// </summary>
        private void InputList_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // The grid's RowCount can run ahead of the collection; such rows get null instead of
            // throwing.
            if ((InputListDB.Count > e.RowIndex))
            {
                var Partner = InputListDB[e.RowIndex];
                if (e.ColumnIndex == 0)
                {
                    if (string.IsNullOrEmpty(Partner.Message))
                    {
                        e.Value = Partner.LinkStatus;
                    }
                    else
                    {
                        e.Value = Partner.Message;
                    }
                }
                if (e.ColumnIndex == 1)
                {
                    e.Value = Partner.AuthorName;
                }
                if (e.ColumnIndex == 2)
                {
                    e.Value = Partner.EditCount;
                }
                if (e.ColumnIndex == 3)
                {
                    e.Value = Partner.MicStatus;
                }
                if (e.ColumnIndex == 4)
                {
                    e.Value = Partner.AuthorID;
                }
                if (e.ColumnIndex == 5)
                {
                    e.Value = Partner.InputText;
                    // When wrapping is off, leading characters are dropped so the end of the text
                    // stays visible. For example, text measuring 160 px in a 100 px column loses
                    // characters from the front until "..." plus the rest fits.
                    if (this.InputList.DefaultCellStyle.WrapMode == DataGridViewTriState.False)
                    {
                        int Colmun = this.InputList.Columns[e.ColumnIndex].Width;
                        Size Textsize = new Size(0, 0);
                        Textsize = TextRenderer.MeasureText((string)e.Value, this.InputList.DefaultCellStyle.Font);

                        int Point = 0;

                        if (Colmun < Textsize.Width)
                        {
                            // Point is bounded by the length, so text that never fits ends as
                            // "..." alone.
                            while (Colmun < Textsize.Width && Point < ((string)e.Value).Length)
                            {
                                Textsize = TextRenderer.MeasureText("..." + ((string)e.Value).Substring(Point, ((string)e.Value).Length - Point), this.InputList.DefaultCellStyle.Font);
                                Point++;
                            }
                            e.Value = "..." + ((string)e.Value).Substring(Point, ((string)e.Value).Length - Point);
                        }
                    }
                }

                if (e.ColumnIndex == 6)
                {
                    e.Value = Partner.LastDate;
                }
            }
            else
            {
                e.Value = null;
            }
        }

        /// <summary>
        /// Switches the menu bar between a top strip with icons and text and a left strip with
        /// icons only.
        /// </summary>
        private void menuStrip1_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.menuStrip1.Dock == DockStyle.Top)
            {
                this.menuStrip1.Dock = DockStyle.Left;
                foreach (var item in this.menuStrip1.Items)
                {
                    ((ToolStripItem)item).DisplayStyle = ToolStripItemDisplayStyle.Image;
                }
            }
            else
            {
                this.menuStrip1.Dock = DockStyle.Top;
                foreach (var item in this.menuStrip1.Items)
                {
                    ((ToolStripItem)item).DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                }
            }
        }

        /// <summary>
        /// Checked hides the column header row.
        /// </summary>
        private void mnu_TitleHidden_CheckedChanged(object sender, System.EventArgs e)
        {
            this.InputList.ColumnHeadersVisible = !mnu_TitleHidden.Checked;

        }

        /// <summary>
        /// Shared by all five view items; columns 4 (ID) and 6 (time) have no item and keep their
        /// designer visibility.
        /// </summary>
        private void mnu_View_CheckedChanged(object sender, System.EventArgs e)
        {
            this.InputList.Columns[0].Visible = mnu_View_Status.Checked;
            this.InputList.Columns[1].Visible = mnu_View_Name.Checked;
            this.InputList.Columns[2].Visible = mnu_View_EditCount.Checked;
            this.InputList.Columns[3].Visible = mnu_View_Mic.Checked;
            this.InputList.Columns[5].Visible = mnu_View_Input.Checked;

        }

        /// <summary>
        /// Runs on the input window's thread and reads the grid's current row; with no row selected
        /// it sends a popup asking for one instead.
        /// </summary>
        private void mnu_SenectPartner_Click(object sender, System.EventArgs e)
        {
            pInpuwWnd.Invoke(new Action(() =>
            {
                if ((this.InputList.CurrentRow != null))
                {
                    JsonConverter cf = new JsonConverter();
                    cf.Item["Method"] = "INPUT";
                    cf.Item["Mode"] = "PARTNER";
                    cf.Item["Action"] = "SET";
                    cf.Item["SenderID"] = MainWindow.MyUserID;
                    cf.Item["AuthorID"] = InputListDB[this.InputList.CurrentRow.Index].AuthorID;
                    MainCommand_Invoke(cf);
                }
                else
                {
                    JsonConverter cf = new JsonConverter();
                    cf.Item["Method"] = "POPUP";
                    cf.Item["MsgTxt"] = "連携相手の表示選択時は、先に相手行を選択してください。";
                    cf.Item["ChainNG"] = "YES";
                    MainCommand_Invoke(cf);
                }
            }));
        }

        /// <summary>
        /// Shows or hides the close menu item.
        /// </summary>
        public void CloseStatuChange(bool State)
        {
            mnu_WindowClose.Visible = State;
        }

        /// <summary>
        /// Asks to clear the partner currently held by the input window.
        /// </summary>
        private void mnu_UnSenectPartner_Click(object sender, System.EventArgs e)
        {
            JsonConverter cf = new JsonConverter();
            cf.Item["Method"] = "INPUT";
            cf.Item["Mode"] = "PARTNER";
            cf.Item["Action"] = "RESET";
            cf.Item["SenderID"] = MainWindow.MyUserID;
            cf.Item["AuthorID"] = pInpuwWnd.PartnerID;
            MainCommand_Invoke(cf);
        }
    }
}
