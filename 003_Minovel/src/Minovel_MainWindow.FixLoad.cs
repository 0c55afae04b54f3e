/*
 * Handles "FIX" load requests for two child windows of the main form. WordSenseWnd_FixLoad splits
 * a message's plain text into morphemes and groups consecutive nouns into entries for the word
 * list. InputWnd_FixLoad puts a command's author and text into the input window, places the caret
 * according to the menu options, and sets edit mode from the shared LockedID table. When nobody
 * holds the lock and the message is this user's own input, it starts a timer in CycleCalcTimer and
 * sends a LOCK command through CommandRequest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using TelvaNia;
using static TelvaNia.Minovel_Components;
using UDTalk;

namespace Minovel
{
	public partial class Machan_MainWindow : Form
	{
		public delegate bool ReceiveDataDelegate(RoomTalkClient client, Dictionary<string, object> dictionary);

		private void WordSenseWnd_FixLoad(JsonConverter Command, ViewDataClass vd)
		{
				MorphResult Morph = MakeMecabMorph(cls_Function.Convert_DispayString_NormalText(vd.MsgData, true), false, false, false);
				frm_WordSenseWnd.WordList.Items.Clear();
				bool Found = false;
				string wordsList = "";
				// Runs of consecutive nouns are joined, and the first non-noun flushes the run as
				// one entry. For example, noun A, noun B, then a particle adds "AB".
				for (int i = 0; i <= Morph.MorphList.Count - 1; i++) {
					var wordList = Morph.MorphList[i];
					if (wordList["hinsi"] == "名詞") {
						wordsList += wordList["writtenForm"];
						Found = true;
					} else {
						Found = false;
					}
					// With this option checked, each noun is flushed on its own, so nouns are
					// listed one at a time.
					if (frm_WordSenseWnd.mnu_MiniSentense.Checked) {
						Found = false;
					}
					if (Found == false & wordsList != "") {
						frm_WordSenseWnd.WordList.Items.Add(wordsList);
						wordsList = "";
					}
				}
				// A run that reaches the last morpheme has nothing after it to flush it, so it is
				// added here.
				if (wordsList != "") {
					//bug 末尾が拾えないので追加
					frm_WordSenseWnd.WordList.Items.Add(wordsList);
				}
		}

		private void RespeakCorrect_FixSelect(JsonConverter Command, ViewDataClass vd)
		{
			frm_RespeakCorrect.CursorSelect(vd.MsgID);
		}

		private string TranslateLanguageID()
		{
			return mnu_SelectLCID.Text;
		}

		private FunctionResult InputWnd_FixLoad(JsonConverter cmd, ViewDataClass vd)
		{
			int t_Len;
			FunctionResult RetCode = FunctionResult.NG;
				try {
					// The caret position is saved before the text is replaced, so the Flex option
					// can restore it.
					t_Len = frm_InputWnd.InputText.SelectionStart;
					Dictionary<string, object> Command = (Dictionary<string, object>)cmd.Item;
					InputDataAuthorID = (string)Command["AuthorID"];
					AuthorClass t_auth = cls_DS.DataSearch_Author(MachanData, InputDataAuthorID);
					InputDataAuthorName = t_auth != null ? t_auth.Name : "";
					frm_InputWnd.isReeditMode = true;
					frm_InputWnd.CancelSendText = true;
					frm_InputWnd.InputText.Text = (string)Command["MsgTxt"];
					frm_InputWnd.InputText.SelectionLength = 0;
					// If more than one cursor option is checked, the later check wins.
					if (frm_InputWnd.mnu_Cursor_Top.Checked) {
						frm_InputWnd.InputText.SelectionStart = 0;
					}
					if (frm_InputWnd.mnu_Cursor_Bottom.Checked) {
						frm_InputWnd.InputText.SelectionStart = frm_InputWnd.InputText.Text.Length;
					}
					if (frm_InputWnd.mnu_Cursor_Flex.Checked) {
						frm_InputWnd.InputText.SelectionStart = t_Len;
					}
					if (frm_Playback.TimeUpdate.Enabled && cmd.ContainsKey("X1")) {
						int pos = Convert.ToInt32(Command["X1"]);
						// The modulo keeps the position within 0..Length. For example, with X1=12
						// and a text length of 10, 12 % 11 gives 1.
						frm_InputWnd.InputText.SelectionStart = pos % (frm_InputWnd.InputText.Text.Length + 1);
					}
					//他の人のが入っていて入力が許可される可能性は...ないかと
					if (LockedID.ContainsKey((string)Command["MsgID"]) && LockedID[(string)Command["MsgID"]] == MyUserID) {
						//自分がロック中
						if ((string)Command["Action"] == "FIN" | (string)Command["Action"] == "DIRECT") {
							// This user holds the lock. FIN or DIRECT re-enables editing. Any
							// other action keeps the box disabled while the text is updated from
							// outside.
							cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/1.1(編集許可モードへ） 編集状態:" + (frm_InputWnd.EnableEdit ? "TRUE" : "FALSE"));
							frm_InputWnd.EnableInputEdit(MyInputID != "" && frm_InputWnd.isReeditMode, false, false);
						} else {
							cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/1.2(編集完了待ち。外から文字更新中）Status:" + (string)Command["Action"]);
							frm_InputWnd.DiseableInputEdit(0);
						}
					} else if (LockedID.ContainsKey((string)Command["MsgID"])) {
						// Another user holds the lock, so editing is disabled with mode 1.
						frm_InputWnd.DiseableInputEdit(1);
						cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/1.3(他人がロック中；編集ロックモードへ）");
					} else {
						// A lock is requested only for the message this user is currently
						// inputting.
						if (MyInputID == (string)Command["MsgID"]) {
							ViewDataClass cv_view = cls_DS.DataSearch_View(MachanData, (string)Command["MsgID"], 1, true, false, true);
							// ここで入力者（発言者）の変更のフラグを明示する
							Stopwatch SW = new Stopwatch();
							CycleCalcTimer[(string)Command["MsgID"]] = SW;
							SW.Start();
							JsonConverter Cmd = new JsonConverter();
							Dictionary<string, object> CmdItem = (Dictionary<string, object>)Cmd.Item;
							CmdItem["Method"] = "INPUT";
							CmdItem["Mode"] = "FIX";
							CmdItem["Action"] = "LOCK";
							if (cv_view != null) {
								// The stored view's author is kept when the view exists. Otherwise
								// the sender is recorded as the author.
								CmdItem["AuthorID"] = cv_view?.AuthorID;
							} else {
								CmdItem["AuthorID"] = MyUserID;
							}
							CmdItem["SenderID"] = MyUserID;
							CmdItem["MsgID"] = Command["MsgID"];
							CmdItem["CR"] = cv_view != null && cv_view.CarrigeReturn ? "RETURN" : "";
							CmdItem["MsgTxt"] = cv_view != null ? cv_view.MsgData : (string)Command["MsgTxt"];
							CmdItem["ChainNG"] = "NO";
							CmdItem["Target"] = "INPUTWND";
							// The request carries the stored view's text and line-break flag when
							// available, or else the incoming text.
							CommandRequest(Cmd, 2);
						}
						cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/1.4(誰もロックしてない）");
					}
					//入力ウィンドウの点字表示を更新
					if (frm_InputWnd.mnu_BraillAssist.Checked) {
						// A synthetic Keys.NoName event runs the key handlers only to refresh the
						// braille display.
						KeyEventArgs ee = new KeyEventArgs(Keys.NoName);
						//プログラム内部使用なので、該当しないキーを指定
						frm_InputWnd.InputText_KeyDown(frm_InputWnd, ee);
						frm_InputWnd.InputText_KeyUp(frm_InputWnd, ee);
					}
					RetCode = FunctionResult.OK;
					frm_InputWnd.Activate();
				} catch (Exception ex) {
				}
			// Any exception, such as a missing key or a failed cast, leaves the result as NG.
			return RetCode;
		}
	}
}
