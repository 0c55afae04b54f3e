/*
 * Keeps a dockable, read-only grid of messages in step with commands from the main window and lets
 * the user pick a row to start correcting it. SendMessage takes a TEXT command and, by its Action
 * and Mode, calls the JSON UpdateText overload. That overload inserts a new row at the requested
 * position or updates an existing one, found by the ID in the hidden first column, and fills in
 * author names by lookup in the main window's data. UpdateLock and the string UpdateText overload
 * change cells of rows already present, while a cell click sends an edit-start command back
 * through the main window. Display options (colors, font, visible columns, row height, compact
 * view) live in fields and menu check states that Setting_Load restores from the application
 * settings and Setting_Save copies back. Most grid changes run inside lock on DataList2.Rows,
 * which only keeps out other code that locks that same object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Threading;
using WeifenLuo.WinFormsUI.Docking;
using Minovel;
using TelvaNia;


namespace Minovel
{
    public partial class Machan_Respeak_Correct : DockContent
    {

        /// <summary>
        /// Owner that supplies the local user ID, the message and author lookups (cls_DS over
        /// MachanData) and the CommandRequest channel; the constructor sets it and every command
        /// path reads it.
        /// </summary>
        public Machan_MainWindow MainWindow;
        //テキストﾎﾞｯｸｽを保有する入力ウィンドウを定義
        public Machan_InputWnd InputWindow;
        //単語登録リスト
        public Machan_WordList WordList;

        #region "定義文"

        //文字色
        Color i_ForeColor = Color.Black ;
        //背景色
        Color i_BackColor = Color.Aquamarine;

        //ロックされた時点で編集確定(送信済)の場合に用いる文字色
        Color i_ForeColor_OkEdit = Color.Black;
        //ロックされた時点で編集確定(送信済)の場合に用いる背景色
        Color i_BackColor_OkEdit = Color.LightCyan;

        /// <summary>
        /// Font currently applied to data rows; read from the grid's row style at startup, replaced
        /// by the font dialog or Setting_Load, and written back by Setting_Save.
        /// </summary>
        Font i_Font;

        //入力更新イベント
        public Dispatcher _dispatch;

        ArrayList TextList = new ArrayList();

        //編集可能かどうかの判定(true=編集可)
        bool EditReady = false;

        Dictionary<int, ViewData> ViewDataList = new Dictionary<int, ViewData>();

        #endregion

        #region "Form生成と初期化"

        /// <summary>
        /// ｺﾝｽﾄﾗｸﾀ
        /// </summary>
        public Machan_Respeak_Correct(Machan_MainWindow tMainWindow ,Machan_InputWnd tInputWindow )
        {
            // Must run first: every later line touches controls that InitializeComponent creates.
            InitializeComponent();

            MainWindow = tMainWindow;

            InputWindow = tInputWindow;   //入力ｳｨﾝﾄﾞｳ参照

            // Dispatcher.CurrentDispatcher returns the dispatcher of the calling thread, so this
            // is the dispatcher of whichever thread builds the form.
            _dispatch = Dispatcher.CurrentDispatcher;

            // DataGridView keeps DoubleBuffered non-public, so it is switched on through
            // reflection for both the grid and the form, to cut flicker while rows are added or
            // repainted.
            EnableDoubleBuffer(DataList2);
            EnableDoubleBuffer(this);

            //テキスト枠:表示改行ｵﾝに設定
            DataList2.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            //設定改行高さを文章毎に
            DataList2.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            //IDが非表示になった為の微調整
            DataList2.Columns["rw_Corrector"].DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            // Like the corrector column just above, the author column keeps names on a single line
            // even though the default style now wraps.
            DataList2.Columns["rw_Author"].DefaultCellStyle.WrapMode = DataGridViewTriState.False;

            //高さ調整
            mnu_AdjLineHeight_Click(null,null);

            //フォント
            i_Font = DataList2.RowsDefaultCellStyle.Font;
            //背景色
            i_BackColor = Minovel.Properties.Settings.Default.BackColor_RespeakWnd;
            // Each pair below loads a stored color into its field and calls the menu handler with
            // a null sender, which applies the field to the rows without opening the dialog.
            colorDialog1.Color  = i_BackColor;
            mnu_BackDlg_Click(null,null);
            //背景色(編集確定)
            i_BackColor_OkEdit = Minovel.Properties.Settings.Default.BackColor_OkEdit_RespeakWnd;
            colorDialog1.Color  = i_BackColor_OkEdit;
            // For the edit-confirmed colors, the null-sender handler only keeps the field and
            // repaints; no row style is changed here.
            mnu_BackColor_NoEdit_Click(null,null);
            //文字色
            i_ForeColor = Minovel.Properties.Settings.Default.ForeColor_RespeakWnd;
            colorDialog1.Color  = i_ForeColor ;
            mnu_ForeDlg_Click(null,null);
            //文字色(編集確定)
            i_ForeColor_OkEdit = Minovel.Properties.Settings.Default.ForeColor_OkEdit_RespeakWnd;
            colorDialog1.Color  = i_ForeColor_OkEdit ;
            mnu_ForeColor_NoEdit_Click(null,null);

        }

        #endregion

        #region "ｺﾐｭﾆｹｰｼｮﾝﾎﾞｯｸｽ制御"

        /// <summary>
        /// 送信文のロック状態を更新する  Ver2.0 guid対応版
        /// </summary>
        public void UpdateLock(string AuthorName, string LockerID,string MessageID)
        {
     
            lock(DataList2.Rows )
            {
                DataGridViewRow Row = null;
                try
                {
                    // First() throws when no row carries MessageID; the catch turns that, or any
                    // other failure in the scan, into null, so an unknown ID makes the method
                    // return without changes.
                    Row = (from DataGridViewRow row in DataList2.Rows  
                     where row.Cells["rw_ID"].Value.Equals(MessageID) select row).First();
                }
                catch
                {
                    Row = null;
                }

                if (Row == null)
                {
                    return;
                }

              
                //修正者名
                Row.Cells["rw_Corrector"].Value = AuthorName;
 
                //ロックIDの設定
                Row.Cells["rw_LockerID"].Value = LockerID;
                //編集確定は編集可能かどうかを再確認して編集確定に
                if (LockerID == MainWindow.MyUserID && !InputWindow.InputText .ReadOnly  )
                {
                    // EditReady becomes true only when this user holds the lock and the input box
                    // is writable; a lock held by anyone else, or a read-only input box, sets it
                    // false.
                    EditReady = true;
                }
                else
                {
                    EditReady = false ;
                }
               
                // Repaints so the new corrector name and lock state show at once.
                DataList2.Invalidate();
            }

 
        }

        #region "※ボックス更新(データグリッドview版)"

        /// <summary>
        /// Rewrites the text of a row that already exists; any Mode other than UPDATE, or an ID not
        /// in the grid, leaves the grid untouched.
        /// </summary>
        public void UpdateText(string Mode ,string MessageID ,string MessageText )
        {
            if (Mode != "UPDATE")
            {
                return ;
            }
            lock (DataList2.Rows)
            {
                    #region "送信文1行目書き込み(それ以外のモードの場合)"

                DataGridViewRow Row = null;
                try
                {
                    Row = (from DataGridViewRow row in DataList2.Rows
                             where row.Cells["rw_ID"].Value.Equals(MessageID)
                             select row).First()  ;
                }
                catch
                {
                    Row = null;
                }
                if (Row == null)
                {
                    return;
                }


                // Here each CRLF is replaced by the marker alone, so the cell stays on one line:
                // a, CRLF, b becomes a⏎b. Null, or an empty result, shows just the marker.
                MessageText = MessageText == null ? "⏎" :  MessageText.Replace("\r\n", "⏎");  
                if (MessageText == "")
                {
                    MessageText = "⏎";
                }

                    //送信文
                    Row.Cells["rw_Text"].Value = MessageText;
                    //初期入力値
                    Row.Cells["rw_FirstInput"].Value = MessageText;

                }
                    #endregion

              
        }

        /// <summary>
        ///モードにより添付先のコミュユニケーションボックスを選択(通常,編集用,変換用)  Ver2.0 guid対応版
        /// </summary>
        public bool UpdateText( string Mode, JsonConverter Command)
        {

            // Stays false unless a new row is inserted below; updating an existing row, deleting,
            // and an ID unknown to the main data all return false.
            bool ResultValue = false;

            string  SenderID = (string )Command.Item["AuthorID"];
            String MessageID = (string )Command.Item["MsgID"];
           // MsgTxt, InsertPosition and AlreadyFinalized are optional. A missing MsgTxt gives
           // null, which skips the text writes except in the FIN and CANCEL step. A missing
           // InsertPosition gives an empty string, which normally appends the row at the end.
           String MessageText =  Command.ContainsKey("MsgTxt") ? (string)Command.Item["MsgTxt"] : null;
            string  InsertID = Command.ContainsKey("InsertPosition") ? (string)Command.Item["InsertPosition"] : "";

            bool AlreadyFinalized =  Command.ContainsKey("AlreadyFinalized") ? (bool)Command.Item["AlreadyFinalized"] : false;

            // Only these modes reach the insert-or-update path; DEL is handled further down, and
            // every mode not returned early reaches the final scroll step.
            if (Mode == "ADD" || Mode == "UPDATE" || Mode == "FIN" || Mode == "CANCEL" || Mode == "TRANSLATE")
            {
                // The new row is built before the lock and is used only if no row with this ID
                // exists yet; CreateCells gives it one cell per grid column, with cell 0 being the
                // hidden ID column.
                DataGridViewRow Row = new  DataGridViewRow();
                Row.CreateCells(DataList2);

                //キーは送信文IDにしておく
                Row.Cells[ 0 ].Value = MessageID;

                #region "送信文1行目書き込み(それ以外のモードの場合)"

                // Each CRLF keeps its line break but gains a visible marker: a, CRLF, b becomes
                // a⏎, CRLF, b. A text that is only a CRLF collapses to the bare marker just below;
                // an empty text stays empty here.
                MessageText = MessageText == null ? null : MessageText.Replace("\r\n", "⏎" + "\r\n");
                if (MessageText == "⏎\r\n")
                {
                    MessageText = "⏎";
                }

                if (Mode == "TRANSLATE")
                {
                    if (MessageText != null)
                    {
                        //翻訳時は常に1行
                        Row.Cells[DataList2.Columns["rw_Translate"].Index].Value = MessageText;
                    }

                    // In TRANSLATE mode, every lookup, the data check and the insert logic below
                    // use the ID with a 0 appended.
                    MessageID = MessageID + "0";

                }
                else
                {
                    if (MessageText != null)
                    {
                        Row.Cells[DataList2.Columns["rw_Text"].Index].Value = MessageText;
                    }
                }
                #endregion

            

                lock (DataList2.Rows)
                {
                    DataGridViewRow findedRow = null;
                    try
                    {
                        //リスト内の送信文IDを走査
                        findedRow = (from DataGridViewRow row in DataList2.Rows
                                     where row.Cells["rw_ID"].Value.Equals(MessageID)
                                     select row).First();
                    }
                    catch
                    {
                        findedRow = null;
                    }

                    //IDが無ければ登録して受理成功とする
                    //DEL,ADD関連は更新しない
                    if (MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, MessageID) == null)
                    {
                        // Returning here skips the grid entirely, so a message that the main
                        // window's data cannot find is neither added nor updated.
                        return ResultValue;
                    }


                    if ( findedRow == null  )
                    {
                            // A row made with new DataGridViewRow is not taken from RowTemplate,
                            // so the template height, set by the equal-height option, is copied by
                            // hand.
                            Row.Height = DataList2.RowTemplate.Height;

                        DataGridViewRow InsertPoint = null;
                        try
                        {
                            // InsertPosition names the ID of the row the new one should follow. If
                            // a row holds that ID, the new row goes right after it (at index 4
                            // when that row sits at 3). TOP puts it first, and anything else
                            // appends it.
                            InsertPoint = (from DataGridViewRow row in DataList2.Rows
                                         where row.Cells["rw_ID"].Value.Equals(InsertID)
                                         select row).First();
                        }
                        catch
                        {
                            InsertPoint = null;
                        }


                        // Recorded before the insert, because the grid can select the first row
                        // once it is added; unselecting keeps the no-selection state that the
                        // scroll-to-bottom step at the end requires.
                        bool BeEmptyBox = (DataList2.RowCount == 0);
                        if (InsertPoint != null )
                        {
                            DataList2.Rows.Insert(InsertPoint.Index + 1  , Row);
                        }
                        else if (InsertID == "TOP")
                        {
                            DataList2.Rows.Insert(0, Row);
                        }
                        else
                        {
                            DataList2.Rows.Add(Row);
                        }
                            // From here on, the update steps below write into the freshly inserted
                            // row, so a new row gets its author names and text through the same
                            // code as an existing one.
                            findedRow = Row;
                                        
                            ResultValue = true ;

                            if (BeEmptyBox)
                            {
                                CursorUnselect();
                            }



                        }



                //最終編集者と入力者の名前を検索

                TelvaNia.Minovel_Components.AuthorClass UPAuthor = MainWindow.cls_DS.DataSearch_Author (MainWindow.MachanData  , (string) Command.Item["SenderID"]);
                // The last-updater name comes from the command's SenderID and the author name from
                // its AuthorID; an ID the lookup cannot resolve shows ?? in that cell.
                TelvaNia.Minovel_Components.AuthorClass InAuthor = MainWindow.cls_DS.DataSearch_Author(MainWindow.MachanData, (string)Command.Item["AuthorID"]);

                if (UPAuthor == null)
                {   
                    findedRow.Cells["rw_LastUpdater"].Value ="??";
                }
                else
                {
                    findedRow.Cells["rw_LastUpdater"].Value = UPAuthor.Name ;
                }

                //入力者名
                if (InAuthor == null)
                {
                    findedRow.Cells["rw_Author"].Value ="??";
                }
                else
                {
                    findedRow.Cells["rw_Author"].Value = InAuthor.Name;
                }

                //テキスト
                if (Mode == "TRANSLATE")
                {
                    if (MessageText != null)
                    {
                        findedRow.Cells["rw_Translate"].Value = MessageText;
                    }
                }
                else
                {
                    if (MessageText != null)
                    {
                        findedRow.Cells["rw_Text"].Value = MessageText;
                    }
                }
                //自分の送信文ならカーソルを合わせる
                if (SenderID == MainWindow.MyUserID)
                {
                    if (Mode == "SET")
                    {
                        CursorSelect(MessageID);
                    }
                }

                // FIN and CANCEL also settle the row's final state; an empty text becomes the
                // marker so the row is not left blank.
                if (Mode == "FIN" || Mode == "CANCEL")
                {
                    if (MessageText == "")
                    {
                        MessageText = "⏎";
                    }

                    //Ver 2.0.5.3 [AlreadyFinalized]を渡せるようにする
                    if (AlreadyFinalized)
                    {
                        // A command flagged AlreadyFinalized marks the row as sent with レ and
                        // overwrites only the text, leaving the first-input cell as it was.
                        findedRow.Cells["rw_Sended"].Value = "レ";
                        findedRow.Cells["rw_Text"].Value =MessageText ;
                    }
                    else
                    {
                        if (MessageText != null)
                        {
                            // Otherwise the text is also kept as the first input; a null text
                            // leaves that cell alone but still clears rw_Text on the next line.
                            findedRow.Cells["rw_FirstInput"].Value = MessageText;
                        }
                        findedRow.Cells["rw_Text"].Value = MessageText;

                    }


                    if (Mode == "CANCEL")
                    {
                        // A cancel also drops any selection, which lets the scroll-to-bottom step
                        // below run again.
                        CursorUnselect();
                    }

                }

            }
        }


            // A delete removes the row with the message ID if it is present; when none matches,
            // First() throws and the empty catch leaves the grid unchanged. The return value stays
            // false either way.
            if (Mode == "DEL")
            {

                lock (DataList2.Rows)
                {
                    //該当IDを走査
                    try
                    {
                        DataGridViewRow findedRow = (from DataGridViewRow row in DataList2.Rows
                                                     where row.Cells["rw_ID"].Value.Equals(MessageID)
                                                     select row).First();
                        if (findedRow != null)
                        {
                            DataList2.Rows.Remove(findedRow);
                        }
                    }
                    catch { }
                }

            }

            //未選択状態なら最下行までスクロールダウンする
            if (DataList2.SelectedRows.Count == 0 && DataList2.Rows.Count > 0)
            {
                try
                {
                    // Runs only while no row is selected, so a selected row keeps the view where
                    // it is. Example: 20 rows with 10 displayed gives half 5 and offset 20 - 5 + 1
                    // = 16 as the first displayed row. The clamp keeps the offset at most the last
                    // index (as when no row is displayed), and the final check keeps it at least
                    // 0.
                    int ViewSingleHeight = DataList2.DisplayedRowCount(false);
                    ViewSingleHeight = ViewSingleHeight / 2;
                    int MoveOffset = DataList2.Rows.Count - ViewSingleHeight + 1;
                    if (MoveOffset >= DataList2.Rows.Count)
                    {
                        MoveOffset = DataList2.Rows.Count - 1;
                    }
                    DataList2.FirstDisplayedScrollingRowIndex = (MoveOffset  > 0 ? MoveOffset : 0);

                }
                catch { }

            }

            return ResultValue;
        }
        #endregion

        #endregion

        #region "Window 操作スロット"

        /// <summary>
        /// Cursorを最終行にスクロールだけさせる
        /// </summary>
        public void CursorScrollatLast()
        {
            // Needs at least two rows; the last row becomes the first displayed one, and any
            // exception from the grid is swallowed.
            if (DataList2.Rows.Count > 1)
            {
                try
                {
                    DataList2.FirstDisplayedScrollingRowIndex = DataList2.Rows.Count - 1;
                }
                catch { }

            }
        }

        /// <summary>
        /// Selects the row with the given ID and scrolls so that it sits about half a view down; an
        /// unknown ID does nothing.
        /// </summary>
        public void CursorSelect(string MessageID)
        {
            lock (DataList2.Rows)
            {
                DataGridViewRow findedRow = null;
                
                try
                {
                    findedRow =  (from DataGridViewRow row in DataList2.Rows
                                  where row.Cells["rw_ID"].Value.Equals(MessageID)
                                  select row).First();
                }
                catch
                {
                    findedRow = null ;
                }

                if (findedRow != null)
                {

                    findedRow.Selected = true;

                    // Example: row index 30 with 10 rows displayed gives half 5, target 29 and
                    // first displayed row 29 - 5 + 1 = 25, so the selected row is the sixth
                    // visible one; near the top, the offset is clamped to 0.
                    int ViewSingleHeight = DataList2.DisplayedRowCount(false);
                    ViewSingleHeight = ViewSingleHeight / 2;
                    int TargetIndex = findedRow.Index- 1;
                    int MoveOffset = TargetIndex - ViewSingleHeight + 1;
                    if (MoveOffset < 0)
                    {
                        MoveOffset = 0;
                    }
                    try
                    {
                        DataList2.FirstDisplayedScrollingRowIndex = MoveOffset;
                    }
                    catch { }

                }
            }
        }


        /// <summary>
        /// Clears the selection (MultiSelect is off, so normally at most one row), which lets
        /// UpdateText scroll to new rows again.
        /// </summary>
        public void CursorUnselect()
        {


            if (DataList2.SelectedRows.Count > 0 )
            {
                lock (DataList2.Rows)
                {
                    foreach (DataGridViewRow DarkRow in DataList2.SelectedRows)
                    {
                        DarkRow.Selected = false;
                    }

                }

            }
        }



        #endregion

        /// <summary>
        /// Removes every row without taking the Rows lock, and leaves settings and column layout as
        /// they are.
        /// </summary>
        public void ClearAll()
        {
            DataList2.Rows.Clear();
        }


        #region "コマンド受信"
                        /// <summary>
        /// ｺﾏﾝﾄﾞ受信部
        /// </summary>
        /// <param name="Command"></param>
        /// <returns>
        /// 受信の結果採用できるものはtrue
        /// 採用できないものはfalse
        /// </returns>
        public bool SendMessage(JsonConverter Command )
        {
            //2014年4月27日ﾊﾞｰｼﾞｮﾝ2.本体にて"Action"にわけが追加された  INPUT|SET

            bool ResultValue = false ;

            // Only TEXT commands are handled; any other Method returns false without touching the
            // grid.
            string  Method = (string) Command.Item["Method"];

            if (Method == "TEXT")
            {
           //テキスト共通動作
           switch ((string)Command.Item["Action"])
           {
               // ADD maps finished sends (FIN, DIRECT, SENDNAME) to the FIN path and SET to a
               // plain UPDATE; any other Mode, or any Action other than ADD and DEL, leaves the
               // result false.
               case "ADD":
                   #region "AddList"

                   if ((string)Command.Item["Mode"] == "FIN" || (string)Command.Item["Mode"] == "DIRECT" || (string)Command.Item["Mode"] == "SENDNAME")
                   {
                       ResultValue =  UpdateText("FIN", Command);
                   }
                   if ((string)Command.Item["Mode"] == "SET")
                   {
                       ResultValue = UpdateText("UPDATE", Command);
                   }
                   break;
                   #endregion
               case "DEL":

                   // DEL yields false, since UpdateText never sets the result on that path.
                   ResultValue = UpdateText("DEL", Command);
                   break;
           }


            }


     

            // True therefore means a new row was inserted; a successful update of an existing row
            // also reports false.
            return ResultValue ;

        }

        #endregion

        #region "バッファ制御"

        /// <summary>
        /// The property is looked up on the runtime type with NonPublic and Instance, which finds
        /// the protected DoubleBuffered inherited from Control, and is then set to true.
        /// </summary>
        public static void EnableDoubleBuffer(Control c)
        {
            //Winformは表示内容が変わる度に画面更新が走る問題あり
            //よって最初のダブルバッファ設定を真実に
            c.GetType()
            .GetProperty
            (
                "DoubleBuffered",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance
            )
            .SetValue(c, true, null);
        }

        #endregion

        #region "フォーム呼び出し時制御"
        
        /// <summary>
        /// 設定保存ﾌｧｲﾙの読み込み
        /// </summary>
        public void Setting_Load()
        {
            // The whole load sits in one try with an empty catch, so a failure at any step keeps
            // what was applied so far and silently skips the rest.
            try
            {
                //フォント
                i_Font = DataList2.RowsDefaultCellStyle.Font;
                //背景色
                i_BackColor = Minovel.Properties.Settings.Default.BackColor_RespeakWnd;
                colorDialog1.Color = i_BackColor;
                mnu_BackDlg_Click(null, null);
                //背景色(編集確定)
                i_BackColor_OkEdit = Minovel.Properties.Settings.Default.BackColor_OkEdit_RespeakWnd;
                colorDialog1.Color = i_BackColor_OkEdit;
                mnu_BackColor_NoEdit_Click(null, null);
                //文字色
                i_ForeColor = Minovel.Properties.Settings.Default.ForeColor_RespeakWnd;
                colorDialog1.Color = i_ForeColor;
                mnu_ForeDlg_Click(null, null);
                //文字色(編集確定)
                i_ForeColor_OkEdit = Minovel.Properties.Settings.Default.ForeColor_OkEdit_RespeakWnd;
                colorDialog1.Color = i_ForeColor_OkEdit;
                mnu_ForeColor_NoEdit_Click(null, null);

                //フォント
                i_Font = Minovel.Properties.Settings.Default.Font_RespeakWnd;
                // The saved font replaces the one read above; the null-sender handler then puts it
                // on the rows without a dialog.
                fontDialog1.Font = i_Font;
                mnu_FontDlg_Click(null, null);


                mnu_LimitOverLine.Checked = Minovel.Properties.Settings.Default.mnu_LimitOverLine_CorrectWnd;
                                        //行高を間隔揃えか－
                mnu_AdjLineHeight .Checked = Minovel.Properties.Settings.Default.mnu_AdjLineHeight_RespeakWnd;

                mnu_vc_Corrector.Checked = Minovel.Properties.Settings.Default.View_Correct_Respeakwnd;
                mnu_vc_Author.Checked  = Minovel.Properties.Settings.Default. View_Author_Respeakwnd;
                mnu_vc_Sended.Checked = Minovel.Properties.Settings.Default.View_Sended_Respeakwnd;
                mnu_vc_Text.Checked= Minovel.Properties.Settings.Default.View_Text_Respeakwnd;
                mnu_vc_FirstInput.Checked = Minovel.Properties.Settings.Default.View_FirstInput_Respeakwnd;
                mnu_vc_Transrate.Checked = Minovel.Properties.Settings.Default.View_Transrate_Respeakwnd;
                mnu_vc_LastUpdater.Checked = Minovel.Properties.Settings.Default.View_LastUpdater_Respeakwnd;
                // Applies the restored column checks to the grid's column visibility.
                mnu_vc_Click(null, null);

                //点図表示方式に変更
                if (Minovel.Properties.Settings.Default.mnu_BraillView_CorrectWnd != mnu_BraillView.Checked)
                {
                    // The handler is called only when the state changes, because it overwrites the
                    // column checks just restored with its own fixed set: text only, or the five
                    // default columns.
                    mnu_BraillView.Checked = Minovel.Properties.Settings.Default.mnu_BraillView_CorrectWnd;
                    mnu_BraillView_Click(mnu_BraillView, null);
                }

                //列幅を復元
                if (Minovel.Properties.Settings.Default.TabWidth1_RespeakWnd > 0)
                {
                    // A saved width of zero or less counts as unset and keeps the designer width;
                    // the same holds for the next two columns.
                    this.DataList2.Columns["rw_Corrector"].Width = Minovel.Properties.Settings.Default.TabWidth1_RespeakWnd;
                }
                if (Minovel.Properties.Settings.Default.TabWidth2_RespeakWnd > 0)
                {
                    this.DataList2.Columns["rw_Author"].Width = Minovel.Properties.Settings.Default.TabWidth2_RespeakWnd;
                }
                if (Minovel.Properties.Settings.Default.TabWidth3_RespeakWnd > 0)
                {
                    DataList2.Columns["rw_Sended"].Width = Minovel.Properties.Settings.Default.TabWidth3_RespeakWnd;
                }

                // Recomputed last, because the equal-height row size is measured from the font
                // that was just restored.
                mnu_AdjLineHeight_Click(null, null);

            }
            catch
            {

            }

        }

        /// <summary>
        /// 設定保存用プロパティの書き込み
        /// </summary>
        public void Setting_Save()
        {
            //背景色
            Minovel.Properties.Settings.Default.BackColor_RespeakWnd  = i_BackColor;
            //文字色
            Minovel.Properties.Settings.Default.ForeColor_RespeakWnd  = i_ForeColor;
            //背景色(編集確定)
            Minovel.Properties.Settings.Default.BackColor_OkEdit_RespeakWnd  = i_BackColor_OkEdit;
            //文字色(編集確定)
            Minovel.Properties.Settings.Default.ForeColor_OkEdit_RespeakWnd = i_ForeColor_OkEdit;

            //フォント
            Minovel.Properties.Settings.Default.Font_RespeakWnd = i_Font;


            // Only assigns values to Settings.Default; nothing in this method writes them to
            // storage.
            Minovel.Properties.Settings.Default.mnu_BraillView_CorrectWnd  = mnu_BraillView.Checked;

            Minovel.Properties.Settings.Default.mnu_LimitOverLine_CorrectWnd = mnu_LimitOverLine.Checked;

            //行高を間隔揃えか－
            Minovel.Properties.Settings.Default.mnu_AdjLineHeight_RespeakWnd = mnu_AdjLineHeight.Checked;
            //項目の幅を保存
            Minovel.Properties.Settings.Default.TabWidth1_RespeakWnd = this.DataList2.Columns["rw_Corrector"].Width;
            Minovel.Properties.Settings.Default.TabWidth2_RespeakWnd = this.DataList2.Columns["rw_Author"].Width;
            Minovel.Properties.Settings.Default.TabWidth3_RespeakWnd = this.DataList2.Columns["rw_Sended"].Width;

            // The column checks are saved as they stand, so while compact view is on they hold its
            // text-only set.
            Minovel.Properties.Settings.Default.View_Correct_Respeakwnd = mnu_vc_Corrector.Checked;
            Minovel.Properties.Settings.Default.View_Author_Respeakwnd =  mnu_vc_Author.Checked;
            Minovel.Properties.Settings.Default.View_Sended_Respeakwnd =  mnu_vc_Sended.Checked;
            Minovel.Properties.Settings.Default.View_Text_Respeakwnd = mnu_vc_Text.Checked;
            Minovel.Properties.Settings.Default.View_FirstInput_Respeakwnd= mnu_vc_FirstInput.Checked;
            Minovel.Properties.Settings.Default.View_Transrate_Respeakwnd = mnu_vc_Transrate.Checked;
            Minovel.Properties.Settings.Default.View_LastUpdater_Respeakwnd = mnu_vc_LastUpdater.Checked;

        }


        #endregion

        #region "設定画面関連"


        #region "カラー設定 "

        //フォント設定
        private void mnu_FontDlg_Click(object sender, EventArgs e)
        {
            // A null sender marks a call from code: the stored font is applied without a dialog.
            // From the menu, a cancelled dialog changes nothing.
            if (sender == null)
            {
                   DataList2.RowsDefaultCellStyle.Font = i_Font;
                        DataList2.Invalidate();
            }
            else if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                i_Font = fontDialog1.Font;
                    DataList2.RowsDefaultCellStyle.Font = i_Font;
                    DataList2.Invalidate();
            }

        }
        //背景色設定
        private void mnu_BackDlg_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current color, and the field changes only when the user
            // confirms with OK.
            colorDialog1.Color = i_BackColor;
            if (sender == null)
            {
                    DataList2.RowsDefaultCellStyle.BackColor = i_BackColor;
                  DataList2.Invalidate();
            }
            else if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                i_BackColor = colorDialog1.Color;
                    DataList2.RowsDefaultCellStyle.BackColor = i_BackColor;
                    DataList2.Invalidate();
            }
        }
        
        //文字色設定
        private void mnu_ForeDlg_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = i_ForeColor;
            if (sender == null)
            {
                    DataList2.RowsDefaultCellStyle.ForeColor = i_ForeColor;
                DataList2.Invalidate();
            }
            else  if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                i_ForeColor = colorDialog1.Color;
                    DataList2.RowsDefaultCellStyle.ForeColor = i_ForeColor;
                    DataList2.Invalidate();
            }
        }

        #endregion

        #region "共通"

        /// <summary>
        /// メインモジュールにコマンドを送信
        /// </summary>
        /// <param name="Command"></param>
        private void MainCommand_Invoke(JsonConverter Command)
        {
            // Commands this window sends go through here and are tagged with
            // REQUEST.FromCorrectorWnd.
            MainWindow.CommandRequest(Command, Machan_MainWindow.REQUEST.FromCorrectorWnd);
        }

        #endregion

        #region "修正クリック時"

        /// <summary>
        /// 選択行の編集開始をメインモジュールに要求する
        /// </summary>
        private void DataList2_CellClick(object sender, DataGridViewCellEventArgs e)
        {

            // One click sends one edit start request, with the clicked row's ID and current text, to
            // the main window (the clicked row: Mono raises CellClick before it moves the selection).
            if (e.RowIndex >= 0)
            {
                lock (DataList2.Rows)
                {
                    // RowIndex is -1 for a header click, which the check above excludes. The text
                    // sent is the cell as displayed, including any ⏎ markers that UpdateText
                    // added.
                    DataGridViewRow SelectRow = DataList2.Rows[e.RowIndex];
                    {

                        JsonConverter Command = new JsonConverter();
                        Command.Item["Method"] = "INPUT";
                        Command.Item["Mode"] = "FIX";
                        Command.Item["Action"] = "START";
                        Command.Item["Target"] = "CORRECTWND";
                        Command.Item["MsgID"] = SelectRow.Cells["rw_ID"].Value;
                        Command.Item["MsgTxt"] = SelectRow.Cells["rw_Text"].Value;
                        Command.Item["SenderID"] = MainWindow.MyUserID;
                        // UnlockRequest is always true here, and SenderID is the local user, not
                        // the row's author.
                        Command.Item["UnlockRequest"] = true;

                        MainCommand_Invoke(Command);
                    }
                }


            }



        }


        private void Minovel_Respeak_Correct_FormClosing(object sender, FormClosingEventArgs e)
        {

            // A user close is turned into Hide, keeping this instance and its rows; other close
            // reasons, such as application shutdown, let the form close.
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        #endregion

        #region "表示項目変更時"

        #region "点図表示モード"

        /// <summary>
        /// Reads the current check state, so callers set it first, as Setting_Load does. Checked
        /// shows only the text column without headers and disables the column menu; unchecked
        /// restores headers and the five default columns.
        /// </summary>
        public  void mnu_BraillView_Click(object sender, EventArgs e)
        {
            if (mnu_BraillView.Checked)
            {
                // The menu item's background shows that compact view is on.
                mnu_BraillView.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.GradientInactiveCaption );

                //文章だけ表示
                mnu_vc_Corrector.Checked = false;
                mnu_vc_Author.Checked = false;
                mnu_vc_Sended.Checked = false;
                mnu_vc_Text.Checked = true;
                mnu_vc_FirstInput.Checked = false;
                mnu_vc_Transrate.Checked = false;
                mnu_vc_LastUpdater.Checked = false;

                //項目増減は強制固定
                mnu_ViewItemSelect.Enabled = false ;

                mnu_vc_Click(sender, e);                
                this.DataList2.ColumnHeadersVisible = false;
                this.DataList2.RowHeadersVisible = false;

            }
            else
            {
                mnu_BraillView.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
                this.DataList2.ColumnHeadersVisible = true;
                this.DataList2.RowHeadersVisible = true;

                mnu_vc_Corrector.Checked = true;
                mnu_vc_Author.Checked = true;
                mnu_vc_Sended.Checked = true;
                mnu_vc_Text.Checked = true;
                mnu_vc_FirstInput.Checked = false;
                mnu_vc_Transrate.Checked = false;
                mnu_vc_LastUpdater.Checked = true;

                mnu_ViewItemSelect.Enabled = true;
                mnu_vc_Click(sender, e);
            }

        }
        #endregion
        #region "表示メニュー"

        //ウインドウを閉じるﾎﾞﾀﾝ
        private void mnu_WindowClose_Click(object sender, EventArgs e)
        {
            // Hides instead of closing, like the FormClosing handler does for a user close.
            this.Hide();
        }



        #endregion



        private void Minovel_Respeak_Correct_Activated(object sender, EventArgs e)
        {
            //点字補助モードなら入力ｳｨﾝﾄﾞｳにﾌｫｰｶｽを戻す
            if (this.InputWindow.mnu_BraillAssist.Checked)
            {
                // With braille assist on in the input window, activating this window hands focus
                // straight back, so typing keeps going to the input box.
                this.InputWindow.Focus();
            }
        }

        /// <summary>
        /// 自動確定モード時の背景色
        /// </summary>
        private void mnu_BackColor_NoEdit_Click(object sender, EventArgs e)
        {
            // Keeps the background color for edit-confirmed rows; with a null sender no dialog is
            // shown and the grid is only repainted.
            colorDialog1.Color = i_BackColor_OkEdit;
            if (sender == null)
            {
                DataList2.Invalidate();
            }
            else    if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                i_BackColor_OkEdit = colorDialog1.Color;
                DataList2.Invalidate();
                
            }
        }

        /// <summary>
        /// 自動確定モード時の文字色
        /// </summary>
        private void mnu_ForeColor_NoEdit_Click(object sender, EventArgs e)
        {
            // Same pattern as the background handler above, for the edit-confirmed text color.
            colorDialog1.Color = i_ForeColor_OkEdit;
            if (sender == null)
            {
                DataList2.Invalidate();
            }
            else    if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                i_ForeColor_OkEdit = colorDialog1.Color;
                DataList2.Invalidate();
                
            }
        }

        #region "カスタムドロー"
        private void DataList2_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
        }
        #endregion

        #region "表示選択時"
        
        /// <summary>
        /// Copies each view check onto its column's Visible flag, then chooses how the text column
        /// is sized.
        /// </summary>
        private void mnu_vc_Click(object sender, EventArgs e)
        {
            DataList2.Columns["rw_Corrector"].Visible = mnu_vc_Corrector.Checked;
            //入力ﾄﾞﾗｲﾊﾞ
            DataList2.Columns["rw_Author"].Visible = mnu_vc_Author.Checked;
            //送信ｽﾃｰﾀｽ
            DataList2.Columns["rw_Sended"].Visible = mnu_vc_Sended.Checked;
            //送信文
            DataList2.Columns["rw_Text"].Visible = mnu_vc_Text.Checked;
            DataList2.Columns["rw_FirstInput"].Visible = mnu_vc_FirstInput.Checked;
            DataList2.Columns["rw_Translate"].Visible =   mnu_vc_Transrate.Checked;
            DataList2.Columns["rw_LastUpdater"].Visible = mnu_vc_LastUpdater.Checked;
            //Ver2.0.5.3  FirstInputかTransrateが表示されている場合はAutoSizeMode = None
            //それ以外は文章をFillに
            if (mnu_vc_Text.Checked)
            {
                // The text column fills the spare width unless the first-input or translation
                // column is shown beside it, in which case it keeps a fixed width so those columns
                // get room.
                if (mnu_vc_FirstInput.Checked || mnu_vc_Transrate.Checked)
                {
                    DataList2.Columns["rw_Text"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None ;
                }
                else
                {
                    DataList2.Columns["rw_Text"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
            }
            else
            {
                DataList2.Columns["rw_Text"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
        }

        #endregion
        #region "行高さ調整"


        private void mnu_AdjLineHeight_Click(object sender, EventArgs e)
        {
            if (mnu_AdjLineHeight.Checked)
            {
                DataList2.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
                // Equal-height mode turns automatic row sizing off and sets the template to two
                // text lines plus padding: a sample height of 19 px gives (19 + 2) * 2 = 42. Only
                // rows created afterwards take the new template height; unchecked switches back to
                // sizing by displayed cells.
                System.Drawing.Size  BoxSize =  TextRenderer.MeasureText("山本", DataList2.RowsDefaultCellStyle.Font);
                DataList2.RowTemplate.Height = (BoxSize.Height + 2) * 2;
            }
            else
            {
                DataList2.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells ;
            }
        }

        #endregion
         
        #endregion

        #region "ｳｨﾝﾄﾞｳ Close時の制御"

        //閉じるﾎﾞﾀﾝの制限に関する状況制御
        public void CloseStatuChange(bool State)
        {
            // Shows or hides the close menu item; the window's own close box still goes through
            // FormClosing and hides the form.
            mnu_WindowClose.Visible = State;

        }



        #endregion

        #endregion

        #region "表示データ"

        /// <summary>
        /// Plain data holder with one public string per display column; it has no behavior of its
        /// own.
        /// </summary>
        public class ViewData
        {
            public string rw_ID;
            public string rw_Corrector;
            public string rw_Author;
            public string rw_Sended;
            public string rw_Text;
            public string rw_FirstInput;
            public string rw_Transrate;
            public string rw_LastUpdater;
        }

        #endregion

    }
}
