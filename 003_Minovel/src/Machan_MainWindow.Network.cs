/*
 * Routes each incoming command to the correction window, the input list and the display window. It
 * also switches the app's voice, tool, UDP, UPnP and HTTP services from menu items.
 * DispSend_Invoke passes a JsonConverter command to frm_RespeakCorrect first. For TEXT messages it
 * then updates the input list, rewrites MsgTxt/MsgTxt_Ex, decides ShowText and AddOnly from menu
 * state and the shared ShowLineQueue/ShowedQueue, and adds emphasis markup, before handing the
 * command to frm_DisplayWnd. UPnP events fill UPnPDeviceList, which mnu_InternetSupport_Click
 * walks to open or close port maps, and mnu_HttpServer_Click rebuilds the WebServer1 listeners and
 * then re-runs that UPnP step; controls on other windows are reached through Invoke or BeginInvoke
 * when needed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Net.NetworkInformation;
using HttpServer;
using HttpServer.Exceptions;
using HttpServer.Headers;
using SuperWebSocket;
using TelvaNia;
using static TelvaNia.Minovel_Components;
using SuperSocket.SocketBase;

namespace Minovel {
	public partial class Machan_MainWindow : Form {
		#region フォーム上でのUI操作

		#region DispSend_Invoke
		/// <summary>
		/// The command object is changed in place, so the fields added or rewritten here (ShowText,
		/// AddOnly, MsgTxt_Ex, oxk_html) are what frm_DisplayWnd finally receives.
		/// </summary>
		private void DispSend_Invoke(JsonConverter Command) {
			// Result of the correction window's SendMessage, later passed to the input list. It
			// stays false if that call throws.
			bool AddMode=false;

			//入力メンバの操作

			try {
				// Moves onto the correction window's UI thread when called from another thread;
				// Invoke blocks, so AddMode is set before it is read below.
				if (frm_RespeakCorrect.InvokeRequired) {
					frm_RespeakCorrect.Invoke(new MethodInvoker(() => {
						AddMode = frm_RespeakCorrect.SendMessage(Command);

					}));
				}
				else {
					AddMode = frm_RespeakCorrect.SendMessage(Command);
				}
			}
			catch (Exception ex){
				cls_Function.LogRecoder("DispSend_Invoke","ERROR",ex.Message,"frm_RespeakCorrect",ex);
			}

			// Everything in this block applies only to TEXT commands; other commands go straight
			// to the display-thinning step.
			if ((string) Command["Method"] == "TEXT") {
				var flground = true;
				if (Command.ContainsKey("Result")) {
					// Translation results are not pushed to the input list.
					if ((string) Command["Result"] == "TRANSLATE") flground = false;
				}
				if (flground) {
					var lockername = "";
					// If the message ID is in LockedID, the holder's author name is shown beside
					// it in the list; otherwise the name stays empty.
					if (LockedID.ContainsKey((string) Command["MsgID"])) {
						var Author = cls_DS.DataSearch_Author(MachanData, LockedID[(string) Command["MsgID"]]);
						if (Author != null) lockername = Author.Name;
					}
					try {
						// Messages with this instance's own input ID (MyInputID) are not added
						// back into its own input list.
						if ((string) Command["MsgID"] != MyInputID) {
							if (frm_InputWnd.InvokeRequired) {
								frm_InputWnd.Invoke(new MethodInvoker(() => {
									frm_InputWnd.UpdateList((string) Command["SenderID"], (string) Command["MsgID"],
										(string) Command["MsgTxt"], lockername, AddMode, false);
								}));
							}
							else {
								frm_InputWnd.UpdateList((string) Command["SenderID"], (string) Command["MsgID"],
									(string) Command["MsgTxt"], lockername, AddMode, false);
							}
						}
					}
					catch (Exception ex) {
						cls_Function.LogRecoder("DispSend_Invoke", "ERROR", ex.Message, "frm_RespeakCorrect",
							ex);
					}
				}

				// Encoded before the conversions below, so they work on the escaped text.
				if (Command.ContainsKey("MsgTxt_Ex") && Command["MsgTxt_Ex"] != null && cls_Function.HTMLremoveMode)
					//入力側へはHTMLタグは見えないようにしています。
					Command["MsgTxt_Ex"] = System.Web.HttpUtility.HtmlEncode(((string) Command["MsgTxt_Ex"]));

				#region 文字列の変換関連

				try {
					if (Command.ContainsKey("MsgTxt")) {
						// A null MsgTxt becomes an empty string so the conversion always receives
						// a string.
						if ((string) Command["MsgTxt"] == null) Command["MsgTxt"] = "";
						Command["MsgTxt"] = cls_Function.Convert_DispayString_NormalText(((string) Command["MsgTxt"]), true);
					}
					if (Command.ContainsKey("MsgTxt_Ex")) {
						if ((string) Command["MsgTxt_Ex"] == null) Command["MsgTxt_Ex"] = "";
						string wk;
						wk = cls_Function.Convert_DispayString(((string) Command["MsgTxt_Ex"]));
						// An extra text that converts to empty is removed rather than sent blank,
						// so later ContainsKey("MsgTxt_Ex") checks fall back to MsgTxt.
						if (wk != "") {
							Command["MsgTxt_Ex"] = wk;
						}
						else {
							Command.Delete("MsgTxt_Ex");
						}
					}

					// The oxk text is split by DivideTransact_Message and its Text part rendered
					// to HTML with a {$subtitle} template, then URI-escaped into oxk_html; the oxk
					// key itself is kept.
					if (Command.ContainsKey("oxk")) {
						var test = new JsonConverter();
                        test.Text = (string)Command["oxk"];
						test.DivideTransact_Message();

						Command["oxk_html"] =
							Uri.EscapeDataString(UDTalk.OxkConverter.makeHTML((string) test["Text"], "", "", "", "",
									"{$subtitle}") +
								"<br />\u3000");
                    }
				}
				catch (Exception ex) {
					// A conversion failure is logged, and the command continues with whatever
					// fields were already rewritten.
					cls_Function.LogRecoder("DispSend_Invoke:replace", "ERROR", ex.Message, "replace", ex);
				}

				#endregion
			}


			// -------表示間引き制御--------
			var showground = true;
			// showground becomes the command's ShowText and AddOnly its AddOnly; every rule below
			// can only turn showing off, except the finalized branch of the 1ch-only mode.
			bool AddOnly = false;


			//分裂モード
			if (frm_DisplayWnd.mnu_EditView1chOnly.Checked && (string) Command["Method"] == "TEXT") {
				// 1ch-only mode shows one message line at a time: ShowLineQueue holds message IDs
				// in arrival order and only its head is shown. IDs already in ShowedQueue skip
				// this rule.
				if (Command.ContainsKey("AlreadyFinalized") && !ShowedQueue.Contains((string) Command["MsgID"])) {
					// In-progress result: queued once, shown only while at the head. For example,
					// with the queue [A, B], an update for B stays hidden until A leaves the
					// queue.
					if (!(bool) Command["AlreadyFinalized"]) {
						//認識途中
						if (!ShowLineQueue.Contains((string) Command["MsgID"])) {
							ShowLineQueue.Enqueue((string) Command["MsgID"]);
						}

						if (ShowLineQueue.Peek() != (string) Command["MsgID"]) {
							showground = false;
                        }
					}
					else {
						//確定
						if (ShowLineQueue.Contains((string) Command["MsgID"])) {
							// A finalized result whose ID is still queued is hidden here.
							showground = false;
						}
						else {
							//迂闊にFinを与えているもの
							if ((string) Command["Mode"] == "FIN") {
								// A FIN that arrives with no earlier in-progress update is queued
								// so it takes its turn like the others.
								ShowLineQueue.Enqueue((string) Command["MsgID"]);
							}

							// showground is already true here, so a finalized message not in the
							// queue is shown whether or not it is at the head.
							if (ShowLineQueue.Peek() == (string) Command["MsgID"]) {
								showground = true;
							}
						}
					}
				}
			}

			// With finalized-only sending off, ADD/SET updates are not shown from here; the
			// trailing comment places that case at a button.
			if (!mnu_KakuteiSend.Checked && (string) Command["Action"] == "ADD" && (string) Command["Mode"] == "SET") {
				showground = false;
			} //requestイベントでの動作となるので、ボタンの所で別に用意。

			// Fixed-text-only mode hides unfinalized results and any Mode other than FIN; the
			// latter are also marked AddOnly.
			if (mnu_FixStringOnly.Checked) {
				if (((Dictionary<string, object>) Command).ContainsKey("AlreadyFinalized") && !(bool) Command["AlreadyFinalized"]) {
					Command["ShowText"] = false;
					showground = false;
				}
				if (Command.ContainsKey("Mode") && (string) Command["Mode"] != "FIN") {
					showground = false;
					AddOnly = true;
				}
			}

			if (((Dictionary<string, object>) Command).ContainsKey("InputStatus")) {
				// With finalized sending on and editing-text sending off, keystroke updates
				// (InputStatus KEYIN) are marked AddOnly and not shown.
				if ((bool) mnu_KakuteiSend.Checked && !(bool) mnu_SendingEditingText.Checked) {
					if ((string) Command["Action"] == "ADD" && (string) Command["Mode"] == "SET" &&
					    (string) Command["InputStatus"] == "KEYIN") {
						showground = false;
						AddOnly = true;
					}
				}
			}

			Command["ShowText"] = showground;
			Command["AddOnly"] = AddOnly;

			// Only a hidden TEXT ADD skips this block, and inside it only FIN, DIRECT and SENDNAME
			// adds get markup.
			if (showground || (string) Command["Method"] != "TEXT" || ((string) Command["Method"] == "TEXT" &&
			                                                           (string) Command["Action"] != "ADD")) {
				//認識過程はここでスルー。（漢字の強調をさせない）
				if ((string) Command["Method"] == "TEXT" && (string) Command["Action"] == "ADD") {
					if ((string) Command["Mode"] == "FIN" || (string) Command["Mode"] == "DIRECT" ||
					    (string) Command["Mode"] == "SENDNAME") {
						//認識途中の漢字変換防止
						var str = ((string) Command["MsgTxt"]);

						#region FixText強調

						// Fixed-point emphasis colours the span where the final text differs from
						// the first recognized text of this message, both taken from the stored
						// view data.
						if (mnu_Emphasis_FixedPoint.Checked) {
							// 固定ポイント。
							ViewDataClass v;
							v = cls_DS.DataSearch_View(MachanData, (string) Command["MsgID"]);
							if (v != null) {
								//文字数チェック
								var comm = new JsonConverter();
								// Copies the command and swaps in the first-recognized text, so
								// RubiProcedure gives it the same ruby treatment as the live text
								// before the two are compared.
								comm.Text = Command.Text;
								comm["MsgTxt"] = v.MsgFirstData;
								if (v.MsgFirstDataEx != null)
									comm["MsgTxt_Ex"] = v.MsgFirstDataEx;
								if (!Command.ContainsKey("NoMakeRubi") || !(bool) Command["NoMakeRubi"])
									comm = RubiProcedure(comm);
								
								string str1, str2;
								// str1 is the first text (its ruby-processed extra text if
								// present) and str2 the final text; both are URI-unescaped so the
								// indices count characters.
								str1 = comm.ContainsKey("MsgTxt_Ex") ? (string) comm["MsgTxt_Ex"] : (string) comm["MsgTxt"];
								str2 = v.MsgSubData_FIN != null ? v.MsgSubData_FIN : v.MsgData_FIN;
								//文字数が違うと話がおかしくなります。
								str1 = Uri.UnescapeDataString(str1);
								str2 = Uri.UnescapeDataString(str2);
								var mm = str1.Length;

								if (mm < str2.Length) mm = str2.Length;
								// ar1 is the first index where the strings differ, and ar2, found
								// by scanning from the end, is the index in str2 just past the
								// last difference. Example: str1 "abcXde" and str2 "abcYZde" give
								// mm 7 and ar1 3. At i 3 ('X' vs 'Z'), ar2 is 7-3+1 = 5, so "YZ"
								// gets wrapped.
								int ar1, ar2;
								ar1 = -1;
								for (var i = 0;
									i < mm;
									i++) {
									string c1, c2;
									bool delg;
									c1 = "";
									c2 = "";
									delg = false;
									if (i < str1.Length) {
										c1 = str1.Substring(i, 1);
									}
									else {
										delg = true;
									}

									if (i < str2.Length) {
										c2 = str2.Substring(i, 1);
									}
									else {
										delg = true;
									}

									if (c1 != c2) delg = true;
									if (delg) {
										ar1 = i;
										break;
									}
								}

								ar2 = -1;
								// The backward scan covers at most the characters after ar1;
								// running past either string's start counts as a difference.
								for (var i = 1; i <= mm - ar1; i++) {
									string c1, c2;
									bool delg;
									c1 = "";
									c2 = "";
									delg = false;
									if ((str1.Length - i) >= 0) {
										c1 = str1.Substring(str1.Length - i, 1);
									}
									else {
										delg = true;
									}

									if ((str2.Length - i) >= 0) {
										c2 = str2.Substring(str2.Length - i, 1);
									}
									else {
										delg = true;
									}

									if (c1 != c2) delg = true;
									if (delg) {
										ar2 = (int) (str2.Length - i + 1);
										break;
									}
								}

								var strcolor = ColorToHtml(
									((Machan_DisplayWnd) frm_DisplayWnd).i_FixedColor);
								// Tags are inserted only when a difference was found and the span
								// is non-empty; identical texts leave ar1 at -1 and str2
								// unchanged. The closing-tag position adds the opening tag's
								// length because that insert shifted the text.
								if (ar1 < ar2 && ar1 >= 0) {
									var insstr = "<font color=" + strcolor + ">";
									str2 = str2.Insert(ar1, insstr);
									str2 = str2.Insert(ar2 + insstr.Length, "</font>");
								}

								// The marked final text replaces MsgTxt_Ex, or the key is dropped
								// if that text is empty.
								if (str2 != "") {
									Command["MsgTxt_Ex"] = cls_Function.Convert_DispayString(str2);
								}
								else {
									Command.Delete("MsgTxt_Ex");
								}

							}
						}

						#endregion

						#region　漢字強調　太字・斜体

						// Runs a morphological analysis of the decoded MsgTxt and wraps each noun
						// or verb written form whose reading is not "*" in bold italics. The
						// wrapping is applied to MsgTxt_Ex when present, so it stacks on the
						// fixed-point markup.
						if (mnu_Emphasis_Kanji.Checked) {
							str = System.Web.HttpUtility.HtmlDecode((string) Command["MsgTxt"]);
							var wk = MakeMecabMorph(str, true, false, false);
							if (Command.ContainsKey("MsgTxt_Ex")) str = ((string) Command["MsgTxt_Ex"]);
							foreach (var x in wk.MorphList_Original) {
								if (x["hinsi"] == "名詞" || x["hinsi"] == "動詞") {
									if (x["spokenForm"] != "*") {
										// Replace changes every occurrence of the written form in
										// the string, not only the analysed position.
										str = str.Replace(x["writtenForm"],
											"<b><i>" + x["writtenForm"] + "</i></b>");
									}
								}
							}

							if (str != "") {
								Command["MsgTxt_Ex"] = str;
							}
							else {
								Command.Delete("MsgTxt_Ex");
							}
						}

						#endregion
					}
				}
			}

			#region Webブラウザ・wsでの表示制御

			//リザルトWebに送信
			if (frm_DisplayWnd.InvokeRequired) {
				// The display window receives every command, shown or not; ShowText and AddOnly
				// tell it how to treat each one.
				frm_DisplayWnd.Invoke(new MethodInvoker(() => { frm_DisplayWnd.SendMessage(Command); }));
			}
			else {
				frm_DisplayWnd.SendMessage(Command);
			}

			#endregion

			#region WPFでの表示制御（輪郭文字など）

			// Refreshes the WPF-side display after each command.
			EditShowControl();

			#endregion
		}
		#endregion

		#region フォーム関連処理

		//閉じるとき
		private void Machan_MainWindow_FormClosed(object sender, FormClosedEventArgs e){
			// Hides the tray icon and releases the mutex; any error is ignored so Application.Exit
			// still runs.
			try {
				notifyIcon1.Visible = false;
				if (mutex != null) {
					mutex.Dispose();
					mutex = null;
				}
			}
			catch { }
			Application.Exit();
		}

		#region システム系

		private void mnu_Config_Click(object sender, EventArgs e){
			var comm = new JsonConverter();
			comm["Method"] = ("SHOWWND");
			comm["Target"] = ("CONFIGWND");
			// The config window is opened through the common command path rather than directly.
			CommandRequest(comm, 1);
		}
		
		#endregion
		#region 音声入出力

		/// <summary>
		/// Shared click handler for the voice-input items: the clicked item is started and checked,
		/// every other item is stopped and unchecked, and all are recoloured. Stop is called on
		/// unselected engines whether or not they were running.
		/// </summary>
		private void mnu_VI_None_Click(object sender, EventArgs e){
			foreach (var x in new[]{mnu_VI_None,mnu_VI_Windows,mnu_VI_Amivoice}) {
				if (x == sender) {
					switch (x.Name) {
						case "mnu_VI_Windows":
							cls_IA_Win.Machan_Audio_Start();
							break;
						case "mnu_VI_Amivoice":
							IA_Amivoice_Audio_Start();
							break;
						case "mnu_VI_None":
							break;
					}

					x.Checked = true;
				}
				else {
					switch (x.Name) {
						case "mnu_VI_Windows":
							cls_IA_Win.Machan_Audio_Stop();
							break;
						case "mnu_VI_Amivoice":
							IA_Amivoice_Audio_Stop();
							break;
						case "mnu_VI_None":
							break;
					}

					x.Checked = false;
				}

				ColorControl(x,null);
			}
		}

		/// <summary>
		/// Same pattern for voice output: the clicked engine is started and the rest stopped.
		/// </summary>
		private void mnu_VO_None_Click(object sender, EventArgs e){
			foreach (var x in new[]{mnu_VO_None,mnu_VO_Windows,mnu_VO_NVDA,mnu_VO_PCtalker}) {
				if (x == sender){
					switch (x.Name) {
						case "mnu_VO_Windows":
							cls_OA_Win.Machan_Audio_Start();
							break;
						case "mnu_VO_NVDA":
							
							cls_OA_NVDA.Machan_Audio_Start();
							break;
						case "mnu_VO_PCtalker":
							cls_OA_PCTalker.Machan_Audio_Start();
							break;
						case "mnu_VO_None":
							break;
					}

					x.Checked = true;
				}
				else {
					switch (x.Name) {
						case "mnu_VO_Windows":
							cls_OA_Win.Machan_Audio_Stop();
							break;
						case "mnu_VO_NVDA":
							cls_OA_NVDA.Machan_Audio_Stop();
							break;
						case "mnu_VO_PCtalker":
							cls_OA_PCTalker.Machan_Audio_Stop();
							break;
						case "mnu_VO_None":
							break;
					}

					x.Checked = false;
				}
				ColorControl(x,null);
            }
		}

		/// <summary>
		/// Same pattern for this two-item NVDA group; None has no engine of its own.
		/// </summary>
		private void mnu_PD_None_Click(object sender, EventArgs e){
			foreach (var x in new[]{mnu_PD_None,mnu_PD_NVDA}) {
				if (x == sender) {
					switch (x.Name) {
						case "mnu_PD_None":
							break;
						case "mnu_PD_NVDA":
							
							cls_PD_NVDA.Machan_Audio_Start();
							break;
					}

					x.Checked = true;
				}
				else {
					switch (x.Name) {
						case "mnu_PD_None":
							break;
						case "mnu_PD_NVDA":
							
							cls_PD_NVDA.Machan_Audio_Stop();
							break;
					}

					x.Checked = false;
				}
				ColorControl(x,null);
			}
		}
		#endregion



		#region Exam入力（ツール・外部接続）

		/// <summary>
		/// Toggles the tool WebSocket port, keeping the check mark in step with the start or stop
		/// call.
		/// </summary>
		private void mnu_ExamInput_Click(object sender, EventArgs e){
			try{
				if (!mnu_ExamInput.Checked){
					mnu_ExamInput.Checked = (true);
					WebSocket_Start();
					cls_Function.LogRecoder("ToolAPI", "INFO", "ツール用ポートを開きました。ws://localhost:50000でアクセスできます。", "Open", null) ;
				}
				else{
					mnu_ExamInput.Checked = (false);
					WebSocket_Stop();
					cls_Function.LogRecoder("ToolAPI", "INFO", "ツール用ポートを閉じました。", "Open", null);
				}

				ColorControl(mnu_ExamInput,null);
			}
			catch (Exception ex) {
				cls_Function.LogRecoder("ToolAPI", "ERROR", "通信時にエラー発生", "Add", ex);
			}
		}
		#endregion

		#region ExUDP

		private	void mnu_ExUDP_Click(object sender, EventArgs e){
			if (!mnu_ExUDP.Checked){
// Toggles the external UDP link together with its check mark.
mnu_ExUDP.Checked = (true);	cls_ExUDP.Machan_Comm_Start();
			}else{
mnu_ExUDP.Checked = (false);cls_ExUDP.Machan_Comm_Stop();
			}
			ColorControl(mnu_ExUDP,null);
		}
		#endregion

		#region UPnP
		private void UPnPDeviceFound(object sender, Mono.Nat.DeviceEventArgs args) {
			// Locks UPnPDeviceList, which the internet-support handler also walks. Devices
			// reporting no internal IP are ignored.
			lock (UPnPDeviceList) {
				var RouterIP = args.Device.GetInternalIP();
				if (RouterIP != null) {
					cls_Function.LogRecoder("UPnPDeviceFound", "INFO", "UPnP受信(Found)", RouterIP.ToString(),null);

					UPnPDeviceList.Add(args);
					// The device event may come from a thread other than the config window's, so
					// the list is updated through BeginInvoke. The first address found is preselected.
					frm_Config.BeginInvoke((Delegate)(new MethodInvoker(delegate
					{
						frm_Config.WebIPList.Items.Add(RouterIP.ToString());

						if (frm_Config.WebIPList.SelectedIndex < 0 && frm_Config.WebIPList.Items.Count > 0) {
							frm_Config.WebIPList.SelectedIndex = 0;
						}
					})));
				}
			}
		}
		/// <summary>
		/// Drops a lost device from UPnPDeviceList and removes its internal IP from the config
		/// window's address list through a blocking Invoke.
		/// </summary>
		private void UPnPDeviceLost(object sender, Mono.Nat.DeviceEventArgs args) {
			lock (UPnPDeviceList) { }
			var RouterIP = args.Device.GetInternalIP();

			if (UPnPDeviceList.Contains(args)) {
				cls_Function.LogRecoder("UPnPDeviceFound", "INFO", "UPnP受信(Lost)", RouterIP.ToString(), null);
				UPnPDeviceList.Remove(args);

				frm_Config.Invoke((Delegate)(new MethodInvoker(delegate{
					if (frm_Config.WebIPList.Items.Contains(RouterIP.ToString())) 
						frm_Config.WebIPList.Items.Remove(RouterIP.ToString());
				})));
			}
		}
		/// <summary>
		/// Toggles internet publishing via UPnP port mapping. Turning on needs a Web IP in the
		/// config panel and the HTTP server already running; otherwise it shows an error and
		/// returns before any mapping. Both directions then run the same device loop, which maps or
		/// unmaps depending on the new check state.
		/// </summary>
		private void mnu_InternetSupport_Click(object sender, EventArgs e){
			try{
				if (!mnu_InternetSupport.Checked){
					
					try {
						if (frm_Config.OpenWebIP == null) {
							MessageBox.Show(this,"設定パネルで、Web通信につかうIPアドレスを設定してください。","設定が足りません",
								MessageBoxButtons.OK,MessageBoxIcon.Error);
							return;
						}

						if (!mnu_HttpServer.Checked) {
							MessageBox.Show(this, "先に、通信設定で、Web配信を許可してください。", "設定が足りません",
								MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}


						//UPnP-IGDのポートの開放を行います。
						frm_Config.AliveIPList.Items.Clear();

						mnu_InternetSupport.Checked = (true);
					}
					catch (Exception ex) {
						cls_Function.LogRecoder("UPnPWanService", "ERROR", "通信時にエラー発生", "Add", ex);
					}
					
				}
				else{
mnu_InternetSupport.Checked = (false);
					// Clearing first lets the loop's Contains check pass, so each matching device
					// reaches DeletePortMap.
					frm_Config.AliveIPList.Items.Clear();
				}
				
				try {
					lock (UPnPDeviceList) {
						foreach (Mono.Nat.DeviceEventArgs x in UPnPDeviceList) {
							IPAddress RouterIP = x.Device.GetInternalIP();
							IPAddress ExRouterIP = x.Device.GetExternalIP();
							if (ExRouterIP != null && RouterIP != null) {
								// Only the router whose internal IP equals the selected Web IP is
								// used, and an external URL already listed is skipped.
								if (RouterIP.ToString() == frm_Config.WebIPList.SelectedItem.ToString() && (!frm_Config.AliveIPList.Items.Contains("http://" + x.Device.GetExternalIP()))) {
									if (mnu_InternetSupport.Checked) {
										frm_Config.AliveIPList.Items.Add("http://" + x.Device.GetExternalIP());
										// The external and internal TCP ports are both the
										// configured Web port.
										x.Device.CreatePortMap(new Mono.Nat.Mapping(Mono.Nat.Protocol.Tcp,
											(int) frm_Config.WebPortNo.Value, (int) frm_Config.WebPortNo.Value));
										cls_Function.LogRecoder("UPnPDeviceFound", "INFO",
											"UPnP受信(IPポート開放)", RouterIP.ToString(), null);
									}
									else {
										x.Device.DeletePortMap(new Mono.Nat.Mapping(Mono.Nat.Protocol.Tcp,
											(int) frm_Config.WebPortNo.Value, (int) frm_Config.WebPortNo.Value));
										cls_Function.LogRecoder("UPnPDeviceFound", "INFO",
											"UPnP受信(IPポート閉鎖)", RouterIP.ToString(), null);
									}
								}
								else {
									cls_Function.LogRecoder("UPnPDeviceFound", "INFO",
										"UPnP受信(IP合わずスルー or 既にある) WebIP=" +
										frm_Config.WebIPList.SelectedItem.ToString(), RouterIP.ToString(), null);
								}
							}
							else {
								cls_Function.LogRecoder("UPnPDeviceFound", "INFO",
									"UPnP受信(グローバルIPなし) WebIP=" +
									frm_Config.WebIPList.SelectedItem.ToString(), RouterIP.ToString(), null);
							}
						}

						// Local addresses are listed as URLs after the external ones.
						foreach (string IP in frm_Config.IPList.Items){
							frm_Config.Invoke((Delegate) new MethodInvoker(delegate {
								frm_Config.AliveIPList.Items.Add("http://" + IP);
							}));
						}
						
                    }
				}
				catch (Exception ex) {
					cls_Function.LogRecoder("UPnPDeviceFound", "ERROR",
						"通信エラー", ex.Message,ex);
				}

				ColorControl(mnu_InternetSupport,null);
            }
			catch (Exception ex) {
				cls_Function.LogRecoder("UPnPWanService", "ERROR", "通信時にエラー発生", "cmd", ex);
			}
		}
		/// <summary>
		/// Helpers that change the config window's live URL list on its UI thread.
		/// </summary>
		private void IPList_Clear() {
			if (frm_Config.InvokeRequired) {
				frm_Config.Invoke(new MethodInvoker(() => { frm_Config.AliveIPList.Items.Clear(); }));
			}
			else {
				frm_Config.AliveIPList.Items.Clear();
			}
		}

		private void IPList_Add(string OpenIP) {
			if (frm_Config.InvokeRequired) {
				frm_Config.Invoke(new MethodInvoker(() => {
					frm_Config.AliveIPList.Items.Add("http://" + OpenIP);
				}));
			}
			else {
				frm_Config.AliveIPList.Items.Add("http://" + OpenIP);
			}
		}
		#endregion
		#endregion

		#region HTTP サーバー系
		/// <summary>
		/// Toggles the HTTP listeners. A null sender forces a restart: existing listeners are
		/// stopped and then recreated from current config, whatever the check state.
		/// </summary>
		public void mnu_HttpServer_Click(object sender, EventArgs e){
			try{
				// Captured before stopping, because stopping turns internet support off through
				// its click handler; it is restored at the end.
				var internetSupport = mnu_InternetSupport.Checked;
				if (mnu_HttpServer.Checked || sender == null){
mnu_HttpServer.Checked = (false);
					
					if (WebServer1 != null){
						// Each listener is unhooked from OnRequest and stopped, then the list and
						// the shown URLs are cleared.
						for (var i = WebServer1.Count - 1; i >= 0; i--){
							var wk = WebServer1[i];
							if (wk != null) wk.RequestReceived -= OnRequest;
							wk.Stop();
							wk = null;
						}

						WebServer1.Clear();
						IPList_Clear();
					}

					if (mnu_InternetSupport.Checked){
						mnu_InternetSupport_Click(sender, e);
					}
									
					// A user click that turns the server off ends here; a null sender falls
					// through to start again.
					if(sender != null) return;
				}
				
				if (!mnu_HttpServer.Checked||sender==null){
mnu_HttpServer.Checked = (true);
					
					IPList_Clear();
					
					//httpServer
					if (frm_Config.Created){
						// One listener per parseable address in the config IP list, on the
						// configured port, using TLS from the certificate file when enabled. A
						// failure on one address is logged as WARN and the rest still start.
						lock (frm_Config.IPList.Items){
							for (var i = 0; i < frm_Config.IPList.Items.Count; i++){
								if (IPAddress.TryParse(frm_Config.IPList.Items[i].ToString(), out var IPM)){
									try{
										
										HttpServer.HttpListener temp;
										if (frm_Config.UseTLSSuport.Checked){
											var cert = new System.Security.Cryptography.X509Certificates.X509Certificate(frm_Config.certFileName.Text);
											temp = HttpServer.HttpListener.Create(IPM, (int) frm_Config.WebPortNo.Value,cert);
										}
										else {

											temp = HttpServer.HttpListener.Create(IPM, (int)frm_Config.WebPortNo.Value);
                                        }
										temp.RequestReceived += OnRequest;
										WebServer1.Add(temp);
										temp.Start(100);
										IPList_Add(frm_Config.IPList.Items[i].ToString());
										// The QR code gets a non-loopback URL; with several
										// addresses, the last one started wins.
										if (frm_Config.IPList.Items[i].ToString() != "127.0.0.1")
											//QRコードの制御
											frm_QRcode.SetURL("http://" + frm_Config.IPList.Items[i]);
									}
									catch (Exception e1){
										cls_Function.LogRecoder("HTTPServer", "WARN", e1.Message+" / IP=" + IPM+":"+frm_Config.WebPortNo.Value
											, "mnu_HttpServer_Click", e1);
									}
								}
							}
						}
					}
					else{
						// When the config window has not been created, a single listener on all
						// interfaces uses the saved port setting.
						var temp = HttpServer.HttpListener.Create(IPAddress.Any,
							(int) Properties.Settings.Default.WebExtPort_ConfigWnd);
						temp.RequestReceived += OnRequest;
						WebServer1.Add(temp);
						temp.Start(100);
					}

					if (internetSupport){
// Unchecking first makes the click handler take its turn-on path, so port maps are recreated for
// the new listeners.
mnu_InternetSupport.Checked = (false);	mnu_InternetSupport_Click(sender,e);

					}

				}
				
			}
			catch (Exception ex){
				cls_Function.LogRecoder("HTTPServer", "ERROR", "Http操作に失敗", "mnu_HttpServer_Click", ex);
			}
			finally{
				// The menu colour is refreshed even when starting or stopping failed.
				ColorControl(mnu_HttpServer,null);
			}
		}
		#endregion



		#endregion
	}
}
