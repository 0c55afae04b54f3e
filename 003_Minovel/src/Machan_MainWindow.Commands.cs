/*
 * Receives every JSON command the main window handles, logs it, and dispatches it by its "Method"
 * field to a handler that updates local windows, the shared message store (MachanData) and the
 * lock table (LockedID). Most handlers then pass the command to CommandChain or InputCommandChain,
 * which forward it to every checked communication transport and, for input traffic, to the
 * one-line, speech, braille and IRC outputs. Handlers often build new commands and feed them back
 * through CommandRequest synchronously, so one incoming command can set off a chain of lock,
 * unlock, display and preview requests. Per-message stopwatches in CycleCalcTimer start when a
 * request goes out and stop when its lock reply returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelvaNia;
using static TelvaNia.Minovel_Components;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
	public partial class Machan_MainWindow
	{
		/// <summary>
		/// Single entry point for commands. Returns FunctionResult.NG unless the chosen handler
		/// sets OK, and also NG when shutdown has been requested. Exceptions from handlers are
		/// logged with the command text and never rethrown, so the caller only sees the result
		/// value. Handlers call this method again for follow-up commands, so it must stay
		/// re-entrant; the Priority argument is passed by those callers (0 or 2) and defaults to 1.
		/// </summary>
		public FunctionResult CommandRequest(JsonConverter Command, int Priority = 1) {
			if(ProgramTerminateRequest) {
				return FunctionResult.NG;
			}
			// Starts as NG; each handler that succeeds overwrites it through its ref parameter, so
			// a Method with no handler or a handler that returns early yields NG.
			FunctionResult ReturnValue = FunctionResult.NG;
			string LogText = "";

			/* 保存が許可されていない場合はログに本文を残さない */
			if((frm_Caption != null && !frm_Caption.AllowDataSave) || (cls_UDtalk != null && !cls_UDtalk.AllowSave)) {
				// The masking is done on a separate JsonConverter built from the command's text,
				// so the masked fields change only in that copy and the Command passed on to
				// handlers keeps its real text.
				JsonConverter maskCommand = new JsonConverter();
				maskCommand.Text = Command.Text;
				maskCommand.DivideTransact_Message();
				Dictionary<string, object> maskItem = (Dictionary<string, object>)maskCommand.Item;
				maskItem["Morpheme"] = "{}";
				// Every text field is replaced by "**" and the morpheme data by an empty JSON
				// object, so the log keeps the command's shape and IDs but none of its content.
				maskItem["MsgTxt"] = "**";
				maskItem["MsgTxt_Ex"] = "**";
				maskItem["MsgTxt_Next"] = "**";
				LogText = maskCommand.ToString();
			}
			else {
				LogText = Command.ToString();
			}
			// Only logs; processing continues even when the two user ID fields disagree or the ID
			// is empty.
			if(MyUserIDd != MyUserID) {
				cls_Function.LogRecoder("CommandRequest", "FATAL", "ユーザーIDが差し替わってしまった", MyUserID, null);
			}
			if(MyUserID == "") {
				cls_Function.LogRecoder("CommandRequest", "FATAL", "ユーザーIDが未定義", MyUserID, null);
			}
			// Shifting right by 20 turns bytes into whole mebibytes, e.g. 52,428,800 bytes >> 20 =
			// 50, shown as "メモリ使用50MB".
			MemStatus.Text = "メモリ使用" + (GC.GetTotalMemory(false) >> 20) + "MB";

			try {
				// While the playback window is recording, every incoming command is appended to
				// the recording with its elapsed time measured from a fixed reference date; a
				// failure here is logged in its own try block so the command is still processed.
				if(frm_Playback != null && frm_Playback.NowRecording) {
					TimeSpan elapsed = DateTime.Now - DateTime.Parse("1968/6/7");
					PlayBack_DataAdd(Command, elapsed, false, false);
				}
			}
			catch(Exception e) {
				cls_Function.LogRecoder("CommandRequest", "ERROR", "ログ処理中にエラー返答 ; " + e.Message, LogText, e);
			}

			try {
				Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
				// Heartbeats are frequent, so they are kept out of the debug log.
				if((string)Item["Method"] != "HEARTBEAT") {
					cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", LogText, null);
				}
				switch((string)Item["Method"]) {
				case "SHOWWND":
					ShowWindow_Function(Command, ref ReturnValue);
					break;
				case "RUBIDIC":
					OpenMecabFixWindow(Command);
					break;
				case "PREVIEW":
					LoadPreview_ToDisplay(Command);
					break;
				case "ROLLWND":
					// A CONFIG roll-window command breaks out before CommandChain, so font and
					// colour changes stay local; FILE and MONITOR commands fall through to
					// forwarding.
					if((string)Item["Mode"] == "CONFIG") {
						RollWindowConfigChange(Command, ref ReturnValue);
						break;
					}
					if((string)Item["Mode"] == "FILE") {
						RollWindowOpenWithFile(Command);
					}
					if((string)Item["Mode"] == "MONITOR") {
						RoolWindowControlMonitor(Command);
					}
					CommandChain(Command, LogText, ref ReturnValue);
					break;
				case "CAPTIONWND":
					CaptionWindowOpenWithFile(Command);
					break;
				case "MESSAGEWND":
					MessageWindowConfigChange(Command, ref ReturnValue);
					break;
				case "PARTNERWND":
					PartnerWindowConfigChange(Command, ref ReturnValue);
					break;
				case "WORDLISTWND":
					WordListWindowConfigChange(Command, ref ReturnValue);
					break;
				// INPUT commands: CONFIG and FIX handlers do their own forwarding and break here;
				// every other mode ends in InputCommandChain below.
				case "INPUT":
					if((string)Item["Mode"] == "CONFIG") {
						InputConfigChange(Command, LogText, ref ReturnValue);
						break;
					}
					if((string)Item["Mode"] == "FIX") {
						input_fix_request(Command, LogText, ref ReturnValue);
						break;
					}
					// LOCK is handled locally only when the window is not in view mode, not
					// view-only and editing is allowed; otherwise the else-if chain finds no match
					// and the lock command is still forwarded by InputCommandChain.
					if((string)Item["Mode"] == "LOCK" && !mnu_ViewMode.Checked && !ViewOnlyMode && !EditNotAllowCh) {
						input_lock_request(Command);
					}
					else if((string)Item["Mode"] == "VOICETEXT") {
						input_voicetext_request(Command, ref ReturnValue);
					}
					else if((string)Item["Mode"] == "DATA") {
						// input_data_request may return a different JsonConverter (after ruby
						// processing), so Command is reassigned and the forwarded command is the
						// processed one.
						Command = input_data_request(Command, ref ReturnValue);
					}
					else if((string)Item["Mode"] == "PARTNER") {
						// Copies the reference into a local so the delegate captures that fixed
						// value instead of the Command parameter, which other branches reassign;
						// Invoke runs it on the input window's thread and waits for it.
						JsonConverter partnerCommand = Command;
						frm_InputWnd.Invoke(new Action(delegate() {
							InputWnd_PartnerUpdate(partnerCommand);
						}));
					}
					InputCommandChain(Command, LogText, ref ReturnValue);
					break;
				case "HANDWRITE":
					// Every HANDWRITE command starts as not finalized; only the SEND action in
					// handwrite_draw_request sets it back to true.
					Item["AlreadyFinalized"] = false;
					// Only the START action of a FIX loads a picture into the drawing window;
					// other FIX actions are just forwarded.
					if((string)Item["Mode"] == "FIX" && (string)Item["Action"] == "START") {
						handwrite_fix_request(Command);
					}
					if((string)Item["Mode"] == "LOCK") {
						handwrite_sendlock_request(Command, ref ReturnValue);
					}
					if((string)Item["Mode"] == "DRAW") {
						handwrite_draw_request(Command, LogText, ref ReturnValue);
					}
					CommandChain(Command, LogText, ref ReturnValue);
					break;
				case "REGIST":
					register_user(Command);
					CommandChain(Command, LogText, ref ReturnValue);
					break;
				case "VOICECONTRLWND":
					voicectrl_control(Command, ref ReturnValue);
					break;
				case "ALERT":
					alert_config_change(Command, LogText, ref ReturnValue);
					break;
				case "VOICE":
					// voice_recognition_update may set ChainNG to "YES", which stops CommandChain
					// from passing STATUS updates to the transports.
					voice_recognition_update(Command);
					CommandChain(Command, LogText, ref ReturnValue);
					break;
				case "ASSIST":
					UpdateTargetAssistMode(Command);
					break;
				case "CAPTION":
					CaptionControl(Command);
					CommandChain(Command, LogText, ref ReturnValue);
					break;
				case "_COMM_TRANSPORT":
					CommandChain(Command, LogText, ref ReturnValue);
					break;
				case "NETWORK":
					NetworkConfigChange(Command);
					break;
				case "CONFIG":
					LoadMachanConfigAll(Command);
					break;
				case "HEARTBEAT":
					// The heartbeat refreshes the sender's name in the store before it is
					// forwarded like any other chained command.
					request_updtate_user(Command, LogText);
					CommandChain(Command, LogText, ref ReturnValue);
					break;
				case "DISPLAY":
					UpdateDisplay(Command);
					CommandChain(Command, LogText, ref ReturnValue);
					break;
				case "POPUP":
					open_popup(Command, ref ReturnValue);
					break;
				case "LOG":
					verbose_log_receiver(Command, ref ReturnValue);
					break;
				case "END_APPLICATION":
					end_application(Command);
					break;
				default:
					// Unknown methods are logged and leave the result at NG.
					cls_Function.LogRecoder("CommandRequest", "WARN", "処理できないコマンド", LogText, null);
					break;
				}
			}
			catch(Exception e) {
				// Any exception in a handler, e.g. a missing "Mode" key making the dictionary
				// lookup throw, lands here with its stack trace; later handlers in the same case
				// are skipped.
				cls_Function.LogRecoder("CommandRequest", "ERROR", "コマンド処理中にエラー返答 ; " + e.Message + e.StackTrace, LogText, e);
			}
			return ReturnValue;
		}

		/* 各通信手段へのコマンド転送 */
		private void CommandChain(JsonConverter Command, string LogText, ref FunctionResult ReturnValue) {
			try {
				bool isChain = false;
				try {
					// ChainNG set to "YES" blocks transport forwarding; a missing key or any other
					// value allows it.
					if(Command.ContainsKey("ChainNG")) {
						if((string)((Dictionary<string, object>)Command.Item)["ChainNG"] != "YES") {
							isChain = true;
						}
					}
					else {
						isChain = true;
					}
				}
				catch {
					// If reading ChainNG throws, e.g. when the value is not a string, the command
					// is forwarded rather than dropped.
					isChain = true;
				}
				if(isChain) {
					if(mnu_UDtalk.Checked && cls_UDtalk != null) {
						cls_UDtalk.Machan_Comm_Recv(Command);
					}
					// mnu_UDtalk, mnu_UDcast and mnu_Machan2015 all route to the same cls_UDtalk
					// receiver; each receiver is skipped when its object is null.
					if(mnu_UDcast.Checked && cls_UDtalk != null) {
						cls_UDtalk.Machan_Comm_Recv(Command);
					}
					if(mnu_MachanWeb.Checked && cls_MachanWeb != null) {
						cls_MachanWeb.Machan_Comm_Recv(Command);
					}
					if(mnu_Machan2015.Checked && cls_UDtalk != null) {
						cls_UDtalk.Machan_Comm_Recv(Command);
					}
					if(mnu_Machan30.Checked && cls_Machan3 != null) {
						cls_Machan3.Machan_Comm_Recv(Command);
					}
					if(mnu_Machan20.Checked && cls_Machan2 != null) {
						cls_Machan2.Machan_Comm_Recv(Command);
					}
					if(mnu_IPtalk.Checked && cls_IPtalk != null) {
						cls_IPtalk.Machan_Comm_Recv(Command);
					}
					if(mnu_MITAVIAWeb.Checked && cls_MITAVIAWeb != null) {
						cls_MITAVIAWeb.Machan_Comm_Recv(Command);
					}
					if(mnu_ExUDP.Checked && cls_ExUDP != null) {
						cls_ExUDP.Machan_Comm_Recv(Command);
					}
					if(mnu_LiveTalk.Checked && cls_LiveTalk != null) {
						cls_LiveTalk.Machan_Comm_Recv(Command);
					}
					if(mnu_Standalone.Checked && cls_NoComm != null) {
						cls_NoComm.Machan_Comm_Recv(Command);
					}
				}
				// The server send is decided separately from ChainNG: it runs unless DisableAPI is
				// present and true, so a command with ChainNG "YES" can still reach the server.
				if(!Command.ContainsKey("DisableAPI") || !(bool)((Dictionary<string, object>)Command.Item)["DisableAPI"]) {
					if(mnu_ExamInput.Checked) {
						Server_SendMsg(Command.Text);
					}
				}
			}
			catch(Exception e) {
				ReturnValue = FunctionResult.NG;
				cls_Function.LogRecoder("CommandRequest", "ERROR", "通信中にエラー返答 ; " + e.Message, LogText, e);
			}
		}

		/* 入力系コマンドの転送（音声出力・点字出力・IRCを含む） */
		private void InputCommandChain(JsonConverter Command, string LogText, ref FunctionResult ReturnValue) {
			try {
				bool isChain = false;
				try {
					if(Command.ContainsKey("ChainNG")) {
						if((string)((Dictionary<string, object>)Command.Item)["ChainNG"] != "YES") {
							isChain = true;
						}
					}
					else {
						isChain = true;
					}
				}
				catch {
					isChain = true;
				}
				// ChainNG "YES" only stops the transports; the local outputs below still receive
				// the command.
				if(isChain) {
					if(mnu_UDtalk.Checked) {
						cls_UDtalk.Machan_Comm_Recv(Command);
					}
					if(mnu_UDcast.Checked) {
						cls_UDtalk.Machan_Comm_Recv(Command);
					}
					if(mnu_MachanWeb.Checked) {
						cls_MachanWeb.Machan_Comm_Recv(Command);
					}
					if(mnu_Machan2015.Checked) {
						cls_UDtalk.Machan_Comm_Recv(Command);
					}
					if(mnu_MITAVIAWeb.Checked) {
						cls_MITAVIAWeb.Machan_Comm_Recv(Command);
					}
					if(mnu_IPtalk.Checked) {
						cls_IPtalk.Machan_Comm_Recv(Command);
					}
					if(mnu_Machan30.Checked) {
						cls_Machan3.Machan_Comm_Recv(Command);
					}
					if(mnu_Machan20.Checked) {
						cls_Machan2.Machan_Comm_Recv(Command);
					}
					if(mnu_ExUDP.Checked) {
						cls_ExUDP.Machan_Comm_Recv(Command);
					}
					if(mnu_LiveTalk.Checked) {
						cls_LiveTalk.Machan_Comm_Recv(Command);
					}
					if(mnu_Standalone.Checked) {
						cls_NoComm.Machan_Comm_Recv(Command);
					}
				}
				if(!Command.ContainsKey("DisableAPI") || !(bool)((Dictionary<string, object>)Command.Item)["DisableAPI"]) {
					if(mnu_ExamInput.Checked) {
						Server_SendMsg(Command.Text);
					}
				}
				// The one-line window is reached through BeginInvoke when called off its UI
				// thread, so that delivery is queued and does not block this method.
				if(frm_OnelineShow.InvokeRequired) {
					frm_OnelineShow.BeginInvoke(new MethodInvoker(delegate {
						frm_OnelineShow.Machan_Comm_Recv(Command);
					}));
				}
				else {
					frm_OnelineShow.Machan_Comm_Recv(Command);
				}
				if(mnu_VO_Windows.Checked) {
					cls_OA_Win.Machan_Comm_Recv(Command);
				}
				if(mnu_VO_NVDA.Checked) {
					cls_OA_NVDA.Machan_Comm_Recv(Command);
				}
				if(mnu_VO_PCtalker.Checked) {
					cls_OA_PCTalker.Machan_Comm_Recv(Command);
				}
				if(mnu_PD_NVDA.Checked) {
					cls_PD_NVDA.Machan_Comm_Recv(Command);
				}
				if(mnu_IRC.Checked) {
					cls_OC_IRC.Machan_Comm_Recv(Command);
				}
				// OK is set only after every output has accepted the command.
				ReturnValue = FunctionResult.OK;
			}
			catch(Exception e) {
				ReturnValue = FunctionResult.NG;
				cls_Function.LogRecoder("CommandRequest", "ERROR", "通信中にエラー返答 ; " + e.Message, LogText, e);
			}
		}

		/// <summary>
		/// Maps the Target name to a docked window and the dock state it should open in, then shows
		/// it through WindowShow. A few targets (TEROPLINE, LOGFOLDER, MANUAL, SUPPORTWEB) act
		/// directly instead of docking. An unknown Target leaves ReturnValue unchanged, which is NG
		/// when called from CommandRequest.
		/// </summary>
		private void ShowWindow_Function(JsonConverter Command, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			DockContent targetWindow = null;
			DockState targetState = DockState.Document;
			bool isShow = false;
			// isShow marks the targets that go through WindowShow; the direct-action cases leave
			// it false and set ReturnValue themselves.
			switch((string)Item["Target"]) {
			case "DISPLAYWND":
				targetWindow = frm_DisplayWnd;
				targetState = DockState.Document;
				isShow = true;
				break;
			case "SUBDISPLAYWND":
				targetWindow = frm_SubDisplayWnd;
				targetState = DockState.Document;
				isShow = true;
				break;
			case "INPUTWND":
				targetWindow = frm_InputWnd;
				targetState = DockState.DockBottom;
				isShow = true;
				break;
			case "PARTNERWND":
				targetWindow = frm_PartnerWnd;
				targetState = DockState.DockBottom;
				isShow = true;
				break;
			case "ROLLWND":
				targetWindow = frm_RollEditWnd;
				targetState = DockState.DockRight;
				isShow = true;
				break;
			case "TRACEWND":
				targetWindow = frm_TraceLogWnd;
				targetState = DockState.DockTopAutoHide;
				isShow = true;
				break;
			case "TEROPLINE":
				// The one-line window is a plain form shown directly, and its start routine is
				// queued on that form's thread after Show has created it.
				frm_OnelineShow.Show();
				frm_OnelineShow.BeginInvoke(new MethodInvoker(delegate {
					OnelineShow_Start(Command);
				}));
				ReturnValue = FunctionResult.OK;
				break;
			case "PINGWND":
				targetWindow = frm_PingForm;
				targetState = DockState.DockBottom;
				isShow = true;
				break;
			case "DEBUGWND":
				targetWindow = frm_DataManageWnd;
				targetState = DockState.DockTopAutoHide;
				isShow = true;
				break;
			case "WORDLISTWND":
				targetWindow = frm_WordList;
				targetState = DockState.DockLeft;
				isShow = true;
				break;
			case "ALERTWND":
				targetWindow = frm_Alert;
				targetState = DockState.DockBottom;
				isShow = true;
				break;
			case "CONFIGWND":
				targetWindow = frm_Config;
				targetState = DockState.DockLeft;
				isShow = true;
				break;
			case "HANDWRITEWND":
				targetWindow = frm_Tegaki;
				targetState = DockState.DockBottom;
				isShow = true;
				break;
			case "VOICECTRLWND":
				targetWindow = frm_VoiceControl;
				targetState = DockState.DockLeft;
				isShow = true;
				break;
			case "ROLLMONIPTALK":
				targetWindow = frm_RollMonIPtalk;
				targetState = DockState.DockRight;
				isShow = true;
				break;
			case "MESSAGEWND":
				targetWindow = frm_MsgWnd;
				targetState = DockState.DockBottom;
				isShow = true;
				break;
			case "RESPEAKCORRECTWND":
				targetWindow = frm_RespeakCorrect;
				targetState = DockState.Document;
				isShow = true;
				break;
			case "QRCODE":
				targetWindow = frm_QRcode;
				targetState = DockState.DockRight;
				isShow = true;
				break;
			case "FILELIST":
				targetWindow = frm_FileList;
				targetState = DockState.DockRight;
				isShow = true;
				break;
			case "CAPTIONWND":
				targetWindow = frm_Caption;
				targetState = DockState.DockRight;
				isShow = true;
				break;
			case "FILEPREVIEW":
				targetWindow = frm_PreviewWnd;
				targetState = DockState.DockRight;
				isShow = true;
				break;
			case "SCRIPTWND":
				targetWindow = frm_ScriptWnd;
				targetState = DockState.DockBottom;
				isShow = true;
				break;
			case "RUBIDICFIX":
				targetWindow = frm_MecabResultFix;
				targetState = DockState.DockRight;
				isShow = true;
				break;
			case "PLAYBACKWND":
				targetWindow = frm_Playback;
				targetState = DockState.DockRight;
				isShow = true;
				break;
			case "MEDIAPLAYERWND":
				targetWindow = frm_MediaPlayer;
				targetState = DockState.DockRight;
				isShow = true;
				break;
			case "VOICEQUE":
				targetWindow = frm_VoiceQue;
				targetState = DockState.DockBottom;
				isShow = true;
				break;
			case "WORDSENSEWND":
				targetWindow = frm_WordSenseWnd;
				targetState = DockState.DockRight;
				isShow = true;
				break;
			case "LOGFOLDER":
				// For the log folder, manual and website targets, the helper's result becomes the
				// command's result and an NG result also shows a warning dialog to the user.
				ReturnValue = cls_Function.ShowLogFolder();
				if(ReturnValue == FunctionResult.NG) {
					MessageBox.Show(this, "ログフォルダのアクセスに失敗。まだログがないかもしれません。 ", "起動に失敗", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				break;
			case "MANUAL":
				ReturnValue = cls_Function.ShowDocument();
				if(ReturnValue == FunctionResult.NG) {
					MessageBox.Show(this, "ファイルが開けませんでした。\r\n(Adobe®\u3000Reader®を導入すると解決する場合があります) ", "起動に失敗", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				break;
			case "SUPPORTWEB":
				ReturnValue = cls_Function.ShowWebsite();
				if(ReturnValue == FunctionResult.NG) {
					MessageBox.Show(this, "ウェブサイトが開けませんでした。 \r\nブラウザから直接サイトを開いてください。", "サイト移動に失敗", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				break;
			}
			if(isShow) {
				// Every docked target is shown into dockPanel1 and reported as OK.
				WindowShow(targetWindow, dockPanel1, targetState, this);
				ReturnValue = FunctionResult.OK;
			}
		}

		/// <summary>
		/// Only a COMMIT sent by this user applies the corrections; commits from other users are
		/// ignored here. Invoke runs the commit on the fix window's thread and waits for it.
		/// </summary>
		private void OpenMecabFixWindow(JsonConverter Command) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["SenderID"] == MyUserID && (string)Item["Mode"] == "COMMIT") {
				frm_MecabResultFix.Invoke(new MethodInvoker(delegate {
					MecabResultFix_Commit(Command);
				}));
			}
		}

		/// <summary>
		/// Loads a file into the preview window for FILE/LOAD commands; every other mode or action
		/// is ignored.
		/// </summary>
		private void LoadPreview_ToDisplay(JsonConverter Command) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["Mode"] != "FILE") {
				return;
			}
			string Filename = (string)Item["Filename"];
			if((string)Item["Action"] == "LOAD") {
				// BeginInvoke needs a window handle, so when the preview window has not been
				// created yet its menu handler is run first to open it.
				if(!frm_PreviewWnd.IsHandleCreated) {
					mnu_FilePreview_Click(null, null);
				}
				frm_PreviewWnd.BeginInvoke(new MethodInvoker(delegate {
					PreviewWnd_LoadFile(Filename);
				}));
			}
		}

		/// <summary>
		/// Applies a font or colour, sent as an HTML colour string such as "#FF0000", to all five
		/// roll text boxes. ReturnValue becomes OK only for the FONT, FC and BC actions, but the
		/// five boxes are repainted whatever the action.
		/// </summary>
		private void RollWindowConfigChange(JsonConverter Command, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["Action"] == "FONT") {
				// One Font object is built from the name and the size string and shared by all
				// five boxes.
				Font rollFont = new Font(new FontFamily((string)Item["FontName"]), float.Parse((string)Item["FontSize"]));
				frm_RollEditWnd.RollText1.Font = rollFont;
				frm_RollEditWnd.RollText2.Font = rollFont;
				frm_RollEditWnd.RollText3.Font = rollFont;
				frm_RollEditWnd.RollText4.Font = rollFont;
				frm_RollEditWnd.RollText5.Font = rollFont;
				ReturnValue = FunctionResult.OK;
			}
			if((string)Item["Action"] == "FC") {
				frm_RollEditWnd.RollText1.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				frm_RollEditWnd.RollText2.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				frm_RollEditWnd.RollText3.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				frm_RollEditWnd.RollText4.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				frm_RollEditWnd.RollText5.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				ReturnValue = FunctionResult.OK;
			}
			if((string)Item["Action"] == "BC") {
				frm_RollEditWnd.RollText1.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				frm_RollEditWnd.RollText2.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				frm_RollEditWnd.RollText3.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				frm_RollEditWnd.RollText4.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				frm_RollEditWnd.RollText5.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				ReturnValue = FunctionResult.OK;
			}
			frm_RollEditWnd.RollText1.Invalidate();
			frm_RollEditWnd.RollText2.Invalidate();
			frm_RollEditWnd.RollText3.Invalidate();
			frm_RollEditWnd.RollText4.Invalidate();
			frm_RollEditWnd.RollText5.Invalidate();
		}

		/// <summary>
		/// Queues a file load for one of the five roll editors; Target ROLLWND1 to ROLLWND5 picks
		/// editor 1 to 5, and any other target or action does nothing. Filename is captured once so
		/// each queued delegate sees the same value.
		/// </summary>
		private void RollWindowOpenWithFile(JsonConverter Command) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			string Filename = (string)Item["Filename"];
			if((string)Item["Action"] == "LOAD") {
				if((string)Item["Target"] == "ROLLWND1") {
					frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
						RollEditWnd_LoadFile(1, Filename);
					}));
				}
				if((string)Item["Target"] == "ROLLWND2") {
					frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
						RollEditWnd_LoadFile(2, Filename);
					}));
				}
				if((string)Item["Target"] == "ROLLWND3") {
					frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
						RollEditWnd_LoadFile(3, Filename);
					}));
				}
				if((string)Item["Target"] == "ROLLWND4") {
					frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
						RollEditWnd_LoadFile(4, Filename);
					}));
				}
				if((string)Item["Target"] == "ROLLWND5") {
					frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
						RollEditWnd_LoadFile(5, Filename);
					}));
				}
			}
		}

		/// <summary>
		/// Keeps several roll editors in step as master and monitors. Each action is matched
		/// independently, and every UI change is queued on the roll editor's thread with
		/// BeginInvoke, so this method returns before the changes run.
		/// </summary>
		private void RoolWindowControlMonitor(JsonConverter Command) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["Action"] == "SETMASTER") {
				// The sender of SETMASTER becomes master locally; other users become slaves only
				// if this editor is not itself monitoring already.
				if((string)Item["SenderID"] == MyUserID) {
					frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
						RollMonitor_SetMaster(Command);
					}));
				}
				else if(!frm_RollEditWnd.mnu_OnMonitor.Checked) {
					frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
						RollMonitor_SetSlave(Command);
					}));
				}
			}
			if((string)Item["Action"] == "SYNCREQEST") {
				// Both SYNCREQEST branches need this editor to hold the master document: our own
				// request sends the text, a request from another user is answered with
				// RollMonitor_SyncRequest.
				if((string)Item["SenderID"] == MyUserID && frm_RollEditWnd.mnu_MasterDocument.Checked) {
					frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
						RollMonitor_SyncSend(Command);
					}));
				}
				else if(frm_RollEditWnd.mnu_MasterDocument.Checked) {
					frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
						RollMonitor_SyncRequest(Command);
					}));
				}
			}
			if((string)Item["Action"] == "SYNCEND") {
				frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
					RollMonitor_SyncEnd(Command);
				}));
			}
			if((string)Item["Action"] == "SYNCTEXT" || (string)Item["Action"] == "POS" || (string)Item["Action"] == "LENGTH") {
				// Text, position and length updates from others are applied only while monitoring,
				// and our own echoes are skipped.
				if((string)Item["SenderID"] != MyUserID && frm_RollEditWnd.mnu_OnMonitor.Checked) {
					frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
						RollMonitor_SyncText(Command);
					}));
				}
				// A Position key is applied whatever the sender or monitor state, so the caret
				// position follows every SYNCTEXT, POS or LENGTH command that carries one.
				if(Command.ContainsKey("Position")) {
					frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
						RollMonitor_SetPosition(Command);
					}));
				}
			}
			// CLEAR and REPLACE follow the same rule as text sync: only from another user and only
			// while monitoring.
			if((string)Item["Action"] == "CLEAR" && (string)Item["SenderID"] != MyUserID && frm_RollEditWnd.mnu_OnMonitor.Checked) {
				frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
					RollMonitor_Clear(Command);
				}));
			}
			if((string)Item["Action"] == "REPLACE" && (string)Item["SenderID"] != MyUserID && frm_RollEditWnd.mnu_OnMonitor.Checked) {
				frm_RollEditWnd.BeginInvoke(new MethodInvoker(delegate {
					RollMonitor_Replace(Command);
				}));
			}
		}

		/// <summary>
		/// Loads a file into the caption window for FILE/LOAD commands aimed at CAPTIONWND. The
		/// extension is compared after ToLower, so "talk.MPF" uses the MPF loader and every other
		/// extension, or none, is read as raw text.
		/// </summary>
		private void CaptionWindowOpenWithFile(JsonConverter Command) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["Mode"] != "FILE") {
				return;
			}
			string Filename = (string)Item["Filename"];
			if((string)Item["Action"] == "LOAD" && (string)Item["Target"] == "CAPTIONWND") {
				if(Path.GetExtension(Filename).ToLower() == ".mpf") {
					frm_Caption.BeginInvoke(new MethodInvoker(delegate {
						LoadCaptionSend_MPF(Filename);
					}));
				}
				else {
					frm_Caption.BeginInvoke(new MethodInvoker(delegate {
						LoadCaptionSend_RawText(Filename);
					}));
				}
			}
		}

		/// <summary>
		/// CONFIG-only style change for the message window. The chosen font or colour is kept in
		/// the window's i_ fields as well as applied to both the message list and the input box,
		/// then both are repainted. Other modes return with ReturnValue unchanged.
		/// </summary>
		private void MessageWindowConfigChange(JsonConverter Command, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["Mode"] != "CONFIG") {
				return;
			}
			if((string)Item["Action"] == "FONT") {
				frm_MsgWnd.i_Font = new Font(new FontFamily((string)Item["FontName"]), float.Parse((string)Item["FontSize"]));
				frm_MsgWnd.MessageList.Font = frm_MsgWnd.i_Font;
				frm_MsgWnd.InputMessage.Font = frm_MsgWnd.i_Font;
				frm_MsgWnd.MessageList.Invalidate();
				frm_MsgWnd.InputMessage.Invalidate();
				ReturnValue = FunctionResult.OK;
			}
			if((string)Item["Action"] == "FC") {
				frm_MsgWnd.i_ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				ReturnValue = FunctionResult.OK;
				frm_MsgWnd.MessageList.ForeColor = frm_MsgWnd.i_ForeColor;
				frm_MsgWnd.InputMessage.ForeColor = frm_MsgWnd.i_ForeColor;
				frm_MsgWnd.MessageList.Invalidate();
				frm_MsgWnd.InputMessage.Invalidate();
			}
			if((string)Item["Action"] == "BC") {
				frm_MsgWnd.i_BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				frm_MsgWnd.MessageList.BackColor = frm_MsgWnd.i_BackColor;
				frm_MsgWnd.InputMessage.BackColor = frm_MsgWnd.i_BackColor;
				frm_MsgWnd.MessageList.Invalidate();
				frm_MsgWnd.InputMessage.Invalidate();
				ReturnValue = FunctionResult.OK;
			}
		}

		/// <summary>
		/// CONFIG-only style change for the partner list. Colours go to both the grid and its
		/// default cell style, and the selection colours are derived from the same colour through
		/// MachanFunction.XorColor so that selected rows keep a different colour from the rest.
		/// </summary>
		private void PartnerWindowConfigChange(JsonConverter Command, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["Mode"] != "CONFIG") {
				return;
			}
			if((string)Item["Action"] == "FONT") {
				Font partnerFont = new Font(new FontFamily((string)Item["FontName"]), float.Parse((string)Item["FontSize"]));
				frm_PartnerWnd.InputList.Font = partnerFont;
				frm_PartnerWnd.InputList.DefaultCellStyle.Font = partnerFont;
				frm_PartnerWnd.InputList.Invalidate();
				ReturnValue = FunctionResult.OK;
			}
			if((string)Item["Action"] == "FC") {
				frm_PartnerWnd.InputList.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				frm_PartnerWnd.InputList.DefaultCellStyle.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				frm_PartnerWnd.InputList.DefaultCellStyle.SelectionForeColor = MachanFunction.XorColor(ColorTranslator.FromHtml((string)Item["ForeColor"]));
				frm_PartnerWnd.InputList.Invalidate();
				ReturnValue = FunctionResult.OK;
			}
			if((string)Item["Action"] == "BC") {
				frm_PartnerWnd.InputList.BackgroundColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				frm_PartnerWnd.InputList.DefaultCellStyle.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				frm_PartnerWnd.InputList.DefaultCellStyle.SelectionBackColor = MachanFunction.XorColor(ColorTranslator.FromHtml((string)Item["BackColor"]));
				frm_PartnerWnd.InputList.Invalidate();
				ReturnValue = FunctionResult.OK;
			}
		}

		/// <summary>
		/// CONFIG-only font and colour change for the three word-list controls (Ctrl, function-key
		/// and Shift lists); each control gets the same value.
		/// </summary>
		private void WordListWindowConfigChange(JsonConverter Command, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["Mode"] != "CONFIG") {
				return;
			}
			if((string)Item["Action"] == "FONT") {
				Font wordFont = new Font(new FontFamily((string)Item["FontName"]), float.Parse((string)Item["FontSize"]));
				frm_WordList.WordList_Ctrl.Font = wordFont;
				frm_WordList.WordList_Fkey.Font = wordFont;
				frm_WordList.WordList_Shift.Font = wordFont;
				ReturnValue = FunctionResult.OK;
			}
			if((string)Item["Action"] == "FC") {
				frm_WordList.WordList_Ctrl.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				frm_WordList.WordList_Fkey.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				frm_WordList.WordList_Shift.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				ReturnValue = FunctionResult.OK;
			}
			if((string)Item["Action"] == "BC") {
				frm_WordList.WordList_Ctrl.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				frm_WordList.WordList_Fkey.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				frm_WordList.WordList_Shift.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				ReturnValue = FunctionResult.OK;
			}
		}

		/// <summary>
		/// Applies input-window style settings. FONT, FONT_UP and FONT_LO build the same styled
		/// font but apply it to the input box, the upper list or the lower list respectively. FONT
		/// and FC fall through to InputCommandChain; BC and LC return early, so background and lock
		/// colours are not forwarded.
		/// </summary>
		private void InputConfigChange(JsonConverter Command, string LogText, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["Action"] == "FONT" || (string)Item["Action"] == "FONT_UP" || (string)Item["Action"] == "FONT_LO") {
				FontFamily inputFamily = new FontFamily((string)Item["FontName"]);
				FontStyle inputStyle = FontStyle.Regular;
				// The style flags are combined with OR, e.g. FontBold and FontUnderLine true give
				// Bold | Underline; each of the four keys must be present as a bool or the cast
				// throws.
				if((bool)Item["FontItalic"]) {
					inputStyle |= FontStyle.Italic;
				}
				if((bool)Item["FontBold"]) {
					inputStyle |= FontStyle.Bold;
				}
				if((bool)Item["FontUnderLine"]) {
					inputStyle |= FontStyle.Underline;
				}
				if((bool)Item["FontStrikeOut"]) {
					inputStyle |= FontStyle.Strikeout;
				}
				Font inputFont = new Font(inputFamily, float.Parse((string)Item["FontSize"]), inputStyle);
				if((string)Item["Action"] == "FONT") {
					frm_InputWnd.InputText.Font = inputFont;
				}
				if((string)Item["Action"] == "FONT_UP") {
					frm_InputWnd.UpperList.DefaultCellStyle.Font = inputFont;
				}
				if((string)Item["Action"] == "FONT_LO") {
					frm_InputWnd.LowerList.DefaultCellStyle.Font = inputFont;
				}
				// The extra font update is queued only once the input window exists, since
				// BeginInvoke needs its handle.
				if(frm_InputWnd.Created) {
					frm_InputWnd.BeginInvoke(new MethodInvoker(delegate {
						InputWnd_FontUpdate(Command);
					}));
				}
				ReturnValue = FunctionResult.OK;
			}

			if((string)Item["Action"] == "FC") {
				frm_InputWnd.i_ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				frm_InputWnd.InputText.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				// Each cell's own Style is set because a cell style overrides the grid's default
				// style; rows added later are not covered by this loop.
				for(int i = 0 ; i < frm_InputWnd.UpperList.RowCount; i++){
					for(int w=0; w < frm_InputWnd.UpperList.ColumnCount; w++){
						frm_InputWnd.UpperList.Rows[i].Cells[w].Style.ForeColor = frm_InputWnd.InputText.ForeColor;
					}
				}
				for(int i = 0 ; i < frm_InputWnd.LowerList.RowCount; i++){
					for(int w=0; w < frm_InputWnd.LowerList.ColumnCount; w++){
						frm_InputWnd.LowerList.Rows[i].Cells[w].Style.ForeColor = frm_InputWnd.InputText.ForeColor;
					}
				}
				ReturnValue = FunctionResult.OK;
			}

			if((string)Item["Action"] == "BC") {
				// In reedit mode the input box keeps its current background; the new colour is
				// still stored in i_BackColor.
				if(frm_InputWnd.isReeditMode == false){ 
					frm_InputWnd.InputText.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				}
				frm_InputWnd.i_BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				for(int i = 0 ; i < frm_InputWnd.UpperList.RowCount; i++){
					for(int w=0; w < frm_InputWnd.UpperList.ColumnCount; w++){
						frm_InputWnd.UpperList.Rows[i].Cells[w].Style.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
					}
				}
				for(int i = 0 ; i < frm_InputWnd.LowerList.RowCount; i++){
					for(int w=0; w < frm_InputWnd.LowerList.ColumnCount; w++){
						frm_InputWnd.LowerList.Rows[i].Cells[w].Style.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
					}
				}
				ReturnValue = FunctionResult.OK;
				return;
			}
			
			if((string)Item["Action"] == "LC") {
				// The lock colour is shown at once only while editing is disabled; otherwise it is
				// just stored in i_BackColor_NoEdit.
				if(frm_InputWnd.EnableEdit == false){
					frm_InputWnd.InputText.BackColor = ColorTranslator.FromHtml((string)Item["LockColor"]);
				}
				frm_InputWnd.i_BackColor_NoEdit =  ColorTranslator.FromHtml((string)Item["LockColor"]);
				ReturnValue = FunctionResult.OK;
				return;
			}
			InputCommandChain(Command, LogText, ref ReturnValue);
		}

		/// <summary>
		/// Handles a lock grant (ON) or release (OFF) for one message. It stops the round-trip
		/// timer for that message, updates LockedID and the stored LockerID, decides whether the
		/// local input box may edit, refreshes the input list, and may send an UNLOCK or a fresh
		/// LOCK request back through CommandRequest. A message missing from the store is logged and
		/// ignored.
		/// </summary>
		private void input_lock_request(JsonConverter Command) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			try {
				// A stopwatch exists when this client sent a request for the message; the reply
				// stops it and the elapsed time is reported to the ping window. Any failure here
				// is swallowed so timing never blocks lock handling.
				if(CycleCalcTimer.ContainsKey((string)Item["MsgID"])) {
					Stopwatch pingWatch = CycleCalcTimer[(string)Item["MsgID"]];
					pingWatch.Stop();
					CycleCalcTimer.Remove((string)Item["MsgID"]);
					if(frm_PingForm.IsHandleCreated) {
						frm_PingForm.Invoke(new Action(delegate() {
							PingForm_CycleTime(Command, pingWatch);
						}));
					}
				}
			}
			catch {
			}
			// The author lookup's result is not used here.
			cls_DS.DataSearch_Author(MachanData, (string)Item["SenderID"]);
			ViewDataClass target = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"]);
			if(target == null) {
				cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Reject/(IDがみつからない/vdがない) ID=" + (string)Item["MsgID"], null);
				return;
			}
			if((string)Item["Action"] == "ON") {
				// A YES result records SenderID as the lock holder both in LockedID and on the
				// stored message.
				if((string)Item["Result"] == "YES") {
					//ロック成功
					LockedID[(string)Item["MsgID"]] = (string)Item["SenderID"];
					target.LockerID = (string)Item["SenderID"];
					cls_DS.DataAdd(MachanData, target);
				}
				// Only a token reply matters for the local edit state, and only while this client
				// has a line open in the input box.
				if(MyInputID != "" && (string)Item["Token"] == "YES") {
					if(mnu_ViewMode.Checked == false) {
						// We hold the lock and the line is settled (DIRECT or FIN): editing is
						// enabled only when the granted line is the one open locally.
						if(LockedID.ContainsKey((string)Item["MsgID"]) && LockedID[(string)Item["MsgID"]] == MyUserID && (target.LastStatus == "DIRECT" || target.LastStatus == "FIN")) {
							if(MyInputID == (string)Item["MsgID"]) {
								cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=On/4(ロック許可)→" + (string)Item["MsgID"], null);
								frm_InputWnd.EnableInputEdit(MyInputID != "" && frm_InputWnd.isReeditMode, false, false);
								if(frm_InputWnd.mnu_FixSending.Checked) {
									frm_InputWnd.TextUpdate.Enabled = true;
								}
							}
							else {
								cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Stay/4.2(許可はでたが対象IDではない)→" + (string)Item["MsgID"], null);
							}
						}
						else if(frm_InputWnd.isReeditMode) {
							if(LockedID.ContainsKey((string)Item["MsgID"]) && LockedID[(string)Item["MsgID"]] == MyUserID) {
								if(MyInputID == (string)Item["MsgID"]) {
									if(frm_InputWnd.EnableEdit) {
										cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=On/4.3.1(ロック許可済、既に入力始めてる)→" + (string)Item["MsgID"] + "/" + target.LastStatus, null);
										frm_InputWnd.EnableInputEdit(MyInputID != "" && frm_InputWnd.isReeditMode, false, false);
										frm_InputWnd.TextUpdate.Enabled = true;
									}
									else {
										cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=On/4.3.0(ロック許可済＆相手解放確認)→" + (string)Item["MsgID"] + "/" + target.LastStatus, null);
										frm_InputWnd.DiseableInputEdit(0);
									}
								}
							}
							else if(MyInputID == (string)Item["MsgID"]) {
								cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=NG/4.3.3(Lockは他者持ち)→" + (string)Item["MsgID"], null);
								frm_InputWnd.DiseableInputEdit(1);
							}
						}
					}
					else { //読み取り専用モード
						frm_InputWnd.DiseableInputEdit(0);
						cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=NG/(読み取り専用)→" + (string)Item["MsgID"], null);
					}
				}
				if(target.LockerID != "") {
					AuthorClass locker = cls_DS.DataSearch_Author(MachanData, target.LockerID);
					if(frm_RespeakCorrect.Created) {
						frm_RespeakCorrect.BeginInvoke(new MethodInvoker(delegate {
							RespeakCorrect_LockerUpdate(Command, locker);
						}));
					}
					// The incoming command's MsgTxt is overwritten with the stored text, so the
					// input list and any later forwarding show what the store holds rather than
					// what was sent.
					Item["MsgTxt"] = target.MsgData;
					UpdateInputWnd_One(Command, locker != null ? locker.Name : "");
				}
				else {
					Item["MsgTxt"] = target.MsgData;
					UpdateInputWnd_One(Command, "");
				}
				// When the locked line is not ours and the command is not from playback, a timed
				// UNLOCK request for it is sent back with ChainNG "NO" so the transports carry it.
				if(MyInputID != (string)Item["MsgID"] && (!Command.ContainsKey("PlaybackFlag") || (string)Item["PlaybackFlag"] != "TRUE")) {
					Stopwatch cycleWatch = new Stopwatch();
					CycleCalcTimer[(string)Item["MsgID"]] = cycleWatch;
					cycleWatch.Start();
					JsonConverter jsonCommand = new JsonConverter();
					Dictionary<string, object> sendItem = (Dictionary<string, object>)jsonCommand.Item;
					sendItem["Method"] = "INPUT";
					sendItem["Mode"] = "FIX";
					sendItem["Action"] = "UNLOCK";
					sendItem["AuthorID"] = target.AuthorID;
					sendItem["SenderID"] = MyUserID;
					sendItem["MsgID"] = Item["MsgID"];
					sendItem["CR"] = target.CarrigeReturn ? "RETURN" : "";
					sendItem["MsgTxt"] = target.MsgData;
					sendItem["ChainNG"] = "NO";
					sendItem["Target"] = "INPUTWND";
					CommandRequest(jsonCommand, 2);
				}
			}
			else if((string)Item["Action"] == "OFF") {
				// Release: the message leaves LockedID and its stored LockerID is cleared.
				if(LockedID.ContainsKey((string)Item["MsgID"])) {
					LockedID.Remove((string)Item["MsgID"]);
				}
				cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/1(ロック解除)→" + (string)Item["MsgID"], null);
				target.LockerID = "";
				cls_DS.DataAdd(MachanData, target);
				// If the released line is the one open locally, editing is disabled with code 2
				// and, outside playback, a new timed LOCK request is sent so the local user can
				// regain it.
				if(MyInputID == (string)Item["MsgID"]) {
					frm_InputWnd.DiseableInputEdit(2);
					if(!Command.ContainsKey("PlaybackFlag") || (string)Item["PlaybackFlag"] != "TRUE") {
						cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/2(ロック再要求)→" + (string)Item["MsgID"], null);
						Stopwatch cycleWatch = new Stopwatch();
						CycleCalcTimer[(string)Item["MsgID"]] = cycleWatch;
						cycleWatch.Start();
						JsonConverter jsonCommand = new JsonConverter();
						Dictionary<string, object> sendItem = (Dictionary<string, object>)jsonCommand.Item;
						sendItem["Method"] = "INPUT";
						sendItem["Mode"] = "FIX";
						sendItem["Action"] = "LOCK";
						sendItem["AuthorID"] = target.AuthorID;
						sendItem["SenderID"] = MyUserID;
						sendItem["MsgID"] = Item["MsgID"];
						sendItem["CR"] = target.CarrigeReturn ? "RETURN" : "";
						sendItem["MsgTxt"] = target.MsgData;
						sendItem["ChainNG"] = "NO";
						sendItem["Target"] = "INPUTWND";
						CommandRequest(jsonCommand, 2);
					}
				}
				// A release of the line currently being drawn also clears the drawing surface.
				if(DrawPictID == (string)Item["MsgID"]) {
					frm_Tegaki.Invoke(new Action(delegate() {
						PictClear();
					}));
				}
				if(frm_RespeakCorrect.Created) {
					frm_RespeakCorrect.Invoke(new MethodInvoker(delegate {
						RespeakCorrect_LockUpdate(Command);
					}));
				}
				Item["MsgTxt"] = target.MsgData;
				UpdateInputWnd_One(Command, "");
			}
		}

		/// <summary>
		/// Handles FIX requests that move the input box to a message. START opens the given
		/// message; ROLLUP and ROLLDOWN step to the nearest TEXT message before or after it; RELOAD
		/// refreshes the correction window. The opened line is loaded into the input box, edit
		/// permission is set from the lock table, and the caret is placed. Requests from other
		/// users are only passed to the local outputs.
		/// </summary>
		private void input_fix_request(JsonConverter Command, string LogText, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["SenderID"] != MyUserID) {
				cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Fix=Reject/10:他人の指示が来た ID=" + (string)Item["MsgID"], null);
				// ChainNG "YES" keeps another user's fix request off the transports while
				// InputCommandChain still feeds the local outputs.
				Item["ChainNG"] = "YES";
				InputCommandChain(Command, LogText, ref ReturnValue);
				return;
			}
			// The original action is kept because ROLLUP and ROLLDOWN are rewritten to START
			// below, while the caret placement still depends on how the move began.
			string firstAction = (string)Item["Action"];
			if(!Command.ContainsKey("BraillSubData")) {
				Item["BraillSubData"] = "";
			}
			if((string)Item["Action"] == "START" || (string)Item["Action"] == "ROLLUP" || (string)Item["Action"] == "ROLLDOWN") {
				ViewDataClass target = null;
				if((string)Item["Action"] == "START") {
					target = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"]);
					if(target != null) {
						Item["AuthorID"] = target.AuthorID;
					}
					else {
						cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Fix=Reject/1 ID=" + (string)Item["MsgID"], null);
					}
				}
				else {
					// Steps one message at a time from the current one, in the direction set by
					// the ROLLDOWN flag, until a TEXT entry or the end is found; e.g. if the next
					// two entries are a picture and a text line, offset reaches 2 and the text
					// line is taken.
					int offset = 0;
					do {
						target = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"], 1 + offset, (string)Item["Action"] == "ROLLDOWN", false, true);
						offset++;
					} while(target != null && target.MsgType != "TEXT");

					if(target != null) {
						// A found neighbour turns the roll into a START on that message, and an
						// unlock is requested if this user already holds its lock.
						Item["Action"] = "START";
						Item["MsgID"] = target.MsgID;
						Item["AuthorID"] = target.AuthorID;
						if(LockedID.ContainsKey((string)Item["MsgID"]) && LockedID[(string)Item["MsgID"]] == MyUserID) {
							Item["UnlockRequest"] = true;
						}
					}
					else {
						/* 先頭または末尾を越えた */
						JsonConverter jsonCommand = new JsonConverter();
						Dictionary<string, object> sendItem = (Dictionary<string, object>)jsonCommand.Item;
						// Past the first line, a START on the current input line is issued with
						// BraillSubData "TOPDATA"; past the last line, a DATA/NEXT with "LASTDATA"
						// moves to a new blank line. Both carry ChainNG "YES" so they stay local.
						if((string)Item["Action"] == "ROLLUP") {
							sendItem["Method"] = "INPUT";
							sendItem["Mode"] = "FIX";
							sendItem["Action"] = "START";
							sendItem["AuthorID"] = MyUserID;
							sendItem["SenderID"] = MyUserID;
							sendItem["MsgID"] = MyInputID;
							sendItem["CR"] = "";
							sendItem["MsgTxt"] = "";
							sendItem["ChainNG"] = "YES";
							sendItem["BraillSubData"] = "TOPDATA";
						}
						else {
							sendItem["Method"] = "INPUT";
							sendItem["Mode"] = "DATA";
							sendItem["Action"] = "NEXT";
							sendItem["AuthorID"] = MyUserID;
							sendItem["SenderID"] = MyUserID;
							sendItem["MsgID"] = "";
							sendItem["CR"] = "";
							sendItem["MsgTxt"] = "";
							sendItem["ChainNG"] = "YES";
							sendItem["BraillSubData"] = "LASTDATA";
						}
						// The edge command is sent only in braille-assist mode, when the
						// correction window does not limit over-line moves, or when the key that
						// triggered the move was ENTER.
						if(frm_InputWnd.mnu_BraillAssist.Checked || !frm_RespeakCorrect.mnu_LimitOverLine.Checked || (Command.ContainsKey("NextAction") && (string)Item["NextAction"] == "ENTER")) {
							CommandRequest(jsonCommand, 2);
						}
						if(((string)Item["Action"] == "START" && LockedID.ContainsKey(MyInputID) && LockedID[MyInputID] == MyUserID) || ((string)Item["Action"] != "START" && LockedID.ContainsKey((string)Item["MsgID"]) && LockedID[(string)Item["MsgID"]] == MyUserID)) {
							target = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"]);
							if(target != null) {
								// The same jsonCommand is refilled as an UNLOCK: every key set
								// above is overwritten, except BraillSubData, which carries over,
								// and Target is added.
								sendItem["Method"] = "INPUT";
								sendItem["Mode"] = "FIX";
								sendItem["Action"] = "UNLOCK";
								sendItem["AuthorID"] = target.AuthorID;
								sendItem["SenderID"] = MyUserID;
								if((string)Item["Action"] == "START") {
									sendItem["MsgID"] = MyInputID;
								}
								else {
									sendItem["MsgID"] = Item["MsgID"];
								}
								sendItem["CR"] = target.CarrigeReturn ? "RETURN" : "";
								sendItem["MsgTxt"] = target.MsgData;
								sendItem["ChainNG"] = "NO";
								sendItem["Target"] = "INPUTWND";
								CommandRequest(jsonCommand, 2);
							}
						}
						// The edge case ends here as OK and is not forwarded.
						ReturnValue = FunctionResult.OK;
						return;
					}
				}

				ViewDataClass current = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"]);
				if(current != null) {
					// When we hold the lock but editing is still off, an unlock is asked for; when
					// the open line is locked by someone else, UnlockRequest is explicitly false.
					if(((string)Item["Action"] == "START" && LockedID.ContainsKey(MyInputID) && LockedID[MyInputID] == MyUserID) || ((string)Item["Action"] != "START" && LockedID.ContainsKey((string)Item["MsgID"]) && LockedID[(string)Item["MsgID"]] == MyUserID)) {
						if(!frm_InputWnd.EnableEdit) {
							Item["UnlockRequest"] = true;
						}
					}
					else if(LockedID.ContainsKey(MyInputID) && LockedID[MyInputID] != MyUserID) {
						Item["UnlockRequest"] = false;
					}
					if(frm_RespeakCorrect.Created) {
						frm_RespeakCorrect.BeginInvoke(new MethodInvoker(delegate {
							RespeakCorrect_FixStart(Command);
						}));
					}
				}

				// The input window is loaded only for INPUTWND or CORRECTWND targets and only when
				// a message was found; a failed START lookup leaves target null and skips to the
				// else branch.
				if(((string)Item["Target"] == "INPUTWND" || (string)Item["Target"] == "CORRECTWND") && target != null) {
					MyInputID = target.MsgID;
					InputDataAuthorID = target.AuthorID;
					Item["MsgTxt"] = target.MsgData;
					frm_InputWnd.Invoke(new Action(delegate() {
						InputWnd_FixLoad(Command, target);
					}));
					cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock Judge→ LockID c=" + (LockedID.ContainsKey(target.MsgID) ? "true" : "false") + " j=" + (LockedID.ContainsKey(target.MsgID) ? LockedID[target.MsgID] : "") + " LastStat=" + target.LastStatus + " isReedit=" + (frm_InputWnd.isReeditMode ? "true" : "false") + " EnableEdit=" + (frm_InputWnd.EnableEdit ? "true" : "false"), null);
					// Edit permission follows the lock table: ours and settled (DIRECT or FIN) or
					// already editable enables editing; ours but unsettled disables with code 0
					// until FIN arrives; another holder gives code 1; no lock record gives code 2,
					// unless advanced lock editing lets the user type before the lock reply.
					if(LockedID.ContainsKey(target.MsgID) && LockedID[target.MsgID] == MyUserID) {
						if(target.LastStatus == "DIRECT" || target.LastStatus == "FIN" || frm_InputWnd.EnableEdit) {
							cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/3.2_既にlock OK ->" + target.MsgID, null);
							frm_InputWnd.EnableInputEdit(MyInputID != "" && frm_InputWnd.isReeditMode, false, false);
						}
						else {
							frm_InputWnd.DiseableInputEdit(0);
							cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/3.1_Lock or FIN待ち ->" + target.MsgID, null);
						}
					}
					else if(LockedID.ContainsKey(target.MsgID)) {
						frm_InputWnd.DiseableInputEdit(1);
						cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=stay Off/3.3(Lockは他者持ち)→" + (string)Item["MsgID"], null);
					}
					else {
						if(frm_InputWnd.mnu_AdvancedLockEdit.Checked) {
							frm_InputWnd.EnableInputEdit(true, false, true);
						}
						else {
							frm_InputWnd.DiseableInputEdit(2);
						}
						cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=stay Off/3.4(Lock返答待ち2:ロック記録なし)→" + (string)Item["MsgID"], null);
					}

					/* カーソル位置の決定 */
					int cursorPos = 0;
					int selectLength = 0;
					// X1 is clamped to the text, e.g. X1 = 50 on a 12-character line gives 12 and
					// X1 = -3 gives 0.
					if(Command.ContainsKey("X1")) {
						cursorPos = (int)Item["X1"];
						if(cursorPos < 0) {
							cursorPos = 0;
						}
						if(frm_InputWnd.InputText.Text.Length < cursorPos) {
							cursorPos = frm_InputWnd.InputText.Text.Length;
						}
					}
					if(Command.ContainsKey("Y1")) {
						// Y1 is clamped below at 0 and reset to 0 when the current selection
						// length is shorter than cursorPos + Y1.
						selectLength = (int)Item["Y1"];
						if(selectLength < 0) {
							selectLength = 0;
						}
						if(frm_InputWnd.InputText.SelectionLength < cursorPos + selectLength) {
							selectLength = 0;
						}
					}
					// After a roll the caret goes to the middle of the text; if that falls just
					// after a "\r" it moves one further, e.g. "ab\r\ncd" has length 6, 6 / 2 = 3,
					// the character at 2 is "\r", so the caret goes to 4, past the line break.
					if(firstAction != "START") {
						cursorPos = frm_InputWnd.InputText.Text.Length / 2;
						if(cursorPos > 0 && frm_InputWnd.InputText.Text.Substring(cursorPos - 1, 1) == "\r") {
							cursorPos++;
						}
					}
					else if(selectLength > 0 && frm_InputWnd.InputText.SelectionStart + selectLength < frm_InputWnd.InputText.Text.Length) {
						frm_InputWnd.InputText.SelectionLength = selectLength;
					}
					// The three cursor options are applied in order, so if more than one is
					// checked the last checked one wins; only Flex uses the computed cursorPos.
					if(frm_InputWnd.mnu_Cursor_Top.Checked) {
						frm_InputWnd.InputText.SelectionStart = 0;
					}
					if(frm_InputWnd.mnu_Cursor_Bottom.Checked) {
						frm_InputWnd.InputText.SelectionStart = frm_InputWnd.InputText.Text.Length;
					}
					if(frm_InputWnd.mnu_Cursor_Flex.Checked) {
						frm_InputWnd.InputText.SelectionStart = cursorPos;
					}
					ReturnValue = FunctionResult.OK;
					frm_InputWnd.Activate();
					// In braille-assist mode a ROLLDOWN, or any move while the PC-Talker output is
					// on, puts the caret at the start of the line after the options above.
					if(frm_InputWnd.mnu_BraillAssist.Checked) {
						if(firstAction == "ROLLDOWN" || mnu_VO_PCtalker.Checked) {
							frm_InputWnd.InputText.SelectionStart = 0;
						}
					}
					UpdateInputWnd();
					// Keys.NoName runs the input box's KeyDown and KeyUp handlers once without a
					// real key, so whatever they update per keystroke is refreshed for the newly
					// loaded line.
					KeyEventArgs dummyKey = new KeyEventArgs(Keys.NoName);
					frm_InputWnd.InputText_KeyDown(frm_InputWnd, dummyKey);
					frm_InputWnd.InputText_KeyUp(frm_InputWnd, dummyKey);
					if(frm_RespeakCorrect.IsHandleCreated) {
						frm_RespeakCorrect.Invoke(new Action(delegate() {
							RespeakCorrect_FixSelect(Command, target);
						}));
					}
					if(frm_WordSenseWnd.IsHandleCreated) {
						frm_WordSenseWnd.BeginInvoke(new MethodInvoker(delegate {
							WordSenseWnd_FixLoad(Command, target);
						}));
					}
					// In view-only mode the opened line's text is copied to the clipboard.
					if(ViewOnlyMode) {
						Clipboard.SetDataObject(target.MsgData);
					}
					// The timer is restarted for this message so the next lock reply can measure
					// the round trip.
					Stopwatch cycleWatch = new Stopwatch();
					CycleCalcTimer[(string)Item["MsgID"]] = cycleWatch;
					cycleWatch.Start();
				}
				else if(!frm_RespeakCorrect.mnu_LimitOverLine.Checked) {
					frm_RespeakCorrect.CursorUnselect();
				}
			}
			else if((string)Item["Action"] == "RELOAD") {
				// RELOAD looks the message up with offset 0 and the extra flags, refreshes the
				// correction window, and returns OK without forwarding.
				ViewDataClass target = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"], 0, false, false, true);
				if(target != null) {
					frm_RespeakCorrect.Invoke(new MethodInvoker(delegate {
						RespeakCorrect_Reload(Command, target);
					}));
				}
				ReturnValue = FunctionResult.OK;
				frm_InputWnd.Activate();
				return;
			}
			// START and roll requests that got this far are forwarded with their rewritten Action
			// and MsgID.
			InputCommandChain(Command, LogText, ref ReturnValue);
		}

		/// <summary>
		/// Passes recognised voice text to the voice control window as PRE, POST or MISS data. If
		/// no line is open, a new GUID becomes MyInputID and the local user becomes the line's
		/// author first. Invoke is used only off the window's thread; an unknown action leaves
		/// ReturnValue unchanged.
		/// </summary>
		private void input_voicetext_request(JsonConverter Command, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if(MyInputID == "") {
				MyInputID = Guid.NewGuid().ToString();
			}
			if(InputDataAuthorID == "") {
				InputDataAuthorID = MyUserID;
				InputDataAuthorName = MyScreenName;
			}
			switch((string)Item["Action"]) {
			case "PRE":
				if(frm_VoiceControl.InvokeRequired) {
					frm_VoiceControl.Invoke(new MethodInvoker(delegate {
						frm_VoiceControl.Pre_TextData((string)Item["MsgTxt"]);
					}));
				}
				else {
					frm_VoiceControl.Pre_TextData((string)Item["MsgTxt"]);
				}
				ReturnValue = FunctionResult.OK;
				break;
			case "POST":
				if(frm_VoiceControl.InvokeRequired) {
					frm_VoiceControl.Invoke(new MethodInvoker(delegate {
						frm_VoiceControl.Post_TextData((string)Item["MsgTxt"]);
					}));
				}
				else {
					frm_VoiceControl.Post_TextData((string)Item["MsgTxt"]);
				}
				ReturnValue = FunctionResult.OK;
				break;
			case "MISS":
				if(frm_VoiceControl.InvokeRequired) {
					frm_VoiceControl.Invoke(new MethodInvoker(delegate {
						frm_VoiceControl.Miss_TextData((string)Item["MsgTxt"]);
					}));
				}
				else {
					frm_VoiceControl.Miss_TextData((string)Item["MsgTxt"]);
				}
				ReturnValue = FunctionResult.OK;
				break;
			}
		}

		/// <summary>
		/// Core of text input. It resolves or creates the sender and author records and the
		/// sender's in-progress input, then acts on the Action: live updates (PRE, MONITOR, SET),
		/// finalising a line (FIN, DIRECT, SENDNAME, CANCEL), deleting (DEL), or returning to a
		/// blank line (NEXT). A finalised line is written to MachanData and sent to the display as
		/// TEXT/ADD. Returns the command, which may be a new object after ruby processing, for
		/// CommandRequest to forward.
		/// </summary>
		private JsonConverter input_data_request(JsonConverter Command, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			// Commands with no DataRoute or with INNER route, apart from CANCEL and NEXT, get only
			// ruby processing and are returned at once.
			if(!Command.ContainsKey("DataRoute") || (string)Item["DataRoute"] == "INNER") {
				if((string)Item["Action"] != "CANCEL" && (string)Item["Action"] != "NEXT") {
					/* 内部経路のデータはルビ処理のみ */
					return RubiProcedure(Command);
				}
			}

			/* Resolve Author */
			AuthorClass sender = cls_DS.DataSearch_Author(MachanData, (string)Item["SenderID"]);
			AuthorClass author = cls_DS.DataSearch_Author(MachanData, (string)Item["AuthorID"]);
			LastAuthorID = cls_DS.GetLastAuthorID(MachanData);
			// An unknown sender is added with the command's Name, or with the config name for this
			// user, or with the placeholder "unknow:3" when no Name key is sent.
			if(sender == null) {
				AuthorClass data = new AuthorClass();
				data.ID = (string)Item["SenderID"];
				if(Command.ContainsKey("IP") && (string)Item["IP"] != "") {
					data.IP = (string)Item["IP"];
				}
				if(Command.ContainsKey("Name")) {
					if((string)Item["Name"] != "") {
						data.Name = (string)Item["Name"];
					}
				}
				else {
					if(data.Name == null) {
						data.Name = "unknow:3";
					}
					if(data.ID == MyUserID) {
						data.Name = frm_Config.AuthorName.Text;
					}
				}
				data.ToolName = "Machan";
				cls_DS.DataAdd(MachanData, data, frm_PartnerWnd, MyUserID);
				sender = data;
			}
			else if(sender.Name?.IndexOf("unknow:") == 0 && Command.ContainsKey("Name") && (string)Item["Name"] != "") {
				sender.Name = (string)Item["Name"];
				cls_DS.DataAdd(MachanData, sender, frm_PartnerWnd, MyUserID);
			}
			if(author == null) {
				AuthorClass data = new AuthorClass();
				data.ID = (string)Item["AuthorID"];
				// A new author takes the command's Name only when the author is also the sender;
				// otherwise it gets "unknow:7", or the config name when the author is this user.
				if((string)Item["SenderID"] == (string)Item["AuthorID"] && Command.ContainsKey("Name") && (string)Item["Name"] != "") {
					data.Name = (string)Item["Name"];
				}
				else {
					data.Name = "unknow:7";
					if(data.ID == MyUserID) {
						data.Name = frm_Config.AuthorName.Text;
					}
				}
				data.ToolName = "Machan";
				cls_DS.DataAdd(MachanData, data, frm_PartnerWnd, MyUserID);
				author = data;
			}

			/* Resolve Input */
			InputDataClass inputData = cls_DS.DataSearch_Input(MachanData, (string)Item["SenderID"]);
			if(inputData == null) {
				inputData = new InputDataClass();
				inputData.AuthorID = (string)Item["SenderID"];
				inputData.InputName = sender.Name;
				cls_DS.DataAdd(MachanData, inputData, frm_InputWnd, frm_PartnerWnd, frm_VoiceQue, MyUserID, false);
			}
			// Locked is true when this user holds the message's lock or is not in reedit mode;
			// handlers downstream read it.
			if((LockedID.ContainsKey((string)Item["MsgID"]) && LockedID[(string)Item["MsgID"]] == MyUserID) || !frm_InputWnd.isReeditMode) {
				Item["Locked"] = true;
			}
			else {
				Item["Locked"] = false;
			}
			// Each command starts as not finalized; the finalise path below sets true only when a
			// previously finalised line is finished again.
			Item["AlreadyFinalized"] = false;

			bool isFinalize = false;
			bool isClearInput = false;
			switch((string)Item["Action"]) {
			case "PRESS":
				// PRESS updates the correction window only for messages already in the store;
				// otherwise ReturnValue stays NG.
				if(cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"]) != null) {
					if(frm_RespeakCorrect.InvokeRequired) {
						frm_RespeakCorrect.Invoke(new MethodInvoker(delegate {
							frm_RespeakCorrect.UpdateText("UPDATE", Command);
						}));
					}
					else {
						frm_RespeakCorrect.UpdateText("UPDATE", Command);
					}
					ReturnValue = FunctionResult.OK;
				}
				break;
			// PRE records the sender's unfinished text so the partner and queue windows can show
			// it.
			case "PRE":
				inputData.InputText = (string)Item["MsgTxt"];
				inputData.InputID = (string)Item["MsgID"];
				inputData.AuthorID = (string)Item["SenderID"];
				inputData.InputName = sender.Name;
				cls_DS.DataAdd(MachanData, inputData, frm_InputWnd, frm_PartnerWnd, frm_VoiceQue, MyUserID, false);
				ReturnValue = FunctionResult.OK;
				break;
			case "TIMER":
				TeamRemainTime.Text = (string)Item["MsgTxt"];
				// Timer and chat messages from other users are marked ChainNG "YES" so they are
				// not forwarded again; our own go out to the transports.
				if((string)Item["SenderID"] != MyUserID) {
					Item["ChainNG"] = "YES";
				}
				break;
			case "MSG":
				MessageBox_AddMsg((string)Item["MsgTxt"], (string)Item["SenderID"]);
				if((string)Item["SenderID"] != MyUserID) {
					Item["ChainNG"] = "YES";
				}
				break;
			case "SENDNAME": {
				ViewDataClass prevData = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"], 1, true, false, false);
				// SENDNAME turns the line into the local author name followed by "／", placed after
				// the previous message, and finalises it.
				Item["MsgTxt"] = frm_Config.AuthorName.Text + "／";
				if(prevData != null) {
					Item["InsertPosition"] = prevData.MsgID;
				}
				isFinalize = true;
				break;
			}
			case "CANCEL":
				if((string)Item["MsgID"] != null) {
					ViewDataClass cancelData = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"]);
					if(cancelData != null) {
						/* 確定済みの内容に戻す */
						Item["MsgTxt"] = cancelData.MsgData_FIN;
						if(cancelData.MsgSubData_FIN != null) {
							Item["MsgTxt_Ex"] = cancelData.MsgSubData_FIN;
						}
						Item["AuthorID"] = cancelData.AuthorID;
						Item["Action"] = "FIN";
						Item["Modified"] = false;
						Item["UnlockRequest"] = true;
						isFinalize = true;
					}
					else {
						isClearInput = true;
					}
				}
				break;
			case "TRANSLATE": {
				if(frm_RespeakCorrect.InvokeRequired) {
					frm_RespeakCorrect.Invoke(new MethodInvoker(delegate {
						frm_RespeakCorrect.UpdateText("TRANSLATE", Command);
					}));
				}
				else {
					frm_RespeakCorrect.UpdateText("TRANSLATE", Command);
				}
				if(frm_RollEditWnd.mnu_GetRecvdata.Checked) {
					frm_RollEditWnd.Invoke(new MethodInvoker(delegate {
						RollEditWnd_RecvTranslate(Command);
					}));
				}
				ViewDataClass translateData = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"]);
				if(translateData != null) {
					translateData.MsgTranslateData = (string)Item["MsgTxt"];
					cls_DS.DataAdd(MachanData, translateData);
				}
				// Compares the command's Langage with the code between the first "[" and the first
				// "]" of the local language ID, e.g. "English [en]" gives "en" (case-insensitive);
				// a match or a missing Langage sends the translation to the display when the
				// translation view is on.
				string recvLang = Command.ContainsKey("Langage") ? (string)Item["Langage"] : "";
				string xLangID = "";
				this.Invoke(new Action(delegate() {
					xLangID = TranslateLanguageID();
				}));
				string myLang = xLangID.Substring(xLangID.IndexOf("[") + 1, xLangID.IndexOf("]") - xLangID.IndexOf("[") - 1);
				if((recvLang == "" || recvLang.ToLower() == myLang.ToLower()) && mnu_TransrateView.Checked) {
					JsonConverter jsonCommand = new JsonConverter();
					Dictionary<string, object> sendItem = (Dictionary<string, object>)jsonCommand.Item;
					sendItem["Method"] = "TEXT";
					sendItem["Action"] = "ADD";
					// AuthorName is added only when the message is not already in the store, so
					// the display learns the name for a line it has not seen.
					if(translateData == null) {
						sendItem["AuthorName"] = author.Name;
					}
					sendItem["MsgTxt"] = (string)Item["MsgTxt"];
					if(Command.ContainsKey("MsgTxt_Ex")) {
						sendItem["MsgTxt_Ex"] = (string)Item["MsgTxt_Ex"];
					}
					sendItem["MsgID"] = (string)Item["MsgID"];
					sendItem["AuthorID"] = (string)Item["AuthorID"];
					sendItem["SenderID"] = (string)Item["SenderID"];
					sendItem["ShowText"] = mnu_TransrateView.Checked;
					sendItem["InputStatus"] = Item.ContainsKey("InputStatus") ? (string)Item["InputStatus"] : "";
					if(Command.ContainsKey("CR")) {
						sendItem["CR"] = Item["CR"];
					}
					else {
						sendItem["CR"] = "RETURN";
					}
					sendItem["Mode"] = "FIN";
					sendItem["AlreadyFinalized"] = Item["AlreadyFinalized"];
					sendItem["InsertPosition"] = "";
					sendItem["Result"] = "TRANSLATE";
					if(Command.ContainsKey("oxk")) {
						sendItem["oxk"] = (string)Item["oxk"];
					}
					DispSend_Invoke(jsonCommand);
				}
				break;
			}
			case "MONITOR":
				inputData.InputText = (string)Item["MsgTxt"];
				if((inputData.InputName == "" && sender.Name != "") || inputData.InputName != sender.Name) {
					inputData.InputName = sender.Name;
				}
				inputData.AuthorID = (string)Item["SenderID"];
				inputData.InputID = (string)Item["MsgID"];
				cls_DS.DataAdd(MachanData, inputData, frm_InputWnd, frm_PartnerWnd, frm_VoiceQue, MyUserID, false);
				break;
			case "SET":
				// SET finalises at once unless Position_Fix_at_FIN is set; in that case it only
				// updates the sender's in-progress text, like MONITOR.
				if(!Position_Fix_at_FIN) {
					isFinalize = true;
				}
				else {
					inputData.InputText = (string)Item["MsgTxt"];
					if((inputData.InputName == "" && sender.Name != "") || inputData.InputName != sender.Name) {
						inputData.InputName = sender.Name;
					}
					inputData.AuthorID = (string)Item["SenderID"];
					inputData.InputID = (string)Item["MsgID"];
					cls_DS.DataAdd(MachanData, inputData, frm_InputWnd, frm_PartnerWnd, frm_VoiceQue, MyUserID, false);
				}
				break;
			case "FIN":
			case "DIRECT":
				isFinalize = true;
				break;
			case "DEL": {
				// DEL looks the line up, finds the following line, tells the display to delete it,
				// removes it from the store and refreshes the input list.
				ViewDataClass delData = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"], 0, true, false, true);
				if(delData != null) {
					ViewDataClass nextData = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"], 1, true, true, true);
					JsonConverter jsonCommand = new JsonConverter();
					Dictionary<string, object> sendItem = (Dictionary<string, object>)jsonCommand.Item;
					sendItem["Method"] = "TEXT";
					sendItem["Action"] = "DEL";
					if(Command.ContainsKey("MsgTxt")) {
						sendItem["MsgTxt"] = (string)Item["MsgTxt"];
					}
					else {
						sendItem["MsgTxt"] = "";
					}
					sendItem["MsgID"] = (string)Item["MsgID"];
					sendItem["AuthorID"] = (string)Item["AuthorID"];
					sendItem["SenderID"] = MyUserID;
					sendItem["ShowText"] = true;
					if(Command.ContainsKey("CR")) {
						sendItem["CR"] = Item["CR"];
					}
					sendItem["AlreadyFinalized"] = Item["AlreadyFinalized"];
					DispSend_Invoke(jsonCommand);
					cls_DS.DataDel(MachanData, delData);
					UpdateInputWnd();
					// If the deleted line was open in reedit mode and a following line exists, a
					// FIX/START for that line is issued at priority 0 and selected in the
					// correction window, so editing continues on the next line.
					if(nextData != null && frm_InputWnd.isReeditMode && MyInputID == (string)Item["MsgID"]) {
						/* 次の行の修正に移る */
						jsonCommand.Clear();
						sendItem = (Dictionary<string, object>)jsonCommand.Item;
						sendItem["Method"] = "INPUT";
						sendItem["Mode"] = "FIX";
						sendItem["Action"] = "START";
						sendItem["Target"] = "INPUTWND";
						sendItem["MsgID"] = nextData.MsgID;
						sendItem["AuthorID"] = nextData.AuthorID;
						sendItem["SenderID"] = MyUserID;
						CommandRequest(jsonCommand, 0);
						frm_RespeakCorrect.CursorSelect(nextData.MsgID);
						ReturnValue = FunctionResult.OK;
						break;
					}
					// With no following line, SenderID is forced to this user so the clear-input
					// branch below accepts it, and the input box goes back to a blank line.
					if(nextData == null && frm_InputWnd.isReeditMode && MyInputID == (string)Item["MsgID"] && (string)Item["Method"] == "INPUT") {
						Item["SenderID"] = MyUserID;
						frm_RespeakCorrect.CursorUnselect();
						isClearInput = true;
						break;
					}
				}
				ReturnValue = FunctionResult.OK;
				break;
			}
			case "NEXT":
				isClearInput = true;
				break;
			}

			if(isFinalize) {
				// Finalising starts as NG and ends as OK after the store and display are updated.
				if((string)Item["Action"] == "SET" || (string)Item["Action"] == "FIN" || (string)Item["Action"] == "SENDNAME" || (string)Item["Action"] == "DIRECT" || (Command.ContainsKey("DataRoute") && (string)Item["DataRoute"] == "OUTER")) {
					ReturnValue = FunctionResult.NG;
					if((string)Item["Action"] == "FIN" || (string)Item["Action"] == "DIRECT" || (string)Item["Action"] == "SENDNAME") {
						Item["UnlockRequest"] = true;
						if(frm_RollEditWnd.mnu_GetRecvdata.Checked) {
							frm_RollEditWnd.Invoke(new MethodInvoker(delegate {
								RollEditWnd_RecvText(Command);
							}));
						}
						// Command is replaced by the ruby-processed copy, and Item is fetched
						// again because later steps must read and write the new object.
						Command = RubiProcedure(Command);
						Item = (Dictionary<string, object>)Command.Item;
					}
					else if(!Command.ContainsKey("MsgTxt_Ex") && mnu_SendingEditingRubi.Checked) {
						Command = RubiProcedure(Command);
						Item = (Dictionary<string, object>)Command.Item;
					}
					// Ruby sub-text is dropped when both automatic ruby options are off or the
					// command says NoMakeRubi.
					if((!mnu_AutoRubi.Checked && !mnu_RubiPriorityforUDtalk.Checked) || (Command.ContainsKey("NoMakeRubi") && (bool)Item["NoMakeRubi"])) {
						if(Command.ContainsKey("MsgTxt_Ex")) {
							Command.Delete("MsgTxt_Ex");
						}
					}
					inputData.InputText = (string)Item["MsgTxt"];
					if((inputData.InputName == "" && sender.Name != "") || inputData.InputName != sender.Name) {
						inputData.InputName = sender.Name;
					}
					inputData.AuthorID = (string)Item["SenderID"];
					inputData.InputID = (string)Item["MsgID"];
					// FIN and DIRECT finish the line, so the sender's in-progress text and ID are
					// cleared.
					if((string)Item["Action"] == "FIN" || (string)Item["Action"] == "DIRECT") {
						inputData.InputText = "";
						inputData.InputID = "";
					}
					ViewDataClass viewData = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"]);
					// A FIN from another client (OUTER route) for a line already in the store
					// counts as a re-edit when the line was finalised before or the command says
					// Modified: AlreadyFinalized becomes true and the sender's EditCount goes up
					// by one.
					if((string)Item["Action"] != "DIRECT" && (string)Item["Action"] != "SENDNAME" && Command.ContainsKey("DataRoute") && (string)Item["DataRoute"] == "OUTER" && viewData != null) {
						if(viewData.MsgData_FIN != null) {
							if((string)Item["Action"] == "FIN") {
								Item["AlreadyFinalized"] = true;
								inputData.EditCount++;
							}
						}
						else if(Command.ContainsKey("Modified") && (bool)Item["Modified"] && (string)Item["Action"] == "FIN") {
							Item["AlreadyFinalized"] = true;
							inputData.EditCount++;
						}
					}
					cls_DS.DataAdd(MachanData, inputData, frm_InputWnd, frm_PartnerWnd, frm_VoiceQue, MyUserID, true);

					bool isNewData = false;
					string insertPosition = "";
					// An existing line is updated in place; otherwise a new TEXT entry is made
					// with FirstDate from the optional Time value, or 0.
					if(viewData != null) {
						viewData.MsgData = (string)Item["MsgTxt"];
						viewData.AuthorID = (string)Item["AuthorID"];
						viewData.MsgID = (string)Item["MsgID"];
						if(Command.ContainsKey("MsgTxt_Ex")) {
							viewData.MsgSubData = (string)Item["MsgTxt_Ex"];
						}
						viewData.CarrigeReturn = (string)Item["CR"] == "RETURN";
						viewData.LastStatus = (string)Item["Action"];
						viewData.AlreadyFinalized = (bool)Item["AlreadyFinalized"];
						// Finalising actions also save the text as the line's FIN version, which
						// CANCEL restores, and remember the local user's last finalised MsgID in
						// MyInputID_1rev.
						if((string)Item["Action"] == "FIN" || (string)Item["Action"] == "DIRECT" || (string)Item["Action"] == "SENDNAME") {
							viewData.MsgData_FIN = (string)Item["MsgTxt"];
							if(Command.ContainsKey("MsgTxt_Ex")) {
								viewData.MsgSubData_FIN = (string)Item["MsgTxt_Ex"];
							}
							if(inputData.AuthorID == MyUserID) {
								MyInputID_1rev = (string)Item["MsgID"];
							}
						}
						// DataAdd returns the insert position, which is stored in the command and
						// sent to the display.
						insertPosition = cls_DS.DataAdd(MachanData, viewData);
					}
					else {
						isNewData = true;
						double firstDate = 0d;
						if(Command.ContainsKey("Time")) {
							firstDate = double.Parse(Item["Time"].ToString());
						}
						ViewDataClass data = new ViewDataClass();
						data.MsgType = "TEXT";
						data.MsgData = (string)Item["MsgTxt"];
						data.AuthorID = (string)Item["AuthorID"];
						data.MsgID = (string)Item["MsgID"];
						data.Enabled = true;
						data.AlreadyFinalized = (bool)Item["AlreadyFinalized"];
						data.FirstDate = firstDate;
						data.LastStatus = (string)Item["Action"];
						data.CarrigeReturn = (string)Item["CR"] == "RETURN";
						if(Command.ContainsKey("MsgTxt_Ex")) {
							data.MsgSubData = (string)Item["MsgTxt_Ex"];
						}
						if((string)Item["Action"] == "FIN" || (string)Item["Action"] == "DIRECT" || (string)Item["Action"] == "SENDNAME") {
							data.MsgData_FIN = (string)Item["MsgTxt"];
							if(Command.ContainsKey("MsgTxt_Ex")) {
								data.MsgSubData_FIN = (string)Item["MsgTxt_Ex"];
							}
							if(inputData.AuthorID == MyUserID) {
								MyInputID_1rev = (string)Item["MsgID"];
							}
						}
						insertPosition = cls_DS.DataAdd(MachanData, data);
					}
					Item["InsertPosition"] = insertPosition;
					// The correction window is updated only when the command carries both MsgID
					// and MsgTxt; otherwise the missing cursor update is logged.
					if(Command.ContainsKey("MsgID") && Command.ContainsKey("MsgTxt")) {
						if(frm_RespeakCorrect.InvokeRequired) {
							frm_RespeakCorrect.Invoke(new MethodInvoker(delegate {
								frm_RespeakCorrect.UpdateText("UPDATE", Command);
							}));
						}
						else {
							frm_RespeakCorrect.UpdateText("UPDATE", Command);
						}
					}
					else {
						cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "カーソル修正指示ができない", null);
					}
					UpdateInputWnd();
					// A failure while building or sending the display command is logged at DEBUG
					// and does not stop the rest of the finalise step.
					try {
						JsonConverter jsonCommand = new JsonConverter();
						Dictionary<string, object> sendItem = (Dictionary<string, object>)jsonCommand.Item;
						sendItem["Method"] = "TEXT";
						sendItem["Action"] = "ADD";
						if(isNewData) {
							sendItem["AuthorName"] = author.Name;
						}
						sendItem["MsgTxt"] = (string)Item["MsgTxt"];
						if(Command.ContainsKey("MsgTxt_Ex")) {
							sendItem["MsgTxt_Ex"] = (string)Item["MsgTxt_Ex"];
						}
						sendItem["MsgID"] = (string)Item["MsgID"];
						sendItem["AuthorID"] = (string)Item["AuthorID"];
						sendItem["SenderID"] = (string)Item["SenderID"];
						// Mode carries the action (SET, FIN, DIRECT or SENDNAME), and ShowText
						// follows the original-language view option.
						sendItem["ShowText"] = mnu_OriginLangView.Checked;
						sendItem["InputStatus"] = Item.ContainsKey("InputStatus") ? (string)Item["InputStatus"] : "";
						sendItem["CR"] = Item["CR"];
						sendItem["Mode"] = (string)Item["Action"];
						sendItem["AlreadyFinalized"] = Item["AlreadyFinalized"];
						sendItem["InsertPosition"] = insertPosition;
						sendItem["NoMakeRubi"] = Command.ContainsKey("NoMakeRubi") ? Item["NoMakeRubi"] : (object)false;
						if((bool)sendItem["NoMakeRubi"]) {
							jsonCommand.Delete("MsgTxt_Ex");
						}
						if(Command.ContainsKey("oxk")) {
							sendItem["oxk"] = (string)Item["oxk"];
						}
						DispSend_Invoke(jsonCommand);
					}
					catch(Exception e) {
						cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "DispSend():意図しない処理中断" + e.Message, e);
					}
					// When the finalised line is the one open locally and it came from another
					// user, or playback is replaying rather than recording, the input box is
					// refreshed with that text.
					if(MyInputID == (string)Item["MsgID"]) {
						if(MyUserID != (string)Item["SenderID"] || (frm_Playback.TimeUpdate.Enabled && !frm_Playback.NowRecording)) {
							JsonConverter updateCommand = Command;
							frm_InputWnd.Invoke(new MethodInvoker(delegate {
								InputWnd_OtherUpdate(updateCommand);
							}));
						}
					}
				}
				ReturnValue = FunctionResult.OK;
			}

			// Returning to a blank line applies only to this user's own commands, not to API
			// targets, and not when NextAction is STAY.
			if(isClearInput) {
				if((string)Item["SenderID"] == MyUserID) {
					if(!Command.ContainsKey("Target") || (string)Item["Target"] != "API") {
						if(!Command.ContainsKey("NextAction") || (string)Item["NextAction"] != "STAY") {
							/* 入力欄を新規入力に戻す */
							inputData.InputText = "";
							inputData.InputID = (string)Item["MsgID"];
							inputData.AuthorID = (string)Item["SenderID"];
							MyInputID = "";
							InputDataAuthorID = "";
							InputDataAuthorName = "";
							frm_InputWnd.InputText.Text = "";
							frm_InputWnd.FirstEditMode = false;
							frm_InputWnd.InputText.Modified = false;
							// MyInputID was just cleared, so reedit mode always turns off here.
							frm_InputWnd.isReeditMode = MyInputID != "";
							// A VOICECTRL target passes true as the second argument of
							// EnableInputEdit; every other target passes false.
							if(Command.ContainsKey("Target") && (string)Item["Target"] == "VOICECTRL") {
								frm_InputWnd.EnableInputEdit(false, true, false);
							}
							else {
								frm_InputWnd.EnableInputEdit(false, false, false);
							}
							inputData.InputName = sender.Name;
							cls_DS.DataAdd(MachanData, inputData, frm_InputWnd, frm_PartnerWnd, frm_VoiceQue, MyUserID, false);
							frm_RespeakCorrect.CursorUnselect();
							UpdateInputWnd();
						}
					}
				}
				ReturnValue = FunctionResult.OK;
			}

			// In braille-assist mode, finishing a new line with FIN sends a ROLLUP so the input
			// box reopens the nearest line for reading.
			if(frm_InputWnd.mnu_BraillAssist.Checked && (string)Item["Action"] == "FIN" && MyInputID == "" && !frm_InputWnd.isReeditMode) {
				JsonConverter jsonCommand = new JsonConverter();
				Dictionary<string, object> sendItem = (Dictionary<string, object>)jsonCommand.Item;
				sendItem["Method"] = "INPUT";
				sendItem["Mode"] = "FIX";
				sendItem["Action"] = "ROLLUP";
				sendItem["Target"] = "INPUTWND";
				sendItem["AuthorID"] = "";
				sendItem["ComStat"] = "VOICEOFF";
				sendItem["SenderID"] = MyUserID;
				sendItem["MsgID"] = "";
				CommandRequest(jsonCommand, 2);
			}
			return Command;
		}

		/// <summary>
		/// Opens the picture of a stored message in the drawing window and records it in DrawPictID
		/// and DrawPictAuthorID as the picture being drawn. The message must exist in the store;
		/// otherwise target is null and the exception is logged by CommandRequest.
		/// </summary>
		private void handwrite_fix_request(JsonConverter Command) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			ViewDataClass target = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"]);
			string pictPath = PictTemplate_Path + "\\" + target.FileName;
			DrawPictID = target.MsgID;
			DrawPictAuthorID = target.AuthorID;
			frm_Tegaki.LoadPict(pictPath, target.MsgID, false);
			frm_Tegaki.Activate();
			frm_Tegaki.Focus();
		}

		/// <summary>
		/// Drawing-window counterpart of input_lock_request: records lock grants and releases for a
		/// message and sets edit permission from DrawPictID instead of MyInputID. On release of the
		/// picture being drawn it re-requests the lock with a HANDWRITE/FIX/LOCK command and clears
		/// the drawing. ReturnValue becomes OK only for ON.
		/// </summary>
		private void handwrite_sendlock_request(JsonConverter Command, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			cls_DS.DataSearch_Author(MachanData, (string)Item["SenderID"]);
			ViewDataClass target = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"]);
			if(target != null){
				if((string)Item["Action"] == "ON") {
					if((string)Item["Result"] == "YES") {
						//ロック成功
						LockedID[(string)Item["MsgID"]] = (string)Item["SenderID"];
						target.LockerID = (string)Item["SenderID"];
						cls_DS.DataAdd(MachanData, target);
					}
					if(DrawPictID != "" && (string)Item["Token"] == "YES" ) {
						if(mnu_ViewMode.Checked == false) {
							//ロック解除要求に対して、許可がでた
							if((LockedID.ContainsKey((string)Item["MsgID"]) && LockedID[(string)Item["MsgID"]] == DrawPictID) || 
							target.LastStatus == "DIRECT" || target.LastStatus == "FIN" || target.LastStatus == "SEND"){
								if(DrawPictID == (string)Item["MsgID"]){
									//自分の状態を受け渡しできる状態に戻す
									cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=On/P4(ロック許可)→" + (string)Item["MsgID"], null);
									/*
										受け渡しできる自分IDと受けっとったIDが一致した。
										自分は受け渡しできる状態に戻す
									*/
									frm_Tegaki.BeginInvoke(new Action(delegate(){
										//相手が手書きを使っていた場合のEnableの対策であって、本来は不要な処理。
										frm_InputWnd.EnableInputEdit(true, false, false);
									}));
								}
								else {
									cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Stay/P4.2(許可はでたが対象IDではない)→" + (string)Item["MsgID"], null);
								}
							}
							else if(frm_InputWnd.isReeditMode == true){ //入力モードが修正入力モードの場合の処理
								if(LockedID.ContainsKey((string)Item["MsgID"]) && LockedID[(string)Item["MsgID"]] == MyUserID){ //ロック要求で許可が出た場合
									if(MyInputID == (string)Item["MsgID"]) {
										frm_Tegaki.BeginInvoke(new Action(delegate(){
											//相手が手書きを使っていた場合のEnableの対策であって、本来は不要な処理。
											frm_InputWnd.EnableInputEdit(true, false, false);
										}));
									}
								}
								else {
									if(MyInputID == (string)Item["MsgID"]) {
										cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=NG/P4.3.3(Lockは他者持ち)→" + (string)Item["MsgID"], null);
										frm_Tegaki.BeginInvoke(new Action(delegate(){
											frm_InputWnd.EnableInputEdit(false, false, false);
										}));
									}
								}
							}
						}
						else { //読み取り専用モード
							frm_InputWnd.DiseableInputEdit(0);
							cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=P/NG/(読み取り専用)→" + (string)Item["MsgID"], null);
						}
					}
					ReturnValue = FunctionResult.OK;
				}
				else if((string)Item["Action"] == "OFF") {
					// Release: the message leaves LockedID, its stored LockerID is cleared, and
					// the correction window is told.
					if(LockedID.ContainsKey((string)Item["MsgID"])) {
						LockedID.Remove((string)Item["MsgID"]);
					}
					cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/1(ロック解除)→" + (string)Item["MsgID"], null);
					target.LockerID = "";
					cls_DS.DataAdd(MachanData, target);
					if(DrawPictID == (string)Item["MsgID"] ){
						if(!Command.ContainsKey("PlaybackFlag") || (string)Item["PlaybackFlag"] != "TRUE") {
							cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/P2(ロック再要求)→" + (string)Item["MsgID"], null);
							Stopwatch cycleWatch = new Stopwatch();
							CycleCalcTimer[(string)Item["MsgID"]] = cycleWatch;
							cycleWatch.Start();
							JsonConverter jsonCommand = new JsonConverter();
							Dictionary<string, object> sendItem = (Dictionary<string, object>)jsonCommand.Item;
							sendItem["Method"] = "HANDWRITE";
							sendItem["Mode"] = "FIX";
							sendItem["Action"] = "LOCK";
							sendItem["AuthorID"] = target.AuthorID;
							sendItem["SenderID"] = MyUserID;
							sendItem["MsgID"] = Item["MsgID"];
							sendItem["CR"] = target.CarrigeReturn == true ? "RETURN" : "";
							sendItem["MsgTxt"] = target.MsgData;
							sendItem["ChainNG"] = "NO";
							sendItem["Target"] = "INPUTWND";
							CommandRequest(jsonCommand, 2);
						}
					}
					if(DrawPictID == (string)Item["MsgID"]) {
						frm_Tegaki.Invoke(new Action(delegate(){
							PictClear();
						}));
					}
					if(frm_RespeakCorrect.Created) {
						frm_RespeakCorrect.Invoke(new MethodInvoker(delegate {
							RespeakCorrect_LockUpdate(Command);
						}));
					}
				}
			}
			else {
				cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Reject/(IDがみつからない/vdがない) ID=" + (string)Item["MsgID"], null);
			}
		}

		/// <summary>
		/// Handles drawing commands. It ensures the sender has author and input records, sets
		/// Locked, then deletes a picture (DEL), loads one into the drawing window (LOAD), or saves
		/// a sent picture as PNG and announces it to the display (SEND). CLEAR and LINE only report
		/// OK.
		/// </summary>
		private void handwrite_draw_request(JsonConverter Command, string LogText, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			/* Check Author */
			AuthorClass dataSearchResult_author = cls_DS.DataSearch_Author(MachanData, (string)Item["SenderID"]);
			if(dataSearchResult_author == null){
				AuthorClass data = new AuthorClass();
				data.ID = (string)Item["SenderID"];
				// IP is copied only when "IP:" occurs after the first character of the raw command
				// text.
				if(Command.Text.IndexOf("IP:") > 0){
					data.IP = (string)Item["IP"];
				}
				data.Name = "unknow:4";
				data.ToolName = "Machan";
				cls_DS.DataAdd(MachanData, data, frm_PartnerWnd, MyUserID);
				dataSearchResult_author = data;
			}
			
			InputDataClass dataSearchResult_input = cls_DS.DataSearch_Input(MachanData, (string)Item["SenderID"]);
			if(dataSearchResult_input == null){
				InputDataClass data = new InputDataClass();
				data.AuthorID = dataSearchResult_author.ID;
				data.InputName = dataSearchResult_author.Name;
				cls_DS.DataAdd(MachanData, data, frm_InputWnd, frm_PartnerWnd, frm_VoiceQue, MyUserID, false);
			}
			LastAuthorID = cls_DS.GetLastAuthorID(MachanData);
			 
			// Locked is true when the message's lock holder equals DrawPictID or nothing is being
			// drawn.
			if(LockedID.ContainsKey((string)Item["MsgID"]) && LockedID [(string)Item["MsgID"]] == DrawPictID || DrawPictID == "") {
				Item["Locked"] = true;	
			}
			else { 
				Item["Locked"] = false;	
			}

			/* Command action */
			switch((string)Item["Action"]){
			case "DEL": {
				ViewDataClass target = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"]);
				if(target != null) {
					string deletePath = PictTemplate_Path + "\\" + target.FileName;
					// A failed file delete is logged, but the display is still told and the store
					// entry is still removed.
					try {
						File.Delete(deletePath);
					}
					catch(Exception e) {
						ReturnValue = FunctionResult.NG;
						cls_Function.LogRecoder("CommandRequest", "ERROR", "PICTファイル削除処理エラー ; " + e.Message, LogText, e);
					}
					JsonConverter jsonCommand = new JsonConverter();
					Dictionary<string, object> sendItem = (Dictionary<string, object>)jsonCommand.Item;
					sendItem["Method"] = "PICT";
					sendItem["Action"] = "DEL";
					sendItem["Filename"] = deletePath;
					sendItem["MsgID"] = (string)Item["MsgID"];
					sendItem["AuthorID"] = (string)Item["AuthorID"];
					sendItem["SenderID"] = MyUserID;
					sendItem["ShowText"] = true;
					sendItem["CR"] = Item["CR"];
					sendItem["ChainNG"] = "NO";
					sendItem["AlreadyFinalized"] = Item["AlreadyFinalized"];
					if(LockedID.ContainsKey((string)Item["MsgID"]) && LockedID[(string)Item["MsgID"]] == MyUserID || DrawPictID == "") {
						sendItem["Locked"] = true;
					}
					else {
						sendItem["Locked"] = false;
					}
					DispSend_Invoke(jsonCommand);
					cls_DS.DataDel(MachanData, target);
					// Deleting the picture being drawn ends the drawing session.
					if(DrawPictID == (string)Item["MsgID"]) {
						DrawPictID = "";
					}
				}
				ReturnValue = FunctionResult.OK;
				break;
			}
			case "CLEAR":
				ReturnValue = FunctionResult.OK;
				break;
			case "LOAD":
				// The drawing window is opened first when it has no handle, so the load can run on
				// its thread.
				if(!frm_Tegaki.IsHandleCreated) {
					mnu_Handwrite_Click(null, null);
				}
				if(frm_Tegaki.InvokeRequired) {
					frm_Tegaki.Invoke(new MethodInvoker(delegate {
						frm_Tegaki.PictClear();
						frm_Tegaki.PictLoad((string)Item["Filename"]);
						// NextAction SEND sends the loaded picture at once through the window's
						// own send handler.
						if(Command.ContainsKey("NextAction") && (string)Item["NextAction"] == "SEND") {
							frm_Tegaki.mnu_Send_Click(null, null);
						}
					}));
				}
				else {
					frm_Tegaki.PictClear();
					frm_Tegaki.PictLoad((string)Item["Filename"]);
					if(Command.ContainsKey("NextAction") && (string)Item["NextAction"] == "SEND") {
						frm_Tegaki.mnu_Send_Click(null, null);
					}
				}
				ReturnValue = FunctionResult.OK;
				break;
			case "LINE":
				ReturnValue = FunctionResult.OK;
				break;
			case "SEND": {
				/* 保存ファイル名の決定 */
				string fileID = ((string)Item["MsgID"]).Replace(".", "").Replace("\\", "");
				string filePath = PictTemplate_Path + "\\" + fileID + ".png";
				while(File.Exists(filePath)) {
					fileID = ((string)Item["MsgID"]).Replace(".", "").Replace("\\", "") + "_" + new Random().Next(9999999);
					filePath = PictTemplate_Path + "\\" + fileID + ".png";
				}
				string fileName = fileID + ".png";

				ViewDataClass target = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"]);
				// The store entry becomes a finalised picture line whose text is empty and whose
				// FileName points to the saved PNG; AlreadyFinalized is set on the command as
				// well.
				if(target != null) {
					target.AuthorID = (string)Item["AuthorID"];
					target.MsgID = (string)Item["MsgID"];
					target.CarrigeReturn = (string)Item["CR"] == "RETURN";
					target.MsgData = "";
					target.FileName = fileName;
					target.LastStatus = (string)Item["Action"];
					target.AlreadyFinalized = true;
					Item["AlreadyFinalized"] = true;
					cls_DS.DataAdd(MachanData, target);
				}
				else {
					ViewDataClass data = new ViewDataClass();
					data.MsgType = "PICT";
					data.MsgData = "";
					data.FileName = fileName;
					data.AuthorID = (string)Item["AuthorID"];
					data.MsgID = (string)Item["MsgID"];
					data.Enabled = true;
					data.LastStatus = (string)Item["Action"];
					data.CarrigeReturn = (string)Item["CR"] == "RETURN";
					data.AlreadyFinalized = true;
					Item["AlreadyFinalized"] = true;
					cls_DS.DataAdd(MachanData, data);
				}
				try {
					// StreamData is Base64 image data; it is decoded, redrawn at the same size
					// onto a new bitmap with bicubic interpolation and written as PNG, replacing
					// any file of that name. A failure sets NG but the display is still told
					// below.
					Image srcImage = Image.FromStream(new MemoryStream(Convert.FromBase64String((string)Item["StreamData"])));
					Bitmap saveImage = new Bitmap(srcImage.Width, srcImage.Height);
					Graphics g = Graphics.FromImage(saveImage);
					g.InterpolationMode = InterpolationMode.HighQualityBicubic;
					g.DrawImage(srcImage, new Rectangle(0, 0, srcImage.Width, srcImage.Height), 0, 0, srcImage.Width, srcImage.Height, GraphicsUnit.Pixel);
					g.Dispose();
					FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
					saveImage.Save(fs, ImageFormat.Png);
					fs.Close();
				}
				catch(Exception e) {
					ReturnValue = FunctionResult.NG;
					cls_Function.LogRecoder("CommandRequest", "ERROR", "PICTファイル保存処理エラー ; " + e.Message, LogText, e);
				}
				JsonConverter jsonCommand = new JsonConverter();
				Dictionary<string, object> sendItem = (Dictionary<string, object>)jsonCommand.Item;
				sendItem["Method"] = "PICT";
				sendItem["Action"] = "ADD";
				sendItem["Mode"] = "FIN";
				sendItem["Filename"] = filePath;
				sendItem["X1"] = 150;
				sendItem["MsgID"] = (string)Item["MsgID"];
				sendItem["AuthorID"] = (string)Item["AuthorID"];
				sendItem["ShowText"] = true;
				sendItem["CR"] = Item["CR"];
				sendItem["AlreadyFinalized"] = Item["AlreadyFinalized"];
				DispSend_Invoke(jsonCommand);
				// When this user sent the picture being drawn and a following line exists, a timed
				// INPUT/LOCK/OFF for it is issued so the lock is released.
				if(DrawPictID == (string)Item["MsgID"] && MyUserID == (string)Item["SenderID"]) {
					ViewDataClass nextData = cls_DS.DataSearch_View(MachanData, (string)Item["MsgID"], 1, true, false, true);
					if(nextData != null) {
						Stopwatch cycleWatch = new Stopwatch();
						CycleCalcTimer[(string)Item["MsgID"]] = cycleWatch;
						cycleWatch.Start();
						JsonConverter unlockCommand = new JsonConverter();
						Dictionary<string, object> unlockItem = (Dictionary<string, object>)unlockCommand.Item;
						unlockItem["Method"] = "INPUT";
						unlockItem["Mode"] = "LOCK";
						unlockItem["Action"] = "OFF";
						unlockItem["AuthorID"] = nextData.AuthorID;
						unlockItem["SenderID"] = MyUserID;
						unlockItem["MsgID"] = DrawPictID;
						unlockItem["CR"] = "RETURN";
						unlockItem["MsgTxt"] = "";
						unlockItem["ChainNG"] = "NO";
						CommandRequest(unlockCommand, 2);
						cls_Function.LogRecoder("CommandRequest", "DEBUG", "受", "Lock=Off/5", null);
					}
				}
				// With the send-to-preview option on, the saved file is also shown in the preview
				// window through a PREVIEW command.
				if(mnu_PictSendtoPrev.Checked) {
					JsonConverter previewCommand = new JsonConverter();
					Dictionary<string, object> previewItem = (Dictionary<string, object>)previewCommand.Item;
					previewItem["Method"] = "PREVIEW";
					previewItem["Mode"] = "FILE";
					previewItem["Action"] = "LOAD";
					previewItem["Target"] = "FILE";
					previewItem["SenderID"] = (string)Item["AuthorID"];
					previewItem["AuthorID"] = (string)Item["AuthorID"];
					previewItem["MsgID"] = (string)Item["MsgID"];
					previewItem["Filename"] = filePath;
					CommandRequest(previewCommand, 2);
				}
				ReturnValue = FunctionResult.OK;
				break;
			}
			}
		}

		/// <summary>
		/// Handles user registration for Target USER only. UPDATE and JOIN create or update the
		/// author record; every mode then creates or updates the sender's input record. JOIN from
		/// an unseen sender is answered with our own registration, VOICE updates the voice type,
		/// BYE removes the sender, and DISCONNECT or CLEAR removes every input record and registers
		/// the local user again.
		/// </summary>
		private void register_user(JsonConverter Command) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["Target"] != "USER"){
				return;
			}
			if((string)Item["Mode"] == "UPDATE" || (string)Item["Mode"] == "JOIN"){
				/* Resolve Author */
				string _AuthorID = "";
				if(Command.ContainsKey("AuthorID")){
					_AuthorID = (string)Item["AuthorID"];
				}
				// An empty AuthorID matches no record, so a new AuthorClass is filled from
				// whatever keys the command has; ToolName defaults to "Machan" when TName is
				// absent.
				AuthorClass dataSearchResult_author = cls_DS.DataSearch_Author(MachanData, _AuthorID);
				if(dataSearchResult_author == null){
					dataSearchResult_author = new AuthorClass();		
				}
				if(Command.ContainsKey("AuthorID")){
					dataSearchResult_author.ID = (string)Item["AuthorID"];
				}
				if(Command.ContainsKey("AuthorName")){
					dataSearchResult_author.Name = (string)Item["AuthorName"];
				}
				if(Command.ContainsKey("IP")){
					dataSearchResult_author.IP = (string)Item["IP"];
				}
				if(Command.ContainsKey("TName")){
					dataSearchResult_author.ToolName = (string)Item["TName"];
				}
				else {
					dataSearchResult_author.ToolName = "Machan";
				}
				cls_DS.DataAdd(MachanData, dataSearchResult_author, frm_PartnerWnd, MyUserID);
				// A registration for this user's ID also updates the local screen name.
				if(dataSearchResult_author.ID == MyUserID){
					MyScreenName = dataSearchResult_author.Name;
				}
			}
			
			/* Resolve Input */
			InputDataClass dataSearchResult_input = cls_DS.DataSearch_Input(MachanData, (string)Item["SenderID"]);
			bool isNewInput = dataSearchResult_input == null;
			// A new input record starts with VoiceType "none" and an empty VoiceStatus until the
			// command supplies them.
			if(dataSearchResult_input == null){
				dataSearchResult_input = new InputDataClass();
				dataSearchResult_input.VoiceType = "none";
				dataSearchResult_input.VoiceStatus = "";
			}
			dataSearchResult_input.AuthorID = (string)Item["SenderID"];
			if(Command.ContainsKey("AuthorName")){
				dataSearchResult_input.InputName = (string)Item["AuthorName"];
			}
			if(Command.ContainsKey("VoiceSource")){
				dataSearchResult_input.VoiceType = (string)Item["VoiceSource"];
			}
			if(Command.ContainsKey("VoiceStatus")){
				dataSearchResult_input.VoiceStatus = (string)Item["VoiceStatus"];
			}
			cls_DS.DataAdd(MachanData, dataSearchResult_input, frm_InputWnd, frm_PartnerWnd, frm_VoiceQue, MyUserID, true);
			
			/* Post process */
			if((string)Item["Mode"] == "JOIN"){
				// Replying only to a sender seen for the first time keeps two clients from
				// answering each other's UPDATE without end.
				if(isNewInput){
					JsonConverter jsonCommand = new JsonConverter();
					Dictionary<string, object> sendItem = (Dictionary<string, object>)jsonCommand.Item;
					sendItem["Method"] = "REGIST";
					sendItem["Mode"] = "UPDATE";
					sendItem["Target"] = "USER";
					sendItem["IP"] = frm_Config.SendOwnerIP;
					sendItem["TName"] = "Machan";
					sendItem["AuthorID"] = MyUserID;
					sendItem["VoiceSource"] = "-1";
					sendItem["VoiceStatus"] = "OFF";
					sendItem["AuthorName"] = frm_Config.AuthorName.Text;
					sendItem["SenderID"] = MyUserID;
					CommandRequest(jsonCommand, 2);
				}
			}
			if((string)Item["Mode"] == "VOICE"){
				/* 声情報の更新 */
				InputDataClass currentdat = cls_DS.DataSearch_Input(MachanData, (string)Item["SenderID"]);
				if(currentdat == null){//相手先新規
					InputDataClass data = new InputDataClass();
					data.AuthorID = (string)Item["SenderID"];
					data.InputName = (string)Item["AuthorName"];
					if(Command.ContainsKey("VoiceSource")){
						data.VoiceType = (string)Item["VoiceSource"];
					}
					cls_DS.DataAdd(MachanData, data, frm_InputWnd, frm_PartnerWnd, frm_VoiceQue, MyUserID, true);
				}
				else {
					if(Command.ContainsKey("VoiceSource")){
						currentdat.VoiceType = (string)Item["VoiceSource"];
					}
					cls_DS.DataAdd(MachanData, currentdat, frm_InputWnd, frm_PartnerWnd, frm_VoiceQue, MyUserID, true);
				}
			}
			// BYE runs after the input record was refreshed above, so the record is created or
			// updated first and then removed.
			if((string)Item["Mode"] == "BYE"){
				InputDataClass data = cls_DS.DataSearch_Input(MachanData, (string)Item["SenderID"]);
				if(data != null){
					cls_DS.DataDel(MachanData, data, frm_PartnerWnd);
				}
			}
			if((string)Item["Mode"] == "DISCONNECT" || (string)Item["Mode"] == "CLEAR"){
				// MachanData_clone refers to the same dictionary, not a copy; walking it backwards
				// with a bounds check keeps ElementAt in range if DataDel removes entries while
				// looping.
				Dictionary<string, InputDataClass> MachanData_clone = MachanData.Data_Input;
				for(int i = MachanData_clone.Count - 1; i >= 0; i--) {
					if(i < MachanData_clone.Count) {
						var data = MachanData_clone.ElementAt(i);
						cls_DS.DataDel(MachanData, data.Value, frm_PartnerWnd);
					}
				}
				// After clearing, the local user is registered again so its own entry stays in the
				// list.
				RegistMyData(MyUserID);
				if(frm_PartnerWnd.Created) {
					frm_PartnerWnd.Invoke(new Action(delegate(){
						frm_PartnerWnd.InputList.ClearSelection();
					}));
				}
			}
		}

		/// <summary>
		/// CONFIG-only font and colour change applied equally to the voice window's preview text,
		/// text list and follow line; other modes return with ReturnValue unchanged.
		/// </summary>
		private void voicectrl_control(JsonConverter Command, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["Mode"] != "CONFIG"){
				return;
			}
			if((string)Item["Action"] == "FONT") {
				Font voiceFont = new Font(new FontFamily((string)Item["FontName"]), float.Parse((string)Item["FontSize"]));
				frm_VoiceControl.PreviewText.Font = voiceFont;
				frm_VoiceControl.TextList.Font = voiceFont;
				frm_VoiceControl.FllowLine.Font = voiceFont;
				ReturnValue = FunctionResult.OK;
			}
			if((string)Item["Action"] == "FC") {
				frm_VoiceControl.PreviewText.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				frm_VoiceControl.TextList.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				frm_VoiceControl.FllowLine.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
				ReturnValue = FunctionResult.OK;
			}
			if((string)Item["Action"] == "BC") {
				frm_VoiceControl.PreviewText.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				frm_VoiceControl.TextList.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				frm_VoiceControl.FllowLine.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
				ReturnValue = FunctionResult.OK;
			}
		}

		/// <summary>
		/// CONFIG changes the alert input's font or colours and returns without forwarding. DATA
		/// commands from a route other than INNER (DataRoute must be present) update the separate
		/// alert store MachanDataAlert and send ALERT ADD or DEL to the display; everything except
		/// CONFIG is then passed to CommandChain.
		/// </summary>
		private void alert_config_change(JsonConverter Command, string LogText, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["Mode"] == "CONFIG"){
				if((string)Item["Action"] == "FONT") {
					frm_Alert.InputText.Font = new Font(new FontFamily((string)Item["FontName"]), float.Parse((string)Item["FontSize"]));
					ReturnValue = FunctionResult.OK;
				}
				if((string)Item["Action"] == "FC") {
					frm_Alert.InputText.ForeColor = ColorTranslator.FromHtml((string)Item["ForeColor"]);
					ReturnValue = FunctionResult.OK;
				}
				if((string)Item["Action"] == "BC") {
					frm_Alert.InputText.BackColor = ColorTranslator.FromHtml((string)Item["BackColor"]);
					ReturnValue = FunctionResult.OK;
				}
				return;
			}

			if((string)Item["Mode"] == "DATA" && Command.ContainsKey("DataRoute") && (string)Item["DataRoute"] != "INNER"){
				/* Command action */
				switch((string)Item["Action"]){	
				case "SET":
				case "FIN":
				{
					// With the token-write options, "、" is replaced by a space: for our own alerts
					// when the send option is on, for others' when the receive option is on. The
					// change is made on the command, so the forwarded copy carries it too.
					if(mnu_TokenWrite_Trans.Checked == true && (string)Item["AuthorID"] == MyUserID ){
						Item["MsgTxt"] = ((string)Item["MsgTxt"]).Replace("、", " ");
					}
					if(mnu_TokenWrite_Recv.Checked == true && (string)Item["AuthorID"] != MyUserID ){
						Item["MsgTxt"] = ((string)Item["MsgTxt"]).Replace("、", " ");
					}
				
					/* Alertにデータ追加処理 */
					ViewDataClass chkData = cls_DS.DataSearch_View(MachanDataAlert, (string)Item["MsgID"]);
					if(chkData != null){
						chkData.MsgData = (string)Item["MsgTxt"];
						chkData.AuthorID = (string)Item["AuthorID"];
						chkData.MsgID = (string)Item["MsgID"];
						chkData.CarrigeReturn = (string)Item["CR"] == "RETURN"? true : false;
						cls_DS.DataAdd(MachanDataAlert, chkData);
					}
					else {
						ViewDataClass data = new ViewDataClass();
						data.MsgType = "ALERT";
						data.MsgData = (string)Item["MsgTxt"];
						data.AuthorID = (string)Item["AuthorID"];
						data.MsgID = (string)Item["MsgID"];
						data.Enabled = true;
						data.CarrigeReturn = (string)Item["CR"] == "RETURN"? true : false;
						cls_DS.DataAdd(MachanDataAlert, data);
					}
					
					//返信ですべてのノードに送る
					JsonConverter comm = new JsonConverter();
					Dictionary<string, object> commItem = (Dictionary<string, object>)comm.Item;
					commItem["Method"] = "ALERT";
					commItem["Action"] = "ADD";
					commItem["MsgTxt"] = (string)Item["MsgTxt"];
					commItem["MsgID"] = (string)Item["MsgID"];
					commItem["AuthorID"] = (string)Item["AuthorID"];
					commItem["ForeColor"] = ColorToHtml(frm_Alert.i_ForeColor);
					commItem["BackColor"] = ColorToHtml(frm_Alert.i_BackColor);
					commItem["FontName"] = frm_Alert.i_Font.FontFamily.Name;
					commItem["FontSize"] = frm_Alert.i_Font.Size;
					commItem["SenderID"] = MyUserID;
					commItem["ShowText"] = true;
					commItem["CR"] = Item["CR"];
					DispSend_Invoke(comm);

					ReturnValue = FunctionResult.OK;
					break;
				}
				case "DEL":
				{
					ViewDataClass chkData2 = cls_DS.DataSearch_View(MachanDataAlert, (string)Item["MsgID"]);
					if(chkData2 != null){
						cls_DS.DataDel(MachanDataAlert, chkData2);
					}
					//返信ですべてのノードに送る
					JsonConverter comm2 = new JsonConverter();
					Dictionary<string, object> comm2Item = (Dictionary<string, object>)comm2.Item;
					comm2Item["Method"] = "ALERT";
					comm2Item["Action"] = "DEL";
					comm2Item["MsgTxt"] = (string)Item["MsgTxt"];
					comm2Item["MsgID"] = (string)Item["MsgID"];
					comm2Item["AuthorID"] = (string)Item["AuthorID"];
					comm2Item["ShowText"] = true;
					comm2Item["CR"] = Item["CR"];
					DispSend_Invoke(comm2);
					ReturnValue = FunctionResult.OK;
					break;
				}
				case "NEXT":/* 新着は入力処理で処理するので何もしない */
					ReturnValue = FunctionResult.OK;
					break;
				}
			}
			CommandChain(Command, LogText, ref ReturnValue);
		}

		/// <summary>
		/// For STATUS commands, stores the sender's recognition status on its input record when one
		/// exists, and marks the command ChainNG "YES" so CommandChain does not forward it to the
		/// transports.
		/// </summary>
		private void voice_recognition_update(JsonConverter Command) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			switch ((string)Item["Mode"]) {
				case "STATUS" :
					InputDataClass targetdat = cls_DS.DataSearch_Input(MachanData, (string)Item["SenderID"]);
					if(targetdat != null){
						targetdat.VoiceStatus = (string)Item["Result"];
						cls_DS.DataAdd(MachanData, targetdat, frm_InputWnd, frm_PartnerWnd, frm_VoiceQue, MyUserID, true);
					}
					/* 変換器に送信されるのを回避するコマンドの調整 */
					Item["ChainNG"] = "YES";
					break;
			}
		}

		/// <summary>
		/// BRAILLE ON saves the view-mode setting in ViewStatus_o, forces view mode and locks the
		/// menu; OFF restores the saved value and unlocks it, so ON must come before OFF for the
		/// restore to be meaningful. ACTIVE and DEACTIVE with Target "InputWnd" switch control mode
		/// on whichever checked speech output supports it.
		/// </summary>
		private void UpdateTargetAssistMode(JsonConverter Command){
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			switch((string)Item["Action"]) {
			case "BRAILLE":
				if((string)Item["Mode"] == "ON") {
					ViewStatus_o = mnu_ViewMode.Checked;
					mnu_ViewMode.Checked = true;
					mnu_ViewMode.Enabled = false;
					frm_RespeakCorrect.Invoke(new Action(delegate() {
						RespeakCorrect_BrailleMode(Command);
					}));
				}
				else {
					mnu_ViewMode.Checked = ViewStatus_o;
					mnu_ViewMode.Enabled = true;
				}
				break;
			case "ACTIVE":
			case "DEACTIVE": {
				bool isActive = (string)Item["Action"] == "ACTIVE";
				if((string)Item["Target"] == "InputWnd") {
					// All four speech menus are scanned, but only the Windows and PC-Talker
					// outputs have a control-mode call; None and NVDA are passed over.
					foreach(ToolStripMenuItem voiceMenu in new ToolStripMenuItem[]{ mnu_VO_None, mnu_VO_Windows, mnu_VO_NVDA, mnu_VO_PCtalker }) {
						if(voiceMenu.Checked) {
							switch(voiceMenu.Name) {
							case "mnu_VO_Windows":
								cls_OA_Win.Machan_Audio_SetControlMode(isActive);
								break;
							case "mnu_VO_PCtalker":
								cls_OA_PCTalker.Machan_Audio_SetControlMode(isActive);
								break;
							}
						}
					}
				}
				break;
			}
			}
		}

		/// <summary>
		/// Runs caption-window actions for commands targeted at ALL or at this user's ID. Each Mode
		/// calls the matching menu handler, queued with BeginInvoke when off the UI thread and
		/// called directly otherwise, so the action may run after this method returns.
		/// </summary>
		private void CaptionControl(JsonConverter Command) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item["Target"] != "ALL" && (string)Item["Target"] != MyUserID) {
				return;
			}
			if((string)Item["Mode"] == "INITIALIZE") {
				if(frm_Caption.InvokeRequired) {
					frm_Caption.BeginInvoke(new MethodInvoker(delegate {
						frm_Caption.ProjectData_CellEnter(null, null);
					}));
				}
				else {
					frm_Caption.ProjectData_CellEnter(null, null);
				}
			}
			if((string)Item["Mode"] == "SEND") {
				if(frm_Caption.InvokeRequired) {
					frm_Caption.BeginInvoke(new MethodInvoker(delegate {
						frm_Caption.mnu_SendLine_Click(null, null);
					}));
				}
				else {
					frm_Caption.mnu_SendLine_Click(null, null);
				}
			}
			if((string)Item["Mode"] == "BLANK") {
				if(frm_Caption.InvokeRequired) {
					frm_Caption.BeginInvoke(new MethodInvoker(delegate {
						frm_Caption.mnu_Send1Line_Click(null, null);
					}));
				}
				else {
					frm_Caption.mnu_Send1Line_Click(null, null);
				}
			}
			if((string)Item["Mode"] == "SCROLLOUT") {
				if(frm_Caption.InvokeRequired) {
					frm_Caption.BeginInvoke(new MethodInvoker(delegate {
						frm_Caption.mnu_Scrollout_Click(null, null);
					}));
				}
				else {
					frm_Caption.mnu_Scrollout_Click(null, null);
				}
			}
			if((string)Item["Mode"] == "BACK") {
				if(frm_Caption.InvokeRequired) {
					frm_Caption.BeginInvoke(new MethodInvoker(delegate {
						frm_Caption.mnu_BackCursor_Click(null, null);
					}));
				}
				else {
					frm_Caption.mnu_BackCursor_Click(null, null);
				}
			}
		}

		/// <summary>
		/// CONNECT opens or closes IRC or the network connection through the config window; CHANGE
		/// with Target IP refreshes port mapping and restarts the line, HTTP server and call
		/// server; MODE checks the named transport's menu item and runs its selection handler.
		/// </summary>
		private void NetworkConfigChange(JsonConverter Command){
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item ["Mode"] == "CONNECT") {
				if((string)Item ["Target"] == "IRC") {
					if((string)Item ["Action"] == "ON") {
						cls_OC_IRC.Machan_IRC_Open();
					}
					if((string)Item ["Action"] == "OFF") {
						cls_OC_IRC.Machan_IRC_Close();
					}
				}
				if((string)Item ["Target"] == "UDtalk") {
					if((string)Item ["Action"] == "ON") {
						if(frm_Config.InvokeRequired == true) {
							frm_Config.Invoke(new MethodInvoker( delegate {
							frm_Config.ConnectNetwork((string)Item ["Token"]);
							}));
						}
						else {
							frm_Config.ConnectNetwork((string)Item ["Token"]);
						}
					}
					if((string)Item ["Action"] == "OFF") {
						if(frm_Config.InvokeRequired == true) {
							frm_Config.Invoke(new MethodInvoker( delegate {
								frm_Config.DisConnectNetwork();
							}));
						}
						else {
							frm_Config.DisConnectNetwork();
						}
					}
				}
			}
			if((string)Item ["Mode"] == "CHANGE") {
				if((string)Item ["Target"] == "IP") {
					// The port mapping update runs on the thread pool without waiting, so the
					// handlers below may run before it has finished.
					System.Threading.Tasks.Task.Run(()=>PortMappingUpdate());
					/* 後続処理 */
					mnu_CommLineSelect_Click(null, null);
					mnu_HttpServer_Click(null, null);
					mnu_CallServerExecute(null, null);
				}
			}

			if((string)Item ["Mode"] == "MODE") {
				if((string)Item ["Target"] == "UDtalk") {
					mnu_UDtalk.Checked = true;
					this.mnu_CommLineSelect_Click(mnu_UDtalk, null);
				}
				if((string)Item ["Target"] == "IPtalk") {
					mnu_IPtalk.Checked = true;
					this.mnu_CommLineSelect_Click(mnu_IPtalk, null);
				}
				if((string)Item ["Target"] == "MITAVIAWeb") {
					mnu_MITAVIAWeb.Checked = true;
					this.mnu_CommLineSelect_Click(mnu_MITAVIAWeb, null);
				}
				if((string)Item ["Target"] == "Machan2015") {
					mnu_Machan2015.Checked = true;
					this.mnu_CommLineSelect_Click(mnu_Machan2015, null);
				}
				if((string)Item ["Target"] == "Machan2") {
					mnu_Machan20.Checked = true;
					this.mnu_CommLineSelect_Click(mnu_Machan20, null);
				}
				if((string)Item ["Target"] == "Machan3") {
					mnu_Machan30.Checked = true;
					this.mnu_CommLineSelect_Click(mnu_Machan30, null);
				}
				if((string)Item ["Target"] == "UDCast") {
					mnu_UDcast.Checked = true;
					this.mnu_CommLineSelect_Click(mnu_UDcast, null);
				}
				if((string)Item ["Target"] == "LiveTalk") {
					mnu_LiveTalk.Checked = true;
					this.mnu_CommLineSelect_Click(mnu_LiveTalk, null);
				}
				// An empty Target, "None" or "Standalone" all select standalone mode.
				if((string)Item ["Target"] == "" || (string)Item ["Target"] == "None" || (string)Item ["Target"] == "Standalone"){
					mnu_Standalone.Checked = true;
					this.mnu_CommLineSelect_Click(mnu_Standalone, null);
				}
			}
		}

		/// <summary>
		/// Invitation modes are forwarded to the checked transports with the same null checks as
		/// CommandChain but no cls_LiveTalk and no ChainNG test; LOAD applies a dock layout or a
		/// settings file, but only when the named file exists.
		/// </summary>
		private void LoadMachanConfigAll(JsonConverter Command){
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if((string)Item ["Mode"] == "SHOW_INVITATE" || (string)Item ["Mode"] == "ADD_INVITATE") {
				if(mnu_UDtalk.Checked && cls_UDtalk != null){
					cls_UDtalk.Machan_Comm_Recv(Command);
				}
				if(mnu_UDcast.Checked && cls_UDtalk != null) {
					cls_UDtalk.Machan_Comm_Recv(Command);
				}
				if(mnu_MachanWeb.Checked && cls_MachanWeb != null){
					cls_MachanWeb.Machan_Comm_Recv(Command);
				}
				if(mnu_Machan2015.Checked && cls_UDtalk != null){
					cls_UDtalk.Machan_Comm_Recv(Command);
				}
				if(mnu_Machan30.Checked && cls_Machan3 != null){
					cls_Machan3.Machan_Comm_Recv(Command);
				}
				if(mnu_Machan20.Checked && cls_Machan2 != null){
					cls_Machan2.Machan_Comm_Recv(Command);
				}
				if(mnu_IPtalk.Checked && cls_IPtalk != null){
					cls_IPtalk.Machan_Comm_Recv(Command);
				}
				if(mnu_MITAVIAWeb.Checked && cls_MITAVIAWeb != null){
					cls_MITAVIAWeb.Machan_Comm_Recv(Command);
				}
				if(mnu_ExUDP.Checked && cls_ExUDP != null){
					cls_ExUDP.Machan_Comm_Recv(Command);
				}
				if(mnu_Standalone.Checked && cls_NoComm != null){
					cls_NoComm.Machan_Comm_Recv(Command);
				}
			}
			
			if((string)Item ["Mode"] == "LOAD") {
				if((string)Item ["Action"] == "LAYOUT" && File.Exists((string)Item["Filename"])){
					LoadDockLayout((string)Item["Filename"]);
				}
				if((string)Item ["Action"] == "CONFIG" && File.Exists((string)Item["Filename"])){
					// The settings loader reads its path from the openMcs dialog, so the file name
					// is put there before the menu handler runs.
					openMcs.FileName = (string)Item["Filename"];
					LoadConfigSetting_Click(null, null);
				}
			}
		}

		/// <summary>
		/// Heartbeat upsert: creates or updates both the sender's input record and author record
		/// with the heartbeat's Name. Errors, such as a missing Name key, are logged with "hb" and
		/// do not stop the heartbeat from being forwarded.
		/// </summary>
		private void request_updtate_user(JsonConverter Command, string LogText) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			InputDataClass dataSearchResult_input = cls_DS.DataSearch_Input(MachanData, (string)Item["SenderID"]);
			try {
				if(dataSearchResult_input == null){
					dataSearchResult_input = new InputDataClass();
				}
				dataSearchResult_input.AuthorID = (string)Item["SenderID"];
				dataSearchResult_input.InputName = (string)Item["Name"];
				cls_DS.DataAdd(MachanData, dataSearchResult_input, frm_InputWnd, frm_PartnerWnd, frm_VoiceQue, MyUserID, false);
				AuthorClass dataSearchResult_author = cls_DS.DataSearch_Author(MachanData, (string)Item["SenderID"]);
				if(dataSearchResult_author == null){
					dataSearchResult_author = new AuthorClass();		
				}
				dataSearchResult_author.ID = (string)Item["SenderID"];
				dataSearchResult_author.Name = (string)Item["Name"];
				cls_DS.DataAdd(MachanData, dataSearchResult_author, frm_PartnerWnd, MyUserID);
			}
			catch(Exception e) {
				cls_Function.LogRecoder("CommandRequest", "ERROR", "コマンド処理中にエラー返答 hb ; " + e.Message + e.StackTrace, LogText, e);
			}
		}

		/// <summary>
		/// BACKGROUND only sets the display's background file; the command then also reaches
		/// DispSend_Invoke through the final else. RECONFIG resends the display settings, RESIZE
		/// stores and applies the rectangle from the four values, and any other mode, or none, goes
		/// to the display unchanged.
		/// </summary>
		private void UpdateDisplay(JsonConverter Command) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			if(Command.ContainsKey("Mode")){
				if((string)Item["Mode"] == "BACKGROUND" && (string)Item["Action"] == "LOAD" && (string)Item["Target"] == "DISPLAY"){
					frm_DisplayWnd.BackgroundFileName = (string)Item["Filename"];
				}
				if((string)Item["Mode"] == "RECONFIG"){
					frm_DisplayWnd.DispSetting_Send(false);
				}
				else if((string)Item["Mode"] == "RESIZE"){
					Rectangle gmgm = new Rectangle((int)Item["Left"], (int)Item["Top"], (int)Item["Right"],(int)Item["Bottom"]);
					frm_DisplayWnd.ResizeMemory = gmgm;
					frm_DisplayWnd.TextWindowResize(gmgm);
				}
				else {
					DispSend_Invoke(Command);
				}
			}
			else {
				DispSend_Invoke(Command);
			}
		}

		/// <summary>
		/// Shows MsgTxt in a modal dialog owned by this window, so the command's handling waits
		/// until the user closes it, then logs the text.
		/// </summary>
		private void open_popup(JsonConverter Command, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			MessageBox.Show(this, (string)Item ["MsgTxt"], 
				"メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Information);

			cls_Function.LogRecoder("CommandRequest", "INFO", "メッセージ表示 ; " + (string)Item ["MsgTxt"], (string)Item ["MsgTxt"], null);
			ReturnValue = FunctionResult.OK;
		}

		/// <summary>
		/// Writes the sender's MsgTxt to the local log at INFO level and reports OK.
		/// </summary>
		private void verbose_log_receiver(JsonConverter Command, ref FunctionResult ReturnValue) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			cls_Function.LogRecoder("CommandRequest", "INFO", "LOG ; " + (string)Item ["MsgTxt"], (string)Item ["MsgTxt"], null);
			ReturnValue = FunctionResult.OK;
		}

		/// <summary>
		/// Closes the main window; the command's contents are not read.
		/// </summary>
		private void end_application(JsonConverter Command) {
			Close();
		}
	}
}
