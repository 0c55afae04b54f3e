using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using TelvaNia;
using static TelvaNia.Minovel_Components;

namespace Minovel
{
	// The main window's hand-overs to the windows CommandRequest names, the recognizer-control speech input and the room server.
	public partial class Machan_MainWindow
	{
		AxVINPUT6CTRLLib.AxVInput6Ctrl axAmivoice;
		string AmiMsgID = "";
		readonly List<KeyValuePair<string, string>> AmiRuleWords = new List<KeyValuePair<string, string>>();
		UDTalk.RoomTalkAdvertiser roomTalkAdvertiser;

		#region 入力ウィンドウ
		private void InputWnd_PartnerUpdate(JsonConverter Command) {
			Dictionary<string, object> Item = (Dictionary<string, object>)Command.Item;
			string[] row = (string[])frm_InputWnd.US_PartnerData[0];
			if((string)Item["Action"] == "SET") {
				frm_InputWnd.PartnerID = (string)Item["AuthorID"];
				InputDataClass partner = cls_DS.DataSearch_Input(MachanData, frm_InputWnd.PartnerID);
				row[0] = partner?.InputID ?? "";
				row[1] = partner?.InputName ?? "";
				row[2] = partner?.InputText?.Replace("\r\n", "⏎") ?? "";
			}
			else if((string)Item["Action"] == "RESET") {
				frm_InputWnd.PartnerID = "";
				row[0] = row[1] = row[2] = "";
			}
			frm_InputWnd.UpperList.Invalidate();
		}

		private void InputWnd_FontUpdate(JsonConverter Command) {
			frm_InputWnd.UpddateListAll();
			frm_InputWnd.InputText.Invalidate();
		}

		/// <summary>Someone else (or the playback) changed the text this user is editing: it is shown without being sent back.</summary>
		private void InputWnd_OtherUpdate(JsonConverter Command) {
			string text = (string)Command.Item["MsgTxt"];
			if(text == null || frm_InputWnd.InputText.Text == text) {
				return;
			}
			int pos = frm_InputWnd.InputText.SelectionStart;
			frm_InputWnd.CancelSendText = true;
			frm_InputWnd.InputText.Text = text;
			frm_InputWnd.InputText.SelectionStart = Math.Min(pos, text.Length);
		}
		#endregion

		#region 単体ウィンドウ
		private void OnelineShow_Start(JsonConverter Command) {
			string last;
			lock(MachanData.ListDatabase.SyncRoot) {
				last = MachanData.ListDatabase.LastOrDefault();
			}
			ViewDataClass vd = last == null ? null : cls_DS.DataSearch_View(MachanData, last);
			frm_OnelineShow.ShowLine(vd == null ? "" : cls_Function.Convert_DispayString_NormalText(vd.MsgData, true));
		}

		/// <summary>The reading fixes become the ones MakeMecabMorph applies.</summary>
		private void MecabResultFix_Commit(JsonConverter Command) {
			Dictionary<string, string> fixes = frm_MecabResultFix.GetFixDictionary();
			lock(FixMecabDix) {
				FixMecabDix.Clear();
				foreach(var p in fixes) {
					FixMecabDix[p.Key] = p.Value;
				}
			}
		}

		private void PreviewWnd_LoadFile(string Filename) {
			frm_PreviewWnd.LoadFile(Filename);
		}

		private void PingForm_CycleTime(JsonConverter Command, Stopwatch Watch) {
			frm_PingForm.LockedCycleTime = (int)Watch.ElapsedMilliseconds;
		}

		private void PictClear() {
			frm_Tegaki.PictClear();
		}

		private void LoadCaptionSend_MPF(string Filename) {
			frm_Caption.LoadPackage(Filename);
		}

		private void LoadCaptionSend_RawText(string Filename) {
			frm_Caption.LoadOxk(Filename);
		}
		#endregion

		#region 修正ウィンドウ
		private void RespeakCorrect_LockerUpdate(JsonConverter Command, AuthorClass Locker) {
			frm_RespeakCorrect.UpdateLock(Locker?.Name ?? "", Locker?.ID ?? "", (string)Command.Item["MsgID"]);
		}

		private void RespeakCorrect_LockUpdate(JsonConverter Command) {
			frm_RespeakCorrect.UpdateLock("", "", (string)Command.Item["MsgID"]);
		}

		private void RespeakCorrect_FixStart(JsonConverter Command) {
			frm_RespeakCorrect.CursorSelect((string)Command.Item["MsgID"]);
		}

		private void RespeakCorrect_Reload(JsonConverter Command, ViewDataClass vd) {
			frm_RespeakCorrect.UpdateText("UPDATE", vd.MsgID, vd.MsgData);
			frm_RespeakCorrect.CursorSelect(vd.MsgID);
		}

		private void RespeakCorrect_BrailleMode(JsonConverter Command) {
			if(!frm_RespeakCorrect.mnu_BraillView.Checked) {
				frm_RespeakCorrect.mnu_BraillView.Checked = true;
				frm_RespeakCorrect.mnu_BraillView_Click(null, null);
			}
		}
		#endregion

		#region 原稿ウィンドウ
		private void RollEditWnd_LoadFile(int Pane, string Filename) {
			try {
				string text = File.ReadAllText(Filename, Encoding.Default);
				var rolls = new[] { frm_RollEditWnd.RollText1, frm_RollEditWnd.RollText2, frm_RollEditWnd.RollText3 };
				var tabs = new[] { frm_RollEditWnd.Roll1, frm_RollEditWnd.Roll2, frm_RollEditWnd.Roll3, frm_RollEditWnd.Roll4, frm_RollEditWnd.Roll5 };
				if(Pane <= 3) {
					if(rolls[Pane - 1].IsReadOnly) {
						return;
					}
					rolls[Pane - 1].Text = text;
					rolls[Pane - 1].Invalidate();
				}
				else {
					(Pane == 4 ? frm_RollEditWnd.RollText4 : frm_RollEditWnd.RollText5).Text = text;
				}
				tabs[Pane - 1].Text = Path.GetFileName(Filename);
				frm_RollEditWnd.RollControl.SelectedIndex = Pane - 1;
				frm_RollEditWnd.SendRollData();
			}
			catch(Exception ex) {
				cls_Function.LogRecoder("RollEditWnd_LoadFile", "ERROR", "原稿の読み込みに失敗", Filename, ex);
			}
		}

		private void RollEditWnd_RecvText(JsonConverter Command) {
			frm_RollEditWnd.AddLine(cls_Function.Convert_DispayString_NormalText((string)Command.Item["MsgTxt"], true), false);
		}

		private void RollEditWnd_RecvTranslate(JsonConverter Command) {
			frm_RollEditWnd.AddLine((string)Command.Item["MsgTxt"], true);
		}

		/// <summary>This user's roll became the master one.</summary>
		private void RollMonitor_SetMaster(JsonConverter Command) {
			frm_RollEditWnd.mnu_RecvStatus.Text = "モニタ（親）";
			frm_RollEditWnd.CommStatus.Text = "【待機】";
		}

		/// <summary>Another member became the master: a master here steps down and the roll follows the new one.</summary>
		private void RollMonitor_SetSlave(JsonConverter Command) {
			if(frm_RollEditWnd.mnu_MasterDocument.Checked) {
				frm_RollEditWnd.mnu_MasterDocument_Click(null, null);
			}
			frm_RollEditWnd.mnu_OnMonitor_Click(null, null);
		}

		private void RollMonitor_SyncSend(JsonConverter Command) {
			frm_RollEditWnd.SendRollData();
		}

		private void RollMonitor_SyncRequest(JsonConverter Command) {
			frm_RollEditWnd.SendRollData();
		}

		private void RollMonitor_SyncEnd(JsonConverter Command) {
			frm_RollEditWnd.CommStatus.Text = "【待機】";
		}

		private void RollMonitor_SyncText(JsonConverter Command) {
			frm_RollEditWnd.MoveCursor(Command);
		}

		private void RollMonitor_SetPosition(JsonConverter Command) {
			if((string)Command.Item["SenderID"] != MyUserID && frm_RollEditWnd.mnu_OnMonitor.Checked && (string)Command.Item["Action"] == "SYNCTEXT") {
				frm_RollEditWnd.CommStatus.Text = "【同期処理中】" + Convert.ToString(Command.Item["Position"]) + "%";
			}
		}

		private void RollMonitor_Clear(JsonConverter Command) {
			frm_RollEditWnd.ClearText(Command);
		}

		private void RollMonitor_Replace(JsonConverter Command) {
			frm_RollEditWnd.ReplaceText(Command);
		}
		#endregion

		#region ネットワーク
		/// <summary>The web address changed: the router's port mapping is closed and opened again for it.</summary>
		private void PortMappingUpdate() {
			if(!mnu_InternetSupport.Checked) {
				return;
			}
			this.Invoke(new MethodInvoker(delegate {
				mnu_InternetSupport_Click(null, null);
				mnu_InternetSupport_Click(null, null);
			}));
		}

		/// <summary>
		/// Starts the room server of the clicked server mode (and advertises it under the room name set in the settings window);
		/// any running one is stopped first, and a null sender only stops it.
		/// </summary>
		private void mnu_UDtalkServerMode_Click(object sender, EventArgs e) {
			if(roomTalkServer != null) {
				roomTalkAdvertiser?.Stop();
				roomTalkServer.HandleClosed = null; // a stopping server tells no one who left
				roomTalkServer.StopRoomTalkServer();
				roomTalkServer = null;
				roomTalkAdvertiser = null;
			}
			if(sender == null) {
				return;
			}
			string protocol = sender == mnu_UDcastServerMode ? "_udcast" : sender == mnu_Machan2015ServerMode ? "_machan" : "_roomtalk";
			string name = frm_Config.UDtalk_ServerRoomName.Text.Trim() != "" ? frm_Config.UDtalk_ServerRoomName.Text.Trim() : frm_Config.AuthorName.Text;
			IPAddress ip = frm_Config.NICAutoSelect.Checked || frm_Config.SendOwnerIP == null ? null : IPAddress.Parse(frm_Config.SendOwnerIP);
			var server = new UDTalk.RoomTalkServer { Protocol = protocol, Name = name, Port = (int)frm_Config.UDtalk_ServerPort.Value };
			var locks = new Dictionary<string, string>();
			var members = new Dictionary<UDTalk.RoomTalkClient, object>();
			server.HandleClosed = client => { // tells the room who left, so that the participant lists follow
				object uid;
				lock(members) if(!members.TryGetValue(client, out uid)) return; else members.Remove(client);
				server.SendData(new Dictionary<string, object> { { "phase", "disconnected" }, { "uniqueIdentifier", uid } });
			};
			server.ReceiveData = (client, c) => { // the host answers lock/unlock requests: granted unless another holds the utterance
				if(c.TryGetValue("phase", out var phase) && phase as string == "connecting" && c.TryGetValue("uniqueIdentifier", out var joined))
					lock(members) members[client] = joined;
				if(!c.TryGetValue("command", out var cmd) || !(cmd is string k) || (k != "lock" && k != "unlock")) return false;
				string id = c["utteranceIdentifier"] as string ?? "", who = c["sendingUniqueIdentifier"] as string;
				bool ok;
				lock(locks) {
					ok = !locks.TryGetValue(id, out var holder) || holder == who;
					if(ok && k == "lock") locks[id] = who; else if(ok) locks.Remove(id);
				}
				server.SendData(new Dictionary<string, object> { { "phase", k + "ed" }, { "uniqueIdentifier", c["uniqueIdentifier"] }, { "sendingUniqueIdentifier", who },
					{ "utteranceIdentifier", id }, { "token", c["token"] }, { "result", ok }, { "playbackMode", c.TryGetValue("playbackMode", out var pb) && pb is bool b && b } });
				return true;
			};
			try {
				server.StartRoomTalkServer(ip);
			}
			catch(Exception ex) {
				cls_Function.LogRecoder("mnu_UDtalkServerMode_Click", "ERROR", "ルームサーバーを起動できません", ex.Message, ex);
				MessageBox.Show(this, "ルームサーバーを起動できません。\r\n" + ex.Message, "サーバー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			roomTalkServer = server;
			roomTalkAdvertiser = new UDTalk.RoomTalkAdvertiser { Protocol = protocol };
			roomTalkAdvertiser.Regist(name, Dns.GetHostName(), frm_Config.SendOwnerIP ?? "127.0.0.1", server.Port, "", protocol);
			roomTalkAdvertiser.Start(ip == null ? null : new IPEndPoint(ip, 0));
		}
		#endregion

		#region 音声認識（認識コントロール）
		/// <summary>Speech input through the recognizer control: results go out as INPUT VOICETEXT PRE/POST/MISS, like the SAPI input.</summary>
		private void IA_Amivoice_Audio_Start() {
			if(axAmivoice == null) {
				// Under Mono the control is the stand-in, found by its ProgId once its assembly is loaded.
				GC.KeepAlive(typeof(VInput6Ctrl.StandIn));
				axAmivoice = new AxVINPUT6CTRLLib.AxVInput6Ctrl();
				axAmivoice.ResultCreated += (s, e) => AmiMsgID = Guid.NewGuid().ToString();
				axAmivoice.ResultUpdated += (s, e) => AmiRecognized(e.strWritten, "PRE");
				axAmivoice.ResultAccepted += (s, e) => AmiRecognized(e.strWritten, "POST");
				axAmivoice.ResultRejected += (s, e) => AmiRecognized("", "MISS");
			}
			try {
				axAmivoice.StartEngine("", "", "");
			}
			catch(Exception ex) {
				cls_Function.LogRecoder("IA_Amivoice_Audio_Start", "ERROR", "音声認識を開始できません", ex.Message, ex);
			}
		}

		private void IA_Amivoice_Audio_Stop() {
			try {
				axAmivoice?.Terminate();
			}
			catch(Exception ex) {
				cls_Function.LogRecoder("IA_Amivoice_Audio_Stop", "ERROR", "音声認識を停止できません", ex.Message, ex);
			}
		}

		private void AmiRecognized(string Text, string Status) {
			if(InvokeRequired) {
				BeginInvoke(new MethodInvoker(() => AmiRecognized(Text, Status)));
				return;
			}
			if(AmiMsgID == "") {
				AmiMsgID = Guid.NewGuid().ToString();
			}
			JsonConverter request = new JsonConverter();
			request.Item["Method"] = "INPUT";
			request.Item["Mode"] = "VOICETEXT";
			request.Item["Action"] = Status;
			request.Item["ComStat"] = frm_VoiceControl.mnu_VoiceControlDirect.Checked ? "DIRECT" : "WORD";
			request.Item["AuthorID"] = MyUserID;
			request.Item["SenderID"] = MyUserID;
			request.Item["MsgID"] = AmiMsgID;
			request.Item["MsgTxt"] = Text ?? "";
			request.Item["CR"] = "RETURN";
			CommandRequest(request, 2);
			if(Status == "POST" || Status == "MISS") {
				AmiMsgID = "";
			}
		}

		/// <summary>The words of the roll become the recognizer's rule words (written form, reading); in direct mode none are set.</summary>
		public void Ami_VoiceGrammerUpdate(string GramText, bool TextRecoMode, bool DirectMode) {
			if(axAmivoice == null || !mnu_VI_Amivoice.Checked) {
				return;
			}
			try {
				foreach(var w in AmiRuleWords) {
					axAmivoice.RemoveRuleWord(w.Key, w.Value);
				}
				AmiRuleWords.Clear();
				if(DirectMode) {
					return;
				}
				var words = TextRecoMode
					? GramText.Replace("\r\n", "\n").Split('\n').Select(l => new KeyValuePair<string, string>(l.Trim(), MakeMecabMorph(l).KanaData))
					: MakeMecabMorph(GramText, false, true).MorphList_Original.Select(m => new KeyValuePair<string, string>(m["writtenForm"].Trim(), m["spokenForm"]));
				foreach(var w in words.Select(x => new KeyValuePair<string, string>(x.Key, Han2ZenHira(x.Value).Trim())).Distinct()) {
					if(w.Key != "" && w.Value != "" && w.Value != "*" && axAmivoice.AddRuleWord(w.Key, w.Value)) {
						AmiRuleWords.Add(w);
					}
				}
			}
			catch(Exception ex) {
				cls_Function.LogRecoder("Ami_VoiceGrammerUpdate", "DEBUG", "処理エラー:" + ex.Message, ex.StackTrace, ex);
			}
		}
		#endregion
	}
}
