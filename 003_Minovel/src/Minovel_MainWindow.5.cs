using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using TelvaNia;
using TelvaNia.Minovel_Components;
using UDTalk;

namespace Minovel
{
	public partial class Minovel_MainWindow : Form
	{
		public delegate bool ReceiveDataDelegate(RoomTalkClient client, Dictionary<string, object> dictionary);

		private sealed partial class bv
		{
			internal void nz()
			{
				MorphResult Morph = nw.lo.MakeMecabMorph(nw.lo.cls_Function.Convert_DispayString_NormalText(vd.MsgData, true), false, false, false);
				nw.lo.frm_WordSenseWnd.WordList.Items.Clear();
				bool Found = false;
				string wordsList = "";
				// Runs of consecutive nouns are joined into one entry, and any non-noun ends a
				// run. With MiniSentense checked, each noun is listed on its own.
				for (int i = 0; i <= Morph.MorphList.Count - 1; i++) {
					var wordList = Morph.MorphList[i];
					if (wordList["hinsi"] == "名詞") {
						wordsList += wordList["writtenForm"];
						Found = true;
					} else {
						Found = false;
					}
					if (nw.lo.frm_WordSenseWnd.mnu_MiniSentense.Checked) {
						Found = false;
					}
					if (Found == false & wordsList != "") {
						nw.lo.frm_WordSenseWnd.WordList.Items.Add(wordsList);
						wordsList = "";
					}
				}
				if (wordsList != "") {
					//bug 末尾が拾えないので追加
					nw.lo.frm_WordSenseWnd.WordList.Items.Add(wordsList);
				}
			}
		}

		private sealed class ReSpeakCorrectSelector
		{
			public ViewDataClass vd;
			public bp Parent;

			internal void SelectCursor()
			{
				Parent.lo.frm_RespeakCorrect.CursorSelect(vd.MsgID);
			}
		}

		private sealed class LangIDReader
		{
			public string xLangID;
			public bp Parent;

			internal void ReadLangID()
			{
				xLangID = Parent.lo.mnu_SelectLCID.Text;
			}
		}

		private sealed class InputTextLoader
		{
			public int t_Len;
			public bp Parent;

			internal void LoadInputText()
			{
				try {
					// The caret is read before the text is replaced so that Flex mode can restore
					// it afterwards.
					t_Len = Parent.lo.frm_InputWnd.InputText.SelectionStart;
					Dictionary<string, object> Command = (Dictionary<string, object>)Parent.Command.Item;
					Parent.lo.InputDataAuthorID = (string)Command["AuthorID"];
					AuthorClass t_auth = Parent.lo.cls_DS.DataSearch_Author(Parent.lo.MinovelData, Parent.lo.InputDataAuthorID);
					Parent.lo.InputDataAuthorName = t_auth != null ? t_auth.Name : "";
					Parent.lo.frm_InputWnd.isReeditMode = true;
					Parent.lo.frm_InputWnd.CancelSendText = true;
					Parent.lo.frm_InputWnd.InputText.Text = (string)Command["MsgTxt"];
					Parent.lo.frm_InputWnd.InputText.SelectionLength = 0;
					if (Parent.lo.frm_InputWnd.mnu_Cursor_Top.Checked) {
						Parent.lo.frm_InputWnd.InputText.SelectionStart = 0;
					}
					if (Parent.lo.frm_InputWnd.mnu_Cursor_Bottom.Checked) {
						Parent.lo.frm_InputWnd.InputText.SelectionStart = Parent.lo.frm_InputWnd.InputText.Text.Length;
					}
					// These checks run in order, so Flex overrides Bottom and Bottom overrides
					// Top.
					if (Parent.lo.frm_InputWnd.mnu_Cursor_Flex.Checked) {
						Parent.lo.frm_InputWnd.InputText.SelectionStart = t_Len;
					}
					if (Parent.lo.frm_Playback.TimeUpdate.Enabled && Parent.Command.ContainsKey("X1")) {
						int pos = Convert.ToInt32(Command["X1"]);
						// Wraps X1 into 0..Length; for example, with 10 characters, X1 = 25 puts
						// the caret at 3. While the playback timer runs, this overrides the cursor
						// menu choice.
						Parent.lo.frm_InputWnd.InputText.SelectionStart = pos % (Parent.lo.frm_InputWnd.InputText.Text.Length + 1);
					}
					//他の人のが入っていて入力が許可される可能性は...ないかと
					if (Parent.lo.LockedID.ContainsKey((string)Command["MsgID"]) && Parent.lo.LockedID[(string)Command["MsgID"]] == Parent.lo.MyUserID) {
						//自分がロック中
						if ((string)Command["Action"] == "FIN" | (string)Command["Action"] == "DIRECT") {
							Parent.lo.cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/1.1(編集許可モードへ） 編集状態:" + (Parent.lo.frm_InputWnd.EnableEdit ? "TRUE" : "FALSE"));
							// Own lock with FIN or DIRECT: editing is enabled only when MyInputID
							// is non-empty and re-edit mode is on.
							Parent.lo.frm_InputWnd.EnableInputEdit(Parent.lo.MyInputID != "" && Parent.lo.frm_InputWnd.isReeditMode, false, false);
						} else {
							Parent.lo.cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/1.2(編集完了待ち。外から文字更新中）Status:" + (string)Command["Action"]);
							Parent.lo.frm_InputWnd.DiseableInputEdit(0);
						}
					} else if (Parent.lo.LockedID.ContainsKey((string)Command["MsgID"])) {
						// Another user holds the lock, so editing is disabled with code 1, versus
						// 0 for our own unfinished lock.
						Parent.lo.frm_InputWnd.DiseableInputEdit(1);
						Parent.lo.cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/1.3(他人がロック中；編集ロックモードへ）");
					} else {
						// Unlocked and this is our own current input: a per-message stopwatch is
						// started and a LOCK command is sent.
						if (Parent.lo.MyInputID == (string)Command["MsgID"]) {
							ViewDataClass cv_view = Parent.lo.cls_DS.DataSearch_View(Parent.lo.MinovelData, (string)Command["MsgID"], 1, true, false, true);
							// ここで入力者（発言者）の変更のフラグを明示する
							Stopwatch SW = new Stopwatch();
							Parent.lo.CycleCalcTimer[(string)Command["MsgID"]] = SW;
							SW.Start();
							JsonConverter Cmd = new JsonConverter();
							Dictionary<string, object> CmdItem = (Dictionary<string, object>)Cmd.Item;
							CmdItem["Method"] = "INPUT";
							CmdItem["Mode"] = "FIX";
							CmdItem["Action"] = "LOCK";
							if (cv_view != null) {
								// Keeps the stored message's author; our own ID is used only when
								// the message is not found.
								CmdItem["AuthorID"] = cv_view?.AuthorID;
							} else {
								CmdItem["AuthorID"] = Parent.lo.MyUserID;
							}
							CmdItem["SenderID"] = Parent.lo.MyUserID;
							CmdItem["MsgID"] = Command["MsgID"];
							CmdItem["CR"] = cv_view.CarrigeReturn ? "RETURN" : "";
							CmdItem["MsgTxt"] = cv_view.MsgData;
							CmdItem["ChainNG"] = "NO";
							CmdItem["Target"] = "INPUTWND";
							Parent.lo.CommandRequest(Cmd, 2);
						}
						Parent.lo.cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/1.4(誰もロックしてない）");
					}
					//入力ウィンドウの点字表示を更新
					if (Parent.lo.frm_InputWnd.mnu_BraillAssist.Checked) {
						// Keys.NoName is fed through the KeyDown and KeyUp handlers only to
						// refresh the braille display.
						KeyEventArgs ee = new KeyEventArgs(Keys.NoName);
						//プログラム内部使用なので、該当しないキーを指定
						Parent.lo.frm_InputWnd.InputText_KeyDown(Parent.lo.frm_InputWnd, ee);
						Parent.lo.frm_InputWnd.InputText_KeyUp(Parent.lo.frm_InputWnd, ee);
					}
					// Reached only if nothing above threw.
					Parent.RetCode = FunctionResult.OK;
					Parent.lo.frm_InputWnd.Activate();
				} catch (Exception ex) {
				}
			}
		}
	}
}
