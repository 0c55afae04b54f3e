/*
 * Keeps three tables of F1 to F12 text entries, for the plain, Shift and Ctrl function-key pages,
 * in a dockable window, and returns one entry through GetKeyString. The constructor builds twelve
 * rows per grid, then DefaultInit pins fixed read-only entries. Setting_Load and Setting_Save copy
 * cells to and from Properties.Settings.Default, and each runs DefaultInit so the fixed entries
 * override stored text. Font and colour choices live in the i_ fields and are sent to the main
 * window as commands through MainCommand_Invoke. One grid shows at a time, chosen by the tab
 * buttons or, while the window is inactive, by held modifier keys sampled on a timer.
 */
using WeifenLuo.WinFormsUI.Docking;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace Minovel
{
    public partial class Machan_WordList : DockContent
    {
        /// <summary>
        /// メインウィンドウのインスタンス
        /// </summary>
        public Machan_MainWindow MainWindow;
        /// <summary>
        /// 警告メッセージウィンドウのインスタンス
        /// </summary>
        public Machan_AlertMessage AlertWnd;
        /// <summary>
        /// 入力ウィンドウのインスタンス
        /// </summary>
        public Machan_InputWnd InputWnd;

        /// <summary>
        /// フォント設定<br></br>
        /// WordListWndのフォント情報
        /// </summary>
        private Font i_Font = null;
        /// <summary>
        /// 背景色<br></br>
        /// WordListWnd表示エリアの背景色
        /// </summary>
        private Color i_BackColor = Color.White;
        /// <summary>
        /// 前景色<br></br>
        /// WordListWnd表示エリアの前景色
        /// </summary>
        private Color i_ForeColor = Color.Black;

        /// <summary>
        /// Holds the page numbering that GetKeyString's Keypage argument uses.
        /// </summary>
        public class Page
        {
            /// <summary>
            /// Values start at zero in declaration order, so Fkey is 0, Shift is 1 and Ctrl is 2;
            /// reordering them changes which grid each page number reads.
            /// </summary>
            public enum GetIndex
            {
                Fkey,
                Shift,
                Ctrl
            };
        }

        /// <summary>
        /// Keeps the window references passed in by its creator, fills all three grids with
        /// labelled rows and then applies the fixed entries.
        /// </summary>
        public Machan_WordList(Machan_MainWindow tMainWindow, Machan_AlertMessage tAlertWnd, Machan_InputWnd tInputWnd)
        {
            // The designer controls and columns must exist before the loop below adds rows, so
            // InitializeComponent runs first.
            InitializeComponent();
            MainWindow = tMainWindow;
            AlertWnd = tAlertWnd;
            InputWnd = tInputWnd;

            // Adds exactly twelve rows to each grid, so row index i always stands for function key
            // F(i+1); GetKeyString, DefaultInit and the settings methods all index rows on that
            // assumption.
            for (int i = 0; i < 12; i++)
            {
                // Rows.Add(1) returns the index of the new row, which is used at once to label it:
                // for i = 0 that is row 0 labelled "F1", for i = 11 row 11 labelled "F12".
                int rowId = 0;

                //Fキー初期化
                rowId = WordList_Fkey.Rows.Add(1);
                // Each grid has its own column names (Keyname1/KeyValue1 for Fkey, suffix 2 for
                // Shift, suffix 3 for Ctrl), so every lookup by name must use the set that belongs
                // to the grid.
                WordList_Fkey.Rows[rowId].Cells["Keyname1"].Value = string.Format("F{0}", i + 1);

                //Shiftキー割り当て初期化
                rowId = WordList_Shift.Rows.Add(1);
                WordList_Shift.Rows[rowId].Cells["Keyname2"].Value = string.Format("F{0}", i + 1);

                //Ctrlキー割り当て初期化
                rowId = WordList_Ctrl.Rows.Add(1);
                WordList_Ctrl.Rows[rowId].Cells["Keyname3"].Value = string.Format("F{0}", i + 1);
            }
            //デフォルト登録内容初期化
            DefaultInit();

            // DoubleBuffered is not public on DataGridView, so it is switched on for each grid
            // through EnableDoubleBuffer's reflection.
            EnableDoubleBuffer(WordList_Ctrl);
            EnableDoubleBuffer(WordList_Shift);
            EnableDoubleBuffer(WordList_Fkey);
        }

        /// <summary>
        /// 閉じるボタンが押されたら、非表示にし表示のみを終了する
        /// </summary>
        private void Minovel_WordList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close started by the user is turned into a hide, so the instance and its grid
            // contents survive and can be shown again; closes for any other reason go ahead
            // normally.
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                //閉じられないようにキャンセルする
                e.Cancel = true;
                //ウィンドウを非表示にする
                this.Hide();
            }

        }

        /// <summary>
        /// Returns the text registered for function key Fkey (1 to 12) on page Keypage (0 Fkey, 1
        /// Shift, 2 Ctrl). For example, Fkey 9 with page 0 reads row 8 of WordList_Fkey, which
        /// DefaultInit sets to the fixed "《戻す》" text.
        /// </summary>
        public String GetKeyString(int Fkey, int Keypage)
        {
            // Page numbers below 0 or above 3 return an empty string here; page 3 passes this
            // check but matches no case and reaches the default, which also returns an empty
            // string.
            if ((Keypage < 0) || (Keypage > 3))
            { //無効なページ
                return "";
            }
            // Key numbers are one-based, so 0 and 13 are rejected with an empty string before the
            // row index Fkey-1 is computed.
            if ( (Fkey <1 ) || (Fkey > 12 ) )
            { //無効なキー情報
                return "";
            }
            switch (Keypage)
            {
                case (int)Page.GetIndex.Fkey:
                    // The cell value is cast straight to String, so a cell that was never filled
                    // gives null rather than an empty string; callers have to handle both.
                    return (String)WordList_Fkey.Rows[Fkey-1].Cells["KeyValue1"].Value;
                case (int)Page.GetIndex.Shift:
                    return (String)WordList_Shift.Rows[Fkey - 1].Cells["KeyValue2"].Value;
                case (int)Page.GetIndex.Ctrl:
                    return (String)WordList_Ctrl.Rows[Fkey - 1].Cells["KeyValue3"].Value;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Sets the non-public instance property DoubleBuffered on the given control through
        /// reflection, which reduces flicker when the grids redraw.
        /// </summary>
        public static void EnableDoubleBuffer(Control c)
        {
            PropertyInfo pi =
                c.GetType().GetProperty("DoubleBuffered",
                    BindingFlags.Instance | BindingFlags.NonPublic);
            
            // If GetProperty returned null, this call throws NullReferenceException, so the method
            // relies on the property being found on the control's type.
            pi.SetValue(c, true, null);
        }

        private void Minovel_WordList_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// F01、F09、F10、Shift-F01、Ctrl-F01は
        /// デフォルト登録を上書きする
        /// </summary>
        public void DefaultInit()
        {
            //F1
            WordList_Fkey.Rows[0].Cells["KeyValue1"].Value = "《原稿送信》";
            // Marking the whole row read-only keeps the user from replacing F1's fixed text in the
            // grid; the same is done for F9 and F10 here and for Shift-F1 and Ctrl-F1 below.
            WordList_Fkey.Rows[0].ReadOnly = true;
            //F9
            WordList_Fkey.Rows[8].Cells["KeyValue1"].Value = "《戻す》";
            WordList_Fkey.Rows[8].ReadOnly = true;
            //F10
            WordList_Fkey.Rows[9].Cells["KeyValue1"].Value = "《ショートカット用》";
            WordList_Fkey.Rows[9].ReadOnly = true;

            //Shift-F1
            WordList_Shift.Rows[0].Cells["KeyValue2"].Value = "《ルビ》";
            WordList_Shift.Rows[0].ReadOnly = true;

            //Ctrl-F1
            WordList_Ctrl.Rows[0].Cells["KeyValue3"].Value = "《カッコ》";
            WordList_Ctrl.Rows[0].ReadOnly = true;
        }
        
        /// <summary>
        /// 個人設定を反映する
        /// </summary>
        public void Setting_Load()
        {
            // Any exception in the block below is swallowed and every step after the failing one
            // is skipped, so a failure partway leaves some cells loaded and the colours and font
            // possibly not reported.
            try
            {
                //Fキー
                WordList_Fkey.Rows[0].Cells["KeyValue1"].Value = Properties.Settings.Default.Word_F01_F;
                // Row n receives setting F(n+1): row 0 gets Word_F01_F and row 11 gets Word_F12_F,
                // while the suffixes _F, _S and _C select the plain, Shift and Ctrl page.
                WordList_Fkey.Rows[1].Cells["KeyValue1"].Value = Properties.Settings.Default.Word_F02_F;
                WordList_Fkey.Rows[2].Cells["KeyValue1"].Value = Properties.Settings.Default.Word_F03_F;
                WordList_Fkey.Rows[3].Cells["KeyValue1"].Value = Properties.Settings.Default.Word_F04_F;
                WordList_Fkey.Rows[4].Cells["KeyValue1"].Value = Properties.Settings.Default.Word_F05_F;
                WordList_Fkey.Rows[5].Cells["KeyValue1"].Value = Properties.Settings.Default.Word_F06_F;
                WordList_Fkey.Rows[6].Cells["KeyValue1"].Value = Properties.Settings.Default.Word_F07_F;
                WordList_Fkey.Rows[7].Cells["KeyValue1"].Value = Properties.Settings.Default.Word_F08_F;
                WordList_Fkey.Rows[8].Cells["KeyValue1"].Value = Properties.Settings.Default.Word_F09_F;
                WordList_Fkey.Rows[9].Cells["KeyValue1"].Value = Properties.Settings.Default.Word_F10_F;
                WordList_Fkey.Rows[10].Cells["KeyValue1"].Value = Properties.Settings.Default.Word_F11_F;
                WordList_Fkey.Rows[11].Cells["KeyValue1"].Value = Properties.Settings.Default.Word_F12_F;

                //Shift-Fキー
                WordList_Shift.Rows[0].Cells["KeyValue2"].Value = Properties.Settings.Default.Word_F01_S;
                WordList_Shift.Rows[1].Cells["KeyValue2"].Value = Properties.Settings.Default.Word_F02_S;
                WordList_Shift.Rows[2].Cells["KeyValue2"].Value = Properties.Settings.Default.Word_F03_S;
                WordList_Shift.Rows[3].Cells["KeyValue2"].Value = Properties.Settings.Default.Word_F04_S;
                WordList_Shift.Rows[4].Cells["KeyValue2"].Value = Properties.Settings.Default.Word_F05_S;
                WordList_Shift.Rows[5].Cells["KeyValue2"].Value = Properties.Settings.Default.Word_F06_S;
                WordList_Shift.Rows[6].Cells["KeyValue2"].Value = Properties.Settings.Default.Word_F07_S;
                WordList_Shift.Rows[7].Cells["KeyValue2"].Value = Properties.Settings.Default.Word_F08_S;
                WordList_Shift.Rows[8].Cells["KeyValue2"].Value = Properties.Settings.Default.Word_F09_S;
                WordList_Shift.Rows[9].Cells["KeyValue2"].Value = Properties.Settings.Default.Word_F10_S;
                WordList_Shift.Rows[10].Cells["KeyValue2"].Value = Properties.Settings.Default.Word_F11_S;
                WordList_Shift.Rows[11].Cells["KeyValue2"].Value = Properties.Settings.Default.Word_F12_S;

                //Ctrl-Fキー
                WordList_Ctrl.Rows[0].Cells["KeyValue3"].Value = Properties.Settings.Default.Word_F01_C;
                WordList_Ctrl.Rows[1].Cells["KeyValue3"].Value = Properties.Settings.Default.Word_F02_C;
                WordList_Ctrl.Rows[2].Cells["KeyValue3"].Value = Properties.Settings.Default.Word_F03_C;
                WordList_Ctrl.Rows[3].Cells["KeyValue3"].Value = Properties.Settings.Default.Word_F04_C;
                WordList_Ctrl.Rows[4].Cells["KeyValue3"].Value = Properties.Settings.Default.Word_F05_C;
                WordList_Ctrl.Rows[5].Cells["KeyValue3"].Value = Properties.Settings.Default.Word_F06_C;
                WordList_Ctrl.Rows[6].Cells["KeyValue3"].Value = Properties.Settings.Default.Word_F07_C;
                WordList_Ctrl.Rows[7].Cells["KeyValue3"].Value = Properties.Settings.Default.Word_F08_C;
                WordList_Ctrl.Rows[8].Cells["KeyValue3"].Value = Properties.Settings.Default.Word_F09_C;
                WordList_Ctrl.Rows[9].Cells["KeyValue3"].Value = Properties.Settings.Default.Word_F10_C;
                WordList_Ctrl.Rows[10].Cells["KeyValue3"].Value = Properties.Settings.Default.Word_F11_C;
                WordList_Ctrl.Rows[11].Cells["KeyValue3"].Value = Properties.Settings.Default.Word_F12_C;

                // デフォルト登録を上書きする（固定登録）
                DefaultInit();

                // 背景色
                i_BackColor = Properties.Settings.Default.BackColor_WordListWnd;
                // The colour is applied by calling the menu handler with a null sender, which
                // skips the dialog and only sends the stored colour to the main window.
                this.colorDialog1.Color = i_BackColor;
                this.mnu_BackDlg_Click(null, null);

                // 前景色
                i_ForeColor = Properties.Settings.Default.ForeColor_WordListWnd;
                this.colorDialog1.Color = i_ForeColor;
                this.mnu_ForeDlg_Click(null, null);

                // フォント
                i_Font = Properties.Settings.Default.Font_WordListWnd;
                // If the stored font is null, the font handler throws while reading
                // i_Font.FontFamily, the catch below absorbs it, and the font is not reported.
                this.fontDialog1.Font = i_Font;
                this.mnu_FontDlg_Click(null, null);

            }
            catch (Exception) { }
        }
        /// <summary>
        /// 設定内容を保存する
        /// </summary>
        public void Setting_Save()
        {
            //デフォルト登録を上書きする
            DefaultInit();

            // Fキー
            Properties.Settings.Default.Word_F01_F = (String)WordList_Fkey.Rows[0].Cells["KeyValue1"].Value;
            // DefaultInit has already run, so the fixed entries (F1, F9, F10, Shift-F1, Ctrl-F1)
            // are stored with their fixed text; an empty cell is stored as null.
            Properties.Settings.Default.Word_F02_F = (String)WordList_Fkey.Rows[1].Cells["KeyValue1"].Value;
            Properties.Settings.Default.Word_F03_F = (String)WordList_Fkey.Rows[2].Cells["KeyValue1"].Value;
            Properties.Settings.Default.Word_F04_F = (String)WordList_Fkey.Rows[3].Cells["KeyValue1"].Value;
            Properties.Settings.Default.Word_F05_F = (String)WordList_Fkey.Rows[4].Cells["KeyValue1"].Value;
            Properties.Settings.Default.Word_F06_F = (String)WordList_Fkey.Rows[5].Cells["KeyValue1"].Value;
            Properties.Settings.Default.Word_F07_F = (String)WordList_Fkey.Rows[6].Cells["KeyValue1"].Value;
            Properties.Settings.Default.Word_F08_F = (String)WordList_Fkey.Rows[7].Cells["KeyValue1"].Value;
            Properties.Settings.Default.Word_F09_F = (String)WordList_Fkey.Rows[8].Cells["KeyValue1"].Value;
            Properties.Settings.Default.Word_F10_F = (String)WordList_Fkey.Rows[9].Cells["KeyValue1"].Value;
            Properties.Settings.Default.Word_F11_F = (String)WordList_Fkey.Rows[10].Cells["KeyValue1"].Value;
            Properties.Settings.Default.Word_F12_F = (String)WordList_Fkey.Rows[11].Cells["KeyValue1"].Value;

            //Shift-Fキー
            Properties.Settings.Default.Word_F01_S = (String)WordList_Shift.Rows[0].Cells["KeyValue2"].Value;
            Properties.Settings.Default.Word_F02_S = (String)WordList_Shift.Rows[1].Cells["KeyValue2"].Value;
            Properties.Settings.Default.Word_F03_S = (String)WordList_Shift.Rows[2].Cells["KeyValue2"].Value;
            Properties.Settings.Default.Word_F04_S = (String)WordList_Shift.Rows[3].Cells["KeyValue2"].Value;
            Properties.Settings.Default.Word_F05_S = (String)WordList_Shift.Rows[4].Cells["KeyValue2"].Value;
            Properties.Settings.Default.Word_F06_S = (String)WordList_Shift.Rows[5].Cells["KeyValue2"].Value;
            Properties.Settings.Default.Word_F07_S = (String)WordList_Shift.Rows[6].Cells["KeyValue2"].Value;
            Properties.Settings.Default.Word_F08_S = (String)WordList_Shift.Rows[7].Cells["KeyValue2"].Value;
            Properties.Settings.Default.Word_F09_S = (String)WordList_Shift.Rows[8].Cells["KeyValue2"].Value;
            Properties.Settings.Default.Word_F10_S = (String)WordList_Shift.Rows[9].Cells["KeyValue2"].Value;
            Properties.Settings.Default.Word_F11_S = (String)WordList_Shift.Rows[10].Cells["KeyValue2"].Value;
            Properties.Settings.Default.Word_F12_S = (String)WordList_Shift.Rows[11].Cells["KeyValue2"].Value;

            //Ctrl-Fキー
            Properties.Settings.Default.Word_F01_C = (String)WordList_Ctrl.Rows[0].Cells["KeyValue3"].Value;
            Properties.Settings.Default.Word_F02_C = (String)WordList_Ctrl.Rows[1].Cells["KeyValue3"].Value;
            Properties.Settings.Default.Word_F03_C = (String)WordList_Ctrl.Rows[2].Cells["KeyValue3"].Value;
            Properties.Settings.Default.Word_F04_C = (String)WordList_Ctrl.Rows[3].Cells["KeyValue3"].Value;
            Properties.Settings.Default.Word_F05_C = (String)WordList_Ctrl.Rows[4].Cells["KeyValue3"].Value;
            Properties.Settings.Default.Word_F06_C = (String)WordList_Ctrl.Rows[5].Cells["KeyValue3"].Value;
            Properties.Settings.Default.Word_F07_C = (String)WordList_Ctrl.Rows[6].Cells["KeyValue3"].Value;
            Properties.Settings.Default.Word_F08_C = (String)WordList_Ctrl.Rows[7].Cells["KeyValue3"].Value;
            Properties.Settings.Default.Word_F09_C = (String)WordList_Ctrl.Rows[8].Cells["KeyValue3"].Value;
            Properties.Settings.Default.Word_F10_C = (String)WordList_Ctrl.Rows[9].Cells["KeyValue3"].Value;
            Properties.Settings.Default.Word_F11_C = (String)WordList_Ctrl.Rows[10].Cells["KeyValue3"].Value;
            Properties.Settings.Default.Word_F12_C = (String)WordList_Ctrl.Rows[11].Cells["KeyValue3"].Value;

            // 背景色
            Properties.Settings.Default.BackColor_WordListWnd = i_BackColor;
            // 前景色
            Properties.Settings.Default.ForeColor_WordListWnd = i_ForeColor;
            // フォント
            Properties.Settings.Default.Font_WordListWnd = i_Font;
        }

        /// <summary>
        /// フォント設定メニュー押下処理
        /// </summary>
        private void mnu_FontDlg_Click(object sender, EventArgs e)
        {
            // A null sender marks an internal call such as the one from Setting_Load: no dialog is
            // shown and the current i_Font is only reported. A non-null sender opens the dialog,
            // and Cancel leaves everything unchanged with nothing sent.
            if ((sender == null) || (fontDialog1.ShowDialog() == DialogResult.OK))
            {
                if (sender != null)
                {
                    i_Font = fontDialog1.Font;
                    // Invalidate repaints this window; apart from that, the new font is passed on
                    // only in the command built below.
                    this.Invalidate();
                }

                // メインウィンドウにコンフィグ変更を通知
                TelvaNia.JsonConverter Command = new TelvaNia.JsonConverter();
                // Every command from this window uses Method WORDLISTWND and Mode CONFIG; Action
                // FONT, BC or FC tells which setting the extra key carries.
                Command.Item["Method"] = "WORDLISTWND";
                Command.Item["Mode"] = "CONFIG";
                Command.Item["Action"] = "FONT";
                Command.Item["FontName"] = i_Font.FontFamily.Name;
                // Only the family name and the point size as text are sent, for example 9F becomes
                // "9", so a style such as bold chosen in the dialog is not part of the command.
                Command.Item["FontSize"] = i_Font.Size.ToString();
                this.MainCommand_Invoke(Command);
            }
        }

        /// <summary>
        /// 背景色設定メニュー押下処理
        /// </summary>
        private void mnu_BackDlg_Click(object sender, EventArgs e)
        {
            // Presets the dialog with the current colour so it opens on it; for a null sender the
            // dialog is never shown and the stored colour is simply reported.
            this.colorDialog1.Color = i_BackColor;
            if ((sender == null) || (colorDialog1.ShowDialog() == DialogResult.OK))
            {
                if (sender != null)
                {
                    i_BackColor = colorDialog1.Color;
                    this.Invalidate();
                }

                // メインウィンドウにコンフィグ変更を通知
                TelvaNia.JsonConverter Command = new TelvaNia.JsonConverter();
                Command.Item["Method"] = "WORDLISTWND";
                Command.Item["Mode"] = "CONFIG";
                Command.Item["Action"] = "BC";
                // MainWindow.ColorToHtml turns the colour into the text value carried under
                // BackColor; the foreground handler does the same under ForeColor.
                Command.Item["BackColor"] = MainWindow.ColorToHtml(i_BackColor);
                this.MainCommand_Invoke(Command);
            }
        }

        /// <summary>
        /// 前景色設定メニュー押下処理
        /// </summary>
        private void mnu_ForeDlg_Click(object sender, EventArgs e)
        {
            this.colorDialog1.Color = i_ForeColor;
            if ((sender == null) || (colorDialog1.ShowDialog() == DialogResult.OK))
            {
                if (sender != null)
                {
                    i_ForeColor = colorDialog1.Color;
                    this.Invalidate();
                }

                // メインウィンドウにコンフィグ変更を通知
                TelvaNia.JsonConverter Command = new TelvaNia.JsonConverter();
                Command.Item["Method"] = "WORDLISTWND";
                Command.Item["Mode"] = "CONFIG";
                Command.Item["Action"] = "FC";
                Command.Item["ForeColor"] = MainWindow.ColorToHtml(i_ForeColor);
                this.MainCommand_Invoke(Command);
            }
        }

        /// <summary>
        /// メインウィンドウのDelegate処理
        /// </summary>
        private void MainCommand_Invoke(TelvaNia.JsonConverter Command)
        {
            // When the caller is on another thread, the request goes through
            // MainWindow.Invoke. Otherwise CommandRequest is called directly on the main
            // window's thread.
            if (this.MainWindow.InvokeRequired)
            {
                // Invoke blocks this thread until CommandRequest has finished on the main window's
                // thread, so the handler returns only after the change has been handed over.
                this.MainWindow.Invoke(new MethodInvoker(delegate { MainWindow.CommandRequest(Command, 1); }));
            }
            else
            {
                MainWindow.CommandRequest(Command, 1);
            }
        }
        /// <summary>
        /// Hides instead of closing, like the user-close path in FormClosing, so the window can be
        /// shown again with its data.
        /// </summary>
        private void mnu_WindowClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// 単語登録で「F01～F12」列が編集された際の検証処理
        /// </summary>
        private void WordList_Fkey_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // 「F01～F12」は編集不可能とする
            if (e.ColumnIndex != 1)
            {
                // Column 0 holds the F1 to F12 label and column 1 the text, so only the text
                // column may be edited; rows set read-only by DefaultInit stay locked either way.
                e.Cancel = true;
            }
        }
        /// <summary>
        /// While another window is active, holding Shift shows the Shift page, holding Ctrl the
        /// Ctrl page, and otherwise the plain page; with both held, Shift wins because it is tested
        /// first.
        /// </summary>
        private void TabSync_Tick(object sender, EventArgs e)
        {
            // When this window itself is active the tick does nothing, so the tab buttons keep
            // control of which grid is visible.
            if (!this.IsActivated)
            {
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    WordList_Shift.Visible = true;
                    WordList_Ctrl.Visible = false;
                    WordList_Fkey.Visible = false;
                }
                else if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    WordList_Shift.Visible = false;
                    WordList_Ctrl.Visible = true;
                    WordList_Fkey.Visible = false;
                }
                else
                {
                    WordList_Shift.Visible = false;
                    WordList_Ctrl.Visible = false;
                    WordList_Fkey.Visible = true;
                }
            }
        }

        /// <summary>
        /// Starts the timer, so automatic page switching begins only after the first showing, and
        /// docks the grids to Fill only now, replacing their designer positions.
        /// </summary>
        private void Minovel_WordList_Shown(object sender, EventArgs e)
        {
            TabSync.Enabled = true;

            // All three grids then cover the same area, and Visible alone decides which one is
            // seen.
            WordList_Shift.Dock = DockStyle.Fill;
            WordList_Ctrl.Dock = DockStyle.Fill;
            WordList_Fkey.Dock = DockStyle.Fill;
        }
        /// <summary>
        /// Shared Click handler of the three tab buttons; tb_Shift and tb_Ctrl are matched by
        /// reference, and any other sender, including tb_Fkey, shows the plain F-key grid.
        /// </summary>
        private void TabSelectFunction(object sender, EventArgs e)
        {
            if (sender == tb_Shift)
            {
                WordList_Shift.Visible = true;
                WordList_Ctrl.Visible = false;
                WordList_Fkey.Visible = false;
                return;
            }
            else if (sender == tb_Ctrl)
            {
                WordList_Shift.Visible = false;
                WordList_Ctrl.Visible = true;
                WordList_Fkey.Visible = false;
                return;
            }
            WordList_Shift.Visible = false;
            WordList_Ctrl.Visible = false;
            WordList_Fkey.Visible = true;
        }
        /// <summary>
        /// Shows or hides the close item in the menu bar; true makes it visible and false hides it.
        /// </summary>
        public void CloseStatuChange(bool State)
        {
            mnu_WindowClose.Visible = State;
        }
    }
}
