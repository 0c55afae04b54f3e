/*
 * Runs a dockable alert input window: the user types into an IME-aware text box, and Enter,
 * through the form's zero-sized accept button, replaces the previously posted alert with the
 * current text. It does this by sending a delete command and then a finalize command under a fresh
 * GUID. Every command is a JsonConverter key/value set handed to the main window, and the alert id
 * those commands carry is stored on the main window, not here. IME composition events fill a small
 * store with the last kanji and its readings, and the ruby menu later uses that store to annotate
 * the text before the caret. Key presses in the text box go to the same handler the menus use, and
 * F2–F12 insert word-list phrases when a word list is attached. Font and color choices are kept in
 * fields and forwarded as configuration commands; loading settings replays them without opening
 * dialogs.
 */
using TelvaNia;
using static TelvaNia.Minovel_Components;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
    public partial class Machan_AlertMessage : DockContent
    {
        /// <summary>
        /// Receives every command and holds the current alert id. It must be set before a send, a
        /// double Escape or a font or color change, because those paths use it without a null
        /// check.
        /// </summary>
        public Machan_MainWindow MainWindow;
        /// <summary>
        /// While this is null, the whole F-key phrase insertion in InputText_KeyDown is skipped.
        /// </summary>
        public Machan_WordList WordList = null;
        public bool EditSendedText = false;

        /// <summary>
        /// These values change only through the dialog handlers or Setting_Load, and they reach the
        /// display through the CONFIG commands those handlers send.
        /// </summary>
        public Color i_BackColor;   //メッセージ一覧の背景色
        public Color i_ForeColor;   //メッセージ一覧の文字色
        public Font i_Font = new Font("ＭＳ ゴシック", 12);  //メッセージの表示用文字定義

        #region "使用するインスタンス"

        /// <summary>
        /// Carries the last composed kanji and its readings from the IME events to the ruby
        /// command; after each ruby insertion only the katakana reading is reset.
        /// </summary>
        private readonly ImeData StoreImeText = new ImeData();

        #endregion "使用するインスタンス"

        #region "コンストラクタ"

        public Machan_AlertMessage()
        {
            InitializeComponent();
            // As in the input window: F2 to F8 go to InputText_KeyDown before Mono offers them to docked windows' menus.
            InputText.PreviewKeyDown += (s, e) => e.IsInputKey |= e.KeyCode >= Keys.F2 && e.KeyCode <= Keys.F8;
        }

        #endregion "コンストラクタ"

        #region "閉じるボタン操作"

        /// <summary>
        /// Hiding instead of closing on a user close keeps this instance, with its text and
        /// settings, alive so it can be shown again; closes for any other reason proceed normally.
        /// </summary>
        private void Minovel_AlertMessage_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                //フォームイベントをキャンセル
                e.Cancel = true;

                this.Hide();
            }
        }

        #endregion "閉じるボタン操作"

        #region "送信操作"

        private void SendAlert_Click(object sender, EventArgs e)
        {
        }

        #endregion "送信操作"

        #region "編集メニュー処理"

        /// <summary>
        /// Dispatches on the sender by reference, so InputText_KeyDown can reuse it by passing a
        /// menu item directly. Each branch is an independent if, and a sender that matches none of
        /// them changes nothing.
        /// </summary>
        private void mnu_Edit_Handler(object sender, EventArgs e)
        {
            int start;

            if (sender == mnu_Edit_AllClear)
            {
                InputText.Text = "";
            }

            if (sender == mnu_Edit_CurT)
            {
                InputText.SelectionStart = 0;
            }

            if (sender == mnu_Edit_CurE)
            {
                InputText.SelectionStart = InputText.Text.Length;
            }

            if (sender == mnu_Edit_Cut)
            {
                InputText.Cut();
            }

            if (sender == mnu_Edit_Paste)
            {
                InputText.Paste();
            }

            if (sender == mnu_Edit_SelAll)
            {
                InputText.SelectAll();
            }

            if (sender == mnu_Edit_Copy)
            {
                InputText.Copy();
            }

            if (sender == mnu_Edit_Del)
            {
                // Replacing the selection with an empty string deletes it without touching the
                // clipboard, unlike Cut.
                InputText.SelectedText = "";
            }

            if (sender == mnu_Edit_Undo)
            {
                InputText.Undo();
            }

            if (sender == mnu_Kakko)
            {
                ToolStripMenuItem[] k = { mnu_Kakko0, mnu_Kakko1, mnu_Kakko2, mnu_Kakko3, mnu_Kakko4, mnu_Kakko5 };

                string kS = "", kE = "";
                foreach (ToolStripMenuItem c in k)
                {
                    if (c.Checked)
                    {
                        string top = (c.Text);
                        kS = top.Substring(1, 1);
                        kE = top.Substring(3, 1);
                        break;
                    }
                }

                start = InputText.SelectionStart;
                // The whole text is wrapped, not the selection. Setting Text moves the caret, so
                // the old position is restored and shifted by the opening bracket's length: caret
                // 3 in "あいうえ" becomes caret 4 in "「あいうえ」", still just before え.
                InputText.Text = kS + InputText.Text + kE;
                InputText.SelectionStart = start + kS.Length;
            }

            if (sender == mnu_Rubi)
            {
                // Uses the same first-checked lookup as the bracket branch: " [ ]" yields [ and ],
                // and " ( )  半角" yields ( and ).
                ToolStripMenuItem[] k = { mnu_RubiKakko0, mnu_RubiKakko1, mnu_RubiKakko2, mnu_RubiKakko3 };

                string kS = "", kE = "";
                foreach (ToolStripMenuItem c in k)
                {
                    if (c.Checked)
                    {
                        string top = (c.Text);
                        kS = top.Substring(1, 1);
                        kE = top.Substring(3, 1);
                        break;
                    }
                }

                string strT = "";
                int idx = InputText.SelectionStart;
                // Superscript mode requires the caret to sit right after the last composed kanji,
                // and the chosen ruby brackets are not used. Example: text "私は東京", caret 4 and
                // stored kanji "東京" select characters 2–3, which match, so they are removed and
                // "◤東京|とうきょう◢" is inserted in their place, with the hiragana reading because
                // mnu_Rubi_Kana is checked.
                if (mnu_RubiExt.Checked)
                {
                    //上付きルビ「漢字|ルビ◢」の形式とする
                    if (InputText.SelectionStart - StoreImeText.ImeInputKanji.Length >= 0)
                    {
                        InputText.SelectionStart -= StoreImeText.ImeInputKanji.Length;
                        InputText.SelectionLength = StoreImeText.ImeInputKanji.Length;
                        if (StoreImeText.ImeInputKanji == InputText.SelectedText)
                        {
                            //漢字(送信文の最後に使われた漢字のはず)
                            InputText.SelectedText = "";
                            if (!mnu_Rubi_Kana.Checked)
                                strT = "◤" + StoreImeText.ImeInputKanji + "|" + StoreImeText.ImeInputKata.Trim() + "◢";
                            else
                                strT = "◤" + StoreImeText.ImeInputKanji + "|" + StoreImeText.ImeInputHira.Trim() + "◢";
                        }
                        else
                        {
                            // On a mismatch the selection is undone and strT stays empty, so the
                            // final insertion adds nothing. The same happens when the caret is
                            // closer to the start than the kanji is long.
                            InputText.SelectionStart += StoreImeText.ImeInputKanji.Length;
                            InputText.SelectionLength = 0;
                        }
                    }
                }
                else
                {
                    // Inline mode inserts only the reading, wrapped in the chosen ruby brackets,
                    // at the caret or over the selection, e.g. "(とうきょう)". The preceding kanji is
                    // not checked in this mode.
                    if (!mnu_Rubi_Kana.Checked)
                        strT = kS + StoreImeText.ImeInputKata.Trim() + kE;
                    else
                        strT = kS + StoreImeText.ImeInputHira.Trim() + kE;
                }
                InputText.SelectedText = strT;

                //変なタイミングでルビを振られた場合ルビ文字列取得できない可能性がありので初期化しておく
                StoreImeText.ImeInputKata = "";
            }
        }

        #endregion "編集メニュー処理"

        #region "括弧を付けるのメニュー選択"

        /// <summary>
        /// Makes these five bracket items act like radio buttons: the clicked one is checked and
        /// the others are cleared.
        /// </summary>
        private void mnu_Kakko0_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem[] kakko = { mnu_Kakko0, mnu_Kakko1, mnu_Kakko2, mnu_Kakko3, mnu_Kakko4 };
            foreach (ToolStripMenuItem c in kakko)
            {
                if (c == (ToolStripMenuItem)sender)
                {
                    c.Checked = true;
                }
                else
                {
                    c.Checked = false;
                }
            }
        }

        #endregion "括弧を付けるのメニュー選択"

        #region "送信ボタン操作"

        /// <summary>
        /// The accept button has zero size, so when tabbing lands on it, focus is sent back and
        /// typing continues in the text box.
        /// </summary>
        private void bt_TextEnter_Enter(object sender, System.EventArgs e)
        {
            InputText.Focus();
        }

        /// <summary>
        /// Runs on Enter through AcceptButton. Posting replaces rather than appends: an existing
        /// alert id first gets a DEL, then a new GUID is made and the text is sent with FIN under
        /// it. The text box is not cleared, so pressing Enter again resends the same text under yet
        /// another id.
        /// </summary>
        private void bt_TextEnter_Click(object sender, EventArgs e)
        {
            if (MainWindow.MyAlertID != "")
            {
                //前のメッセージを削除する
                JsonConverter PreSendData = new JsonConverter();
                PreSendData.Item["Method"] = "ALERT";
                PreSendData.Item["Mode"] = "DATA";
                PreSendData.Item["Action"] = "DEL";
                PreSendData.Item["SenderID"] = MainWindow.MyUserID;
                PreSendData.Item["AuthorID"] = MainWindow.InputDataAuthorID; //変則
                PreSendData.Item["MsgID"] = MainWindow.MyAlertID;
                PreSendData.Item["MsgTxt"] = InputText.Text;
                PreSendData.Item["CR"] = "RETURN";
                PreSendData.Item["DataRoute"] = "INNER";
                MainCommand_Invoke(PreSendData);
            }
            // Must come after the DEL so that the delete targets the old id and FIN uses the new
            // one.
            MainWindow.MyAlertID = Guid.NewGuid().ToString();

            //さらに「このメッセージをメッセージ一覧表示して確定させる」
            JsonConverter SendData = new JsonConverter();

            SendData.Item["Method"] = "ALERT";
            SendData.Item["Mode"] = "DATA";
            SendData.Item["Action"] = "FIN";
            SendData.Item["SenderID"] = MainWindow.MyUserID;
            SendData.Item["AuthorID"] = MainWindow.InputDataAuthorID;
            SendData.Item["MsgID"] = MainWindow.MyAlertID;
            SendData.Item["MsgTxt"] = InputText.Text;
            SendData.Item["CR"] = "RETURN";
            SendData.Item["DataRoute"] = "INNER";
            MainCommand_Invoke(SendData);

            InputText.Focus();
        }

        #endregion "送信ボタン操作"

        /// <summary>
        /// Records whether the previous key in InputText was an Escape. Any other key resets it, so
        /// only two consecutive Escapes delete the posted alert.
        /// </summary>
        private Boolean isEscapePushed = false;

        #region "ルビカッコの種類を選ぶ"

        /// <summary>
        /// Makes the four ruby bracket items act like radio buttons, so the ruby branch of
        /// mnu_Edit_Handler finds exactly the clicked one checked.
        /// </summary>
        private void mnu_RubiKakko0_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem[] kakko = { mnu_RubiKakko0, mnu_RubiKakko1, mnu_RubiKakko2, mnu_RubiKakko3 };
            foreach (ToolStripMenuItem c in kakko)
            {
                if (c == (ToolStripMenuItem)sender)
                {
                    c.Checked = true;
                }
                else
                {
                    c.Checked = false;
                }
            }
        }

        #endregion "ルビカッコの種類を選ぶ"

        #region "入力テキストボックスでのキー押下処理"

        /// <summary>
        /// Handles every key in the text box. It first ensures an alert id exists, then handles the
        /// Escape sequence, then maps shortcuts to mnu_Edit_Handler by comparing the full KeyData
        /// including modifiers, and finally inserts word-list phrases for function keys.
        /// </summary>
        private void InputText_KeyDown(Object sender, KeyEventArgs e)
        {
            EventArgs ea = new EventArgs();

            #region "新規メッセージの生成"

            // Only a key pressed while the id is empty creates one; after that, each send replaces
            // the id itself.
            if (MainWindow != null && MainWindow.MyAlertID == "")
            {
                MainWindow.MyAlertID = Guid.NewGuid().ToString();
            }

            #endregion "新規メッセージの生成"

            //入力文をクリアしてメッセージを削除する
            if (e.KeyData == mnu_Edit_AllClear.ShortcutKeys || e.KeyData == Keys.Escape)
            {
                //Alert記入モードのとき入力文はすべて消す
                if (!isEscapePushed)
                {
                    // The first Escape clears the text but leaves the posted alert in place.
                    mnu_Edit_Handler(mnu_Edit_AllClear, ea);
                    isEscapePushed = true;
                }
                else
                {
                    // On the second Escape the DEL carries the current id and the already cleared
                    // text. The flag returns to false, so a third Escape clears again instead of
                    // deleting.
                    isEscapePushed = false;
                    //2回連続入力をしたときはメッセージを削除する
                    JsonConverter PreSendData = new JsonConverter();
                    PreSendData.Item["Method"] = "ALERT";
                    PreSendData.Item["Mode"] = "DATA";
                    PreSendData.Item["Action"] = "DEL";
                    PreSendData.Item["SenderID"] = MainWindow.MyUserID;
                    PreSendData.Item["AuthorID"] = MainWindow.InputDataAuthorID; //変則
                    PreSendData.Item["MsgID"] = MainWindow.MyAlertID;
                    PreSendData.Item["MsgTxt"] = InputText.Text;
                    PreSendData.Item["CR"] = "RETURN";
                    PreSendData.Item["DataRoute"] = "INNER";
                    MainCommand_Invoke(PreSendData);
                    InputText.Focus();
                }
            }
            else
            {
                isEscapePushed = false;
            }
            if (e.KeyData == mnu_Edit_CurT.ShortcutKeys)
            {
                mnu_Edit_Handler(mnu_Edit_CurT, ea);
            }

            if (e.KeyData == mnu_Edit_CurE.ShortcutKeys)
            {
                mnu_Edit_Handler(mnu_Edit_CurE, ea);
            }
            if (e.KeyData == mnu_Edit_Cut.ShortcutKeys)
            {
                mnu_Edit_Handler(mnu_Edit_Cut, ea);
            }
            if (e.KeyData == mnu_Edit_Copy.ShortcutKeys)
            {
                mnu_Edit_Handler(mnu_Edit_Copy, ea);
            }

            if (e.KeyData == mnu_Edit_Del.ShortcutKeys)
            {
                mnu_Edit_Handler(mnu_Edit_Del, ea);
            }

            if (e.KeyData == mnu_Edit_SelAll.ShortcutKeys)
            {
                mnu_Edit_Handler(mnu_Edit_SelAll, ea);
            }

            if (e.KeyData == mnu_Edit_Undo.ShortcutKeys)
            {
                mnu_Edit_Handler(mnu_Edit_Undo, ea);
            }

            if (e.KeyData == mnu_Kakko.ShortcutKeys)
            {
                mnu_Edit_Handler(mnu_Kakko, ea);
            }

            if (e.KeyData == mnu_Rubi.ShortcutKeys)
            {
                mnu_Edit_Handler(mnu_Rubi, ea);
            }

            if (e.KeyData == mnu_SendText.ShortcutKeys)
            {
                mnu_Edit_Handler(mnu_SendText, ea);
            }

            // Selects the variant index passed to GetKeyString: 0 with no modifier, 1 with Shift,
            // 2 with Control. Control overrides Shift when both are held, and Alt is ignored.
            int key = 0;
            if (e.Shift)
            {
                key = 1;
            }
            if (e.Control)
            {
                key = 2;
            }

            if (WordList != null)
            {
                if (e.KeyData == Keys.F1)
                {
                }
                // KeyCode ignores modifiers, unlike KeyData, so Shift+F2 and Ctrl+F2 also match
                // here and pick their variant through key. The phrase replaces the selection or is
                // inserted at the caret.
                if (e.KeyCode == Keys.F2)
                {
                    InputText.SelectedText = WordList.GetKeyString(2, key);
                }
                if (e.KeyCode == Keys.F3)
                {
                    InputText.SelectedText = WordList.GetKeyString(3, key);
                }
                if (e.KeyCode == Keys.F4)
                {
                    InputText.SelectedText = WordList.GetKeyString(4, key);
                }
                if (e.KeyCode == Keys.F5)
                {
                    InputText.SelectedText = WordList.GetKeyString(5, key);
                }

                if (e.KeyCode == Keys.F6)
                {
                    InputText.SelectedText = WordList.GetKeyString(6, key);
                }
                if (e.KeyCode == Keys.F7)
                {
                    InputText.SelectedText = WordList.GetKeyString(7, key);
                }

                if (e.KeyCode == Keys.F8)
                {
                    InputText.SelectedText = WordList.GetKeyString(8, key);
                }
                if (e.KeyCode == Keys.F9)
                {
                    InputText.SelectedText = WordList.GetKeyString(9, key);
                }
                if (e.KeyCode == Keys.F10)
                {
                    InputText.SelectedText = WordList.GetKeyString(10, key);
                }
                if (e.KeyCode == Keys.F11)
                {
                    InputText.SelectedText = WordList.GetKeyString(11, key);
                }
                if (e.KeyCode == Keys.F12)
                {
                    InputText.SelectedText = WordList.GetKeyString(12, key);
                }
            }
        }

        /// <summary>
        /// Stores the reading twice, through Han2Zen and Han2ZenHira, so the ruby command can
        /// choose the katakana or hiragana form by mnu_Rubi_Kana without consulting the IME again.
        /// </summary>
        private void InputText_ImeCompositedKata(object sender, IMMTextBox.ImeCompositionEventArgs e)
        {
            StoreImeText.ImeInputKata = Han2Zen(e.ToString());
            StoreImeText.ImeInputHira = Han2ZenHira(e.ToString());
        }

        private void InputText_ImeCompositedHira(object sender, IMMTextBox.ImeCompositionEventArgs e)
        {
            // Keeps the composed text as the kanji that superscript ruby compares against the text
            // just before the caret.
            StoreImeText.ImeInputKanji = e.ToString();
        }

        #endregion "入力テキストボックスでのキー押下処理"

        /// <summary>
        /// Every command from this window passes through here, always with 1 as the second
        /// argument.
        /// </summary>
        private void MainCommand_Invoke(JsonConverter Command)
        {
            MainWindow.CommandRequest(Command, 1);
        }

        //外部から呼び込める単語一覧候補を更新する
        public void SetSuggestList(string Words)
        {
            // Replaces the autocomplete list with one entry per line of Words. An empty string
            // leaves the list empty, and a trailing newline adds no blank entry because ReadLine
            // returns null at the end.
            InputText.AutoCompleteCustomSource.Clear();
            StringReader sr = new StringReader(Words);
            String cText;
            while ((cText = sr.ReadLine()) != null)
            {
                InputText.AutoCompleteCustomSource.Add(cText);
            }
        }

        /// <summary>
        /// 設定読み込み
        /// </summary>
        public void Setting_Load()
        {
            // Each value is applied by calling its dialog handler with a null sender, which skips
            // the dialog and only sends the CONFIG command. One try block covers all three, so a
            // failure such as a null MainWindow silently skips the remaining ones.
            try
            {
                i_BackColor = Minovel.Properties.Settings.Default.BackColor_AlertWnd;
                mnu_BackDlg_Click(null, null);
                i_ForeColor = Minovel.Properties.Settings.Default.ForeColor_AlertWnd;
                mnu_ForeDlg_Click(null, null);
                i_Font = Minovel.Properties.Settings.Default.Font_AlertWnd;
                mnu_FontDlg_Click(null, null);
            }
            catch
            {
                //何もしない
            }
        }

        /// <summary>
        /// 設定保存
        /// </summary>
        public void Setting_Save()
        {
            // Only assigns Settings.Default properties; nothing in this method writes them to
            // storage.
            Minovel.Properties.Settings.Default.BackColor_AlertWnd = i_BackColor;
            Minovel.Properties.Settings.Default.ForeColor_AlertWnd = i_ForeColor;
            Minovel.Properties.Settings.Default.Font_AlertWnd = i_Font;
        }

        /// <summary>
        /// フォント設定ダイアログメニュー処理
        /// </summary>
        private void mnu_FontDlg_Click(object sender, EventArgs e)
        {
            //Settingで呼ばれた場合
            if (sender != null)
            {
                // Cancelling returns before any command is sent. Unlike the color dialogs, this
                // dialog is not preset from i_Font.
                if (fontDialog1.ShowDialog() == DialogResult.OK)
                {
                    i_Font = fontDialog1.Font;
                    Invalidate();
                }
                else { return; }
            }

            JsonConverter PrivMessage = new JsonConverter();
            PrivMessage.Item["Method"] = "ALERT";
            PrivMessage.Item["Mode"] = "CONFIG";
            PrivMessage.Item["Action"] = "FONT";
            // Only the family name and size travel in the message, and the size text follows the
            // current culture's number format.
            PrivMessage.Item["FontName"] = i_Font.FontFamily.Name;
            PrivMessage.Item["FontSize"] = i_Font.Size.ToString();
            PrivMessage.Item["DataRoute"] = "INNER";
            MainCommand_Invoke(PrivMessage);
        }

        /// <summary>
        /// 背景色設定ダイアログメニュー処理
        /// </summary>
        private void mnu_BackDlg_Click(object sender, EventArgs e)
        {
            // Presets the dialog so it opens on the current color; with a null sender the stored
            // color is sent unchanged.
            colorDialog1.Color = i_BackColor;
            //Settingで呼ばれた場合
            if (sender != null)
            {
                if (colorDialog1.ShowDialog() == DialogResult.OK)
                {
                    i_BackColor = colorDialog1.Color;
                    Invalidate();
                }
                else { return; }
            }

            JsonConverter PrivMessage = new JsonConverter();
            PrivMessage.Item["Method"] = "ALERT";
            PrivMessage.Item["Mode"] = "CONFIG";
            PrivMessage.Item["Action"] = "BC";
            // The main window's ColorToHtml turns the color into the string form the command
            // carries.
            PrivMessage.Item["BackColor"] = MainWindow.ColorToHtml(i_BackColor);
            PrivMessage.Item["DataRoute"] = "INNER";
            MainCommand_Invoke(PrivMessage);
        }

        /// <summary>
        /// 前景色設定ダイアログメニュー処理
        /// </summary>
        private void mnu_ForeDlg_Click(object sender, EventArgs e)
        {
            // Follows the same flow as the background handler, for the text color, and sends it
            // under action FC.
            colorDialog1.Color = i_ForeColor;
            //Settingで呼ばれた場合
            if (sender != null)
            {
                if (colorDialog1.ShowDialog() == DialogResult.OK)
                {
                    i_ForeColor = colorDialog1.Color;
                    Invalidate();
                }
                else { return; }
            }

            JsonConverter PrivMessage = new JsonConverter();
            PrivMessage.Item["Method"] = "ALERT";
            PrivMessage.Item["Mode"] = "CONFIG";
            PrivMessage.Item["Action"] = "FC";
            PrivMessage.Item["DataRoute"] = "INNER";
            PrivMessage.Item["ForeColor"] = MainWindow.ColorToHtml(i_ForeColor);

            MainCommand_Invoke(PrivMessage);
        }

        #region Enter Exeption

        private void mnu_Kakko5_Click(object sender, EventArgs e)
        {
        }

        #endregion Enter Exeption

        #region "ウィンドウを閉じるボタンの挙動"

        private void mnu_WindowClose_Click(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// メニューバーをスイッチする
        /// </summary>
        private void menuStrip1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking toggles the menu bar between a top bar with icons and captions and a
            // left strip with icons only.
            if (menuStrip1.Dock == DockStyle.Top)
            {
                menuStrip1.Dock = DockStyle.Left;
                // Each top item is cast to ToolStripMenuItem, so a separator or other item type
                // added to this bar would throw here.
                foreach (ToolStripMenuItem c in menuStrip1.Items)
                {
                    c.DisplayStyle = ToolStripItemDisplayStyle.Image;
                }
            }
            else
            {
                menuStrip1.Dock = DockStyle.Top;
                foreach (ToolStripMenuItem c in menuStrip1.Items)
                {
                    c.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                }
            }
        }

        /// <summary>
        /// アクティブ状態に従ってウィンドウを閉じることができる機能を表示するか設定する
        /// </summary>
        /// <param name="State"></param>
        public void CloseStatuChange(Boolean State)
        {
            //閉じるメニューの表示非表示を切り替える
            mnu_WindowClose.Visible = State;
        }

        #endregion "ウィンドウを閉じるボタンの挙動"

        /// <summary>
        /// Disposes the font field first and then the designer components and the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //自分が設定したフォント情報を破棄する
            i_Font.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Holds the last IME results; all three start as "", so the Length and Trim calls in the
        /// ruby branch work before any composition has happened.
        /// </summary>
        private class ImeData
        {
            public string ImeInputKata
            {
                get;
                set;
            } = "";

            public string ImeInputHira
            {
                get;
                set;
            } = "";

            public string ImeInputKanji
            {
                get;
                set;
            } = "";
        }
    }
}
