/*
 * Routes keystrokes from the input text box to the window's menu handlers, inserts stored phrases
 * on function keys, and builds the JSON commands that fix, advance, reload, cancel or send braille
 * text for the current input line through MainCommand_Invoke. KeyDown runs first and hands
 * Enter-style actions to bt_TextEnter_Click, which sends a FIN message and then a NEXT or ROLLDOWN
 * message. Shared state lives on MainWindow (MyInputID, InputDataAuthorID, MyUserID) and in
 * EnableEdit, FirstEditMode and the TextUpdate timer. A fresh MyInputID is created with
 * SendUserName before the first edit message is sent, and CancelProc clears it again.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
	public partial class Machan_InputWnd : DockContent
	{
		#region InputText領域のイベント処理
		/// <summary>
		/// Checks run in a fixed order. Navigation and cancel shortcuts come first and work even
		/// when editing is off, then braille assist, then edit shortcuts only while EnableEdit is
		/// true, then function-key phrases. Branches that set Handled without returning let later
		/// checks run too, so one key can trigger more than one handler.
		/// </summary>
		public void InputText_KeyDown(object sender, KeyEventArgs e)
		{
			EventArgs empt = EventArgs.Empty;
			//ショートカットキーの取り出し
			Keys shortCut;
			if (e.KeyData == this.mnu_Edit_Cancel.ShortcutKeys || e.KeyData == Keys.Escape)
			{
				mnu_Edit_Handler(mnu_Edit_Cancel, empt);
				e.Handled = true;
				return;
			}
			else if (e.KeyData == this.mnu_Edit_FixStart.ShortcutKeys)
			{
				mnu_Edit_FixStart_Click(mnu_Edit_FixStart, empt);
				e.Handled = true;
				return;
			}
			else if (e.KeyData == mnu_revInputline.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_revInputline, empt);
				e.Handled = true;
				return;
			}
			else if (e.KeyData == this.mnu_fwdInputline.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_fwdInputline, empt);
				e.Handled = true;
				return;
			}
			else if (e.KeyData == mnu_Edit_CurT.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_Edit_CurT, empt);
				e.Handled = true;
				return;
			}
			else if (e.KeyData == mnu_Edit_CurE.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_Edit_CurE, empt);
				e.Handled = true;
				return;
			}
			// Bare Home and End reuse the handlers bound to mnu_Edit_CurT and mnu_Edit_CurE.
			shortCut = Keys.Home;
			if (e.KeyData == shortCut) {
				mnu_Edit_Handler(mnu_Edit_CurT, empt);
				e.Handled = true;
				return;
			}
			shortCut = Keys.End;
			if (e.KeyData == shortCut) {
				mnu_Edit_Handler(mnu_Edit_CurE, empt);
				e.Handled = true;
				return;
			}
			// Ctrl+End does not return, so the shortcut checks below are still tested for the same
			// key.
			shortCut = Keys.Control | Keys.End;
			if (e.KeyData == shortCut) {
				mun_LastUtterance_Click(mnu_ReloadText, empt);
				e.Handled = true;
			}
			if (e.KeyData == mnu_Go_TopUtterance.ShortcutKeys) {
				mnu_Edit_Handler(mnu_Go_TopUtterance, empt);
				e.Handled = true;
				return;
			} else if (e.KeyData == mnu_LastUtterance.ShortcutKeys) {
				mnu_Edit_Handler(mnu_LastUtterance, empt);
				e.Handled = true;
				return;
			} else if (e.KeyData == mnu_Edit_CurTs.ShortcutKeys) {
				mnu_Edit_Handler(mnu_Edit_CurTs, empt);
				e.Handled = true;
				return;
			} else if (e.KeyData == mnu_Edit_CurEs.ShortcutKeys) {
				mnu_Edit_Handler(mnu_Edit_CurEs, empt);
				e.Handled = true;
				return;
			} else if (e.KeyData == mnu_CursorRollUp.ShortcutKeys) {
				mnu_Edit_Handler(mnu_CursorRollUp, empt);
				e.Handled = true;
				return;
			} else if (e.KeyData == mnu_CursorRollDown.ShortcutKeys) {
				mnu_Edit_Handler(mnu_CursorRollDown, empt);
				e.Handled = true;
				return;
			}
			else if (e.KeyData == mnu_ReloadText.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_ReloadText, empt);
				e.Handled = true;
			}
			if (e.KeyData == mnu_DelUtterance.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_DelUtterance, empt);
				e.Handled = true;
			}
			if (e.KeyData == mnu_NewUtterance.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_NewUtterance, empt);
				e.Handled = true;
			}
			if (e.KeyData == mnu_LastUtterance.ShortcutKeys)
			{
				mun_LastUtterance_Click(mnu_ReloadText, empt);
				e.Handled = true;
			}
			int harf_id;
			// With PCtalker checked, only Up on the first line and Down on the last line are taken
			// over, moving to the previous or next input line. Other arrow presses stay with the
			// text box. Without PCtalker, Up, Down and NoName also select a whole line, and the
			// selection is sent as braille text.
			if (mnu_BraillAssist.Checked)
			{
				if (MainWindow.mnu_VO_PCtalker.Checked)
				{
					if (e.KeyData == Keys.Up && InputText.GetLineFromCharIndex(InputText.SelectionStart) <= 0)
					{
						mnu_Edit_Handler(mnu_revInputline, empt);
						e.Handled = true;
					}
					else if (e.KeyData == Keys.Down && InputText.GetLineFromCharIndex(InputText.SelectionStart) >= InputText.GetLineFromCharIndex(InputText.Text.Length))
					{
						mnu_Edit_Handler(mnu_fwdInputline, empt);
						e.Handled = true;
					}
				}
				else {
					if (e.KeyData == Keys.Up && InputText.GetLineFromCharIndex(InputText.SelectionStart) <= 0)
					{
						mnu_Edit_Handler(mnu_revInputline, empt);
						e.Handled = true;
					}
					else if (e.KeyData == Keys.Down && InputText.GetLineFromCharIndex(InputText.SelectionStart) >= InputText.GetLineFromCharIndex(InputText.Text.Length))
					{
						mnu_Edit_Handler(mnu_fwdInputline, empt);
						e.Handled = true;
					}
					else
					{
						if (e.KeyData == Keys.Up )
						{
							int Mstart = InputText.GetFirstCharIndexFromLine(InputText.GetLineFromCharIndex(InputText.SelectionStart) - 1);
							int Mlength = InputText.GetFirstCharIndexFromLine(InputText.GetLineFromCharIndex(InputText.SelectionStart) ) - Mstart;
							if (Mlength < 0)
							{
								Mlength = 0;
							}
							InputText.Focus();
							InputText.SelectionStart =Mstart;
							InputText.SelectionLength = Mlength;
							e.Handled = true;
						}else if (e.KeyData == Keys.Down){
							int Mstart = InputText.GetFirstCharIndexFromLine(InputText.GetLineFromCharIndex(InputText.SelectionStart) + 1);
							int Mend = InputText.GetFirstCharIndexFromLine(InputText.GetLineFromCharIndex(InputText.SelectionStart) + 2);
							if(Mend == -1)
							{
								Mend = InputText.TextLength;
							}
							int Mlength = Mend - Mstart;
							if(Mlength<0)
							{
								Mlength = 0;
							}
							InputText.Focus();
							InputText.SelectionStart =Mstart;
							InputText.SelectionLength = Mlength;
							e.Handled = true;
						}else if (e.KeyData == Keys.NoName){
							// NoName selects the line the caret is on, with the same end-of-text
							// fallback.
							int Mstart = InputText.GetFirstCharIndexFromLine(InputText.GetLineFromCharIndex(InputText.SelectionStart));
							int Mend = InputText.GetFirstCharIndexFromLine(InputText.GetLineFromCharIndex(InputText.SelectionStart) + 1);
							if(Mend == -1)
							{
								Mend = InputText.TextLength;
							}
							int Mlength = Mend - Mstart;
							if(Mlength<0)
							{
								Mlength = 0;
							}
							InputText.Focus();
							InputText.SelectionStart =Mstart;
							InputText.SelectionLength = Mlength;
							e.Handled = true;
						}
						// Handled may also already be true from an earlier shortcut branch that
						// did not return, and then the current selection is sent as well. CR is
						// empty in return-enter mode and "RETURN" otherwise.
						if (e.Handled) {
							//ブレイル制御コード
							TelvaNia.JsonConverter json = new TelvaNia.JsonConverter();
							json.Item["Method"] = "INPUT";
							json.Item["AuthorID"] = MainWindow.InputDataAuthorID;
							json.Item["SenderID"] = MainWindow.MyUserID;
							json.Item["Action"] = "SET";
							json.Item["Mode"] = "BRAILLE";
							json.Item["MsgID"] = MainWindow.MyInputID;
							json.Item["MsgTxt"] = InputText.SelectedText;
							json.Item["CR"] = mnu_Ret_Enter.Checked ? "" : "RETURN";
							json.Item["X1"] = 0;
							json.Item["X2"] = 0;
							MainCommand_Invoke(json);
							return;
						}
					}
				}
			}
			//編集モードでなければ、エディット制御系はなし
			if (!this.EnableEdit)
			{
				return;
			}
			// On a modified box, any key other than a bare F1 gets an input ID ready. If none
			// exists, SendUserName runs and a new GUID becomes MyInputID. If no author is set,
			// this user is recorded as author.
			if (InputText.Modified && MainWindow != null)
			{
				if (e.KeyData != Keys.F1 || e.KeyData != Keys.F1 || e.Shift || e.Control)
				{
					if (MainWindow.MyInputID == "")
					{
						SendUserName();
						MainWindow.MyInputID = System.Guid.NewGuid().ToString();
					}
					if (MainWindow.InputDataAuthorID == "")
					{
						MainWindow.InputDataAuthorID = MainWindow.MyUserID;
						MainWindow.InputDataAuthorName = MainWindow.MyScreenName;
					}
				}
			}
			// Kakko, Rubi, Ret_Insert, Del and ChangeTalkerMark do not return, so the function-key
			// block below still sees the key, with Handled already true.
			if (e.KeyData == mnu_Edit_SelAll.ShortcutKeys) {
				mnu_Edit_Handler(mnu_Edit_SelAll, empt);
				e.Handled = true;
				return;
			}
			else if (e.KeyData == this.mnu_Edit_Cut.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_Edit_Cut, empt);
				e.Handled = true;
				return;
			}
			else if (e.KeyData == mnu_Edit_Copy.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_Edit_Copy, empt);
				e.Handled = true;
				return;
			}
			else if (e.KeyData == mnu_Kakko.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_Kakko, empt);
				e.Handled = true;

			}
			if (e.KeyData == mnu_Rubi.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_Rubi, empt);
				e.Handled = true;
			}
			if (e.KeyData == mnu_Edit_Undo.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_Edit_Undo, empt);
				e.Handled = true;
				return;
			}
			else if (e.KeyData == this.mnu_Ret_Insert.ShortcutKeys)
			{
				bt_TextEnter_Click(mnu_Ret_Insert, empt);
				e.Handled = true;
			}
			if (e.KeyData == mnu_Edit_Del.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_Edit_Del, empt);
				e.Handled = true;
			}
			if (e.KeyData == this.mnu_ChangeTalkerMark.ShortcutKeys)
			{
				mnu_Edit_Handler(mnu_ChangeTalkerMark, empt);
				e.Handled = true;
			}

			//↓ファンクションキーによる有声音入力
			harf_id = 0;
			if (e.Shift)
			{
				harf_id = 1;
			}
			if (e.Control)
			{
				harf_id = 2;
			}
			// Phrase keys act only when a WordList exists and no earlier branch has claimed the
			// key.
			if (WordList != null & !e.Handled)
			{
				if (e.KeyData == Keys.F1 & harf_id == 0)
				{
					if (e.Shift)
					{
						mnu_Edit_Handler(mnu_Rubi, empt);
					}
					else if (e.Control)
					{
						mnu_Edit_Handler(mnu_Kakko, empt);
					}
					else
					{
						// A plain F1 sends the current line through RollWnd, marshalled onto that
						// window's thread with Invoke.
						this.RollWnd.Invoke(new MethodInvoker(() =>
						{
							RollWnd.mnu_SendLine_Click(sender, e);
							e.Handled = true;
						}));
					}
				}
				// F2 to F12 are compared by KeyCode, so modified presses also match, and harf_id
				// chooses the variant. Example: Shift+F3 replaces the selection with
				// GetKeyString(3, 1).
				if (e.KeyCode == Keys.F2)
				{
					InputText.SelectedText = WordList.GetKeyString(2, harf_id);
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.F3)
				{
					InputText.SelectedText = WordList.GetKeyString(3, harf_id);
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.F4)
				{
					InputText.SelectedText = WordList.GetKeyString(4, harf_id);
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.F5)
				{
					InputText.SelectedText = WordList.GetKeyString(5, harf_id);
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.F6)
				{
					InputText.SelectedText = WordList.GetKeyString(6, harf_id);
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.F7)
				{
					InputText.SelectedText = WordList.GetKeyString(7, harf_id);
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.F8)
				{
					InputText.SelectedText = WordList.GetKeyString(8, harf_id);
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.F9)
				{

					// Plain F9 starts fixing the line; only modified F9 inserts the stored phrase.
					if (e.Shift || e.Control)
					{
						InputText.SelectedText = WordList.GetKeyString(9, harf_id);
						e.Handled = true;
					}
					else
					{
						mnu_Edit_FixStart_Click(mnu_Edit_FixStart, empt);
					}
				}
				else if (e.KeyCode == Keys.F10 && e.Alt)
				{
					InputText.SelectedText = WordList.GetKeyString(10, harf_id);
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.F11)
				{
					InputText.SelectedText = WordList.GetKeyString(11, harf_id);
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.F12)
				{
					InputText.SelectedText = WordList.GetKeyString(12, harf_id);
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Sends focus straight back to the text box whenever the button receives it.
		/// </summary>
		private void bt_TextEnter_Enter(object sender, EventArgs e)
		{
			InputText.Focus();
		}

		/// <summary>
		/// Finishes the current input line. The sender picks the path: mnu_ReloadText only sends
		/// RELOAD, mnu_Ret_Insert prepends a line break and then acts as the button, and only the
		/// button adds the follow-up NEXT or ROLLDOWN message.
		/// </summary>
		public void bt_TextEnter_Click(object sender, EventArgs e)
		{
			TelvaNia.JsonConverter json = new TelvaNia.JsonConverter();
			if (sender == mnu_ReloadText)
			{
				json.Clear();
				json.Item["Method"] = "INPUT";
				json.Item["Mode"] = "FIX";
				json.Item["Action"] = "RELOAD";
				json.Item["Target"] = "INPUTWND";
				json.Item["AuthorID"] = MainWindow.InputDataAuthorID;
				json.Item["SenderID"] = MainWindow.MyUserID;
				json.Item["MsgID"] = MainWindow.MyInputID;
				this.MainCommand_Invoke(json);
				return;
			}
			else if (MainWindow.MyInputID == "")
			{
				// With no input ID, the click is dropped unless the box is empty in return-enter
				// mode and the click came from the button, or return-enter is off and the sender
				// is the button. In respeak mode, holding Shift also lets it through.
				if (!(mnu_Ret_Enter.Checked && InputText.Text == "" & sender == bt_TextEnter))
				{
					if (mnu_Ret_Enter.Checked || sender != bt_TextEnter)
					{
						if (mnu_RespeakInputMode.Checked)
						{
							if ((System.Windows.Forms.Control.ModifierKeys & Keys.Shift) != Keys.Shift)
							{
								return;
							}
						}
						else
						{
							return;
						}
					}
				}
			}
			// The ID and author are filled in here when missing, so the FIN message below always
			// carries them.
			if (MainWindow.MyInputID == "")
			{
				SendUserName();
				MainWindow.MyInputID = System.Guid.NewGuid().ToString();
			}
			if (MainWindow.InputDataAuthorID == "")
			{
				MainWindow.InputDataAuthorID = MainWindow.MyUserID;
				MainWindow.InputDataAuthorName = MainWindow.MyScreenName;
			}
			if (EnableEdit)
			{
				if (sender == mnu_Ret_Insert)
				{
					InputText.Text = "\r\n" + InputText.Text;
					sender = bt_TextEnter;
				}
			}
			// If mnuEdit_Kutenで文末改行作成処理
			String targetText = InputText.Text;
			// Adds CRLF after sentence-ending punctuation unless another closing mark or a line
			// break follows. A closing bracket right after takes the break instead. Example:
			// "はい。そう" becomes "はい。\r\nそう" and "「はい。」次" becomes "「はい。」\r\n次". The second pattern
			// also accepts half-width ! and ?.
			if (mnu_Ret_Kuten.Checked)
			{
				if (mnu_RejectHarfChar.Checked)
				{
					targetText = Regex.Replace(targetText, @"([。！？](?![。」\)\）！？\r\n]))|([。！？][」\)\）](?![\r\n]))", "$&\r\n", RegexOptions.Multiline);
				}
				else
				{
					targetText = Regex.Replace(targetText, @"([。\!\?！？](?![。」\)\）\!\?！？\r\n]))|([。\!\?！？][」\)\）](?![\r\n]))", "$&\r\n", RegexOptions.Multiline);
				}
				InputText.Text = targetText;
			}

            // Captured before sending, so the follow-up below can tell whether MainCommand_Invoke
            // cleared MyInputID in the meantime.
            string targetSenderID = MainWindow.MyInputID;
            
            TextUpdate.Enabled = false; //前に出力された分が更新される前にさらに重くなるのを抑止する
            if (EnableEdit)
            {
                
                // FIN is not sent in FirstEditMode. In return-enter mode, an empty box sends a
                // single CRLF as MsgTxt with an empty CR.
                if (!this.FirstEditMode)
                {
                    json.Item["Method"] = "INPUT";
                    json.Item["Mode"] = "DATA";
                    json.Item["Action"] = "FIN";
                    json.Item["Target"] = "INPUTWND";
                    json.Item["SenderID"] = MainWindow.MyUserID;
                    json.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                    json.Item["MsgID"] = MainWindow.MyInputID;
                    json.Item["Modified"] = InputText.Modified;
                    if (EnableEdit)
                    {
                        json.Item["UnlockRequest"] = true;
                    }
                    if (mnu_Ret_Enter.Checked && InputText.Text == "")
                    {
                        json.Item["MsgTxt"] = "\r\n";
                        json.Item["CR"] = "";
                    }
                    else
                    {
                        json.Item["MsgTxt"] = targetText;
                        json.Item["CR"] = mnu_Ret_Enter.Checked ? "" : "RETURN";
                    }
                
                    MainCommand_Invoke(json);
                }
            }
            InputText.Focus();
            // The follow-up message goes only to the captured ID, whether or not it is still
            // current. Respeak mode sends FIX/ROLLDOWN and the normal mode sends DATA/NEXT. The
            // json is cleared first so FIN fields do not carry over.
            if (sender == bt_TextEnter)
            {
                TextUpdate.Enabled = false; //前に出力された文のバインダ更新が終るより先にさらに重くなるのに対処

                if (mnu_RespeakInputMode.Checked)
				{
					if (targetSenderID == MainWindow.MyInputID || (MainWindow.MyInputID == "" && (targetSenderID != "")))
					{
						json.Clear();
						json.Item["Method"] = "INPUT";
						json.Item["Mode"] = "FIX";
						json.Item["Action"] = "ROLLDOWN";
						json.Item["Target"] = "INPUTWND";
						json.Item["Modified"] = InputText.Modified;
						json.Item["AuthorID"] = MainWindow.InputDataAuthorID;
						json.Item["SenderID"] = MainWindow.MyUserID;
						json.Item["MsgID"] = targetSenderID;
						json.Item["NextAction"] = "ENTER";

						MainCommand_Invoke(json);
					}
				}
				if (mnu_RespeakInputMode.Checked == false)
				{
					if (targetSenderID == MainWindow.MyInputID || (MainWindow.MyInputID == "" && (targetSenderID != "")))
					{
						json.Clear();
						json.Item["Method"] = "INPUT";
						json.Item["Mode"] = "DATA";
						json.Item["Action"] = "NEXT";
						json.Item["Target"] = "INPUTWND";
						json.Item["Modified"] = InputText.Modified;
						json.Item["AuthorID"] = MainWindow.InputDataAuthorID;
						json.Item["SenderID"] = MainWindow.MyUserID;
						json.Item["MsgID"] = targetSenderID;
						json.Item["NextAction"] = "ENTER";
						MainCommand_Invoke(json);
					}
				}
            }
        }
		/// <summary>
		/// Gives the five mnu_Kakko items radio behaviour: the clicked item is checked and every
		/// other item in the array is unchecked. The sender must be a ToolStripMenuItem or the cast
		/// throws.
		/// </summary>
		private void mnu_Kakko0_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem[] menuItems = new ToolStripMenuItem[] { this.mnu_Kakko0, this.mnu_Kakko1, this.mnu_Kakko2, this.mnu_Kakko3, this.mnu_Kakko4 };
			foreach (var menuItem in menuItems)
			{
				if ((menuItem == (ToolStripMenuItem)sender))
				{
					menuItem.Checked = true;
					continue;
				}
				else
				{
					menuItem.Checked = false;
				}
			}
		}
		/// <summary>
		/// Gives the four mnu_RubiKakko items the same one-checked radio behaviour.
		/// </summary>
		private void mnu_RubiKakko0_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem[] menuItems = new ToolStripMenuItem[] { this.mnu_RubiKakko0, this.mnu_RubiKakko1, this.mnu_RubiKakko2, this.mnu_RubiKakko3 };
			foreach (var menuItem in menuItems) {
				if ((menuItem == (ToolStripMenuItem)sender))
				{
					menuItem.Checked = true;
					continue;
				}
				else {
					menuItem.Checked = false;
				}
			}
		}

		//IMEData表示用オブジェクト（共通化するとフォーカスで判定できなくなってしまうので異なる機能としてめんどくさくても作る必要がある）
		class ImeData
		{
			/// <summary>
			/// Holds the latest IME composition in several forms. Each composition handler below
			/// clears ImeInputNow.
			/// </summary>
			public string ImeInputNow;
			public string ImeInputHira;
			public string ImeInputKata;
			public string ImeInputKanji;
		}

		/// <summary>
		/// Stores the composition string twice, once converted with Han2Zen and once with
		/// Han2ZenHira.
		/// </summary>
		private void InputText_ImeCompositedKata(object sender, TelvaNia.Minovel_Components.IMMTextBox.ImeCompositionEventArgs e)
		{
			StoreImeText.ImeInputKata = TelvaNia.Minovel_Components.Han2Zen(e.ToString());
			StoreImeText.ImeInputHira = TelvaNia.Minovel_Components.Han2ZenHira(e.ToString());
			StoreImeText.ImeInputNow = "";
		}
		/// <summary>
		/// Stores the composition string unconverted as ImeInputKanji.
		/// </summary>
		private void InputText_ImeCompositedHira(object sender, TelvaNia.Minovel_Components.IMMTextBox.ImeCompositionEventArgs e)
		{
			StoreImeText.ImeInputKanji = e.ToString();
			StoreImeText.ImeInputNow = "";
		}

		public void InputText_KeyUp(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Does nothing unless an input ID exists. InputFixed chooses between a FIN and a CANCEL or
		/// DEL message.
		/// </summary>
		public void CancelProc(bool InputFixed)
		{
            TextUpdate.Enabled = false; //イベント大洪水を防ぐ
            if (MainWindow.MyInputID != "")
            {
                TelvaNia.JsonConverter json = new TelvaNia.JsonConverter();
                json.Item["Method"] = "INPUT";
                json.Item["Mode"] = "DATA";
                json.Item["Target"] = "INPUTWND";
                json.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                json.Item["SenderID"] = MainWindow.MyUserID;
                json.Item["MsgID"] = MainWindow.MyInputID;
                json.Item["MsgTxt"] = InputText.Text;
                json.Item["CR"] = mnu_Ret_Enter.Checked ? "" : "RETURN";
                if (EnableEdit)
                {
                    if (isReeditMode || MainWindow.MyInputID != "")
                    {

						// FIN is sent when re-editing with InputFixed, or for a new line with
						// InputFixed and some text. Otherwise re-editing sends CANCEL and a new
						// line sends DEL, with the text kept in UndoTextMemory.
						if ((isReeditMode && InputFixed) || (!isReeditMode && InputFixed && InputText.Text.Length > 0))
						{
							json.Item["Action"] = "FIN";
							json.Item["Modified"] = InputText.Modified;
							json.Item["NextAction"] = "ENTER";
							json.Item["UnlockRequest"] = true;
							this.UndoTextMemory = "";
						}
						else
						{	//元テキストを保持すれば、アンドゥが効く。
							json.Item["Action"] = isReeditMode ? "CANCEL" : "DEL";
							json.Item["Modified"] = false;
							json.Item["UnlockRequest"] = true;
							json.Item["NextAction"] = "ENTER";
							this.UndoTextMemory = InputText.Text;
						}
						this.EnableEdit = false;
                        MainWindow.MyInputID = "";
                        MainCommand_Invoke(json); //EnableEdit = falseしてから送出すること。
                        InputText.Focus();
                    }
                    // The same json object is sent again with only Action changed to NEXT, so it
                    // keeps the MsgID and text captured before MyInputID was cleared.
                    json.Item["Action"] = "NEXT";
                    MainCommand_Invoke(json);
                }
                else
                {
                    // With editing off, only NEXT is sent and the undo text is dropped.
                    json.Item["Action"] = "NEXT";
                    MainCommand_Invoke(json);
                    this.UndoTextMemory = "";
                }
            }
		}
		#endregion
	}
}
