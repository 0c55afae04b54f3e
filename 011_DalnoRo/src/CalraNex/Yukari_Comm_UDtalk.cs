/*
 * Bridges the main window's JSON-style command traffic and a room-talk network session built on
 * RoomTalkDetector and RoomTalkOperator. Commands from the window enter through Machan_Comm_Recv
 * and become utterance, lock or raw messages on the operator. Messages from the operator arrive in
 * UDTalk_UtteranceMessage and are rebuilt as JsonConverter commands, which MainCommand_Invoke
 * hands back to the window. Machan_Comm_Start begins host discovery, GoJoinRoom opens a session,
 * and Machan_Comm_Logout or Machan_Comm_Stop tear it down. Discovered hosts and saved share URLs
 * form two target lists that StatusChange turns into the room menu on the UI thread, while
 * LockedList and utteranceDateTimeList track per-utterance locks and timestamps from one call to
 * the next.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Windows.Media;
using Microsoft.Win32;
using System.Windows.Forms;
using UDTalk;
using TelvaNia;
using static TelvaNia.Minovel_Components;
using System.Runtime.InteropServices;
using DalnoRo;
using System.Windows.Threading;


namespace CalraNex
{
    public class Yukari_Comm_UDtalk
    {
        /// <summary>
        /// Owning window that receives every outgoing command and hosts the status text and room
        /// menu; most entry points return early when it is null.
        /// </summary>
        private ControlMain MainWindow;

        /// <summary>
        /// Live session object. It is null before GoJoinRoom and after Machan_Comm_Logout, and
        /// Machan_Comm_Recv drops every command while it is null.
        /// </summary>
        public RoomTalkOperator roomTalkOperator;

        /// <summary>
        /// Discovery object. Each Machan_Comm_Start replaces it, and its reports rebuild
        /// _connectionInfoList through OnHostsInfoReceived.
        /// </summary>
        public RoomTalkDetector roomTalkDetector;
        /// <summary>
        /// Static, so it is shared by every instance. The constructor sets it, Machan_Comm_Start
        /// writes it into the library before asking for the sharing user id, and the callback
        /// copies the library's value back.
        /// </summary>
        public static string SharingUserData = "";
        /// <summary>
        /// Target last passed to GoJoinRoom. StatusChange writes its chStatus into this entry's
        /// Status and checks the menu item with the same DisplayName. Logout, end of sharing and
        /// operator close set it to null.
        /// </summary>
        private ConnectionInfo _lastConnectionInfo;

        /// <summary>
        /// Sends WM_SETREDRAW with wParam 0 so the control stops repainting while many changes are
        /// made; every call must be paired with EndUpdate, or the control stays frozen.
        /// </summary>
        public static void BeginUpdate(Control control)
        {
            NativeMethods.SendMessage(new HandleRef(control, control.Handle), NativeMethods.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Re-enables drawing with wParam 1.
        /// </summary>
        public static void EndUpdate(Control control)
        {
            NativeMethods.SendMessage(new HandleRef(control, control.Handle), NativeMethods.WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            // Paints skipped while redraw was off are not replayed, so the control is invalidated
            // to draw its current state once.
            control.Invalidate();
        }

        /// <summary>
        /// Sent as the uniqueIdentifier field of TIMER raw commands in Machan_Comm_Recv.
        /// </summary>
        private string uniqueIdentifier = "";
        /// <summary>
        /// Author of the command currently being handled, taken from AuthorID or the window's
        /// InputDataAuthorID, and passed as the author of every utterance the operator sends.
        /// </summary>
        private string currentuniqueIdentifier = "";
        /// <summary>
        /// MsgID the local user is working on. It is the fallback timestamp key, it decides when
        /// SET and FIN must first emit segmented and created, and NEXT and DEL reset it to empty.
        /// </summary>
        private string currentUtteranceIdentifier = "";
        /// <summary>
        /// Makes SendConnected and the connected status happen only once per session;
        /// Machan_Comm_Logout and Machan_Comm_Stop reset it.
        /// </summary>
        private bool StatusAlreadyUpdated = false;
        /// <summary>
        /// Maps an utterance id to the uniqueIdentifier that holds its lock. Lock confirmations
        /// fill it, unlock confirmations empty it, and UDTalk_IsUtteranceLock reads it.
        /// </summary>
        private Dictionary<string, string> LockedList = new Dictionary<string, string>();
        /// <summary>
        /// Maps a MsgID to the time it was first seen, so every phase of one utterance carries the
        /// same timestamp; entries stay until Machan_Comm_Clear.
        /// </summary>
        private Dictionary<string, DateTime> utteranceDateTimeList = new Dictionary<string, DateTime>();
        /// <summary>
        /// Makes the saved URL list load from the registry only on the first Machan_Comm_Start of
        /// this instance.
        /// </summary>
        private bool FirstInitial = true;
        public bool AllowSave = true;
        /// <summary>
        /// Hosts reported by discovery; OnHostsInfoReceived rebuilds it, and StatusChange locks it
        /// while reading or updating it.
        /// </summary>
        public List<ConnectionInfo> _connectionInfoList = new List<ConnectionInfo>();
        /// <summary>
        /// Share-URL targets built by InvidateListUpdate, saved to the registry and pruned by
        /// DelList.
        /// </summary>
        private List<ConnectionInfo> _talkSharingInfoList = new List<ConnectionInfo>();
        private bool ModuleActived = true;

        /// <summary>
        /// interfaceの初期化を実行
        /// </summary>
        /// <param name="tMainWindow"></param>
        /// <param name="tSharingUserData"></param>
        public Yukari_Comm_UDtalk(ControlMain tMainWindow, string tSharingUserData)
        {
            // Keeps the window for later use.
            MainWindow = tMainWindow;
            // These library members are static, so the name and sharing data apply to the whole
            // process, not just this instance.
            UDTalk_NetworkLibrary.UDTalk_NetworkLib.Name = "YUKARINATTE";
            UDTalk_NetworkLibrary.UDTalk_NetworkLib.SharingUserInfo = tSharingUserData;
            SharingUserData = tSharingUserData;
            // Dispatcher.CurrentDispatcher belongs to the calling thread, so the library receives
            // the dispatcher of whichever thread constructs this object.
            RoomTalkOperator.CurrentDispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// yukarinatte
        /// </summary>
        /// <param name="mode"></param>
        public void Machan_Comm_Start(ModeFlag mode)
        {
            //--検索開始
            if (roomTalkDetector != null)
            {
                // The previous detector is stopped before it is replaced, so repeated starts do
                // not leave two discovery sessions running.
                roomTalkDetector.Stop();
            }

            StatusChange("通信準備開始", null);


            roomTalkDetector = new RoomTalkDetector();

            // Picks the discovery protocol from the mode; a ModeFlag value outside the three
            // listed leaves Protocol at its default.
            if (mode == ModeFlag.Mode_UDCast)
                roomTalkDetector.Protocol = "_udcast";
            if (mode == ModeFlag.Mode_UDtalk)
                roomTalkDetector.Protocol = "_roomtalk";
            if (mode == ModeFlag.Mode_Machan2015)
                roomTalkDetector.Protocol = "_machan";

            // Subscribed before Start so that reports raised as soon as discovery runs reach
            // OnHostsInfoReceived.
            roomTalkDetector.HostsInfoReceived += OnHostsInfoReceived;

            var t = new IPEndPoint(new IPAddress(0), 51947);

            roomTalkDetector.Start(null);

            // Pushes the shared data into the library before the id request; the callback then
            // reads the library's value back into the static field.
            UDTalk_NetworkLibrary.UDTalk_NetworkLib.SharingUserInfo = SharingUserData;

            UDTalk.RoomTalkOperator.GetSharingUserId(new UDTalk.RoomTalkOperator.GetSharingUserIdDelegate((d) =>
            {
                MainWindow.Invoke(new MethodInvoker(() =>
                {
                }));


                SharingUserData = UDTalk_NetworkLibrary.UDTalk_NetworkLib.SharingUserInfo;
            }));

            // The saved URL list loads only once per instance; FirstInitial is cleared first, so a
            // failed load is not retried on the next start.
            if (FirstInitial)
            {
                FirstInitial = false;
                // Any exception while opening the key, reading or parsing is swallowed, so
                // start-up continues without saved URLs.
                try
                {
                    var settingData = new JsonConverter();
                    string path = @"Software\Machan";
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
                    {
                        // The UrlList value is the converter data that InvidateListUpdate saves; a
                        // missing value reads as the given default.
                        settingData.Text = (string)key.GetValue("UrlList", "");
                        settingData.DivideTransact_Message();

                    }
                    var Data = new List<string>();
                    // Each parsed value is a share URL. InvidateListUpdate rebuilds targets from
                    // them, rewrites the registry and asks the library which talks are still live.
                    foreach (var p in settingData.Item.Values)
                    {
                        Data.Add((string)p);
                    }
                    this.InvidateListUpdate(Data);
                }
                catch
                {

                }

            }

            // Last status of a start; it does not change any entry's Status because chStatus is
            // null.
            StatusChange("Ready to launch.", null);
        }

        public void Machan_Module_MemoryStoreSave()
        {
            // A null list skips rebuilding and only saves the current share targets and re-checks
            // them.
            this.InvidateListUpdate(null);
        }

        /// <summary>
        /// yukarinatte
        /// </summary>
        public void Machan_Comm_Stop()
        {
            // The discovered list is cleared here and again after the disconnect command, so the
            // menu refresh from StatusChange at the end shows no discovered hosts.
            _connectionInfoList.Clear();
            roomTalkDetector?.Stop();
            // Closes the session before the local user is reported as disconnected.
            Machan_Comm_Logout();
            // The local user is both author and sender of the DISCONNECT command, and ChainNG is
            // YES as on every command built in this class.
            var comm = new JsonConverter();
            comm.Item["Method"] = "REGIST";
            comm.Item["Target"] = "USER";
            comm.Item["Mode"] = "DISCONNECT";
            comm.Item["AuthorID"] = MainWindow.MyUserID;
            comm.Item["SenderID"] = this.MainWindow.MyUserID;
            comm.Item["ChainNG"] = "YES";
            MainCommand_Invoke(comm);
            _connectionInfoList.Clear();
            StatusChange("通信OFF", null);
            StatusAlreadyUpdated = false;
        }

        public void Machan_Comm_Logout()
        {
            // The close handler is removed before Close, so closing on purpose does not also raise
            // the disconnected status from UDTalk_OperatorClosed; a new delegate for the same
            // method and target matches the one that was added.
            if (roomTalkOperator != null)
            {
                roomTalkOperator.OperatorClosed -= new RoomTalkOperator.OperatorClosedDelegate(UDTalk_OperatorClosed);
            }
            // Errors from Close are swallowed, and finally makes sure the operator reference is
            // cleared either way.
            try
            {
                roomTalkOperator?.Close();
                roomTalkOperator = null;
            }
            catch
            {

            }
            finally
            {
                roomTalkOperator = null;

            }
            // Runs while _lastConnectionInfo is still set, so that entry's Status becomes empty,
            // which lets DelList remove it later; the field is cleared right after.
            StatusChange("接続切断", "");
            StatusAlreadyUpdated = false;
            _lastConnectionInfo = null;
        }

        public void Machan_Comm_Clear()
        {
            // Resets the lock and timestamp caches and empties the operator's utterance and host
            // collections, without closing the session.
            LockedList.Clear();
            utteranceDateTimeList.Clear();
            if (roomTalkOperator != null)
            {
                roomTalkOperator.UtteranceContainerList.Clear();
                roomTalkOperator.HostInfoList.Clear();
                roomTalkOperator.UtteranceIdentifierList.Clear();
                roomTalkOperator.UtteranceContainerDictionary.Clear();
            }
        }

        /// <summary>
        /// ポップアップでメッセージを表示
        /// </summary>
        /// <param name="message"></param>
        private void ShowMessage(string message)
        {
            // Shows text through the window's POPUP command.
            var comm = new JsonConverter();
            comm.Item["Method"] = "POPUP";
            comm.Item["MsgTxt"] = message;
            comm.Item["ChainNG"] = "YES";
            MainCommand_Invoke(comm);
        }

        /// <summary>
        /// Machanからのコマンドを受け取った時に動作
        /// </summary>
        /// <param name="Command"></param>
        public void Machan_Comm_Recv(JsonConverter Command)
        {
            // No window or no session means nothing can be sent, so every command is dropped.
            if (MainWindow == null) return;
            string SenderID = "";
            if (roomTalkOperator == null)
                return;
            // Commands from the window are live input, so playback mode is turned off before
            // anything is sent.
            roomTalkOperator.PlaybackMode = false;
            // The AuthorID from the command wins; otherwise the window's current input author is
            // used.
            if (Command.ContainsKey("AuthorID"))
                currentuniqueIdentifier = (string)Command.Item["AuthorID"];
            else
                currentuniqueIdentifier = MainWindow.InputDataAuthorID;
            // The SenderID from the command wins; otherwise the local user is the sender.
            if (Command.ContainsKey("SenderID"))
                SenderID = (string)Command.Item["SenderID"];
            else
                SenderID = MainWindow.MyUserID;
            DateTime utteranceDateTime;
            // The timestamp key is the command's MsgID, or the current utterance when no MsgID is
            // given. Example: the first command for MsgID m1 stores the current time, and later
            // SET or FIN commands for m1 reuse it.
            string utteranceKey = Command.ContainsKey("MsgID") ? Command.Item["MsgID"] as string : currentUtteranceIdentifier;

            // An empty key is never stored, so commands without any id each get a fresh timestamp.
            if (!string.IsNullOrEmpty(utteranceKey) && utteranceDateTimeList.ContainsKey(utteranceKey))
            {
                utteranceDateTime = utteranceDateTimeList[utteranceKey];
            }
            else
            {
                utteranceDateTime = DateTime.Now;
                if (!string.IsNullOrEmpty(utteranceKey))
                    utteranceDateTimeList.Add(utteranceKey, utteranceDateTime);
            }

            // Dispatches on Method. Only CAPTION, INPUT, REGIST and HEARTBEAT reach the operator;
            // other methods are ignored.
            switch ((string)Command.Item["Method"])
            {
                case "CAPTION":
                    //字幕受信
                    if ((string)Command.Item["SenderID"] == MainWindow.MyUserID)
                    {
                        this.currentUtteranceIdentifier = (string)Command.Item["MsgID"];

                        // Three forms are possible. With oxk_next, the oxk and MsgTxt_Next keys
                        // must also exist and are sent as extra fields. With oxk alone, only that
                        // field is added. Otherwise the plain caption is sent.
                        if (Command.ContainsKey("oxk_next"))
                        {
                            var dictionary = new Dictionary<string, object> { { "oxk", Command.Item["oxk"].ToString() }, { "oxk_data_next", Command.Item["oxk_next"].ToString() }, { "text_next", Command.Item["MsgTxt_Next"].ToString() } };
                            roomTalkOperator.SendUtterance_ExtendCommand("caption_monitor", utteranceDateTime, Command.Item["MsgTxt"].ToString(), SenderID, this.currentuniqueIdentifier, currentUtteranceIdentifier, dictionary);
                        }
                        else if (Command.ContainsKey("oxk"))
                        {
                            var dictionary = new Dictionary<string, object> { { "oxk", Command.Item["oxk"].ToString() } };
                            roomTalkOperator.SendUtterance_ExtendCommand("caption_monitor", utteranceDateTime, Command.Item["MsgTxt"].ToString(), SenderID, this.currentuniqueIdentifier, currentUtteranceIdentifier, dictionary);
                        }
                        else
                        {
                            roomTalkOperator.SendUtterance("caption_monitor", utteranceDateTime, (string)Command.Item["MsgTxt"], SenderID, this.currentuniqueIdentifier, currentUtteranceIdentifier);
                        }

                        // A lock the local user held on this utterance is released once the
                        // caption is out.
                        if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, currentUtteranceIdentifier))
                        {
                            roomTalkOperator.UnlockUtterance(currentUtteranceIdentifier, "");
                        }
                    }
                    break;
                case "INPUT":

                    // LOCK ON asks for the lock only when nobody holds it (an empty id matches any
                    // holder); OFF releases it only when the local user holds it.
                    if ((string)Command.Item["Mode"] == "LOCK")
                    {
                        //発言をロックする
                        switch ((string)Command.Item["Action"])
                        {
                            case "ON":
                                if (!UDTalk_IsUtteranceLock("", (string)Command.Item["MsgID"]))
                                {
                                    roomTalkOperator.LockUtterance((string)Command.Item["MsgID"], "");
                                }
                                break;
                            case "OFF":
                                if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, (string)Command.Item["MsgID"]))
                                {
                                    roomTalkOperator.UnlockUtterance((string)Command.Item["MsgID"], "");
                                }
                                break;
                        }
                    }
                    // FIX START first releases the local user's lock on a different previous
                    // utterance, then makes the command's MsgID current.
                    if ((string)Command.Item["Mode"] == "FIX")
                    {
                        if ((string)Command.Item["Action"] == "START")
                        {
                            //ロック対象解除
                            if (currentUtteranceIdentifier != "")
                                if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, currentUtteranceIdentifier) && currentUtteranceIdentifier != (string)Command.Item["MsgID"])
                                {
                                    roomTalkOperator.UnlockUtterance(currentUtteranceIdentifier, "");
                                }
                            //ロックする
                            currentUtteranceIdentifier = (string)Command.Item["MsgID"];
                            // If the sender does not hold the lock yet, it is requested. If the
                            // sender already holds it, the lock ON result is reported again to the
                            // window without asking the operator.
                            if (!UDTalk_IsUtteranceLock((string)Command.Item["SenderID"], currentUtteranceIdentifier))
                            {
                                roomTalkOperator.LockUtterance((string)Command.Item["MsgID"], "");
                            }
                            else
                            {
                                UDTalk_UtteranceLocked(null, (string)Command.Item["SenderID"], (string)Command.Item["MsgID"], true, true);
                            }


                            // This break leaves the Method switch itself, so a FIX START command
                            // never reaches the DATA block below.
                            break;
                        }
                    }
                    if ((string)Command.Item["Method"] == "INPUT" && (string)Command.Item["Mode"] == "DATA")
                    {

                        switch ((string)Command.Item["Action"])
                        {
                            case "TIMER":
                                {
                                    // TIMER sends a raw command with the Time and Offset values
                                    // turned into strings; the Time and Offset keys must be
                                    // present.
                                    var mSendObj = new Dictionary<string, object> { { "uniqueIdentifier", uniqueIdentifier }, { "command", "Timer" }, { "time", Command.Item["Time"].ToString() }, { "offset", Command.Item["Offset"].ToString() } };
                                    roomTalkOperator.SendRawCommand(mSendObj);
                                }
                                break;
                            case "SET":
                            case "PRE":
                                {
                                    // SET and PRE convert the display text to normal text;
                                    // dicDummy carries the line-end mode plus an optional editor
                                    // name and input status, and each send gets its own copy.
                                    Command.Item["MsgTxt"] = MainWindow.cls_Function.Convert_DispayString_NormalText((string)Command.Item["MsgTxt"]);

                                    var dicDummy = new Dictionary<string, object> { { "carriageReturn", (string)Command.Item["CR"] } };
                                    if (Command.ContainsKey("Name"))
                                        dicDummy.Add("editorName", (string)Command.Item["Name"]);
                                    if (Command.Item.ContainsKey("InputStatus"))
                                    {
                                        dicDummy.Add("inputStatus", (string)Command.Item["InputStatus"]);
                                    }

                                    string dmMessage = MainWindow.cls_Function.Convert_DispayString_NormalText((string)Command.Item["MsgTxt"]);
                                    // The first SET for a MsgID that is not current sends
                                    // segmented with empty text, then created, then asks for the
                                    // lock; every SET then sends updated. Example: own SETs for m1
                                    // send segmented, created, updated, then updated only on the
                                    // next SET.
                                    if (currentUtteranceIdentifier != (string)Command.Item["MsgID"])
                                    {
                                        // Only the local user's commands move the current
                                        // utterance, so for another sender the current id stays as
                                        // it was.
                                        if (SenderID == MainWindow.MyUserID)
                                        {
                                            currentUtteranceIdentifier = (string)Command.Item["MsgID"];
                                        }

                                        roomTalkOperator.SendUtterance_ExtendCommand("segmented", utteranceDateTime, "", SenderID, this.currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(dicDummy));
                                        roomTalkOperator.SendUtterance_ExtendCommand("created", utteranceDateTime, dmMessage, SenderID, this.currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(dicDummy));
                                        roomTalkOperator.LockUtterance(currentUtteranceIdentifier, "");
                                    }

                                    roomTalkOperator.SendUtterance_ExtendCommand("updated", utteranceDateTime, dmMessage, SenderID, this.currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(dicDummy));
                                    break;
                                }

                            case "FIN":
                            case "CANCEL":
                                {

                                    // Morpheme is optional and is sent as extendResult on the
                                    // finalized phase.
                                    string dm = "";
                                    string dmMessage = MainWindow.cls_Function.Convert_DispayString_NormalText((string)Command.Item["MsgTxt"]);
                                    if (Command.ContainsKey("Morpheme"))
                                    {
                                        dm = (string)Command.Item["Morpheme"];
                                    }



                                    // Sent when another user wrote it, or when the local user
                                    // resumes a past utterance. For the local user's own commands
                                    // the cast of Locked runs, so that key must be present.
                                    if (((string)Command.Item["SenderID"] != MainWindow.MyUserID) || (((bool)Command.Item["Locked"] == true) && ((string)Command.Item["SenderID"] == MainWindow.MyUserID)))
                                    {
                                        //--自分以外からメッセージが来たときの処理or過去発言を再開したとき
                                        var dic = new Dictionary<string, object> { { "carriageReturn", (string)Command.Item["CR"] } };
                                        if(Command.ContainsKey("Name"))
                                            dic.Add("editorName", (string)Command.Item["Name"]);
                                        // A resumed own utterance that is not current first
                                        // replays segmented, created and updated, so it exists
                                        // before it is finalized.
                                        if (((string)Command.Item["SenderID"] == MainWindow.MyUserID) && (currentUtteranceIdentifier != (string)Command.Item["MsgID"]))
                                        {
                                            currentUtteranceIdentifier = (string)Command.Item["MsgID"];
                                            roomTalkOperator.SendUtterance_ExtendCommand("segmented", utteranceDateTime, "", SenderID, this.currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(dic));
                                            roomTalkOperator.SendUtterance_ExtendCommand("created", utteranceDateTime, dmMessage, SenderID, this.currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(dic));
                                            roomTalkOperator.SendUtterance_ExtendCommand("updated", utteranceDateTime, dmMessage, SenderID, this.currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(dic));

                                        }
                                        // extendResult is added after that replay, so only the
                                        // finalized phase carries it.
                                        dic.Add("extendResult", dm);
                                        roomTalkOperator.SendUtterance_ExtendCommand("finalized", utteranceDateTime, dmMessage, SenderID, this.currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(dic));
                                    }
                                    {
                                        // This block runs for every sender: the local user's lock
                                        // on the message is released unless UnlockRequest is
                                        // present and false.
                                        if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, (string)Command.Item["MsgID"]))
                                        {
                                            if (!Command.ContainsKey("UnlockRequest") || (bool)Command.Item["UnlockRequest"])
                                            {
                                                roomTalkOperator.UnlockUtterance((string)Command.Item["MsgID"], "");
                                            }
                                        }

                                        break;
                                    }
                                }

                            // DIRECT is sent only for the local user's own commands, as a single
                            // direct phase that also makes the message current.
                            case "DIRECT":
                                {
                                    string dm = "";
                                    string dmMessage = MainWindow.cls_Function.Convert_DispayString_NormalText((string)Command.Item["MsgTxt"]);

                                    if (Command.ContainsKey("Morpheme"))
                                    {
                                        dm = (string)Command.Item["Morpheme"];
                                    }

                                    //--自分からのメッセージのときの処理だけ
                                    if ((string)Command.Item["SenderID"] == MainWindow.MyUserID)
                                    {

                                        currentUtteranceIdentifier = (string)Command.Item["MsgID"];
                                        // With oxk the encoded data replaces extendResult; without
                                        // it, the optional Morpheme is sent as extendResult.
                                        if (Command.ContainsKey("oxk"))
                                        {
                                            var dic = new Dictionary<string, object> { { "carriageReturn", (string)Command.Item["CR"] }, { "oxk", Command.Item["oxk"].ToString() } };
                                            roomTalkOperator.SendUtterance_ExtendCommand("direct", utteranceDateTime, dmMessage, SenderID, this.currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(dic));
                                        }
                                        else
                                        {
                                            var dic = new Dictionary<string, object> { { "carriageReturn", (string)Command.Item["CR"] }, { "extendResult", dm } };
                                            roomTalkOperator.SendUtterance_ExtendCommand("direct", utteranceDateTime, dmMessage, SenderID, this.currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(dic));
                                        }
                                        if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, currentUtteranceIdentifier))
                                        {
                                            roomTalkOperator.UnlockUtterance(currentUtteranceIdentifier, "");
                                        }
                                    }
                                    break;
                                }
                            case "SENDNAME":
                                {
                                    // SENDNAME uses the same sender rule as FIN and always sends
                                    // with line end RETURN and a DarkRed colour.
                                    var setColor = System.Windows.Media.Colors.DarkRed;

                                    if ((string)Command.Item["SenderID"] != MainWindow.MyUserID || (((bool)Command.Item["Locked"] == true) && ((string)Command.Item["SenderID"] == MainWindow.MyUserID)))
                                    {
                                        var dic = new Dictionary<string, object> { { "carriageReturn", "RETURN" } };

                                        float setRed = (float)setColor.R;
                                        float setGreen = (float)setColor.G;
                                        float setBlue = (float)setColor.B;

                                        // Each 0–255 channel is scaled to 0–1; DarkRed is 139, 0,
                                        // 0, so r becomes about 0.545 and g and b become 0.
                                        setRed = (float)(setRed / (float)255);
                                        setGreen = (float)(setGreen / (float)255);
                                        setBlue = (float)(setBlue / (float)255);

                                        Dictionary<string, string> setColorDictionary = new Dictionary<string, string>();
                                        setColorDictionary.Add("r", (setRed.ToString()));
                                        setColorDictionary.Add("g", (setGreen.ToString()));
                                        setColorDictionary.Add("b", (setBlue.ToString()));

                                        dic.Add("color", setColorDictionary);
                                        // The name text is sent unconverted as a direct phase, and
                                        // the local user's lock on it is then released.
                                        currentUtteranceIdentifier = (string)Command.Item["MsgID"];
                                        roomTalkOperator.SendUtterance_ExtendCommand("direct", utteranceDateTime, (string)Command.Item["MsgTxt"], SenderID, this.currentuniqueIdentifier, currentUtteranceIdentifier, dic);

                                        if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, currentUtteranceIdentifier))
                                        {
                                            roomTalkOperator.UnlockUtterance(currentUtteranceIdentifier, "");
                                        }
                                    }
                                    break;

                                }
                            case "NEXT":
                                {
                                    //他人発言の確定

                                    if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, (string)Command.Item["MsgID"]))
                                    {
                                        if (!Command.ContainsKey("UnlockRequest") || (bool)Command.Item["UnlockRequest"])
                                        {
                                            roomTalkOperator.UnlockUtterance((string)Command.Item["MsgID"], "");
                                        }
                                    }
                                    currentUtteranceIdentifier = "";
                                    break;
                                }

                            case "DEL":
                                {
                                    //--発言削除
                                    if (((string)Command.Item["SenderID"] != MainWindow.MyUserID) || (((bool)Command.Item["Locked"] == true) && ((string)Command.Item["SenderID"] == MainWindow.MyUserID)))
                                    {
                                        //--自分以外からメッセージが来たときの処理or過去発言を再開したとき
                                        currentUtteranceIdentifier = (string)Command.Item["MsgID"];
                                        roomTalkOperator.SendUtterance("removed", utteranceDateTime, (string)Command.Item["MsgTxt"], SenderID, this.currentuniqueIdentifier, currentUtteranceIdentifier);
                                    }
                                    currentUtteranceIdentifier = "";
                                }
                                break;

                            case "MSG":
                                {
                                    // MSG sends the whole command text to each known author whose
                                    // ToolName is Machan, empty or null, one text message per
                                    // author.
                                    var data = MainWindow.MinovelData.Data_Auth.Values.Where(p => p.ToolName == "Machan" || p.ToolName == "" || p.ToolName == null).Select(p => p);
                                    foreach (var author in data)
                                    {
                                        roomTalkOperator.SendTextMessage(Command.Text, author.ID);
                                    }
                                }
                                break;

                        }
                    }
                    break;

                case "REGIST":
                    switch ((string)Command.Item["Mode"])
                    {
                        case "JOIN":
                        case "UPDATE":
                            // Only the local user's own JOIN or UPDATE renames the operator and
                            // announces it again; other authors are ignored.
                            if ((string)Command.Item["AuthorID"] == MainWindow.MyUserID)
                            {
                                roomTalkOperator.Name = (string)Command.Item["AuthorName"];
                                roomTalkOperator.SendConnecting();

                                break;
                            }
                            else
                            {
                                break;
                            }
                        default:
                            break;
                    }
                    break;
                case "HEARTBEAT":
                    // The heartbeat's full command text travels as a msg.machan.hb utterance,
                    // which the receiving side parses back into a command in
                    // UDTalk_UtteranceMessage.
                    var dic1 = new Dictionary<string, object>();
                    if (Command.ContainsKey("Name"))
                        dic1.Add("editorName", (string)Command.Item["Name"]);
                    roomTalkOperator.SendUtterance("msg.machan.hb", utteranceDateTime, Command.Text, SenderID, this.currentuniqueIdentifier, currentUtteranceIdentifier);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 共有URLリストの更新と保存
        /// </summary>
        /// <param name="URLs"></param>
        private void InvidateListUpdate(List<string> URLs)
        {
            // Collects the talkId of each new URL for the liveness check at the end.
            var applist = new List<string>();
            
            // With a null list nothing is added; the save and check below still run over the
            // existing targets.
            if (URLs != null)
            {
                // Locked because StatusChange also reads and rewrites this list.
                lock (_talkSharingInfoList)
                {

                    foreach (string _URL in URLs)
                    {
                        // The library turns a share URL into its talk data; talkId and userName
                        // must be present, because they are cast and read without checks.
                        var info = RoomTalkOperator.GetSharingTalkInfoFromURL(_URL);
                        applist.Add((string)info["talkId"]);
                        info["URL"] = _URL;
                        info["addressString"] = _URL;
                        // Adding the URL key makes GoJoinRoom take the sharing path for this
                        // target; the fixed port 80 is stored alongside it.
                        info["portNo"] = 80;
                        var connectionInfo = new ConnectionInfo()
                        {
                            Name = info["userName"].ToString(),
                            DisplayName = info["userName"].ToString(),
                            Status = "",
                            Url = _URL,
                            RawInfo = info
                        };
                        _talkSharingInfoList.Add(connectionInfo);

                    }
                }
                // Refreshes the menu so the new targets appear.
                StatusChange("接続先が更新されました", null);
            }

            {
                var ConnectionInfodata = new JsonConverter();
                // Saves every target as Name to Url; targets with the same Name keep only the last
                // Url.
                foreach (var p in _talkSharingInfoList.Where(p => p != null).Select(p => p))
                {
                    ConnectionInfodata.Item[p.Name] = p.Url;

                }
                string path = @"Software\Machan";
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
                {
                    // Written under UrlList, the value Machan_Comm_Start reads back on its first
                    // run.
                    key.SetValue("UrlList", ConnectionInfodata);
                }

                // The library answers per talk id; an entry whose r field is 0 causes every target
                // with that talkId to be removed through DelList.
                RoomTalkOperator.GetCheckTalkIds(applist, (data) =>
                {
                    foreach (var p in data)
                    {
                        if (p["r"] == "0")
                        {
                            // Iterates a copy because DelList removes from the list being
                            // searched.
                            foreach (var info in new List<ConnectionInfo>(_talkSharingInfoList))
                            {
                                if ((string)info.RawInfo["talkId"] == p["tid"])
                                {
                                    this.DelList(info);

                                }
                            }
                        }
                    }
                });
            }

        }

        /// <summary>
        /// UDtalkからのメッセージ受信解析
        /// </summary>
        /// <param name="op"></param>
        /// <param name="Command"></param>
        private void UDTalk_UtteranceMessage(RoomTalkOperator op, Dictionary<string, object> Command)
        {
            // Optional string fields default to empty; phase is required and is cast without a
            // check.
            string uniquedIdentifier = Command.ContainsKey("uniqueIdentifier") ? (string)Command["uniqueIdentifier"] : "";
            string utteranceIdentifier = Command.ContainsKey("utteranceIdentifier") ? (string)Command["utteranceIdentifier"] : "";
            string sendingUniqueIdentifier = Command.ContainsKey("sendingUniqueIdentifier") ? (string)Command["sendingUniqueIdentifier"] : "";
            string toUniqueIdentifier = Command.ContainsKey("toUniqueIdentifier") ? (string)Command["toUniqueIdentifier"] : "";
            string text = Command.ContainsKey("text") ? (string)Command["text"] : "";
            string phase = (string)Command["phase"];
            bool playbackData = Command.ContainsKey("playbackData") ? (bool)Command["playbackData"] : false;

            try
            {
                if (Command.ContainsKey("carriageReturn"))
                {
                    var kk = (string)Command["carriageReturn"];
                }
            }
            catch
            { }
            // DisableAPI is copied into most commands forwarded below.
            bool disableApi = Command.ContainsKey("DisableAPI") ? (bool)Command["DisableAPI"] : false;

            // The sender falls back to the utterance's own author id when none is given.
            if (sendingUniqueIdentifier == "")
                sendingUniqueIdentifier = uniquedIdentifier;

            // An initialize phase is answered by announcing the local client and ends handling at
            // once.
            if (phase == "initialize")
            {
                StatusChange("初期化中…", "");

                roomTalkOperator.SendConnecting();
                return;
            }

            //RoomTalkOperator.UtteranceMessageのuniquedIdentifierまたはsendingUniqueIdentifierは、
            //どちらも送信者のIDであること。

            if (sendingUniqueIdentifier == "")
                return;

            if (MainWindow == null) return;

            // Looks up the author by the utterance's uniqueIdentifier, not by the sender id.
            var author = MainWindow.cls_DS.DataSearch_Author(MainWindow.MinovelData, uniquedIdentifier);

            //--オーサが不明なら、オーサ登録
            if (Command != null)
            {

                // An unknown author is created and announced to the window as a JOIN.
                if (author == null)
                {
                    //--No Author
                    author = new AuthorClass()
                    {
                        ID = uniquedIdentifier
                    };

                    if (Command.ContainsKey("appName") && Command.ContainsKey("version"))
                    {
                        // ToolName joins the app name and version with nothing between them; for
                        // example, app plus 2.1 gives app2.1.
                        author.ToolName = (string)Command["appName"] + (string)Command["version"];
                    }
                    if (author.ToolName == null)
                    {
                        author.ToolName = "";
                    }

                    if (Command.ContainsKey("name"))
                        author.Name = (string)Command["name"];
                    else
                    {
                        // Without a name, a placeholder starting with unknow: is used, and the
                        // local client announces itself again through SettingUpdate.
                        author.Name = "unknow:1";
                        this.SettingUpdate(true);
                    }


                    // Authors reached through forwarding get the .tcp.Remote type instead of .tcp.
                    author.CommType = ".tcp";
                    if (Command.ContainsKey("connectionTitle"))
                        author.Ch = (string)Command["connectionTitle"];


                    if (Command.ContainsKey("FowardingID"))
                    {
                        author.CommType = ".tcp.Remote";
                    }


                    MainWindow.cls_DS.DataAdd(MainWindow.MinovelData, author, MainWindow.MyUserID);

                    // Microphone codes map -1, 0, 1 and 2 to none, internal, bluetooth and line; a
                    // missing key counts as -1, and any other value is passed through unchanged.
                    string mic_Type = Command.ContainsKey("microphone_type") ? (string)Command["microphone_type"] : "-1";
                    //"-1":非会話
                    //"0":PCマイク
                    //"1":Bluetoothマイク（ヘッドセット等）
                    //"2":ライン入力



                    if (mic_Type == "-1")
                    {
                        mic_Type = "none";
                    }
                    if (mic_Type == "0")
                    {
                        mic_Type = "internal";
                    }
                    if (mic_Type == "1")
                    {
                        mic_Type = "bluetooth";
                    }
                    if (mic_Type == "2")
                    {
                        mic_Type = "line";
                    }



                    var comm = new JsonConverter();
                    comm.Item["Method"] = "REGIST";
                    comm.Item["Target"] = "USER";
                    comm.Item["Mode"] = "JOIN";
                    comm.Item["Time"] = DateTime.Now.Ticks;
                    comm.Item["AuthorID"] = uniquedIdentifier;
                    comm.Item["SenderID"] = uniquedIdentifier;
                    comm.Item["AuthorName"] = author.Name;
                    comm.Item["VoiceSource"] = mic_Type;
                    if (Command.ContainsKey("speaking"))
                    {
                        // speaking true becomes ON and false becomes OFF; the key is optional.
                        comm.Item["VoiceStatus"] = (bool)Command["speaking"] == true ? "ON" : "OFF";

                    }

                    comm.Item["ChainNG"] = "YES";
                    MainCommand_Invoke(comm);
                }
                else
                {
                    if (Command.ContainsKey("editorName"))
                    {

                        // A known author still named with an empty or unknow: placeholder takes
                        // the first editorName seen, is saved again, and the local client
                        // announces itself again.
                        if (author.Name.IndexOf("unknow:") == 0 || author.Name == "")
                        {
                            author.Name = (string)Command["editorName"];
                            MainWindow.cls_DS.DataAdd(MainWindow.MinovelData, author, this.MainWindow.MyUserID);
                            this.SettingUpdate(true);
                        }

                    }
                }
            }

            // The first connecting or connected message from any peer confirms the session once
            // per connection.
            if (StatusAlreadyUpdated == false)
            {
                if (phase == "connecting" || phase == "connected")
                {
                    roomTalkOperator.SendConnected();
                    StatusChange("接続しました", "接続中(入力)");
                    StatusAlreadyUpdated = true;
                }
            }

            // The local user's own echoes are ignored, except for playback data.
            if (sendingUniqueIdentifier != this.MainWindow.MyUserID || playbackData)
            {
                switch (phase)
                {
                    case "connecting":
                    case "connected":
                        // When appName is missing it defaults to the same marker that the test
                        // below looks for, so a missing appName keeps the microphone type.
                        string appName1 = Command.ContainsKey("appName") ? (string)Command["appName"] : "udtalk";

                        // The author is stored again under the reported name or the unknow:2
                        // placeholder, with the app name as tool.
                        var author2 = new AuthorClass()
                        {
                            ID = uniquedIdentifier,
                            Name = Command.ContainsKey("name") ? (string)Command["name"] : "unknow:2",
                            IP = "",
                            ToolName = appName1
                        };
                        MainWindow.cls_DS.DataAdd(MainWindow.MinovelData, author2, MainWindow.MyUserID);

                        // Here a missing microphone_type defaults to 0 (internal), while an app
                        // name without the marker forces none.
                        string mic_Type = Command.ContainsKey("microphone_type") ? (string)Command["microphone_type"] : "0";

                        //"-1":非会話
                        //"0":PCマイク
                        //"1":Bluetoothマイク（ヘッドセット等）
                        //"2":ライン入力
                        if (appName1.IndexOf("udtalk") < 0)
                        {
                            mic_Type = "-1";
                        }
                        if (Command.ContainsKey("speaking"))
                        {
                            if (Command.ContainsKey("speaking") == false)
                            {
                                mic_Type = "-1";
                            }

                        }


                        if (mic_Type == "-1")
                        {
                            mic_Type = "none";
                        }
                        if (mic_Type == "0")
                        {
                            mic_Type = "internal";
                        }
                        if (mic_Type == "1")
                        {
                            mic_Type = "bluetooth";
                        }
                        if (mic_Type == "2")
                        {
                            mic_Type = "line";
                        }





                        // Mode is JOIN for connecting and UPDATE for connected; AuthorName comes
                        // from the author found or created above, not from author2.
                        var comm = new JsonConverter();
                        comm.Item["Method"] = "REGIST";
                        comm.Item["Target"] = "USER";
                        if (phase == "connecting")
                            comm.Item["Mode"] = "JOIN";
                        else
                            comm.Item["Mode"] = "UPDATE";
                        comm.Item["AuthorID"] = uniquedIdentifier;
                        comm.Item["SenderID"] = uniquedIdentifier;
                        comm.Item["Time"] = DateTime.Now.Ticks;
                        comm.Item["AuthorName"] = author.Name;
                        comm.Item["TName"] = appName1;
                        comm.Item["ChainNG"] = "YES";
                        comm.Item["VoiceSource"] = mic_Type;
                        if (Command.ContainsKey("speaking"))
                        {
                            comm.Item["VoiceStatus"] = (bool)Command["speaking"] == true ? "ON" : "OFF";

                        }
                        comm.Item["DisableAPI"] = disableApi;
                        MainCommand_Invoke(comm);
                        break;
                    case "microphone_type":
                        // A microphone change is mapped like the codes above and sent as a REGIST
                        // VOICE command.
                        string mic_Type1 = Command.ContainsKey("type") ? (string)Command["type"] : "-1";
                        //"-1":非会話
                        //"0":PCマイク
                        //"1":Bluetoothマイク（ヘッドセット等）
                        //"2":ライン入力
                        if (mic_Type1 == "-1")
                        {
                            mic_Type1 = "none";
                        }
                        if (mic_Type1 == "0")
                        {
                            mic_Type1 = "internal";
                        }
                        if (mic_Type1 == "1")
                        {
                            mic_Type1 = "bluetooth";
                        }
                        if (mic_Type1 == "2")
                        {
                            mic_Type1 = "line";
                        }

                        var comm1 = new JsonConverter();
                        comm1.Item["Method"] = "REGIST";
                        comm1.Item["Target"] = "USER";
                        comm1.Item["Mode"] = "VOICE";
                        comm1.Item["AuthorID"] = uniquedIdentifier;
                        comm1.Item["SenderID"] = uniquedIdentifier;
                        comm1.Item["Time"] = DateTime.Now.Ticks;
                        comm1.Item["VoiceSource"] = mic_Type1;
                        comm1.Item["DisableAPI"] = disableApi;
                        MainCommand_Invoke(comm1);
                        break;
                    case "disconnected":
                        //--未凍結ユーザでなくなったら削除
                        if (MainWindow.cls_DS.DataSearch_Author(MainWindow.MinovelData, uniquedIdentifier) != null)
                        {
                            MainWindow.cls_DS.DataDel(MainWindow.MinovelData, author);

                            var comm2 = new JsonConverter();
                            comm2.Item["Method"] = "REGIST";
                            comm2.Item["Target"] = "USER";
                            comm2.Item["Mode"] = "BYE";
                            comm2.Item["AuthorID"] = uniquedIdentifier;
                            comm2.Item["SenderID"] = uniquedIdentifier;
                            comm2.Item["Time"] = DateTime.Now.Ticks;
                            comm2.Item["ChainNG"] = "YES";
                            comm2.Item["DisableAPI"] = disableApi;
                            MainCommand_Invoke(comm2);
                        }

                        break;
                    case "limit":
                        int seconds = int.Parse(Command["seconds"].ToString());
                        break;
                    case "locked":
                        string lockUniquedIdentifier = (string)Command["uniqueIdentifier"];
                        string token = Command.ContainsKey("token") ? (string)Command["token"] : null;
                        // result tells whether the lock was granted; the sender is recorded as its
                        // holder only when it was.
                        bool result = (bool)Command["result"];

                        UDTalk_UtteranceLocked(op, sendingUniqueIdentifier, utteranceIdentifier, true, result);

                        //lockUniqueIdentifier≠uniqueIdentifierの場合、
                        //そのユーザはタブレットからの入力だったり、編集ツール市の「次を編集」ボタンを押した、ということになる。

                        break;
                    case "unlocked":
                        string unlockUniquedIdentifier = (string)Command["uniqueIdentifier"];
                        // Drops the lock entry for the utterance and reports the lock as released
                        // to the window.
                        UDTalk_UtteranceUnlocked(op, sendingUniqueIdentifier, utteranceIdentifier);
                        //lockUniqueIdentifier≠uniqueIdentifierの場合、
                        //そのユーザはタブレットからの入力だったり、編集ツール市の「次を編集」ボタンを押した、ということになる。
                        break;
                    case "speak_started":
                        {
                            // The start of speech becomes a VOICE STATUS command with Result ON.
                            var comm4 = new JsonConverter();
                            comm4.Item["Method"] = "VOICE";
                            comm4.Item["Mode"] = "STATUS";
                            comm4.Item["AuthorID"] = uniquedIdentifier;
                            comm4.Item["SenderID"] = sendingUniqueIdentifier;
                            comm4.Item["Time"] = DateTime.Now.Ticks;
                            comm4.Item["Result"] = "ON";
                            comm4.Item["ChainNG"] = "YES";
                            comm4.Item["DisableAPI"] = disableApi;
                            MainCommand_Invoke(comm4);
                        }
                        break;
                    case "speak_ended":
                        {
                            var comm4 = new JsonConverter();
                            comm4.Item["Method"] = "VOICE";
                            comm4.Item["Mode"] = "STATUS";
                            comm4.Item["AuthorID"] = uniquedIdentifier;
                            comm4.Item["SenderID"] = sendingUniqueIdentifier;
                            comm4.Item["Time"] = DateTime.Now.Ticks;
                            comm4.Item["Result"] = "OFF";
                            comm4.Item["ChainNG"] = "YES";
                            comm4.Item["DisableAPI"] = disableApi;
                            MainCommand_Invoke(comm4);

                            // When speech ends, optionalData may carry a serialized command; the
                            // same converter is cleared, refilled from that text and sent as a
                            // second command.
                            if (Command.ContainsKey("optionalData") == true)
                            {



                                comm4.Clear();
                                comm4.Text = (string)Command["optionalData"];
                                comm4.DivideTransact_Message();
                                MainCommand_Invoke(comm4);
                            }

                        }
                        break;



                    case "created":
                    case "updated":
                    case "modified":
                    case "segmented":
                    case "finalized":
                    case "direct":
                    case "removed":
                    case "translated":
                        // All utterance phases become INPUT DATA commands carrying the utterance
                        // id and playback flag.
                        var comm5 = new JsonConverter();
                        comm5.Item["Method"] = "INPUT";
                        comm5.Item["Mode"] = "DATA";
                        comm5.Item["AuthorID"] = uniquedIdentifier;
                        comm5.Item["SenderID"] = sendingUniqueIdentifier;
                        comm5.Item["Time"] = DateTime.Now.Ticks;
                        comm5.Item["MsgID"] = utteranceIdentifier;
                        comm5.Item["DisableAPI"] = disableApi;
                        comm5.Item["PlaybackData"] = playbackData;



                        // With carriageReturn present, empty text or a lone CRLF becomes an empty
                        // line, with CR empty and text CRLF. Without the key, CR defaults to
                        // RETURN.
                        if (Command.ContainsKey("carriageReturn"))
                        {
                            if (text == "" || text == "\r\n")
                            {
                                //--空発言時の処理
                                comm5.Item["CR"] = "";
                                comm5.Item["MsgTxt"] = "\r\n";
                            }
                            else
                            {
                                comm5.Item["CR"] = Command["carriageReturn"];
                                comm5.Item["MsgTxt"] = text;
                            }
                        }
                        else
                        {
                            comm5.Item["CR"] = "RETURN";
                            comm5.Item["MsgTxt"] = text;
                        }

                        comm5.Item["ChainNG"] = "YES";

                        if (Command.ContainsKey("extendResult"))
                        {
                            comm5.Item["Morpheme"] = Command["extendResult"];
                        }

                        // Encoded oxk data is forwarded as is, and when it contains a Text field
                        // the message text is replaced by that field's HTML turned into plain
                        // text.
                        if (Command.ContainsKey("oxk"))
                        {
                            comm5.Item["oxk"] = Command["oxk"];

                            var converter = new JsonConverter();
                            converter.Text = (string)Command["oxk"];
                            converter.DivideTransact_Message();
                            if (converter.ContainsKey("Text"))
                            {
                                comm5.Item["MsgTxt"] = OxkConverter.makeHTMLtoText((string)converter.Item["Text"]);
                            }

                        }

                        if (Command.ContainsKey("inputStatus"))
                        {
                            comm5.Item["InputStatus"] = Command["inputStatus"];
                        }


                        if (Command.ContainsKey("editorName"))
                        {
                            comm5.Item["Name"] = Command["editorName"];
                        }
                        // Phases map to actions: created, updated and modified to SET, direct and
                        // finalized to FIN, removed to DEL.
                        switch (phase)
                        {
                            case "segmented":
                                // segmented is only tagged NEXT; no command is sent to the window
                                // for this phase.
                                comm5.Item["Action"] = "NEXT";
                                break;
                            case "updated":
                            case "modified":
                            case "created":
                                comm5.Item["Action"] = "SET";
                                MainCommand_Invoke(comm5);
                                break;
                            case "direct":
                            case "finalized":
                                comm5.Item["Action"] = "FIN";
                                MainCommand_Invoke(comm5);
                                break;
                            case "removed":
                                comm5.Item["Action"] = "DEL";
                                MainCommand_Invoke(comm5);
                                break;
                            case "translated":

                                comm5.Item["Action"] = "TRANSLATE";
                                comm5.Item["Langage"] = Command["translateTo"];
                                // A translation is stored under the utterance group id with a :0
                                // suffix; for example, group g7 becomes MsgID g7:0.
                                comm5.Item["MsgID"] = Command["utteranceGroupIdentifier"] + ":0";

                                MainCommand_Invoke(comm5);
                                break;
                        }
                        break;
                    case "msg.machan.workerchat":
                    case "msg.machan.alert":
                    case "msg.machan.effect":
                    case "msg.machan.roll":
                    case "msg.machan.hb":

                        // These message kinds carry a serialized command in text; it is parsed,
                        // stamped with the current time and forwarded.
                        var comm15 = new JsonConverter()
                        {
                            Text = text
                        };
                        comm15.DivideTransact_Message();
                        comm15.Item["Time"] = DateTime.Now.Ticks;
                        comm15.Item["ChainNG"] = "YES";
                        MainCommand_Invoke(comm15);
                        break;
                    case "message":
                        string receivedText = Command.ContainsKey("message") ? (string)Command["message"] : "";


                        // A direct message is forwarded only when it has no recipient or is
                        // addressed to the local user.
                        if (toUniqueIdentifier == "" || toUniqueIdentifier == MainWindow.MyUserID)
                        {
                            var comm7 = new JsonConverter()
                            {
                                Text = receivedText
                            };
                            comm7.DivideTransact_Message();
                            comm7.Item["Time"] = DateTime.Now.Ticks;
                            comm7.Item["ChainNG"] = "YES";
                            MainCommand_Invoke(comm7);
                        }
                        break;
                    case "caption_send":
                        var comm6 = new JsonConverter();
                        comm6.Item["Method"] = "CAPTION";
                        // sendType defaults to SEND and is upper-cased; the target defaults to
                        // ALL.
                        string mode = Command.ContainsKey("sendType") ? (string)Command["sendType"] : "SEND";
                        comm6.Item["Mode"] = mode.ToUpper();
                        comm6.Item["Time"] = DateTime.Now.Ticks;
                        comm6.Item["Target"] = Command.ContainsKey("targetUser") ? (string)Command["targetUser"] : "ALL";
                        comm6.Item["AuthorID"] = uniquedIdentifier;
                        comm6.Item["SenderID"] = sendingUniqueIdentifier;
                        comm6.Item["ChainNG"] = "YES";
                        MainCommand_Invoke(comm6);
                        break;

                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// UDtalkからのルーム離脱通知
        /// </summary>
        public void UDTalk_ExitRoom()
        {
            // Leaving the room is logged, then the session is closed through Machan_Comm_Logout.
            if (MainWindow == null) return;

            StatusChange("通信切断", "");
            MainWindow.cls_Function.LogRecoder("UDtalk.RoomJoin", "DEBUG", "切断", "通信切断リクエスト開始", null);
            Machan_Comm_Logout();
        }

        /// <summary>
        /// UDtalkからのルーム開始通知
        /// </summary>
        /// <param name="result"></param>
        private void UDTalk_StartSharing(bool result)
        {
            // Library callback for a sharing connection; the second status is written into the
            // target entry's Status.
            if (result)
            {
                string dm = "接続(入力)";

                StatusChange("QR接続をスタートしました", dm);
            }
            else
            {
                StatusChange("QR接続NG。トーク公開が終了しています", "×");
            }
        }

        /// <summary>
        /// UDtalkのトーク終了通知
        /// </summary>
        private void UDtalk_CloseSharing()
        {
            // The status runs first so the target's Status becomes empty, then the target is
            // forgotten.
            StatusChange("QR接続が切断されました。", "");
            _lastConnectionInfo = null;
        }

        /// <summary>
        /// UDtalkのPCから切断通知
        /// </summary>
        private void UDTalk_OperatorClosed(RoomTalkOperator client)
        {
            // Called when the session closes other than through Machan_Comm_Logout, which removes
            // this handler first; the Status reset and clearing happen in the same order.
            StatusChange("通信が切断されました。", "");
            _lastConnectionInfo = null;
        }

        /// <summary>
        /// UDtalkのメッセージ削除
        /// </summary>
        /// <param name="client"></param>
        /// <param name="utteranceContainer"></param>
        private void UDTalk_UtteranceRemove(RoomTalkOperator client, UtteranceContainer utteranceContainer)
        {

        }

        /// <summary>
        /// 会話可能なPCの検出
        /// </summary>
        /// <param name="op"></param>
        /// <param name="receivedHostInfoDictionary"></param>
        private void OnHostsInfoReceived(RoomTalkDetector op, Dictionary<string, List<Dictionary<string, object>>> receivedHostInfoDictionary)
        {
            // Each report replaces the whole discovered list.
            _connectionInfoList.Clear();

            lock (_connectionInfoList)
            {
                if (receivedHostInfoDictionary != null)
                {
                    foreach (var kvp in receivedHostInfoDictionary)
                    {
                        foreach (var info in kvp.Value)
                        {
                            // DisplayName is the host name, a newline and its address string; it
                            // is the key used to match menu items and keep status.
                            var connectionInfo = new ConnectionInfo()
                            {
                                DisplayName = info["name"] + "\n" + info["addressString"],
                                RawInfo = info,
                                Name = (string)info["name"],
                                Status = ""
                            };

                            //--状態継承
                            if (_lastConnectionInfo != null)
                            {
                                if (_lastConnectionInfo.DisplayName == connectionInfo.DisplayName)
                                {
                                    connectionInfo.Status = _lastConnectionInfo.Status;
                                }
                                else
                                {
                                    connectionInfo.Status = "";
                                }
                            }
                            else
                            {
                                connectionInfo.Status = "";
                            }

                            _connectionInfoList.Add(connectionInfo);
                        }
                    }
                }
            }

            // Refreshes the menu from the new list.
            StatusChange("接続先が更新されました", null);
        }


        private void UDTalk_UtteranceLocked(RoomTalkOperator op, string uniquedIdentifier, string utteranceIdentifier, bool isCurrentToken, bool result)
        {
            // Only a granted lock is recorded; the window is told the result either way.
            if (result)
            {
                LockedList[utteranceIdentifier] = uniquedIdentifier;
            }

            // Sent as a LOCK ON input command with an empty author, Result YES or NO, and Token
            // from isCurrentToken.
            var mLockResultComm = new JsonConverter();
            mLockResultComm.Item["Method"] = "INPUT";
            mLockResultComm.Item["Mode"] = "LOCK";
            mLockResultComm.Item["Action"] = "ON";
            mLockResultComm.Item["AuthorID"] = "";
            mLockResultComm.Item["SenderID"] = uniquedIdentifier;
            mLockResultComm.Item["MsgID"] = utteranceIdentifier;
            mLockResultComm.Item["CR"] = "RETURN";
            mLockResultComm.Item["MsgTxt"] = "";
            mLockResultComm.Item["ChainNG"] = "YES";
            mLockResultComm.Item["Result"] = result ? "YES" : "NO";
            mLockResultComm.Item["Token"] = isCurrentToken ? "YES" : "NO";

            MainCommand_Invoke(mLockResultComm);


        }

        private void UDTalk_UtteranceUnlocked(RoomTalkOperator op, string uniquedIdentifier, string utteranceIdentifier)
        {
            // Forgets the lock holder, then reports LOCK OFF for the utterance to the window.
            if (LockedList.ContainsKey(utteranceIdentifier))
            {
                LockedList.Remove(utteranceIdentifier);

            }

            var mLockResultComm = new JsonConverter();
            mLockResultComm.Item["Method"] = "INPUT";
            mLockResultComm.Item["Mode"] = "LOCK";
            mLockResultComm.Item["Action"] = "OFF";
            mLockResultComm.Item["AuthorID"] = "";
            mLockResultComm.Item["SenderID"] = uniquedIdentifier;
            mLockResultComm.Item["MsgID"] = utteranceIdentifier;
            mLockResultComm.Item["CR"] = "RETURN";
            mLockResultComm.Item["MsgTxt"] = "";
            mLockResultComm.Item["ChainNG"] = "YES";
            MainCommand_Invoke(mLockResultComm);
        }

        private bool UDTalk_IsUtteranceLock(string uniquedIdentifier, string utteranceIdentifier)
        {
            // An empty holder id matches any holder. Example: with m1 locked by user A, checking
            // with an empty id or A returns true, and checking with B returns false.
            if (LockedList.ContainsKey(utteranceIdentifier))
            {
                if (uniquedIdentifier == "")
                {
                    return true;
                }
                else
                {
                    if (LockedList[utteranceIdentifier] == uniquedIdentifier)
                    {
                        return true;
                    }
                }
            }


            return false;
        }

        public void SettingUpdate(bool Send)
        {
            // Does nothing without a session; otherwise it pushes the local user's id and name
            // into the operator.
            if (roomTalkOperator != null)
            {
                roomTalkOperator.uniqueIdentifier = MainWindow.MyUserID;
                roomTalkOperator.uniqueIdentifier = MainWindow.MyUserID;
                roomTalkOperator.Name = MainWindow.AuthorName;
                // These members are static; the tag set here is U, which replaces the K that
                // GoJoinRoom sets after its own call.
                RoomTalkOperator.balloonColor = Color.FromRgb(0, 0, 0);
                RoomTalkOperator.appName = "Machan";
                RoomTalkOperator.numberTag = "U";



                // Send re-announces the local client to the room with the new settings.
                if (Send)
                {
                    roomTalkOperator.SendConnecting();
                }


            }
        }

        /// <summary>
        /// 指定したルームに接続を開始する
        /// </summary>
        /// <param name="tConnectionInfo"></param>
        public void GoJoinRoom(ConnectionInfo tConnectionInfo)
        {
            // Joining always closes any current session first; a failure there is shown and
            // joining goes on.
            if (MainWindow == null) return;

            try
            {
                Machan_Comm_Logout();
            }
            catch (Exception e)
            {
                StatusChange("切断に失敗：" + e.Message, "");
            }

            // A fresh operator gets the local settings without announcing, and the static tag and
            // app name are set after SettingUpdate so that they win.
            roomTalkOperator = new RoomTalkOperator();
            this.SettingUpdate(false);

            RoomTalkOperator.numberTag = "K";
            RoomTalkOperator.appName = "Machan";

            AllowSave = true;

            // The operator's collections are set before any connection starts.
            roomTalkOperator.UtteranceContainerList = new System.Collections.ObjectModel.ObservableCollection<UtteranceContainer>();
            roomTalkOperator.HostInfoList = new System.Collections.ObjectModel.ObservableCollection<HostInfo>();
            roomTalkOperator.UtteranceIdentifierList = new System.Collections.ObjectModel.ObservableCollection<string>();
            roomTalkOperator.UtteranceContainerDictionary = new Dictionary<string, UtteranceContainer>();
            // Handlers are attached before connecting so early messages and closes are not missed.
            roomTalkOperator.UtteranceMessage += new RoomTalkOperator.UtteranceMessageDelegate(UDTalk_UtteranceMessage);
            roomTalkOperator.UtteranceRemoved += new RoomTalkOperator.UtteranceRemovedDelegate(UDTalk_UtteranceRemove);
            roomTalkOperator.OperatorClosed += new RoomTalkOperator.OperatorClosedDelegate(UDTalk_OperatorClosed);

            // Set before the status calls below so the status names this target and checks its
            // menu entry.
            _lastConnectionInfo = tConnectionInfo;

            // Targets built from share URLs carry the URL key and connect through sharing;
            // discovered hosts connect directly by address and port.
            if (tConnectionInfo.RawInfo.ContainsKey("URL"))
            {
                StatusChange("QR接続をしています・・・ : " + tConnectionInfo.Name, ">接続<");

                try
                {

                    roomTalkOperator.StartSharing(tConnectionInfo.RawInfo,
                                                new RoomTalkOperator.StartSharingDelegate(UDTalk_StartSharing),
                                                new RoomTalkOperator.StopSharingDelegate(UDtalk_CloseSharing));

                }
                catch (Exception e)
                {
                    StatusChange("接続に失敗：" + e.Message, "");
                    MainWindow.cls_Function.LogRecoder("UDtalk.GoJoinRoom", "DEBUG", "接続エラー", "接続に失敗：" + e.Message, null);
                    // A failed sharing start closes the new session again.
                    Machan_Comm_Logout();
                }
            }
            else
            {
                StatusChange("直接接続をしています・・・ :" + tConnectionInfo.Name, ">接続<");
                try
                {
                    int portNo;
                    // portNo must be a string for the cast; a value that does not parse leaves the
                    // port at 0.
                    int.TryParse((string)tConnectionInfo.RawInfo["portNo"], out portNo);

                    roomTalkOperator.ConnectWithName((string)tConnectionInfo.RawInfo["addressString"],
                                                                     portNo, tConnectionInfo.Name);
                }
                catch (Exception e)
                {
                    // A failed direct connect is shown and logged, but the operator is kept.
                    StatusChange("接続に失敗：" + e.Message, "");
                    MainWindow.cls_Function.LogRecoder("UDtalk.GoJoinRoom", "DEBUG", "接続エラー", e.Message + e.StackTrace, e);
                }
            }
        }

        public void DelList(ConnectionInfo tConnectionInfo)
        {
            // Only targets with an empty Status are removed, so the target currently in use is
            // kept.
            if (_talkSharingInfoList.Contains(tConnectionInfo) && tConnectionInfo.Status == "")
            {
                _talkSharingInfoList.Remove(tConnectionInfo);
                StatusChange("リストを更新しました", "");
            }
        }

        #region 共通


        private async void StatusChange(string Stat, string chStatus)
        {
            try
            {
                // A null chStatus leaves entry statuses alone; otherwise the joined target gets
                // the new status and is moved to the end of whichever list holds it.
                if (_lastConnectionInfo != null && chStatus != null)
                {
                    lock (_connectionInfoList)
                    {
                        if (_connectionInfoList.Contains(_lastConnectionInfo))
                        {
                            _connectionInfoList.Remove(_lastConnectionInfo);
                            _lastConnectionInfo.Status = chStatus;
                            _connectionInfoList.Add(_lastConnectionInfo);
                        }
                    }
                    lock (_talkSharingInfoList)
                    {
                        if (_talkSharingInfoList.Contains(_lastConnectionInfo))
                        {
                            _talkSharingInfoList.Remove(_lastConnectionInfo);
                            _lastConnectionInfo.Status = chStatus;
                            _talkSharingInfoList.Add(_lastConnectionInfo);
                        }
                    }


                }
                // Menu and status work runs through Invoke on the window's thread; any exception
                // is swallowed by the outer catch.
                if (this.MainWindow.IsDisposed == false)
                    this.MainWindow?.Invoke((MethodInvoker)(() =>
                    {
                        // Shows the joined target's name and the status text; with no target only
                        // the arrow and text appear.
                        MainWindow.YukariStatus.Text = _lastConnectionInfo?.Name + "=>" + Stat;
                        List<ConnectionInfo> List = new List<ConnectionInfo>();

                        // Walks backwards so RemoveAt(i) does not shift items not yet visited.
                        for (int i = MainWindow.mnu_RoomList.DropDownItems.Count - 1; i >= 0; i--)
                        {
                            if (MainWindow.mnu_RoomList?.DropDownItems[i].GetType().Name == "ToolStripMenuItem")
                            {
                                var item = (ToolStripMenuItem)MainWindow.mnu_RoomList.DropDownItems[i];

                                if (MainWindow.mnu_RoomList.DropDownItems[i].GetType().Name == "ToolStripMenuItem")
                                {
                                    bool IsMatch = false;
                                    lock (_connectionInfoList)
                                    {
                                        foreach (var p in _connectionInfoList)
                                        {
                                            // A menu item matches a target by DisplayName; it is
                                            // checked only when it equals the joined target, and
                                            // matched targets are noted so no duplicate item is
                                            // added.
                                            if (((ConnectionInfo)MainWindow.mnu_RoomList.DropDownItems[i].Tag).DisplayName == p.DisplayName)
                                            {
                                                IsMatch = true;
                                                ((ToolStripMenuItem)MainWindow.mnu_RoomList.DropDownItems[i]).Checked = p.DisplayName == _lastConnectionInfo?.DisplayName;
                                                List.Add(p);
                                                break;
                                            }

                                        }
                                        foreach (var p in _talkSharingInfoList)
                                        {
                                            if (((ConnectionInfo)MainWindow.mnu_RoomList.DropDownItems[i].Tag).DisplayName == p.DisplayName)
                                            {
                                                IsMatch = true;
                                                ((ToolStripMenuItem)MainWindow.mnu_RoomList.DropDownItems[i]).Checked = p.DisplayName == _lastConnectionInfo?.DisplayName;
                                                List.Add(p);
                                                break;
                                            }
                                        }
                                    }
                                    // Items whose target is in neither list are removed from the
                                    // menu.
                                    if (IsMatch == false && (_connectionInfoList.Contains<object>(MainWindow.mnu_RoomList.DropDownItems[i].Tag) == false && _talkSharingInfoList.Contains<object>(MainWindow.mnu_RoomList.DropDownItems[i].Tag) == false))
                                    {
                                        MainWindow.mnu_RoomList.DropDownItems.RemoveAt(i);
                                    }


                                }
                            }
                        }
                        // Every discovered host without a menu item gets a new one; it is tagged
                        // with its target and checked when it is the joined target.
                        foreach (var p in _connectionInfoList)
                        {


                            if (List.Contains(p) == false)
                            {           // メニュー項目を新規作成し、適当なプロパティを設定
                                ToolStripMenuItem menu = new ToolStripMenuItem();
                                menu.Tag = p;
                                menu.Text = p.DisplayName;
                                // 項目がクリックされた時のイベントハンドラを追加
                                menu.Click += MainWindow.mnu_RoomList_Click;
                                if (p.DisplayName == _lastConnectionInfo?.DisplayName)
                                {
                                    menu.Checked = true;
                                }
                                // 構築したメニューを初期設定やツール箇所に追加
                                MainWindow.mnu_RoomList.DropDownItems.Add(menu);
                            }
                        }
                        // Share targets get menu items the same way.
                        foreach (var p in _talkSharingInfoList)
                        {
                            if (List.Contains(p) == false)
                            {           // メニュー項目を新規作成し、適当なプロパティを設定
                                ToolStripMenuItem menu = new ToolStripMenuItem();
                                menu.Tag = p;
                                menu.Text = p.DisplayName;
                                // 項目がクリックされた時のイベントハンドラを追加
                                menu.Click += MainWindow.mnu_RoomList_Click;
                                if (p.DisplayName == _lastConnectionInfo?.DisplayName)
                                {
                                    menu.Checked = true;
                                }
                                // 構築したメニューを初期設定やツール箇所に追加
                                MainWindow.mnu_RoomList.DropDownItems.Add(menu);
                            }
                        }

                    }));
            }
            catch
            {
            }
        }
        #endregion
        #region Native Methods
        /// <summary>
        /// メインへコマンドを送る
        /// </summary>
        /// <param name="Command"></param>
        private void MainCommand_Invoke(JsonConverter Command)
        {
            // Every command built in this class reaches the window through this one call.
            this.MainWindow.CommandRequest(Command, 1);
        }
        internal static class NativeMethods
        {
            /// <summary>
            /// WM_SETREDRAW message code for SendMessage in BeginUpdate and EndUpdate.
            /// </summary>
            public const int WM_SETREDRAW = 11;

            [DllImport("user32.dll")]
            public static extern IntPtr SendMessage(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);
        }
        #endregion
        /// <summary>
        /// Selects the discovery protocol in Machan_Comm_Start.
        /// </summary>
        public enum ModeFlag
        {
            Mode_UDtalk = 1,
            Mode_UDCast = 2,
            Mode_Machan2015 = 3,
        }
        /// <summary>
        /// One connection target, from discovery or from a share URL; menus and status carry-over
        /// match targets by DisplayName.
        /// </summary>
        public class ConnectionInfo
        {
            public string DisplayName { get; set; }
            public string Name { get; set; }
            public string Status { get; set; }
            public string Url { get; set; }

            /// <summary>
            /// Discovery fields or the share talk data; GoJoinRoom reads URL, or addressString and
            /// portNo, from here.
            /// </summary>
            public Dictionary<string, object> RawInfo { get; set; }
        }
    }

}
