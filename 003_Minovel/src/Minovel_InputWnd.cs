/*
 * Runs a dockable input window that holds an IME-aware text box between an upper and a lower grid
 * list. The constructor must run after the designer setup: it copies the text box's and lists'
 * starting colors and fonts, turns on double buffering, and presets list rows from the main
 * window's line count. Closing the window by hand only hides it, so the same instance and its
 * fields remain for later use. SendUserName builds a SENDNAME INPUT message and passes it to
 * MainCommand_Invoke. InputText_KeyPress drops some control characters and blocks typing while
 * editing is locked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static TelvaNia.Minovel_Components;
using TelvaNia;
using Newtonsoft.Json.Linq;
using System.Collections;

namespace Minovel
{
    public partial class Machan_InputWnd : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Set once in the constructor. SendUserName and InputText_KeyPress read it, and
        /// InputText_KeyPress returns at once if it is null.
        /// </summary>
        public Machan_MainWindow MainWindow;
        public Machan_WordList WordList;
        public Machan_RollEditWnd RollWnd;
        public Machan_Playback PlaybackWnd;
        public Machan_Respeak_Correct RespeakCorrectWnd;

        // 入力中の文字列のコントロールの色等々
        public Color i_BackColor = Color.White;
        /// <summary>
        /// Both i_BackColor and i_ForeColor get these initial values only until the constructor
        /// replaces them with the text box's designer colors.
        /// </summary>
        public Color i_ForeColor = Color.Black;

        /// <summary>
        /// The constructor sets this to Gray again, which matches the initializer.
        /// </summary>
        public Color i_BackColor_NoEdit = Color.Gray;
        public Color i_BackColor_NoPick = Color.Pink;
        public bool CancelSendText = false;
        /// <summary>
        /// When false, InputText_KeyPress throws away each typed character unless the braille
        /// assist menu item is checked.
        /// </summary>
        public bool EnableEdit = true;
        public bool FirstEditMode = false;
        /// <summary>
        /// Holds the dispatcher of the thread that runs the constructor, which is the thread that
        /// created this window's controls.
        /// </summary>
        public System.Windows.Threading.Dispatcher _dispatch;
        /// <summary>
        /// Created in the constructor with the designer's components container, so that container
        /// disposes it.
        /// </summary>
        private readonly System.Windows.Forms.ToolTip DisableInputMsg;
        public bool EditSendedText = false;
        public string UndoTextMemory = ""; //直前のUndo用のテキストメモリ
        private Font i_Font;
        private Font i_Font_LS;
        private Font i_Font_US;
        public bool isReeditMode = false;
        /// <summary>
        /// The constructor sets its katakana, hiragana and kanji strings to empty before any input
        /// arrives.
        /// </summary>
        private readonly ImeData StoreImeText = new ImeData();

        // アップリスト、ダウンリストのために追加
        private ArrayList LS_Data = new ArrayList();
        /// <summary>
        /// LS_Data and US_Data each get one string[3] per line of MainWindow.InputFwdRevLineCount
        /// in the constructor, and every slot starts as null.
        /// </summary>
        private ArrayList US_Data = new ArrayList();
        /// <summary>
        /// Starts with a single row of three empty strings.
        /// </summary>
        public ArrayList US_PartnerData = new ArrayList();
        public string PartnerID = "";
        /// <summary>
        /// Keys are kept in order by the default string comparer. The constructor clears it, but at
        /// that point it is already empty.
        /// </summary>
        private SortedDictionary<string, JsonConverter> ChangedHistory = new SortedDictionary<string, JsonConverter>();

        private System.ComponentModel.IContainer components;
        private Button bt_TextEnter;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem mnu_Assist;
        private ToolStripMenuItem mnu_Kakko;
        private ToolStripMenuItem mnu_Rubi;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem mnu_Ret_Kuten;
        private ToolStripMenuItem mnu_SelKakko;
        private ToolStripMenuItem mnu_Kakko0;
        private ToolStripMenuItem mnu_Kakko1;
        private ToolStripMenuItem mnu_Kakko2;
        private ToolStripMenuItem mnu_Kakko3;
        private ToolStripMenuItem mnu_Kakko4;
        private ToolStripMenuItem mnu_RubiKakko;
        private ToolStripMenuItem mnu_RubiKakko0;
        private ToolStripMenuItem mnu_RubiKakko1;
        private ToolStripMenuItem mnu_RubiKakko2;
        private ToolStripMenuItem mnu_RubiKakko3;
        private ToolStripMenuItem mnu_Edit;
        private ToolStripMenuItem mnu_Edit_Cut;
        private ToolStripMenuItem mnu_Edit_Copy;
        private ToolStripMenuItem mnu_Edit_Paste;
        private ToolStripMenuItem mnu_Edit_Del;
        private ToolStripMenuItem mnu_Edit_SelAll;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem mnu_Edit_CurT;
        private ToolStripMenuItem mnu_Edit_CurE;
        private ToolStripMenuItem mnu_Edit_Undo;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem mnu_Edit_FixStart;
        private ColorDialog colorDialog1;
        private FontDialog fontDialog1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem mnu_FontDlg;
        private ToolStripMenuItem mnu_BackDlg;
        private ToolStripMenuItem mnu_ForeDlg;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnu_SendText;
        private ToolStripMenuItem TextCounter;
        public ToolStripMenuItem TextInputMode;
        public IMMTextBox InputText;
        public ToolStripMenuItem mnu_Ret_Insert;
        private ToolStripMenuItem mnu_Respeak;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem mnu_revInputline;
        private ToolStripMenuItem mnu_fwdInputline;
        private ToolStripMenuItem mnu_DelUtterance;
        private ToolStripMenuItem mnu_NewUtterance;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripSeparator Separate1;
        public ToolStripMenuItem mnu_Edit_Cancel;
        private ToolStripMenuItem mnu_ReloadText;
        private ToolStripMenuItem mnu_LastUtterance;
        private ToolStripMenuItem mnu_Kakko5;
        private ToolStripSeparator toolStripMenuItem11;
        private ToolStripMenuItem mnu_BackColor_NoEdit;
        private ToolStripSeparator toolStripMenuItem12;
        public ToolStripMenuItem mnu_BraillAssist;
        private ToolStripSeparator toolStripMenuItem10;
        private ToolStripMenuItem mnu_WindowClose;
        public ToolStripMenuItem mnu_SendInputName;
        public ToolStripMenuItem mnu_RespeakInputMode;
        private ToolStripMenuItem mnu_Cursor;
        public ToolStripMenuItem mnu_Cursor_Top;
        public ToolStripMenuItem mnu_Cursor_Flex;
        public ToolStripMenuItem mnu_Cursor_Bottom;
        private ToolStripMenuItem mnu_Fixmode_Text;
        public ToolStripMenuItem mnu_Fixmode_Cur;
        public ToolStripMenuItem mnu_Ret_Enter;
        private Splitter UpperSplit;
        private Splitter LowerSplit;
        public DataGridView UpperList;
        public DataGridView LowerList;
        public Panel UpperPanel;
        public Panel LowerPanel;
        private ContextMenuStrip PopupMenu_Up;
        private ToolStripMenuItem mnu_UpListFntDlg;
        private ToolStripMenuItem mnu_UpListBackDlg;
        private ToolStripMenuItem mnu_UpListForeDlg;
        private ContextMenuStrip PopupMenu_Lo;
        private ToolStripMenuItem mnu_LoListFntDlg;
        private ToolStripMenuItem mnu_LoListBackDlg;
        private ToolStripMenuItem mnu_LoListForeDlg;
        private ToolStripSeparator toolStripMenuItem15;
        private ToolStripMenuItem mnu_Edit_CurTs;
        private ToolStripMenuItem mnu_Edit_CurEs;
        private ToolStripMenuItem mnu_BackColor_NoPick;
        private ToolStripMenuItem mnu_Go_TopUtterance;
        private ToolStripSeparator toolStripMenuItem13;
        private ToolStripMenuItem mnu_ViewLineSel;
        private ToolStripMenuItem mnu_ViewLine2;
        private ToolStripMenuItem mnu_ViewLine3;
        private ToolStripMenuItem mnu_ViewLine5;
        private ToolStripMenuItem mnu_ViewLine10;
        private DataGridViewTextBoxColumn USID;
        private DataGridViewTextBoxColumn USLockerName;
        private DataGridViewTextBoxColumn USText;
        private DataGridViewTextBoxColumn LSID;
        private DataGridViewTextBoxColumn LSLockerName;
        private DataGridViewTextBoxColumn LSText;
        public ToolStripMenuItem mnu_AdvancedLockEdit;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem mnu_FIxPoint_OwnOnly;
        private ToolStripMenuItem mnu_FIxPoint_ALL;
        public ToolStripMenuItem mnu_ShowNearView;
        private ToolStripMenuItem mnu_Option;
        private ToolStripMenuItem mnu_ChangeTalkerMark;
        private ToolStripMenuItem mnu_RubiSetting;
        public ToolStripMenuItem mnu_RubiReeditDisable;
        private ToolStripMenuItem mnu_RubiExt;
        public ToolStripMenuItem mnu_Rubi_Kana;
        public System.Windows.Forms.Timer TextUpdate;
        public ToolStripMenuItem mnu_FixSending;
        private System.Windows.Forms.Timer CurSelUnset;
        public ToolStripMenuItem mnu_NotSendAdviceMsg;
        public ToolStripMenuItem mnu_OneLine;
        public ToolStripMenuItem mnu_Fixmode_ALL;
        public ToolStripMenuItem mnu_RejectRubiNum;
        public ToolStripMenuItem mnu_HTMLtagRemoved;
        public ToolStripMenuItem mnu_RejectHarfChar;
        private ToolStripMenuItem mnu_CursorRollUp;
        private ToolStripMenuItem mnu_CursorRollDown;
        private ToolStripSeparator toolStripMenuItem14;
        private ToolStripMenuItem mnu_PartnerUnselect;



        #region Minovel_InputWndクラスのコンストラクタ
        /// <summary>
        /// InitializeComponent has to run first, because the following lines read InputText, both
        /// lists and components, which the designer code creates.
        /// </summary>
        public Machan_InputWnd(Machan_MainWindow mWn)
        {
            InitializeComponent();
            // Under Mono every window docked in the main window, shown or hidden, is offered a key for its menu shortcuts
            // before the text box sees it (the caption controller's F2, F3, the script window's F5): F2 to F8 are phrase
            // keys here with any modifier, so they go to InputText_KeyDown first.
            InputText.PreviewKeyDown += (s, e) => e.IsInputKey |= e.KeyCode >= Keys.F2 && e.KeyCode <= Keys.F8;

            // 親画面の登録
            MainWindow = mWn;
            // The dispatcher is taken here, on the thread that builds the form.
            _dispatch = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            // スプレッドの状態を保持する機構
            i_BackColor = InputText.BackColor;
            // The text box's designer colors and font are stored as the reference values for the
            // input area.
            i_ForeColor = InputText.ForeColor;
            i_Font = InputText.Font;

            // アップリスト、ダウンリストのために追加
            i_Font_LS = LowerList.DefaultCellStyle.Font;
            // Each list keeps its own default cell font, separate from the text box font.
            i_Font_US = UpperList.DefaultCellStyle.Font;

            i_BackColor_NoEdit = System.Drawing.Color.Gray;
            // Built after InitializeComponent so that components is not null and the tooltip is
            // disposed with the form.
            DisableInputMsg = new System.Windows.Forms.ToolTip(components);

            //フォームのダブルバッファ化
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);

            //IMEのリスト初期化
            StoreImeText.ImeInputKata = "";
            StoreImeText.ImeInputHira = "";
            StoreImeText.ImeInputKanji = "";
            // The history is emptied here, before any edit is recorded.
            ChangedHistory.Clear();

            // Double Buffered を有効にし、表示を滑らかにするための準備を行う
            EnableDoubleBuffer(InputText);
            EnableDoubleBuffer(UpperList);
            EnableDoubleBuffer(LowerList);

            // インタリプに関する表示
            US_PartnerData.Add(new string[] { "", "", "" });

            // The count is read only once. A value of 0 or less leaves both lists empty, and a
            // later change to the count does not resize them.
            for (int i = 0; i < MainWindow.InputFwdRevLineCount; i++)
            {
                LS_Data.Add(new string[3]);
                US_Data.Add(new string[3]);
            }
        }
        #endregion

        #region Minovel_InputWnd_FormClosingイベント
        private void Machan_InputWnd_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close the user starts is cancelled and turned into Hide. For example, a close
            // from application exit or system shutdown passes through and the form really closes.
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                this.Hide();
            }
        }
        #endregion

        #region SendUserNameメソッド
        /// <summary>
        /// ユーザー名の送信
        /// </summary>
        private void SendUserName()
        {
            // ユーザー名の送信タイミング
            if (MainWindow.MyInputID == "" && MainWindow.LastAuthorID != MainWindow.MyUserID && mnu_SendInputName.Checked)
            {
                // The message is sent only when all three hold: MyInputID is empty, LastAuthorID
                // is not this user, and the menu item is checked. If the last author was this
                // user, no name is sent.
                JsonConverter jsonObj = new JsonConverter();
                jsonObj.Item["Method"] = "INPUT";
                jsonObj.Item["Mode"] = "DATA";
                jsonObj.Item["Action"] = "SENDNAME";
                jsonObj.Item["InputStatus"] = "FIXED";
                // The author and the sender are both the local user, so this message is never
                // written on someone else's behalf.
                jsonObj.Item["AuthorID"] = MainWindow.MyUserID; // 代筆作成者情報
                jsonObj.Item["SenderID"] = MainWindow.MyUserID; //送信者情報
                // A new GUID each time gives every name message its own MsgID.
                jsonObj.Item["MsgID"] = Guid.NewGuid().ToString();
                // The payload is the screen name followed by a full-width slash. For example, a
                // screen name of "A" gives "A／".
                jsonObj.Item["MsgTxt"] = MainWindow.MyScreenName + "／";
                jsonObj.Item["CR"] = "RETURN";
                // FIXED status with CR set to RETURN and NextAction set to STAY marks the message
                // as a finished line.
                jsonObj.Item["NextAction"] = "STAY";

                MainCommand_Invoke(jsonObj);
            }
        }
        #endregion

        #region InputText_KeyPress
        private void InputText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Guards against a key press that arrives while MainWindow is null, since every later
            // step uses it.
            if (MainWindow == null) return;

            // [ctrl] + 文字の無効化
            if (e.KeyChar == 1 || e.KeyChar == 4 || e.KeyChar == 14 || e.KeyChar == 24)
            {
                // Codes 1, 4, 14 and 24 are the ASCII control characters for Ctrl+A, Ctrl+D,
                // Ctrl+N and Ctrl+X. Marking them handled keeps them out of the text, and the
                // method then goes on to the lock check.
                e.Handled = true;
            }

            // 操作あり
            if (!EnableEdit && !mnu_BraillAssist.Checked)
            {
                // Setting '\0' and Handled together makes sure the blocked key adds nothing to
                // InputText.
                e.KeyChar = '\0';
                e.Handled = true;

                // ﾂｰﾙﾁｯﾌﾟの表示
                DisableInputMsg.IsBalloon = true;
                DisableInputMsg.ToolTipTitle = "ロック中";
                DisableInputMsg.ToolTipIcon = ToolTipIcon.Warning;
                DisableInputMsg.SetToolTip(this, "他人が編集中なので入力が許可されません");

                // Each blocked keystroke writes a DEBUG log entry with the current MyInputID and
                // the text box contents.
                MainWindow.cls_Function.LogRecoder("InputWindow", "DEBUG", "編集不許可中＞" + MainWindow.MyInputID, InputText.Text, null);
                return;
            }
            else
            {
                // A keystroke that is allowed sets the tooltip inactive, so the lock balloon stops
                // showing.
                DisableInputMsg.Active = false;
            }
        }
        #endregion
    }
}
