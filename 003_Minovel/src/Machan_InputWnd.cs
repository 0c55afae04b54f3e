/*
 * Handles the input window's edit-menu commands, its font and colour dialogs, tracking of text
 * changes, and saving and restoring its settings. mnu_Edit_Handler works out what to do by
 * comparing the sender with menu items, and it often commits the current input through
 * bt_TextEnter_Click before it navigates. Font and colour changes are packed into JsonConverter
 * commands with Method "INPUT" and passed to MainWindow.CommandRequest through MainCommand_Invoke.
 * Setting_Load copies stored values into the i_ fields and then calls the dialog handlers with a
 * null sender, so each one skips its dialog and only redraws and sends the stored value. Ruby
 * insertion reads the IME buffers held in StoreImeText, and identity state lives in MainWindow's
 * static fields.
 */
using System;
using System.IO;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.Win32;
using TelvaNia;

namespace Minovel
{
	/// <summary>
	/// フォームクラスです。
	/// </summary>
	public partial class Machan_InputWnd : WeifenLuo.WinFormsUI.Docking.DockContent
	{
        /// <summary>
        /// The branches are separate ifs rather than else-ifs, so sender can be rewritten in one
        /// branch and be picked up by a later one. Everything above the early return near the
        /// Ret_Insert branch runs in any mode; everything after it runs only in full edit mode.
        /// </summary>
        public void mnu_Edit_Handler(object sender, EventArgs e)
        {
            // With Shift held, Escape turns sender into mnu_Edit_Undo and falls through to the
            // undo block below. Without Shift, the input is cancelled only when the IME holds no
            // uncommitted text; otherwise this branch does nothing.
            if (sender == mnu_Edit_Cancel)
            {
                MainWindow.cls_Function.LogRecoder("mnu_Edit_Handler", "DEBUG", "■キー入力：ESC", "");
                //シフトキー＋Ｅｓｃａｐｅはアンドゥ（取り消し）と等価
                if ((Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift)
                {
                    sender = mnu_Edit_Undo;
                }
                else if(string.IsNullOrEmpty(StoreImeText.ImeInputNow))
                {
                    //入力の取り消し
                    CancelProc(mnu_Fixmode_Cur.Checked);
                }
            }

            if ((sender == mnu_CursorRollDown) || (sender == mnu_CursorRollUp))
            {
                // BeginInvoke queues the roll on RollWnd's message loop instead of running it
                // inside this handler. The lambda captures sender, so the argument is true for
                // roll up and false for roll down.
                RollWnd.BeginInvoke(new MethodInvoker(()=>{RollWnd.mnu_RollUpDown(sender == mnu_CursorRollUp);}));
            }

            if (sender == mnu_Edit_CurT)
            {
                InputText.SelectionStart = 0;
                InputText.SelectionLength = 0;
                InputText.ScrollToCaret();
            }
            if (sender == mnu_Edit_CurE)
            {
                InputText.SelectionStart = InputText.Text.Length;
                InputText.SelectionLength = 0;
                InputText.ScrollToCaret();
            }
            if (sender == mnu_Edit_CurTs)
            {
                // Selects from the start of the text up to the caret. For example, a caret at 7
                // gives SelectionStart 0 and SelectionLength 7.
                Int32 s = InputText.SelectionStart;
                InputText.SelectionStart = 0;
                InputText.SelectionLength = s;
                InputText.ScrollToCaret();
            }
            if (sender == mnu_Edit_CurEs)
            {
                // Resetting the length first leaves SelectionStart as the anchor, and the
                // selection then runs to the end of the text. With 20 characters and the caret at
                // 7, the length becomes 13.
                InputText.SelectionLength = 0;
                InputText.SelectionLength = InputText.Text.Length - InputText.SelectionStart;
                InputText.ScrollToCaret();
            }

            if (sender == mnu_Edit_Cut) 
                InputText.Cut();
            if (sender == mnu_Edit_Paste) 
                InputText.Paste();
            if (sender == mnu_Edit_SelAll) 
                InputText.SelectAll();
            if (sender == mnu_Edit_Copy) 
                InputText.Copy();
            // With no selection, Delete empties the whole text; otherwise only the selected span
            // is removed.
            if (sender == mnu_Edit_Del)
            {
                if (InputText.SelectionLength == 0)
                    InputText.Text = "";
                else
                    InputText.SelectedText = "";
            }

            // Each navigation command below first calls bt_TextEnter_Click so the text being
            // edited is reflected before the current line moves.
            if (sender == mnu_revInputline)
            {
                MainWindow.cls_Function.LogRecoder("mnu_Edit_Handler", "DEBUG", "■キー入力：Ctrl+↑", "");
                //入力反映
                bt_TextEnter_Click(sender, e);
                //実処理
                mnu_revInputline_Click(sender, e);
            }

            if (sender == mnu_fwdInputline)
            {
                MainWindow.cls_Function.LogRecoder("mnu_Edit_Handler", "DEBUG", "■キー入力：Ctrl+↓", "");
                //入力反映
                bt_TextEnter_Click(sender, e);
                //実処理
                mnu_fwdInputline_Click(sender, e);
            }

            if (sender == mnu_Go_TopUtterance)
            {
                MainWindow.cls_Function.LogRecoder("mnu_Edit_Handler", "DEBUG", "■キー入力：Ctrl+Home", "");
                //入力反映
                bt_TextEnter_Click(sender, e);
                //実処理
                mnu_Go_TopUtterance_Click(sender, e);
            }

            if (sender == mnu_LastUtterance)
            {
                MainWindow.cls_Function.LogRecoder("mnu_Edit_Handler", "DEBUG", "■キー入力：Ctrl+O", "");
                //入力反映
                bt_TextEnter_Click(sender, e);
                //実処理
                mun_LastUtterance_Click(sender, e);
            }

            if (sender == mnu_NewUtterance)
            {
                // Ctrl+N is ignored while MyUserID is still empty.
                MainWindow.cls_Function.LogRecoder("mnu_Edit_Handler", "DEBUG", "■キー入力：Ctrl+N", "");
                //自分を認識しているなら　ニューを定義する
                if (MainWindow.MyUserID != "")
                {
                    //入力反映
                    bt_TextEnter_Click(sender, e);
                    //実処理
                    mnu_NewUtterance_Click(sender, e);
                }
            }

            if (sender == mnu_ReloadText)
            {
                MainWindow.cls_Function.LogRecoder("mnu_Edit_Handler", "DEBUG", "■キー入力：Ctrl+Space", "");
                mnu_ReloadText_Click(sender, e);
            }

            if (sender == mnu_ChangeTalkerMark)
            {
                mnu_ChangeTalkerMark_Click(sender, e);
            }


            //不完全入力モード時　アンドゥの実装
            if (EnableEdit && (FirstEditMode == false) && (sender == mnu_Edit_Undo))
            {
                //Undoを初めて押下するとき
                if (InputText.CanUndo == false && UndoTextMemory != "")
                {
                    // This is a custom undo used when the TextBox has no undo history of its own.
                    // If UndoTextMemory holds saved text, that text replaces everything and the
                    // memory is emptied. Pressing undo again therefore swaps between the cleared
                    // state and the restored text.
                    InputText.SelectAll();
                    InputText.SelectedText = UndoTextMemory;
                    UndoTextMemory = "";
                }
                else if (InputText.CanUndo == false && UndoTextMemory == "")
                {
                    // With nothing saved, the current text is stored and the box is cleared. For
                    // example, "abc" goes to memory and the box is emptied, and the next undo puts
                    // "abc" back.
                    UndoTextMemory = InputText.Text;
                    InputText.Clear();
                }
                else
                {
                    // When the TextBox can undo, this handler does not call Undo; it only starts
                    // the CurSelUnset timer.
                    CurSelUnset.Enabled = true;
                }

            }

            // When not in edit mode, an utterance may be deleted only if no lock is registered for
            // MyInputID or the lock belongs to MyUserID. The edit-mode delete further down makes
            // no such lock check.
            if ((EnableEdit == false) && (FirstEditMode == false) && (mnu_BraillAssist.Checked == false) && (sender == mnu_DelUtterance))
            {
                if (MainWindow.LockedID.ContainsKey(MainWindow.MyInputID) == false ||
                    MainWindow.LockedID[MainWindow.MyInputID] == MainWindow.MyUserID)   //自分がロックをとっていればＯＫ
                {
                    mnu_DelUtterance_Click(sender, e);
                }
            }

            // The bracket, ruby, line-insert and delete commands below need editing enabled,
            // FirstEditMode off and braille assist off.
            if (EnableEdit == false || FirstEditMode == true || mnu_BraillAssist.Checked == true)   //不完全入力モード時　下記機能使わない
                return;

            if (sender == mnu_Ret_Insert)
            {
                // Commits the input with mnu_Ret_Insert passed as the sender instead of the
                // original sender.
                bt_TextEnter_Click(mnu_Ret_Insert, e);
            }

            if (sender == mnu_DelUtterance)
            {
                MainWindow.cls_Function.LogRecoder("mnu_Edit_Handler", "DEBUG", "■キー入力：Ctrl+D", "");
                mnu_DelUtterance_Click(sender, e);
            }


            if (sender == mnu_Kakko)
            {
                // The first checked item of the six supplies the bracket pair. Its Text is read at
                // index 1 for the left bracket and index 3 for the right one, so a Text such as
                // "(「…」)" gives 「 and 」. If no item is checked, both brackets are empty strings.
                object[] chk = { mnu_Kakko0, mnu_Kakko1, mnu_Kakko2, mnu_Kakko3, mnu_Kakko4, mnu_Kakko5 };
                string kl = "";
                string kr = "";
                foreach (ToolStripMenuItem m in chk)
                {
                    if (m.Checked)
                    {
                        //カッコの引数を取り出す
                        string s = m.Text;
                        kl = s.Substring(1, 1);
                        kr = s.Substring(3, 1);
                        break;
                    }
                }
                // The caret position is saved before SelectedText is replaced, so the caret can be
                // placed after the inserted text.
                int si = InputText.SelectionStart;

                // With no selection the whole text is wrapped and the caret goes to the end.
                // Otherwise only the selection is wrapped: a selection "abc" at 4 becomes "「abc」"
                // (length 5), and the caret lands at 9.
                if (InputText.SelectionLength == 0)
                {
                    InputText.Text = kl + InputText.Text + kr;
                    InputText.SelectionStart = InputText.Text.Length;
                }
                else
                {
                    string txt = kl + InputText.SelectedText + kr;
                    InputText.SelectedText = txt;
                    InputText.SelectionStart = si + txt.Length;
                }
            }

            // Ruby insertion uses the same bracket extraction, with four items this time. It then
            // takes either the extended ◤parent|reading◢ path or the plain bracketed-reading path.
            if (sender == mnu_Rubi)
            {
                //カッコの取り出し
                object[] chk = { mnu_RubiKakko0, mnu_RubiKakko1, mnu_RubiKakko2, mnu_RubiKakko3 };
                string kl = "";
                string kr = "";
                foreach (ToolStripMenuItem m in chk)
                {
                    if (m.Checked)
                    {
                        //カッコの引数を取り出す
                        string s = m.Text;
                        kl = s.Substring(1, 1);
                        kr = s.Substring(3, 1);
                        break;
                    }
                }

                string tmp = "";

                //挿入文字列取得
                int si = InputText.SelectionStart;
                if (mnu_RubiExt.Checked)
                {
                    //指定親文字列の前方　親文字列の長さ以内に変換確定文字列があるか
                    if (si - StoreImeText.ImeInputKanji.Length >= 0)
                    {
                        // With nothing selected and a katakana reading stored, the kanji that were
                        // just committed in front of the caret are selected. For example, a stored
                        // "漢字" (length 2) with the caret at 10 selects 8..10; the check above
                        // keeps the start from going negative.
                        if (InputText.SelectedText.Length == 0 && StoreImeText.ImeInputKata.Length > 0)
                        {
                            InputText.SelectionStart -= StoreImeText.ImeInputKanji.Length;
                            InputText.SelectionLength = StoreImeText.ImeInputKanji.Length;

                        }
                        // Notation is built only when the selection equals the stored kanji. The
                        // selection is deleted first, and the reading comes from katakana unless
                        // mnu_Rubi_Kana asks for hiragana.
                        if (StoreImeText.ImeInputKanji == InputText.SelectedText && InputText.SelectedText.Length > 0)
                        {
                            //選択部は削除しておいて記法を適用する
                            InputText.SelectedText = "";

                            //ルビ編集モードしてなければ　読みはカタカナで
                            if (!mnu_Rubi_Kana.Checked)
                            {
                                tmp = "◤" + StoreImeText.ImeInputKanji + "|" + StoreImeText.ImeInputKata.Trim() + "◢";
                            }
                            else
                            {
                                tmp = "◤" + StoreImeText.ImeInputKanji + "|" + StoreImeText.ImeInputHira.Trim() + "◢";
                            }
                        }
                    }
                    //確定文字列の前方になければその場でルビ編集モード
                    if (InputText.SelectedText.Length > 0)
                    {
                        // If a selection is still present, it did not match the stored kanji. It
                        // is wrapped with an empty reading, and the caret steps back one place,
                        // between | and ◢, so the reading can be typed; for example "山" becomes
                        // "◤山|◢".
                        string str = InputText.SelectedText;
                        tmp = "◤" + str + "|◢";
                        InputText.SelectedText = tmp;
                        InputText.SelectionStart -= 1;
                    }
                    else
                    {
                        // Inserts the notation built above at the caret. When nothing matched, tmp
                        // is "" and nothing is inserted.
                        InputText.SelectedText = tmp;
                    }
                }
                else
                {
                    //ひらがな＆ルビ
                    if (!mnu_Rubi_Kana.Checked)
                    {
                        // In plain mode the reading, trimmed and taken from katakana or hiragana
                        // per mnu_Rubi_Kana, is wrapped in the chosen brackets.
                        tmp = kl + StoreImeText.ImeInputKata.Trim() + kr;
                    }
                    else
                    {
                        tmp = kl + StoreImeText.ImeInputHira.Trim() + kr;
                    }

                    // With a selection, or with no stored hiragana, tmp is appended after the
                    // selected text. With no hiragana, tmp is just the two brackets, and stepping
                    // back one puts the caret between them.
                    if (InputText.SelectedText.Length > 0 || StoreImeText.ImeInputHira.Length == 0)
                    {
                        InputText.SelectedText += tmp;
                        if (StoreImeText.ImeInputHira.Length == 0)
                        {
                            InputText.SelectionStart -= 1;
                        }
                    }
                    else
                    {
                        InputText.SelectedText = tmp;
                    }

                }
                // The three IME buffers are cleared so a later ruby command does not reuse the
                // same reading.
                StoreImeText.ImeInputKata = "";
                StoreImeText.ImeInputHira = "";
                StoreImeText.ImeInputKanji = "";
            }

        }


        //編集開始ＵＬＢ＝後発で入力確定ＵＬＢを発行しているかを確認する
        private void mnu_Edit_FixStart_Click(Object sender, EventArgs e)
        {
            // In own-only mode, an INPUT/FIX/START command is sent naming MyInputID_1rev as the
            // message. Otherwise the last-utterance handler is used instead.
            if (mnu_FIxPoint_OwnOnly.Checked)
            {
                //自分のidとする
                //前回インプットＩＤ登録
                JsonConverter jps = new JsonConverter();
                jps.Item["Method"] = "INPUT";
                jps.Item["Mode"] = "FIX";
                jps.Item["Action"] = "START";
                jps.Item["Target"] = "INPUTWND";
                jps.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                jps.Item["SenderID"] = MainWindow.MyUserID;
                jps.Item["MsgID"] = MainWindow.MyInputID_1rev;
                MainCommand_Invoke(jps);
            }
            else
            {
                mun_LastUtterance_Click(sender, e);
            }
        }

        //文字ダイアログ
        private void mnu_FontDlg_Click(object sender, EventArgs e)
        {
            // A null sender skips the dialog and keeps the current i_Font, but still redraws and
            // sends the command; Setting_Load depends on this. Cancelling the dialog sends
            // nothing.
            if (sender == null || (fontDialog1.ShowDialog() == DialogResult.OK))
            {
                if (sender != null)
                    i_Font = fontDialog1.Font;
                Invalidate();

                JsonConverter jps = new JsonConverter();
                jps.Item["Method"] = "INPUT";
                jps.Item["Mode"] = "CONFIG";
                jps.Item["Action"] = "FONT";
                // Size is sent as a string, the four style flags as booleans, and InputText's
                // current height is sent with them.
                jps.Item["FontName"] = i_Font.FontFamily.Name;
                jps.Item["FontSize"] = i_Font.Size.ToString();
                jps.Item["FontBold"] = i_Font.Style.HasFlag(FontStyle.Bold);
                jps.Item["FontItalic"] = i_Font.Style.HasFlag(FontStyle.Italic);
                jps.Item["FontUnderLine"] = i_Font.Style.HasFlag(FontStyle.Underline);
                jps.Item["FontStrikeOut"] = i_Font.Style.HasFlag(FontStyle.Strikeout);
                jps.Item["Height"] = InputText.Height;
                MainCommand_Invoke(jps);
            }
        }

        //背景色色
        private void mnu_BackDlg_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current colour, so it opens on that value; a null-sender
            // call never shows it.
            colorDialog1.Color = this.i_BackColor;
            if (sender == null || (colorDialog1.ShowDialog() == DialogResult.OK))
            {
                if (sender != null)
                    i_BackColor = colorDialog1.Color;
                Invalidate();

                JsonConverter jps = new JsonConverter();
                jps.Item["Method"] = "INPUT";
                jps.Item["Mode"] = "CONFIG";
                jps.Item["Action"] = "BC";
                jps.Item["BackColor"] = MainWindow.ColorToHtml(i_BackColor);
                MainCommand_Invoke(jps);
            }
        }

        //ノーピック背景色
        private void mnu_BackColor_NoPick_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = this.i_BackColor_NoPick;
            if (sender == null || (colorDialog1.ShowDialog() == DialogResult.OK))
            {
                // Unlike the other colour handlers, this one redraws only after a dialog change.
                // The LockColor command is still sent on the null-sender path.
                if (sender != null)
                {
                    i_BackColor_NoPick = colorDialog1.Color;
                    Invalidate();
                }
                JsonConverter jps = new JsonConverter();
                jps.Item["Method"] = "INPUT";
                jps.Item["Mode"] = "CONFIG";
                jps.Item["Action"] = "PC";
                jps.Item["LockColor"] = MainWindow.ColorToHtml(i_BackColor_NoPick);
                MainCommand_Invoke(jps);
            }
        }

        //文字色
        private void mnu_ForeDlg_Click(object sender, EventArgs e)
        {
            // Follows the same null-sender pattern as the background handler, sending the text
            // colour as HTML under "FC".
            colorDialog1.Color = this.i_ForeColor;
            if (sender == null || (colorDialog1.ShowDialog() == DialogResult.OK))
            {
                if(sender != null)
                    i_ForeColor = colorDialog1.Color;
                Invalidate();
                JsonConverter jps = new JsonConverter();
                jps.Item["Method"] = "INPUT";
                jps.Item["Mode"] = "CONFIG";
                jps.Item["Action"] = "FC";
                jps.Item["ForeColor"] = MainWindow.ColorToHtml(i_ForeColor);
                MainCommand_Invoke(jps);
            }
        }

        public void InputText_TextChanged(object sender, EventArgs e)
        {
            // The first text, or the first IME composition, typed while no input ID exists
            // announces the user name and creates a new GUID as MyInputID. If no author is set
            // yet, this user becomes the author. Once MyInputID is set, this block no longer runs.
            if (MainWindow.MyInputID == "")
            {
                //テキストが入力されたか
                if ((!string.IsNullOrEmpty(StoreImeText.ImeInputNow) || InputText.Text.Length > 0))
                {
                    //名乗る
                    SendUserName();
                    MainWindow.MyInputID = Guid.NewGuid().ToString();
                    if (MainWindow.InputDataAuthorID == "")
                    {
                        MainWindow.InputDataAuthorID = MainWindow.MyUserID;
                        MainWindow.InputDataAuthorName = MainWindow.MyScreenName;
                    }
                }
            }

            // Every change re-arms the TextUpdate timer, so the actual update runs later from that
            // timer rather than on each keystroke.
            TextUpdate.Enabled = true;    //更新予約が入りましたよ
        }

        //メインに対するコマンド相互作用
        private void MainCommand_Invoke(JsonConverter Command)
        {
            // All INPUT commands from this window go to MainWindow.CommandRequest through this
            // single call.
            MainWindow.CommandRequest(Command, 1);
        }

        /// <summary>
        /// Each line of Words becomes one autocomplete entry. The list is cleared first, so each
        /// call replaces the previous suggestions, and an empty string leaves the list empty.
        /// </summary>
        public void SetSuggestList(string Words)
        {
            //単語登録しまくる
            InputText.AutoCompleteCustomSource.Clear();
            StringReader sr = new StringReader(Words);
            string line;
            while ((line = sr.ReadLine()) != null)
                InputText.AutoCompleteCustomSource.Add(line);
        }

        public void Setting_Save()
        {

            //コントロール設定
            Properties.Settings.Default.BackColor_InputWnd = i_BackColor;
            Properties.Settings.Default.ForeColor_InputWnd = i_ForeColor;
            Properties.Settings.Default.BackColor_NoEdit_InputWnd = i_BackColor_NoEdit;
            Properties.Settings.Default.BackColor_NoPick_InputWnd = i_BackColor_NoPick;

            Properties.Settings.Default.Font_InputWnd = i_Font;
            Properties.Settings.Default.UpperList_Font_InputWnd = i_Font_US;
            Properties.Settings.Default.LowerList_Font_InputWnd = i_Font_LS;

            Properties.Settings.Default.mnu_Ret_Enter_InputWnd = mnu_Ret_Enter.Checked;
            Properties.Settings.Default.mnu_Ret_Kuten_InputWnd = mnu_Ret_Kuten.Checked;
            Properties.Settings.Default.mnu_RubiExt_InputWnd = mnu_RubiExt.Checked;
            Properties.Settings.Default.mnu_Rubi_Kana_InputWnd = mnu_Rubi_Kana.Checked;
            Properties.Settings.Default.mnu_RespeakInputMode_InputWnd = mnu_RespeakInputMode.Checked;
            Properties.Settings.Default.SendInputName = mnu_SendInputName.Checked;
            Properties.Settings.Default.mnu_AdvancedLockEdit_InputWnd = mnu_AdvancedLockEdit.Checked;

            // Starts at 0, and later checks override it, so the highest of items 1–4 that is
            // checked decides the stored index.
            Properties.Settings.Default.Kakko_InputWnd = 0;
            if (mnu_Kakko1.Checked) Properties.Settings.Default.Kakko_InputWnd = 1;
            if (mnu_Kakko2.Checked) Properties.Settings.Default.Kakko_InputWnd = 2;
            if (mnu_Kakko3.Checked) Properties.Settings.Default.Kakko_InputWnd = 3;
            if (mnu_Kakko4.Checked) Properties.Settings.Default.Kakko_InputWnd = 4;

            // Stores the line count itself (2, 3, 5 or 10) rather than a menu index, and defaults
            // to 5.
            Properties.Settings.Default.mnu_ViewLine_InputWnd = 5;
            if (mnu_ViewLine2.Checked) Properties.Settings.Default.mnu_ViewLine_InputWnd = 2;
            if (mnu_ViewLine3.Checked) Properties.Settings.Default.mnu_ViewLine_InputWnd = 3;
            if (mnu_ViewLine5.Checked) Properties.Settings.Default.mnu_ViewLine_InputWnd = 5;
            if (mnu_ViewLine10.Checked) Properties.Settings.Default.mnu_ViewLine_InputWnd = 10;

            // Ruby bracket choice is stored as 0–2, in the same way as the bracket index above.
            Properties.Settings.Default.Rubi_InputWnd = 0;
            if (mnu_RubiKakko1.Checked) Properties.Settings.Default.Rubi_InputWnd = 1;
            if (mnu_RubiKakko2.Checked) Properties.Settings.Default.Rubi_InputWnd = 2;

            Properties.Settings.Default.mnu_Cursor_Top_InputWnd = mnu_Cursor_Top.Checked;
            Properties.Settings.Default.mnu_Cursor_Flex_InputWnd = mnu_Cursor_Flex.Checked;
            Properties.Settings.Default.mnu_Cursor_Bottom_InputWnd = mnu_Cursor_Bottom.Checked;

            Properties.Settings.Default.mnu_Fixmode_ALL_InputWnd = mnu_Fixmode_ALL.Checked;	//即時反映フラグ

            Properties.Settings.Default.mnu_ShowNearView_InputWnd = mnu_ShowNearView.Checked;

            Properties.Settings.Default.mnu_RubiReeditDisable_InputWnd = mnu_RubiReeditDisable.Checked;

            Properties.Settings.Default.LowerList_BackColor_InputWnd = LowerList.DefaultCellStyle.BackColor;
            Properties.Settings.Default.LowerList_ForeColor_InputWnd = LowerList.DefaultCellStyle.ForeColor;

            Properties.Settings.Default.UpperList_BackColor_InputWnd = UpperList.DefaultCellStyle.BackColor;
            Properties.Settings.Default.UpperList_ForeColor_InputWnd = UpperList.DefaultCellStyle.ForeColor;

            Properties.Settings.Default.UpperList_Height_InputWnd = UpperPanel.Height;
            Properties.Settings.Default.LowerList_Height_InputWnd = LowerPanel.Height;

            Properties.Settings.Default.mnu_OneLine_InputWnd = mnu_OneLine.Checked;
            // A single column width is saved, and Setting_Load applies it to both lists.
            Properties.Settings.Default.List_Width_InputWnd = UpperList.Columns[0].Width;

            Properties.Settings.Default.mnu_HTMLremoved_InputWnd = mnu_HTMLtagRemoved.Checked;
            Properties.Settings.Default.mnu_NotSendAdviceMsg_InputWnd = mnu_NotSendAdviceMsg.Checked;

            Properties.Settings.Default.mnu_FixSending_InputWnd = mnu_FixSending.Checked;
            Properties.Settings.Default.mnu_RejectRubiNum_InputWnd = mnu_RejectRubiNum.Checked;
            Properties.Settings.Default.mnu_RejectHarfChar_InputWnd = mnu_RejectHarfChar.Checked;

        }


        /// <summary>
        /// The whole restore runs inside a try with an empty catch, so a failure at any step
        /// silently skips every remaining step. Each stored value is put into its field first, and
        /// the matching handler is then called with a null sender so it is applied and sent on
        /// without a dialog.
        /// </summary>
        public void Setting_Load()
        {
            //コントロール設定
            try
            {
                //リスト系背景文字色
                LowerList.DefaultCellStyle.BackColor = Properties.Settings.Default.LowerList_BackColor_InputWnd;
                LowerList.DefaultCellStyle.ForeColor = Properties.Settings.Default.LowerList_ForeColor_InputWnd;
                UpperList.DefaultCellStyle.BackColor = Properties.Settings.Default.UpperList_BackColor_InputWnd;
                UpperList.DefaultCellStyle.ForeColor = Properties.Settings.Default.UpperList_ForeColor_InputWnd;

                //入力フォーム系色
                i_BackColor_NoEdit = Properties.Settings.Default.BackColor_NoEdit_InputWnd;
                // Called with null so the handler applies i_BackColor_NoEdit without opening a
                // dialog.
                mnu_BackColor_NoEdit_Click(null, null);

                i_BackColor_NoPick = Properties.Settings.Default.BackColor_NoPick_InputWnd;
                mnu_BackColor_NoPick_Click(null, null);

                i_BackColor = Properties.Settings.Default.BackColor_InputWnd;
                mnu_BackDlg_Click(null, null);

                i_ForeColor = Properties.Settings.Default.ForeColor_InputWnd;
                mnu_ForeDlg_Click(null, null);

                //フォーム文字
                i_Font = Properties.Settings.Default.Font_InputWnd;
                mnu_FontDlg_Click(null, null);

                i_Font_LS = Properties.Settings.Default.LowerList_Font_InputWnd;
                mnu_LoListFntDlg_Click(null, null);

                i_Font_US = Properties.Settings.Default.UpperList_Font_InputWnd;
                mnu_UpListFntDlg_Click(null, null);

                //入力要求型機能
                mnu_Ret_Enter.Checked = Properties.Settings.Default.mnu_Ret_Enter_InputWnd;
                mnu_Ret_Kuten.Checked = Properties.Settings.Default.mnu_Ret_Kuten_InputWnd;
                mnu_RubiExt.Checked = Properties.Settings.Default.mnu_RubiExt_InputWnd;
                mnu_Rubi_Kana.Checked = Properties.Settings.Default.mnu_Rubi_Kana_InputWnd;
                mnu_RespeakInputMode.Checked = Properties.Settings.Default.mnu_RespeakInputMode_InputWnd;
                mnu_SendInputName.Checked = Properties.Settings.Default.SendInputName;
                mnu_AdvancedLockEdit.Checked = Properties.Settings.Default.mnu_AdvancedLockEdit_InputWnd;

                mnu_Cursor_Top.Checked = Properties.Settings.Default.mnu_Cursor_Top_InputWnd;
                mnu_Cursor_Flex.Checked = Properties.Settings.Default.mnu_Cursor_Flex_InputWnd;
                mnu_Cursor_Bottom.Checked = Properties.Settings.Default.mnu_Cursor_Bottom_InputWnd;

                mnu_RubiReeditDisable.Checked = Properties.Settings.Default.mnu_RubiReeditDisable_InputWnd;

                mnu_RejectRubiNum.Checked = Properties.Settings.Default.mnu_RejectRubiNum_InputWnd;
                mnu_RejectHarfChar.Checked = Properties.Settings.Default.mnu_RejectHarfChar_InputWnd;

                //カッコセットアップ
                mnu_Kakko0.Checked = true;
                // mnu_Kakko0 is checked first as the default. A stored 1–4 then also checks the
                // matching item, and a stored 0 leaves only the default.
                if (Properties.Settings.Default.Kakko_InputWnd == 1) mnu_Kakko1.Checked = true;
                if (Properties.Settings.Default.Kakko_InputWnd == 2) mnu_Kakko2.Checked = true;
                if (Properties.Settings.Default.Kakko_InputWnd == 3) mnu_Kakko3.Checked = true;
                if (Properties.Settings.Default.Kakko_InputWnd == 4) mnu_Kakko4.Checked = true;

                mnu_RubiKakko0.Checked = true;
                if (Properties.Settings.Default.Rubi_InputWnd == 1) mnu_RubiKakko1.Checked = true;
                if (Properties.Settings.Default.Rubi_InputWnd == 2) mnu_RubiKakko2.Checked = true;

                //表示行数
                EventArgs eve = EventArgs.Empty;
                // The stored count sets MainWindow.InputFwdRevLineCount, checks the matching menu
                // item and runs its click handler. Any value other than 2, 3 or 10 falls back to
                // 5.
                if (Properties.Settings.Default.mnu_ViewLine_InputWnd == 2)
                {
                    MainWindow.InputFwdRevLineCount = 2;
                    mnu_ViewLine2.Checked = true;
                    mnu_ViewLine_Click(mnu_ViewLine2, eve);
                }
                else if (Properties.Settings.Default.mnu_ViewLine_InputWnd == 3)
                {
                    MainWindow.InputFwdRevLineCount = 3;
                    mnu_ViewLine3.Checked = true;
                    mnu_ViewLine_Click(mnu_ViewLine3, eve);
                }
                else if (Properties.Settings.Default.mnu_ViewLine_InputWnd == 10)
                {
                    MainWindow.InputFwdRevLineCount = 10;
                    mnu_ViewLine10.Checked = true;
                    mnu_ViewLine_Click(mnu_ViewLine10, eve );
                }
                else
                {
                    MainWindow.InputFwdRevLineCount = 5;
                    mnu_ViewLine5.Checked = true;
                    mnu_ViewLine_Click(mnu_ViewLine5, eve );
                }

                //取り消し＋挿入カーソルのリセット
                mnu_Edit_Handler(mnu_Edit_Cancel, eve);

                mnu_ShowNearView.Checked = Properties.Settings.Default.mnu_ShowNearView_InputWnd;

                //即時反映フラグ
                if (Properties.Settings.Default.mnu_Fixmode_ALL_InputWnd != mnu_Fixmode_ALL.Checked)
                    mnu_Fixmode_ALL_Click(mnu_Fixmode_ALL, eve);

                mnu_HTMLtagRemoved.Checked = Properties.Settings.Default.mnu_HTMLremoved_InputWnd;
                mnu_NotSendAdviceMsg.Checked = Properties.Settings.Default.mnu_NotSendAdviceMsg_InputWnd;

                // As with the immediate-reflect flag just above, the click handler runs only when
                // the stored value differs from the current check state.
                if (Properties.Settings.Default.mnu_OneLine_InputWnd != mnu_OneLine.Checked)
                    mun_OneLine_Click(mnu_OneLine, eve);

                mnu_FixSending.Checked = Properties.Settings.Default.mnu_FixSending_InputWnd;

                //リストのサイズ
                UpperPanel.Height = Properties.Settings.Default.UpperList_Height_InputWnd;
                LowerPanel.Height = Properties.Settings.Default.LowerList_Height_InputWnd;
                // Once the panel heights are restored, the resize handlers are run with null
                // arguments to re-layout, and then both lists are refreshed.
                UpperPanel_Resize(null, null);
                LowerPanel_Resize(null, null);
                UpddateListAll();


                UpperList.Columns[1].Width = Properties.Settings.Default.List_Width_InputWnd;
                LowerList.Columns[1].Width = Properties.Settings.Default.List_Width_InputWnd;

                // The input box shows the normal background when editing is enabled and the
                // no-edit background otherwise.
                InputText.BackColor = EnableEdit ? i_BackColor : i_BackColor_NoEdit;
            }
            catch
            {
            }
        }

    }
}
