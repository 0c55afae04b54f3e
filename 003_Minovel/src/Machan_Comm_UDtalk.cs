/*
 * Bridges the program's internal JSON command traffic and the UDTalk room-talk network library,
 * translating in both directions. Machan_Comm_Start starts a RoomTalkDetector for the chosen
 * protocol, and each report it raises rebuilds the room list in OnHostsInfoReceived. GoJoinRoom
 * replaces the RoomTalkOperator, subscribes its events and joins either by shared URL or by
 * address and port. Outgoing internal commands enter through Machan_Comm_Recv and become operator
 * calls. Incoming network phases enter through UDTalk_UtteranceMessage and the lock and unlock
 * handlers, and leave as JsonConverter commands through MainCommand_Invoke. Lock ownership, the
 * utterance being edited and the joined room entry are shared fields that every path reads and
 * updates.
 */
using System;
using System.Collections.Generic;
using Minovel;
using UDTalk;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Windows.Media;
using System.Runtime.InteropServices;
using TelvaNia;
using static TelvaNia.Minovel_Components;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using UDTalk_NetworkLibrary;
using System.Linq;
namespace Minovel
{
    /// <summary>
    /// Holds at most one detector and one operator at a time. Machan_Comm_Start stops the old
    /// detector before creating a new one, and GoJoinRoom logs out before creating a new operator,
    /// so neither object is reused across sessions.
    /// </summary>
    public class Machan_Comm_UDtalk
    {
        /// <summary>
        /// Win32 interop used only by BeginUpdate and EndUpdate to switch a control's painting off
        /// and on.
        /// </summary>
        internal static class NativeMethods
        {
            [DllImport("user32.dll")]
            public static extern IntPtr SendMessage(System.Runtime.InteropServices.HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);

            /// <summary>
            /// Win32 WM_SETREDRAW message. A wParam of zero suspends redrawing of the target window
            /// and a non-zero wParam resumes it.
            /// </summary>
            public const int WM_SETREDRAW = 0x000B;
        }

        /// <summary>
        /// Suspends painting of a WinForms control so that many changes can be made without
        /// flicker. Every call must be paired with EndUpdate, or the control stays unpainted.
        /// Reading control.Handle creates the native handle if it does not exist yet.
        /// </summary>
        public static void BeginUpdate(System.Windows.Forms.Control control)
        {
            // The HandleRef keeps the managed control reachable until the native SendMessage call
            // returns.
            NativeMethods.SendMessage(new System.Runtime.InteropServices.HandleRef(control, control.Handle), NativeMethods.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        public static void EndUpdate(System.Windows.Forms.Control control)
        {
            // Re-enables redrawing with wParam 1. Re-enabling alone does not repaint, which is why
            // Invalidate follows.
            NativeMethods.SendMessage(new System.Runtime.InteropServices.HandleRef(control, control.Handle), NativeMethods.WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            // Forces a repaint so that changes made while redrawing was suspended become visible.
            control.Invalidate();
        }

        #region "メインスレッドからの制御"
        /// <summary>
        /// UI windows passed to the constructor. Calls to them from network threads go through
        /// Invoke or BeginInvoke.
        /// </summary>
        private readonly Machan_MainWindow MainWindow;
        private readonly Machan_Config_Wnd ConfigWindow;
        private readonly Machan_InputWnd InputWindow;
        private readonly Machan_QRcode QRcode;
        private readonly Machan_PartnerWnd PartnerWnd;
        private readonly Machan_Playback PlaybackWnd;
        #endregion
        /// <summary>
        /// Non-null only while a room is joined. GoJoinRoom sets it and Machan_Comm_Logout clears
        /// it. Machan_Comm_Recv does nothing past the CONFIG handling when it is null.
        /// </summary>
        public RoomTalkOperator roomTalkOperator = null;
        /// <summary>
        /// Discovery object created anew on each Machan_Comm_Start. Its HostsInfoReceived event
        /// feeds OnHostsInfoReceived.
        /// </summary>
        public RoomTalkDetector roomTalkDetector = null;

        #region "変数の定義"
        private string uniqueIdentifier = "";
        /// <summary>
        /// Author id used for the command currently being handled in Machan_Comm_Recv. On each call
        /// it is taken from AuthorID, or from MainWindow.InputDataAuthorID when that key is
        /// missing.
        /// </summary>
        private string currentuniqueIdentifier = "";
        /// <summary>
        /// Id of the text utterance the local user is editing, or "" for none. A SET whose MsgID
        /// differs from it starts a new utterance (segmented plus created). FIX START releases the
        /// lock on the previous id. NEXT and DEL reset it to "".
        /// </summary>
        private string currentUtteranceIdentifier = "";
        /// <summary>
        /// Same role as currentUtteranceIdentifier, but for handwritten picture utterances in the
        /// HANDWRITE branch, so text and picture edits do not overwrite each other's pointer.
        /// </summary>
        private string currentUtteranceIdentifier_Pict = "";
        /// <summary>
        /// The room entry most recently joined. StatusChange updates it by default,
        /// UDTalk_StartSharing reads its readOnly, editable and allowSave flags, and
        /// OnHostsInfoReceived matches it by address and port to detect that the room vanished.
        /// </summary>
        private ConnectionInfo _lastConnectionInfo = null;
        /// <summary>
        /// The saved URL list is read from the registry only on the first Machan_Comm_Start of this
        /// instance.
        /// </summary>
        private bool FirstInitial = true;
        /// <summary>
        /// Public flag that the room's allowSave setting turns off in UDTalk_StartSharing and
        /// GoJoinRoom. GoJoinRoom resets it to true for each join.
        /// </summary>
        public bool AllowSave = true;
        /// <summary>
        /// Keeps the "connected" status from being announced more than once per session.
        /// Machan_Comm_Stop and Machan_Comm_Logout reset it to false.
        /// </summary>
        private bool StatusAlreadyUpdated= false;
        private bool ModuleActived = true;
        /// <summary>
        /// Maps utterance id to the user id that holds its edit lock. UDTalk_UtteranceLocked adds
        /// entries only on success, and UDTalk_UtteranceUnlocked removes them only on success.
        /// UDTalk_IsUtteranceLock answers every local lock check from this map.
        /// </summary>
        private Dictionary<string, string> LockedList = new Dictionary<string, string>();
        /// <summary>
        /// Remembers the first timestamp seen for each MsgID, so later updates of one utterance
        /// reuse its creation time. Entries are removed only by Machan_Comm_Clear.
        /// </summary>
        private Dictionary<string, DateTime> utteranceDateTimeList = new Dictionary<string, DateTime>();
        /// <summary>
        /// Rooms found on the network by the detector. It is replaced wholesale on every detector
        /// report and is locked on every write because reports arrive on a library thread.
        /// </summary>
        public List<ConnectionInfo> _connectionInfoList = new List<ConnectionInfo>();
        /// <summary>
        /// Rooms added from shared URLs. This list is persisted to the registry as name-to-URL
        /// pairs, and entries whose talk id the server reports as gone are removed by DelList.
        /// </summary>
        private List<ConnectionInfo> _talkSharingInfoList = new List<ConnectionInfo>();
        /// <summary>
        /// Utterance ids seen in direct, created or segmented phases, removed again on removed. The
        /// last entry decides whether an incoming utterance without carriageReturn starts a new
        /// line.
        /// </summary>
        private ObservableCollection<string> RecievedIdList = new ObservableCollection<string>();
        /// <summary>
        /// Chooses the discovery protocol that Machan_Comm_Start gives to the detector.
        /// </summary>
        public enum ModeFlag
        {

            Mode_UDtalk = 1,

            Mode_UDCast = 2,

            Mode_Machan2015 = 3

        }

        /// <summary>
        /// One selectable room. RawInfo holds the raw host dictionary from discovery or from the
        /// sharing service. Status is the per-row connection text that StatusChange rewrites. No
        /// Equals override is shown, so the list lookups Contains and Remove compare instances by
        /// reference.
        /// </summary>
        public class ConnectionInfo
        {
            public string DisplayName { get; set; }
            public string Name { get; set; }
            public string Status { get; set; }
            public string Url { get; set; }
            public Dictionary<string, object> RawInfo { get; set; }
        }
        #endregion

        #region "入出力サブルーチン"
        /// <summary>
        /// Stores the window references and seeds static library settings.
        /// RoomTalkOperator.CurrentDispatcher captures the dispatcher of the thread running this
        /// constructor.
        /// </summary>
        public Machan_Comm_UDtalk(Machan_MainWindow tMainWindow, Machan_Config_Wnd tConfig, Machan_InputWnd tInputWindow, Machan_QRcode tQRcode, Machan_PartnerWnd pPartner, Machan_Playback tPlaybackWnd)
        {

            this.MainWindow = tMainWindow;
            this.ConfigWindow = tConfig;
            this.InputWindow = tInputWindow;
            this.QRcode = tQRcode;
            this.PartnerWnd = pPartner;
            this.PlaybackWnd = tPlaybackWnd;

            // The library's static Name is taken from the config window's author-name box at
            // construction time. SettingUpdate refreshes the operator's own name later.
            UDTalk_NetworkLibrary.UDTalk_NetworkLib.Name = tConfig.AuthorName.Text;
            UDTalk_NetworkLibrary.UDTalk_NetworkLib.SharingUserInfo = tMainWindow.SharingUserData;
            UDTalk.RoomTalkOperator.CurrentDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// 通信を開始する
        /// </summary>
        public void Machan_Comm_Start(ModeFlag mode)
        {
            // Stops the previous detector so that only one listens at a time before a new one is
            // created.
            if (roomTalkDetector != null)
            {
                roomTalkDetector.Stop();
            }

            StatusChange("通信準備開始",null,null,true);
            // A fresh detector each time, so a changed mode or network card takes effect. Its
            // event handler is attached below, before Start.
            roomTalkDetector = new UDTalk.RoomTalkDetector();
            //プロトコルの選定
            if (mode == ModeFlag.Mode_UDCast)
            {
                roomTalkDetector.Protocol = "_udcast";
            }
            if (mode == ModeFlag.Mode_UDtalk)
            {
                roomTalkDetector.Protocol = "_roomtalk";
            }
            if (mode == ModeFlag.Mode_Machan2015)
            {
                roomTalkDetector.Protocol = "_machan";
            }

            // Subscribed before Start so the first host report is not lost.
            roomTalkDetector.HostsInfoReceived += OnHostsInfoReceived;
            // An IPList text that does not parse falls back to address 0, which is IPAddress.Any,
            // so the detector then listens on all interfaces.
            IPAddress ipUpdateReception = new IPAddress(0);
            if (!System.Net.IPAddress.TryParse(ConfigWindow.IPList.Text, out ipUpdateReception)) ipUpdateReception = new IPAddress(0);

            // The detector is bound to a fixed UDP port number on the chosen address.
            IPEndPoint udpEndPointUpdateReception = new IPEndPoint(ipUpdateReception, 51947);
            try
            {
                // With automatic network card selection, a null endpoint is passed and the
                // detector chooses where to listen. Otherwise the endpoint built above is used.
                if (ConfigWindow.NICAutoSelect.Checked == true)
                {
                    roomTalkDetector.Start(null);
                }
                else
                {
                    roomTalkDetector.Start(udpEndPointUpdateReception);
                }
             }
            catch
            {
                // If the port cannot be opened, the method stops here, so the sharing user id, the
                // URL list and the room-list refresh are all skipped.
                StatusChange("エラー：通信ポートが開けません。",null,null,true);
                return;
            }


            UDTalk_NetworkLibrary.UDTalk_NetworkLib.SharingUserInfo = MainWindow.SharingUserData;
            // The sharing-service root URL comes from the application settings on every start, so
            // a changed setting applies at the next start.
            UDTalk.UDTServiceClient.ROOT_URL = Minovel.Properties.Settings.Default.SharingServiceURL;

            // Asks the library for the sharing user id. The callback may run on a non-UI thread,
            // which is why both window updates are marshalled.
            UDTalk.RoomTalkOperator.GetSharingUserId(new UDTalk.RoomTalkOperator.GetSharingUserIdDelegate(delegate (string d)
            {
                // Invoke throws while the window has no handle, so the invitation id box is filled
                // only once the config window exists.
                if (ConfigWindow.IsHandleCreated)
                {
                    ConfigWindow.Invoke((System.Windows.Forms.MethodInvoker)(() =>
                    {
                        ConfigWindow.tb_InvitateUserID.Text = d;
                    }));
                }

                // BeginInvoke does not wait. It copies the library's possibly updated
                // SharingUserInfo back into the main window.
                MainWindow.BeginInvoke((System.Windows.Forms.MethodInvoker)(() =>
                {
                    MainWindow.SharingUserData = UDTalk_NetworkLibrary.UDTalk_NetworkLib.SharingUserInfo;

                }));

            }));

            //URLリストの初期化
            if (FirstInitial)
            {
                // Cleared before the load, so a failing load is not retried on later starts.
                FirstInitial = false;
                try
                {
                    JsonConverter converter = new JsonConverter();
                    // The URL list lives under HKCU\Software\Machan as the value UrlList, the same
                    // location InvidateListUpdate writes to. An empty default yields an empty
                    // converter.
                    string registSection = @"Software\Machan";
                    Microsoft.Win32.RegistryKey registKey = null;
                    try
                    {
                        registKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(registSection);
                        converter.Text = (string)registKey.GetValue("UrlList", "");
                        converter.DivideTransact_Message();
                    }
                    finally
                    {
                        if (registKey != null) registKey.Close();
                    }
                    List<string> shareUdtalkUrl = new List<string>();

                    // Only the URLs are used. Names are fetched again from the sharing service
                    // inside InvidateListUpdate.
                    foreach (string url in converter.Item.Values)
                    {
                        shareUdtalkUrl.Add(url);
                    }

                    // Resolves each saved URL over the network. Any exception, from the registry
                    // or from a URL lookup, is swallowed by the empty catch, so startup continues
                    // with whatever entries were added before the failure.
                    InvidateListUpdate(shareUdtalkUrl);
                }
                catch {}
              
            }

            StatusChange("Ready to launch.",null,null,true);
            // Invoke blocks this thread until the config window has run RoomListUpdate on its own
            // thread.
            ConfigWindow.Invoke(new Action(() =>
            {
                ConfigWindow.RoomListUpdate(null, null);

            }));
        }

        /// <summary>
        /// Passing null skips fetching any URL. Only the registry copy of the current sharing list
        /// is rewritten, and a talk-id check is run on an empty id list.
        /// </summary>
        public void Machan_Module_MemoryStoreSave()
        {
            InvidateListUpdate(null);

        }
        /// <summary>
        /// 通信を停止する
        /// </summary>
        public void Machan_Comm_Stop()
        {
            // Clears the edit restriction and view-only mode so the next session starts
            // unrestricted.
            MainWindow.EditNotAllowCh = false;
            MainWindow.ViewOnlyMode = false;


            // Locked because OnHostsInfoReceived fills this list from the detector's thread.
            lock (_connectionInfoList)
            {
                _connectionInfoList.Clear();
            }

            // The null-conditional call lets Stop be called before Start has ever run.
            roomTalkDetector?.Stop();

            // Machan_Comm_Logout is async void, so control may return here before its balloon-tip
            // task and its own DISCONNECT command have run.
            Machan_Comm_Logout();


            //共有UDtalkの切断
            var comm = new JsonConverter();
            // Tells the rest of the program that the local user has disconnected. The JSON keys
            // follow the internal command format handled by MainWindow.CommandRequest.
            comm.Item["Method"] = "REGIST";
            comm.Item["Target"] = "USER";
            comm.Item["Mode"] = "DISCONNECT";
            comm.Item["AuthorID"] = MainWindow.MyUserID;
            comm.Item["SenderID"] = MainWindow.MyUserID;
            comm.Item["ChainNG"] = "YES";
            MainCommand_Invoke(comm);


            lock (_connectionInfoList)
            {
                _connectionInfoList.Clear();
            }


            // Passes null for chStatus, so no row status changes. StatusAlreadyUpdated is reset
            // after the call so the next connection announces itself again.
            StatusChange("通信OFF", null, null, true);
            StatusAlreadyUpdated = false;

        }

        /// <summary>
        /// ロジャウトする
        /// </summary>
        public async void Machan_Comm_Logout()
        {
            if (roomTalkOperator != null)
            {

                // Invoke is needed because Logout is reached from network callbacks as well as the
                // UI.
                InputWindow.Invoke(new Action(() =>
                {
                    InputWindow.EnableInputEdit(false, false, false);
                }));

                // Unhooked before Close so that closing does not raise OperatorClosed and re-enter
                // this method through UDTalk_OperatorClosed.
                roomTalkOperator.OperatorClosed -= UDTalk_OperatorClosed;
                try
                {
                    // Exceptions from Close are ignored. The finally block always clears the
                    // field, so later calls see the room as left.
                    roomTalkOperator.Close();
                }
                catch{}
                finally
                {
                    roomTalkOperator = null;
                }
                // Must run before _lastConnectionInfo is nulled below. StatusChange picks its
                // target row synchronously from that field, and the "" status clears the row's
                // connection text.
                StatusChange("接続切断", "",null,true);
                MainWindow.EditNotAllowCh = false;
                MainWindow.ViewOnlyMode = false;
                StatusAlreadyUpdated = false;
                _lastConnectionInfo = null;
                //通知
                await Task.Run(() =>
                {

                    MainWindow.Invoke(new Action(() =>
                    {
                        try
                        {
                            if (MainWindow.mnu_DisabledPopup.Checked == false)
                            {

                                MainWindow.notifyIcon1.Visible = true;
                                MainWindow.notifyIcon1.BalloonTipIcon = ToolTipIcon.Warning;
                                MainWindow.notifyIcon1.BalloonTipTitle = "まあちゃん - 通信状態";
                                MainWindow.notifyIcon1.BalloonTipText = "接続が切断されました";
                                // Shows the warning balloon for 500 ms, unless popups are disabled
                                // in the menu.
                                MainWindow.notifyIcon1.ShowBalloonTip(500);
                            }
                        }
                        catch
                        {

                        }
                    }));
                }
                    );
            }

            // Sent even when no operator existed, so other parts of the program always learn that
            // the local user is disconnected.
            var comm = new JsonConverter();
            comm.Item["Method"] = "REGIST";
            comm.Item["Target"] = "USER";
            comm.Item["Mode"] = "DISCONNECT";
            comm.Item["AuthorID"] = MainWindow.MyUserID;
            comm.Item["SenderID"] = MainWindow.MyUserID;
            comm.Item["ChainNG"] = "YES";
            MainCommand_Invoke(comm);
        }

        /// <summary>
        /// Resets all local lock, timestamp and received-id tracking and, if joined, the operator's
        /// utterance and host caches. It then broadcasts a CLEAR command for the local user.
        /// </summary>
        public void Machan_Comm_Clear()
        {
            LockedList.Clear();
            utteranceDateTimeList.Clear();
            RecievedIdList.Clear();

            if (roomTalkOperator != null)
            {
                roomTalkOperator.UtteranceContainerList.Clear();
                roomTalkOperator.HostInfoList.Clear();
                roomTalkOperator.UtteranceIdentifierList.Clear();
                roomTalkOperator.UtteranceContainerDictionary.Clear();
            }
            var comm = new JsonConverter();
            comm.Item["Method"] = "REGIST";
            comm.Item["Target"] = "USER";
            comm.Item["Mode"] = "CLEAR";
            comm.Item["AuthorID"] = MainWindow.MyUserID;
            comm.Item["SenderID"] = MainWindow.MyUserID;
            comm.Item["ChainNG"] = "YES";
            MainCommand_Invoke(comm);
        }

        /// <summary>
        /// Machan_Moduleからイベント受信
        /// </summary>
        public void Machan_Comm_Recv(JsonConverter Command)
        {
            

            // Guards against a call made before the main window reference exists.
            if (MainWindow == null)
            {
                return;
            }
            string SenderID = "";

            //Machanの機能として実装したメソッドの場合は、ここで処理をルート
            string tMethod = (string)Command.Item["Method"];
            // For CONFIG commands the sub-command is read from Mode and the Method switch further
            // below has no CONFIG case, so these commands produce no network traffic.
            if (tMethod == "CONFIG")
            {
                tMethod = (string)Command.Item["Mode"];
                switch( tMethod)
                {
                    case "SHOW_INVITATE":
                        // Asks the library for invitations. Accepted URLs come back through
                        // InvidateListUpdate and user messages through ShowMessage, and an alert
                        // may be shown.
                        RoomTalkOperator.CheckInvitation(new RoomTalkOperator.CheckInvitationDelegate(InvidateListUpdate), new RoomTalkOperator.ShowMessageDelegate(ShowMessage), tflagshowalert: true);
                        break;
                    case "ADD_INVITATE":
                        Machan_MessageDlg f = new Minovel.Machan_MessageDlg(this.MainWindow)
                        {
                            Title = "URL読み込み",
                            Message = "接続用のURLを入力してください",
                            Value = ""
                        };
                        // A modal dialog asking for a room URL. Only an OK result continues.
                        f.ShowIInputDialog();
                        if (f.DialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            try
                            {
                                var dummy_list = new List<string> { f.Value };
                                // A single-URL list goes through the same path as the saved list.
                                // A lookup failure is reported as a POPUP command instead of an
                                // exception.
                                InvidateListUpdate(dummy_list);
                            }
                            catch
                            {
                                var m = new JsonConverter();
                                m.Item["Method"] = "POPUP";
                                m.Item["MsgTxt"] = "処理に失敗しました。接続もしくはURLが正しくありません。";
                                m.Item["ChainNG"] = "YES";
                                MainCommand_Invoke(m);
                               
                            }

                        }
                        break;
                }

            }

            // Every remaining branch needs a joined room.
            if (this.roomTalkOperator == null) return;

            //入力のコントロール
            bool PlaybackFlag;
            // PlaybackFlag is true only when the key exists and its value is exactly "TRUE". Any
            // other value, such as "true", counts as false.
            PlaybackFlag = Command.ContainsKey("PlaybackFlag");
            if (PlaybackFlag)
            {
                if ((string)Command.Item["PlaybackFlag"] != "TRUE")
                {
                    PlaybackFlag = false;
                }
            }

            //再生モード、再生中の場合はプレイバックモードにする
            roomTalkOperator.PlaybackMode = PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording) | PlaybackFlag;

            //発言者の状態を一括設定する
            if (Command.ContainsKey("AuthorID"))
            {
                currentuniqueIdentifier = (string)Command.Item["AuthorID"];
            }
            else
            {
                currentuniqueIdentifier = MainWindow.InputDataAuthorID;
            }

            //メッセージ送信者を設定する
            if (Command.ContainsKey("SenderID"))
            {
                SenderID = (string)Command.Item["SenderID"];
            }
            else
            {
                SenderID = MainWindow.MyUserID;
            }

            //発言の生成日時を設定する
            DateTime updateStartDateTime;
            // Example: the first command for MsgID m1 at 10:00:00 stores that time. An update for
            // m1 at 10:00:05 still sends 10:00:00, so all phases of one utterance share a start
            // time. Commands without MsgID always use the current time.
            if (Command.ContainsKey("MsgID"))
            {
                string MsgID = (string)Command.Item["MsgID"];
                if (utteranceDateTimeList.ContainsKey(MsgID))
                {
                    updateStartDateTime = utteranceDateTimeList[MsgID];
                }
                else
                {
                    updateStartDateTime = roomTalkOperator.getCurrentDateTime();
                    utteranceDateTimeList.Add(MsgID, updateStartDateTime);
                }
            }
            else
            {
                updateStartDateTime = roomTalkOperator.getCurrentDateTime();
            }

            //送信処理
            switch ((string)Command.Item["Method"])
            {
                //トーク情報表示
                case "CAPTION":
                    // Only captions sent by the local user are relayed. This compares the raw
                    // SenderID key, not the defaulted SenderID variable.
                    if ((string)Command.Item["SenderID"] != MainWindow.MyUserID) break;

                    //発言IDを更新
                    currentUtteranceIdentifier = (string)Command.Item["MsgID"];
                    Dictionary<string, object> captionData;
                    // Three caption payloads are built. With oxk_next, the keys oxk and
                    // MsgTxt_Next must also be present. With oxk alone, only oxk is sent.
                    // Otherwise the payload is empty.
                    if (Command.ContainsKey("oxk_next"))
                    {
                        captionData = new Dictionary<string, object>
                        {
                            { "oxk", Command.Item["oxk"].ToString() },
                            { "oxk_data_next", Command.Item["oxk_next"].ToString() },
                            { "text_next", Command.Item["MsgTxt_Next"].ToString() }
                        };
                    }
                    else if (Command.ContainsKey("oxk"))
                    {
                        captionData = new Dictionary<string, object>
                        {
                            { "oxk", Command.Item["oxk"].ToString() }
                        };
                    }
                    else
                    {
                        captionData = new Dictionary<string, object>();
                    }
                    // Sent as the caption_monitor extended command with the shared start time and
                    // the current ids.
                    roomTalkOperator.SendUtterance_ExtendCommand("caption_monitor", updateStartDateTime, Command.Item["MsgTxt"].ToString(), SenderID, currentuniqueIdentifier, currentUtteranceIdentifier, captionData);

                    try
                    {
                        // When a local server object exists and server mode is checked, the same
                        // caption data is pushed to it. Errors there are ignored so the room send
                        // already done is unaffected.
                        if (MainWindow.roomTalkServer != null)
                        {

                            if (MainWindow.mnu_UDServerMode.Checked)
                            {
                                MainWindow.roomTalkServer.SendData(captionData);
                            }
                        }
                    }
                    catch
                    {

                    }


                    // A caption ends the local user's edit, so the user's own lock on it is
                    // released.
                    if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, currentUtteranceIdentifier))
                    {//ロックを解除する
                        roomTalkOperator.UnlockUtterance(currentUtteranceIdentifier);
                    }
                    break;

                case "DISPLAY":
                    if ((Command.ContainsKey("Action")) && ((string)Command.Item["Action"] =="FLASH"))
                    {
                        // Only FLASH display commands are forwarded, as the full command text in a
                        // text message.
                        roomTalkOperator.SendTextMessage(Command.Text);
                    }
                    break;

                case "ALERT":
                    if ((string)Command.Item["Mode"] == "DATA")
                    {
                        roomTalkOperator.SendTextMessage(Command.Text);
                    }
                    break;

                case "INPUT":
                    if ((string)Command.Item["Mode"] == "LOCK")
                    {//編集ロック・アンロックを設定する
                        switch ((string)Command.Item["Action"])
                        {
                            case "ON":
                                // A lock is requested only when nobody holds it locally; the empty
                                // user id matches any holder. During playback the lock is taken
                                // for the recorded sender, otherwise with an empty user id.
                                if (!UDTalk_IsUtteranceLock("", (string)Command.Item["MsgID"]))
                                {
                                    if (PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))
                                    {
                                        roomTalkOperator.LockUtterance((string)Command.Item["MsgID"], (string)Command.Item["SenderID"]);
                                    }
                                    else
                                    {
                                        roomTalkOperator.LockUtterance((string)Command.Item["MsgID"], "");
                                    }
                                }
                                break;
                            case "OFF":
                                // During playback the recorded sender's lock is released on that
                                // sender's behalf. Otherwise only a lock held by the local user is
                                // released.
                                if (PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))
                                {
                                    if (UDTalk_IsUtteranceLock((string)Command.Item["SenderID"], (string)Command.Item["MsgID"]))
                                    { //プレイバック中のUnlock
                                        roomTalkOperator.UnlockUtterance((string)Command.Item["MsgID"], (string)Command.Item["SenderID"]);

                                    }
                                }
                                else {
                                    if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, (string)Command.Item["MsgID"]))
                                    {
                                        roomTalkOperator.UnlockUtterance((string)Command.Item["MsgID"]);
                                    }
                                }

                                break;
                        }
                    }


                    if ((string)Command.Item["Mode"] == "FIX")
                    {//ロックを解除して入力確定に設定する


                        // START begins editing MsgID. If the previous current utterance is a
                        // different id still locked by the local user, it is unlocked first (not
                        // during playback), so a user holds at most one text lock from this path.
                        if ((string)Command.Item["Action"] == "START")
                        {
                            //もし、現在発言のロックが外れてない場合は、入力中1発言でのロックする
                            if (currentUtteranceIdentifier != "")
                            {
                                if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, currentUtteranceIdentifier))
                                {
                                    if (currentUtteranceIdentifier != (string)Command.Item["MsgID"])
                                    {
                                        //プレイバックでなければロード
                                        if ((!(PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))))
                                        {
                                            roomTalkOperator.UnlockUtterance(currentUtteranceIdentifier);
                                        }


                                    }
                                }
                            }

                            currentUtteranceIdentifier = (string)Command.Item["MsgID"];
                        }

                        // UNLOCK releases the local user's own lock, except during playback.
                        if ((string)Command.Item["Action"] == "UNLOCK")

                        {
                            if ((UDTalk_IsUtteranceLock(MainWindow.MyUserID, (string)Command.Item["MsgID"])))
                            {
                                //プレイバックでなければロード
                                if ((!(PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))))
                                {
                                    roomTalkOperator.UnlockUtterance((string)Command.Item["MsgID"]);
                                }
                            }
                        }

                        // LOCK and START acquire the lock for the local user unless view-only or
                        // in playback. The lock is requested when the local map has no holder or
                        // when the operator reports the utterance unlocked. The break leaves the
                        // Method switch, so FIX never reaches the DATA handling.
                        if ((((string)Command.Item["Action"] == "LOCK") | ((string)Command.Item["Action"] == "START"))
                            && (!MainWindow.ViewOnlyMode) && (!(PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))) && ((!UDTalk_IsUtteranceLock("", (string)Command.Item["MsgID"])) || (!roomTalkOperator.IsLocked((string)Command.Item["MsgID"]))))
                        {
                            roomTalkOperator.LockUtterance((string)Command.Item["MsgID"], MainWindow.MyUserID);
                        }
                        break;
                    }
                    if ((string)Command.Item["Method"] == "INPUT")
                    {
                        if ((string)Command.Item["Mode"] == "DATA")
                        {
                            switch ((string)Command.Item["Action"])
                            {
                                // Timer and monitor data go out unchanged as text messages.
                                case "TIMER":
                                case "MONITOR":
                                    roomTalkOperator.SendTextMessage(Command.Text);
                                    break;

                                case "PRE":
                                case "SET":
                                    // Display markup is converted to plain text before sending.
                                    Command.Item["MsgTxt"] = MainWindow.cls_Function.Convert_DispayString_NormalText((string)Command.Item["MsgTxt"], false);

                                    // Options shared by all phases of this send. CR must be
                                    // present. Optional keys are copied only when present, and
                                    // playbackData is set during playback. Each send below gets
                                    // its own copy of the dictionary.
                                    var updateMes = new Dictionary<string, object> { { "carriageReturn", (string)Command.Item["CR"] } };
                                    if (Command.ContainsKey("Name")) updateMes.Add("editorName", (string)Command.Item["Name"]);
                                    if (Command.ContainsKey("InsertPosition")) updateMes.Add("insertPosition", (string)Command.Item["InsertPosition"]);
                                    if (PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording)) updateMes.Add("playbackData", true);
                                    if (Command.Item.ContainsKey("InputStatus")) updateMes.Add("inputStatus", (string)Command.Item["InputStatus"]);
                                    if (Command.Item.ContainsKey("NoMakeRubi")) updateMes.Add("noMakeRubi", (bool)Command.Item["NoMakeRubi"]);

                                    string updateText = (string)Command.Item["MsgTxt"];
                                    // A MsgID different from the current one starts a new
                                    // utterance: segmented with empty text, then created, then a
                                    // lock for local sends. Example: current is X and a local SET
                                    // for Y arrives; current becomes Y and segmented, created,
                                    // lock and updated are sent. The next SET for Y sends only
                                    // updated. For other senders the pointer does not move, so
                                    // each of their SETs repeats segmented and created.
                                    if (currentUtteranceIdentifier != (string)Command.Item["MsgID"])
                                    {
                                        if (SenderID == MainWindow.MyUserID)
                                        {
                                            currentUtteranceIdentifier = (string)Command.Item["MsgID"];
                                        }
                                        roomTalkOperator.SendUtterance_ExtendCommand("segmented", updateStartDateTime, "", SenderID, currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(updateMes));
                                        roomTalkOperator.SendUtterance_ExtendCommand("created", updateStartDateTime, updateText, SenderID, currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(updateMes));
                                        if (SenderID == MainWindow.MyUserID)
                                        {
                                            // Outside playback the new local utterance is locked
                                            // with an empty user id.
                                            if (!(PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording)))
                                            {
                                                roomTalkOperator.LockUtterance(currentUtteranceIdentifier, "");
                                            }
                                        }
                                    }

                                    //発話処理
                                    roomTalkOperator.SendUtterance_ExtendCommand("updated", updateStartDateTime, updateText, SenderID, currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(updateMes));

                                    break;
                                case "FIN":
                                case "CANCEL":

                                    Command.Item["MsgTxt"] = MainWindow.cls_Function.Convert_DispayString_NormalText((string)Command.Item["MsgTxt"],false);

                                    // For a divided message whose sub id is above zero, text
                                    // starting with the full-width slash gets a leading CRLF. For
                                    // example, "／abc" becomes "\r\n／abc".
                                    if (MainWindow.cls_DS.Get_DivideSubID((string)Command.Item["MsgID"]) > 0)
                                    {
                                        if (((string)Command.Item["MsgTxt"]).Length > 0)
                                        {

                                            if (((string)Command.Item["MsgTxt"]).Substring(0, 1) == "／")
                                            {
                                                Command.Item["MsgTxt"] = "\r\n" + (string)Command.Item["MsgTxt"];
                                            }
                                        }

                                    }

                                    string rubyMorpheme = "";
                                    string discription = (string)Command.Item["MsgTxt"];

                                    //ルビ形態素情報ある場合
                                    if (Command.ContainsKey("Morpheme"))
                                    {
                                        rubyMorpheme = (string)Command.Item["Morpheme"];
                                    }

                                    //fixed
                                    if ((string)Command.Item["SenderID"] != MainWindow.MyUserID || (Command.ContainsKey("Target") && ((string)Command.Item["Target"] == "API") ||
                                        (UDTalk_IsUtteranceLock("", (string)Command.Item["MsgID"]) || roomTalkOperator.IsLocked((string)Command.Item["MsgID"]) || !roomTalkOperator.IsMessage((string)Command.Item["SenderID"]))))
                                    {
                                        var translatedMes = new Dictionary<string, object> { { "carriageReturn", (string)Command.Item["CR"] } };

                                        if (Command.ContainsKey("InsertPosition")) translatedMes.Add("insertPosition", (string)Command.Item["InsertPosition"]);
                                        if (Command.ContainsKey("Name")) translatedMes.Add("editorName", (string)Command.Item["Name"]);
                                        if (Command.Item.ContainsKey("NoMakeRubi")) translatedMes.Add("noMakeRubi", (bool)Command.Item["NoMakeRubi"]);

                                        //先読み発言なのに、SentenceDataIDが未登録の場合は、追加でcreatedを発行する                              
                                        bool mesPhase = false;
                                        if ((string)Command.Item["SenderID"] == MainWindow.MyUserID) {
                                            if (currentUtteranceIdentifier != (string)Command.Item["MsgID"])
                                            {
                                                currentUtteranceIdentifier = (string)Command.Item["MsgID"];
                                                mesPhase = true;
                                            }
                                        }

                                        translatedMes.Add("extendResult", rubyMorpheme);
                                        // Ruby morpheme data is always attached as extendResult.
                                        // MsgTxt_Ex travels as machanSubData.
                                        if (Command.ContainsKey("MsgTxt_Ex"))
                                        {
                                            translatedMes.Add("machanSubData", (string)Command.Item["MsgTxt_Ex"]);
                                            rubyMorpheme = (string)Command.Item["Morpheme"];
                                        }

                                        if (mesPhase)
                                        {
                                            roomTalkOperator.SendUtterance_ExtendCommand("direct", updateStartDateTime, discription, SenderID, currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(translatedMes));
                                        }
                                        else
                                        {
                                            roomTalkOperator.SendUtterance_ExtendCommand("finalized", updateStartDateTime, discription, SenderID, currentuniqueIdentifier, (string)Command.Item["MsgID"], new Dictionary<string, object>(translatedMes));
                                        }
                                    }

                                    // Outside playback the utterance is unlocked after FIN or
                                    // CANCEL unless UnlockRequest is present and false. This
                                    // unlock is requested without checking the local lock map.
                                    if (!((PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))))
                                    {
                                        if (!Command.ContainsKey("UnlockRequest") || (bool)Command.Item["UnlockRequest"])
                                        {//ロックを解除する
                                            roomTalkOperator.UnlockUtterance((string)Command.Item["MsgID"]);
                                        }
                                    }
                                    break;

                                case "DIRECT":
                                    string rubyMorphemeD = "";
                                    string msgTxtD = MainWindow.cls_Function.Convert_DispayString_NormalText((string)Command.Item["MsgTxt"],false);

                                    //ルビ形態素情報ある場合
                                    if (Command.ContainsKey("Morpheme"))
                                    {
                                        rubyMorphemeD = (string)Command.Item["Morpheme"];
                                    }

                                    //fixed

                                    if ((string)Command.Item["SenderID"] == MainWindow.MyUserID)
                                    {
                                        // Only the local user's DIRECT commands are sent. They
                                        // become the current utterance.
                                        currentUtteranceIdentifier = (string)Command.Item["MsgID"];

                                        // With oxk the payload carries oxk and no morpheme data.
                                        // Without oxk it carries extendResult. Both variants go
                                        // out as the direct phase.
                                        if (Command.ContainsKey("oxk"))
                                        {//OXKがある場合
                                            var translatedMes = new Dictionary<string, object>
                                            {
                                                { "carriageReturn", (string)Command.Item["CR"] },
                                                { "oxk", (string)Command.Item["oxk"].ToString() }
                                            };
                                            if (Command.ContainsKey("InsertPosition")) translatedMes.Add("insertPosition", (string)Command.Item["InsertPosition"]);
                                            if (Command.Item.ContainsKey("NoMakeRubi")) translatedMes.Add("noMakeRubi", (bool)Command.Item["NoMakeRubi"]);

                                            roomTalkOperator.SendUtterance_ExtendCommand("direct", updateStartDateTime, msgTxtD, SenderID, currentuniqueIdentifier, (string)Command.Item["MsgID"], translatedMes);
                                        }
                                        else
                                        {
                                            var translatedMes = new Dictionary<string, object>
                                            {
                                                { "carriageReturn", (string)Command.Item["CR"] },
                                                { "extendResult", rubyMorphemeD }
                                            };
                                            if (Command.ContainsKey("InsertPosition")) translatedMes.Add("insertPosition", (string)Command.Item["InsertPosition"]);
                                            if (Command.Item.ContainsKey("NoMakeRubi")) translatedMes.Add("noMakeRubi", (bool)Command.Item["NoMakeRubi"]);

                                            roomTalkOperator.SendUtterance_ExtendCommand("direct", updateStartDateTime, msgTxtD, SenderID, currentuniqueIdentifier, (string)Command.Item["MsgID"], translatedMes);
                                        }


                                        // During playback the recorded sender's lock is released.
                                        // Otherwise the local user's lock on the current utterance
                                        // is released.
                                        if ((PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording)))
                                        {
                                            if (UDTalk_IsUtteranceLock((string)Command.Item["SenderID"], (string)Command.Item["MsgID"]))
                                            {//ロードを解除する
                                                roomTalkOperator.UnlockUtterance((string)Command.Item["MsgID"], (string)Command.Item["SenderID"]);
                                            }
                                        }
                                        else
                                            if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, currentUtteranceIdentifier))
                                        {//ロックを解除する
                                            roomTalkOperator.UnlockUtterance(currentUtteranceIdentifier);
                                        }
                                    }
                                    break;

                                case "SENDNAME":
                                    // The name line is coloured DarkRed, whose bytes are 139, 0
                                    // and 0. Dividing by 255 gives the 0-to-1 channels the payload
                                    // expects: r = 139/255 ≈ 0.545, g = 0, b = 0.
                                    System.Windows.Media.Color nameColor = System.Windows.Media.Colors.DarkRed;
                                    var nameMes = new Dictionary<string, object> { { "carriageReturn", "RETURN" } };
                                    float colorR = nameColor.R;
                                    float colorG = nameColor.G;
                                    float colorB = nameColor.B;
                                    colorR /= 255f;
                                    colorG /= 255f;
                                    colorB /= 255f;
                                    nameMes.Add("color", new Dictionary<string, string>
                                    {
                                        { "r", colorR.ToString() },
                                        { "g", colorG.ToString() },
                                        { "b", colorB.ToString() }
                                    });
                                    if (Command.ContainsKey("InsertPosition")) nameMes.Add("insertPosition", (string)Command.Item["InsertPosition"]);

                                    // The name line becomes the current utterance, is sent as
                                    // direct with a forced line break, and its lock is released
                                    // right after.
                                    currentUtteranceIdentifier = (string)Command.Item["MsgID"];
                                    roomTalkOperator.SendUtterance_ExtendCommand("direct", updateStartDateTime, (string)Command.Item["MsgTxt"], SenderID, currentuniqueIdentifier, currentUtteranceIdentifier, nameMes);

                                    if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, currentUtteranceIdentifier))
                                    {//ロックを解除する
                                        roomTalkOperator.UnlockUtterance(currentUtteranceIdentifier);
                                    }
                                    break;

                                case "NEXT":
                                    // NEXT releases the local user's lock on MsgID unless
                                    // UnlockRequest is false, and always clears the current
                                    // pointer, so the next SET starts a new utterance.
                                    if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, (string)Command.Item["MsgID"]))
                                    {//ロックを解除する
                                        if (!Command.ContainsKey("UnlockRequest") || (bool)Command.Item["UnlockRequest"])
                                        {
                                            roomTalkOperator.UnlockUtterance((string)Command.Item["MsgID"]);
                                        }
                                    }

                                    currentUtteranceIdentifier = "";
                                    break;

                                case "DEL":
                                    // During playback, removal is sent for MsgID without touching
                                    // the current pointer.
                                    if (PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))
                                    {
                                        var MsgTxt = "";
                                        if (Command.ContainsKey("MsgTxt")) MsgTxt = (string)Command.Item["MsgTxt"];
                                        roomTalkOperator.SendUtterance("removed", updateStartDateTime, MsgTxt, SenderID, currentuniqueIdentifier, (string)Command.Item["MsgID"]);
                                    }
                                    else
                                    if (((string)Command.Item["SenderID"] != MainWindow.MyUserID) || (!Command.ContainsKey("Locked")) || ((bool)Command.Item["Locked"]) ||
                                          ((!(bool)Command.Item["Locked"]) && ((string)Command.Item["SenderID"] == MainWindow.MyUserID))
                                       )
                                    {
                                        currentUtteranceIdentifier = (string)Command.Item["MsgID"];
                                        var MsgTxt = "";
                                        if (Command.ContainsKey("MsgTxt")) MsgTxt = (string)Command.Item["MsgTxt"];
                                        roomTalkOperator.SendUtterance("removed", updateStartDateTime, MsgTxt, SenderID, currentuniqueIdentifier, currentUtteranceIdentifier);
                                    }
                                    // Cleared after any delete, so the next SET starts a new
                                    // utterance.
                                    currentUtteranceIdentifier = "";
                                    break;
                                case "MSG":
                                    roomTalkOperator.SendTextMessage(Command.Text);
                                    break;

                            }
                        }
                    }
                    break;

                //変化球
                case "VOICE":
                    switch ((string)Command.Item["Mode"])
                    {
                        case "CONTROL":
                            switch ((string)Command.Item["Action"])
                            {
                                case "SWITCH":
                                    // A voice switch sends a raw start command from SenderID to
                                    // the user named in Target.
                                    var arg1 = new Dictionary<string, object>
                                    {
                                            { "uniqueIdentifier", (string)Command.Item["SenderID"] },
                                            { "phase", "start" },
                                            { "toUniqueIdentifier", (string)Command.Item["Target"] }
                                    };
                                    roomTalkOperator.SendRawCommand(arg1);
                                    break;
                            }
                            break;
                    }
                    break;


                    //描画メッセージ
                case "ROLLWND":

                    // Roll-window commands are relayed unchanged as text messages.
                    roomTalkOperator.SendTextMessage(Command.Text);
                    break;

                //描画メッセージ
                case "HANDWRITE":
                    switch ((string)Command.Item["Mode"])
                    {
                        case "FIX":

                            // Mirrors the text FIX START logic with
                            // currentUtteranceIdentifier_Pict: a different picture still locked by
                            // the local user is released outside playback before the new MsgID
                            // becomes current.
                            if ((string)Command.Item["Action"] == "START")
                            {
                                //もし、現在発言のロックが外れてない場合は、入力中1発言でのロックする
                                if (currentUtteranceIdentifier_Pict != "")
                                {
                                    if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, currentUtteranceIdentifier_Pict))
                                    {
                                        if (currentUtteranceIdentifier_Pict != (string)Command.Item["MsgID"])
                                        {
                                            //プレイバックでなければロード
                                            if ((!(PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))))
                                            {

                                                roomTalkOperator.UnlockUtterance(currentUtteranceIdentifier_Pict);
                                            }

                                        }
                                    }
                                }

                                currentUtteranceIdentifier_Pict = (string)Command.Item["MsgID"];
                            }

                            if ((((string)Command.Item["Action"] == "LOCK") | ((string)Command.Item["Action"] == "START")) && (!MainWindow.ViewOnlyMode) && (!(PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))))
                            {
                                // The lock is requested when none is recorded or the operator
                                // reports none. If the local user already holds it, the lock
                                // notice is replayed locally with result true, so the drawing side
                                // still gets its LOCK ON.
                                if ((!UDTalk_IsUtteranceLock("", (string)Command.Item["MsgID"])) || (!roomTalkOperator.IsLocked((string)Command.Item["MsgID"])))
                                {
                                    roomTalkOperator.LockUtterance((string)Command.Item["MsgID"], MainWindow.MyUserID);
                                }
                                else
                                if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, (string)Command.Item["MsgID"]))
                                {

                                    UDTalk_UtteranceLocked(null, (string)Command.Item["SenderID"], (string)Command.Item["MsgID"], true, PlaybackFlag ? "true" : "false");

                                }
                            }

                            break;
                        default:
                            switch ((string)Command.Item["Action"])
                            {
                                case "SEND":


                                    currentUtteranceIdentifier_Pict = (string)Command.Item["MsgID"];
                                    // StreamData is Base64 image data. It is decoded, turned into
                                    // a negative image, and re-encoded as PNG before sending.
                                    byte[] pictRowData = Convert.FromBase64String((string)Command.Item["StreamData"]);
                                    Image _Buffimg = System.Drawing.Image.FromStream(new System.IO.MemoryStream(pictRowData));
                                    Image img = MachanFunction.CreateNegativeImage(_Buffimg);

                                    // Copies the PNG stream into a byte array: seek to the start,
                                    // then read the full length.
                                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                                    img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                    pictRowData = new byte[ms.Length];
                                    ms.Seek(0, System.IO.SeekOrigin.Begin);
                                    ms.Read(pictRowData, 0, pictRowData.Length);
                                    ms.Close();
                                    ms.Dispose();

                                    // The drawn size defaults to 168 by 168. Height and Width
                                    // override it and must hold boxed int values for these casts.
                                    int DrawHeight = 168;
                                    int DrawWidth = 168;

                                    if (Command.ContainsKey("Height"))
                                    {
                                        DrawHeight = (int)Command.Item["Height"];
                                    }
                                    if (Command.ContainsKey("Width"))
                                    {
                                        DrawWidth = (int)Command.Item["Width"];
                                    }


                                    roomTalkOperator.SendHandwritedUtterance(pictRowData, (string)Command.Item["SenderID"], SenderID, currentUtteranceIdentifier_Pict,DrawHeight, DrawWidth);


                                    break;
                                case "CLEAR":
                                    // CLEAR releases the local user's picture lock outside
                                    // playback and forgets the current picture.
                                    if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, (string)Command.Item["MsgID"]))
                                    {//ロックを解除する
                                        if ((!(PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))))
                                        {

                                            roomTalkOperator.UnlockUtterance((string)Command.Item["MsgID"]);
                                        }
                                    }

                                    currentUtteranceIdentifier_Pict = "";
                                    break;
                                case "DEL":
                                    if (PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))
                                    {
                                        roomTalkOperator.SendUtterance("removed", updateStartDateTime, "", SenderID, currentuniqueIdentifier, (string)Command.Item["MsgID"]);
                                    }
                                    else
                                    if (((string)Command.Item["SenderID"] != MainWindow.MyUserID) || (!(bool)Command.Item["Locked"]) ||
                                        ((bool)Command.Item["Locked"] && ((string)Command.Item["SenderID"] == MainWindow.MyUserID))
                                    )
                                    {
                                        if (UDTalk_IsUtteranceLock(MainWindow.MyUserID, (string)Command.Item["MsgID"]))
                                        {//ロックを解除する
                                            if ((!(PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))))
                                            {

                                                roomTalkOperator.UnlockUtterance((string)Command.Item["MsgID"]);
                                            }
                                        }
                                        currentUtteranceIdentifier_Pict = (string)Command.Item["MsgID"];
                                        roomTalkOperator.SendUtterance("removed", updateStartDateTime, "", SenderID, currentuniqueIdentifier, currentUtteranceIdentifier_Pict);
                                    }

                                    currentUtteranceIdentifier_Pict = "";
                                    break;
                            }
                            // UNLOCK and a completed SEND both end the local user's picture edit.
                            // The lock is released only when held locally and not in playback.
                            if (((string)Command.Item["Action"] == "UNLOCK") ||
                                ((string)Command.Item["Action"] == "SEND"))
                            {
                                if ((UDTalk_IsUtteranceLock(MainWindow.MyUserID.ToString(), ((string)Command.Item["MsgID"]).ToString())) &&
                                    (!(PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))))
                                {
                                    roomTalkOperator.UnlockUtterance((string)Command.Item["MsgID"]);
                                }
                            }
                            break;
                    }
                    break;

                //参加者通知
                case "REGIST":
                    switch ((string)Command.Item["Mode"])
                    {
                        case "JOIN":
                            // During playback, JOIN and UPDATE are rebuilt from stored author and
                            // input data as a raw connected command for the recorded sender.
                            // Nothing is sent if either record is missing.
                            if (PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))
                            {
                                AuthorClass _Author = MainWindow.cls_DS.DataSearch_Author(MainWindow.MachanData, (String)Command.Item["SenderID"]);
                                InputDataClass _Input = MainWindow.cls_DS.DataSearch_Input(MainWindow.MachanData, (String)Command.Item["SenderID"]);
                                if (_Author != null && _Input != null)
                                {
                                    //自分のステータスを送信する
                                    var joinComm = new JsonConverter();
                                    joinComm.Item["uniqueIdentifier"] = (string)Command.Item["SenderID"];
                                    joinComm.Item["phase"] = "connected";

                                    // The timestamp is in Unix time, and the balloon colour
                                    // channels are all formatted as "0.00".
                                    joinComm.Item["timestamp"] = MachanFunction.ConvertToUnixTimestamp(DateTime.Now);
                                    joinComm.Item["name"] = (string)Command.Item["AuthorName"];
                                    joinComm.Item["appName"] = _Author.ToolName;
                                    joinComm.Item["editCount"] = _Input.EditCount;
                                    joinComm.Item["balloon_color_r"] = string.Format("{0:f2}", (float)0);
                                    joinComm.Item["balloon_color_g"] = string.Format("{0:f2}", (float)0);
                                    joinComm.Item["balloon_color_b"] = string.Format("{0:f2}", (float)0);
                                    roomTalkOperator.SendRawCommand(joinComm.Item);
                                }
                            }
                            else
                            {
                                // Outside playback only the local user's own JOIN or UPDATE is
                                // announced: the operator takes the new name and sends its
                                // connecting notice.
                                if ((string)Command.Item["AuthorID"] == MainWindow.MyUserID)
                                {
                                    //自分のステータスを送信する
                                    roomTalkOperator.Name = (string)Command.Item["AuthorName"];
                                    roomTalkOperator.SendConnecting();
                                }


                            }
                            break;
                        case "UPDATE":
                            // UPDATE follows the same two paths as JOIN.
                            if (PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording))
                            {
                                AuthorClass _Author = MainWindow.cls_DS.DataSearch_Author(MainWindow.MachanData, (String)Command.Item["SenderID"]);
                                InputDataClass _Input = MainWindow.cls_DS.DataSearch_Input(MainWindow.MachanData, (String)Command.Item["SenderID"]);
                                if (_Author != null && _Input != null)
                                {
                                    //自分のステータスを送信する
                                    var joinComm = new JsonConverter();
                                    joinComm.Item["uniqueIdentifier"] = (string)Command.Item["SenderID"];
                                    joinComm.Item["phase"] = "connected";
                                    joinComm.Item["timestamp"] = MachanFunction.ConvertToUnixTimestamp(DateTime.Now);
                                    joinComm.Item["name"] = (string)Command.Item["AuthorName"];
                                    joinComm.Item["appName"] = _Author.ToolName;
                                    joinComm.Item["editCount"] =_Input.EditCount;
                                    joinComm.Item["balloon_color_r"] = string.Format("{0:f2}", (float)0);
                                    joinComm.Item["balloon_color_g"] = string.Format("{0:f2}", (float)0);
                                    joinComm.Item["balloon_color_b"] = string.Format("{0:f2}", (float)0);
                                    roomTalkOperator.SendRawCommand(joinComm.Item);
                                }
                            }
                            else
                            {
                                if ((string)Command.Item["AuthorID"] == MainWindow.MyUserID)
                                {
                                    //自分のステータスを送信する
                                    roomTalkOperator.Name = (string)Command.Item["AuthorName"];
                                    roomTalkOperator.SendConnecting();
                                }

                            }

                            break;
                    }
                    break;

                case "HEARTBEAT":
                    // Heartbeats are relayed unchanged as text messages.
                    roomTalkOperator.SendTextMessage(Command.Text);
                    break;
            }
        }

        /// <summary>
        /// Callback handed to CheckInvitation. It shows library messages as a POPUP command.
        /// </summary>
        private void ShowMessage(string message)
        {
            var m = new JsonConverter();
            m.Item["Method"] = "POPUP";
            m.Item["MsgTxt"] = message;
            m.Item["ChainNG"] = "YES";
            MainCommand_Invoke(m);
        }


        /// <summary>
        /// Resolves each URL through the sharing service and appends a sharing entry, saves the
        /// whole list to the registry, then asks the service which of the just-resolved talk ids
        /// still exist. Gone ones are dropped. A URL added twice produces two entries. A failing
        /// lookup throws out of this method, and the callers at startup and in ADD_INVITATE catch
        /// that.
        /// </summary>
        private void InvidateListUpdate(List<string> URLs)
        {

            List<string> _invitateLiastID = new List<string>();
            //UDtalk情報をリストアップ

            if (URLs != null)
            {
                // The lock is held across the network lookups, so readers of this list wait for
                // all of them to finish.
                lock (_talkSharingInfoList)
                {
                    foreach (var url in URLs)
                    {
                        var info = RoomTalkOperator.GetSharingTalkInfoFromURL(url);
                        // Collects the talk ids resolved in this call only. These are the ids
                        // checked for existence below.
                        _invitateLiastID.Add((string)info["talkId"]);

                        //機能上重要な項目には、既定値を入れておく
                        info["URL"] = url;
                        info["addressString"] = url;
                        info["portNo"] = 80;

                        var buffCI = new ConnectionInfo
                        {
                            Name = info["userName"].ToString(),
                            DisplayName = info["userName"].ToString(),
                            Status = "",
                            Url = url,
                            RawInfo = info,
                        };

                        _talkSharingInfoList.Add(buffCI);
                    }
                }

                StatusChange("接続先が更新されました", null, null, true);
            }

            //メモリストアにご自分のリストを保存する
            {
                // Saved as name-to-URL pairs. Entries with the same userName overwrite each other:
                // two URLs both named "room" leave only the later one in the registry.
                JsonConverter converter = new JsonConverter();
                foreach (var comm in _talkSharingInfoList.Where(p => p != null).Select(p => p))
                {
                    converter.Item[comm.Name] = comm.Url;
                }

                string registSection = @"Software\Machan";
                Microsoft.Win32.RegistryKey registKey = null;
                try
                {
                    registKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(registSection);
                    // The converter object itself is stored as the registry value under
                    // HKCU\Software\Machan.
                    registKey.SetValue("UrlList", converter);
                }
                finally
                {
                    if (registKey != null) registKey.Close();
                }
            }

            {
                //削除対象を定める
                RoomTalkOperator.GetCheckTalkIds(_invitateLiastID, new RoomTalkOperator.CheckTalkIdsDelegate(delegate (List<Dictionary<string, string>> d)
                {
                    lock (_talkSharingInfoList)
                    {
                        foreach (var buff in d)
                        {
                            if (buff["r"] == "0")
                            {
                                foreach (var comm in new List<ConnectionInfo>(_talkSharingInfoList))
                                {
                                    if ((string)comm.RawInfo["talkId"] == buff["tid"])
                                    {
                                        this.DelList(comm);
                                    }
                                }
                            }
                        }
                    }
                }));
            }

        }

        /// <summary>
        /// UDtalk形式のメッセージを処理
        /// </summary>
        public void UDTalk_UtteranceMessage(RoomTalkOperator op, Dictionary<string, object> Command)
        {
            if (PlaybackWnd.TimeUpdate.Enabled & (!PlaybackWnd.NowRecording)) return;

            string uniquedIdentifier = (Command.ContainsKey("uniqueIdentifier")) ? (string)Command["uniqueIdentifier"] : "";
            string utteranceIdentifier = (Command.ContainsKey("utteranceIdentifier")) ? (string)Command["utteranceIdentifier"] : "";
            string sendingID = (Command.ContainsKey("sendingUniqueIdentifier")) ? (string)Command["sendingUniqueIdentifier"] : ""; //アルゴリズム的に省略禁止
            string sendtoID = (Command.ContainsKey("toUniqueIdentifier")) ? (string)Command["toUniqueIdentifier"] : ""; //アルゴリズム的に省略禁止

            string text = (Command.ContainsKey("text")) ? (string)Command["text"] : "";
            // phase is required: a missing key makes the Dictionary indexer throw
            // KeyNotFoundException.
            string phase = (string)Command["phase"];

            bool PlaybackMode = (Command.ContainsKey("playbackData")) ? (bool)Command["playbackData"] : false;
            string CarriageReturn = "RETURN";

            try
            {
                // A carriageReturn that is not a string makes the cast throw. The catch then keeps
                // the default "RETURN".
                CarriageReturn = (Command.ContainsKey("carriageReturn")) ? (string)Command["carriageReturn"] : "RETURN";
            }
            catch { }
            bool DisableAPI = (Command.ContainsKey("DisableAPI")) ? (bool)Command["DisableAPI"] : false;

            // When no separate sending id is given, the author counts as the sender.
            if (sendingID == "") sendingID = uniquedIdentifier;

            // The initialize handshake is answered with SendConnected. The connected status is
            // shown once, then the method returns without any author bookkeeping.
            if (phase == "initialize")
            {
                roomTalkOperator?.SendConnected();

                if (!StatusAlreadyUpdated)
                {
                    if (MainWindow.ViewOnlyMode)
                    {
                        StatusChange("接続しました", "接続中(閲覧)", null, !StatusAlreadyUpdated);
                    }
                    else
                    {
                        StatusChange("接続しました", "接続中(入力)", null, !StatusAlreadyUpdated);
                    }

                    StatusAlreadyUpdated = true;
                }

                return;
            }

            // Messages that end up with no sender id are dropped.
            if (sendingID == "") return;
            if (MainWindow == null) return;


            AuthorClass _FromAuthor = MainWindow.cls_DS.DataSearch_Author(MainWindow.MachanData, uniquedIdentifier);
            if (Command != null)
            {

                //発言者がリストになかったら追加する
                if (_FromAuthor == null)
                {
                    _FromAuthor = new AuthorClass { ID = uniquedIdentifier };

                    if ((Command.ContainsKey("appName")) && (Command.ContainsKey("version")))
                    {
                        _FromAuthor.ToolName = (string)Command["appName"] + (string)Command["version"];
                    }

                    if (_FromAuthor.ToolName == null) _FromAuthor.ToolName = "";


                    if (Command.ContainsKey("name"))
                    {
                        _FromAuthor.Name = (string)Command["name"];
                    }
                    else
                    {
                        if (phase == "message")
                        {
                            var m = new JsonConverter { Text = (Command.ContainsKey("message")) ? (string)Command["message"] : "" };
                            m.DivideTransact_Message();
                            _FromAuthor.Name = (m.ContainsKey("Name")) ? (string)m.Item["Name"] : (_FromAuthor.Name == null) ? "unknow:3" : _FromAuthor.Name;
                        }
                        else
                        {
                            _FromAuthor.Name = (_FromAuthor.Name == null) ? "unknow:5" : _FromAuthor.Name;
                            if (_FromAuthor.ID == MainWindow.MyUserID)
                            {
                                _FromAuthor.Name = ConfigWindow.AuthorName.Text;
                            }
                        }

                        // Re-sends the local connecting notice so a newly seen peer learns who the
                        // local user is.
                        SettingUpdate(true);

                    }

                    _FromAuthor.CommType = ".tcp";
                    if (Command.ContainsKey("connectionTitle")) _FromAuthor.Ch = (string)Command["connectionTitle"];
                    // FowardingID marks the author as reached through a forwarding route.
                    if (Command.ContainsKey("FowardingID")) _FromAuthor.CommType = ".tcp.Remote";

                    MainWindow.cls_DS.DataAdd(MainWindow.MachanData, _FromAuthor, PartnerWnd, MainWindow.MyUserID);

                    //マイク入力機種を文字列に変更する
                    string MicroPhone = (Command.ContainsKey("microphone_type")) ? (string)Command["microphone_type"] : "-1";
                    if (MicroPhone == "-1") MicroPhone = "none";
                    if (MicroPhone == "0") MicroPhone = "internal";
                    if (MicroPhone == "1") MicroPhone = "bluetooth";
                    if (MicroPhone == "2") MicroPhone = "line";

                    //新規参加者は必ずUpdateする。
                    JsonConverter MainMessage = new JsonConverter();
                    MainMessage.Item["Method"] = "REGIST";
                    MainMessage.Item["Target"] = "USER";
                    MainMessage.Item["Mode"] = "JOIN";
                    MainMessage.Item["DataRoute"] = "OUTER";
                    MainMessage.Item["AuthorID"] = uniquedIdentifier;
                    MainMessage.Item["SenderID"] = uniquedIdentifier;
                    // Seconds since 1970 as a double: ticks are 100 ns, so dividing the tick
                    // difference by 10,000,000 gives seconds. For example, 15,000,000 ticks after
                    // the epoch give 1.5.
                    MainMessage.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                    MainMessage.Item["AuthorName"] = _FromAuthor.Name;
                    MainMessage.Item["VoiceSource"] = MicroPhone;

                    if (Command.ContainsKey("speaking"))
                    {
                        MainMessage.Item["VoiceStatus"] = ((bool)Command["speaking"]) ? "ON" : "OFF";
                    }


                    MainMessage.Item["ChainNG"] = "YES";
                    MainCommand_Invoke(MainMessage);


                }

                //メッセージ送信者がリストに居なかったら追加する
                AuthorClass _SendToAuthor = MainWindow.cls_DS.DataSearch_Author(MainWindow.MachanData, sendingID);
                // An editorName that differs from the author's name renames the sending user's
                // record and re-announces the local user.
                if ((_SendToAuthor != null) && (Command.ContainsKey("editorName")))
                {
                    if (_FromAuthor.Name != (string)Command["editorName"])
                    {
                        _SendToAuthor.Name = (string)Command["editorName"];
                        MainWindow.cls_DS.DataAdd(MainWindow.MachanData, _SendToAuthor, PartnerWnd, MainWindow.MyUserID);
                        SettingUpdate(true);
                    }
                }


            }

            switch (phase)
            {
                case "connecting":
                case "connected":

                    // connecting is answered with SendConnected and shows the status every time.
                    // connected shows it only while StatusAlreadyUpdated is false.
                    if (phase == "connecting")
                    {
                        roomTalkOperator?.SendConnected();

                        if (MainWindow.ViewOnlyMode)
                        {
                            StatusChange("接続しました", "接続中(閲覧)", null, !StatusAlreadyUpdated);
                        }
                        else
                        {
                            StatusChange("接続しました", "接続中(入力)", null, !StatusAlreadyUpdated);
                        }
                    }
                    else if (!StatusAlreadyUpdated)
                    {
                        if (MainWindow.ViewOnlyMode)
                        {
                            StatusChange("接続しました", "接続中(閲覧)", null, !StatusAlreadyUpdated);
                        }
                        else
                        {
                            StatusChange("接続しました", "接続中(入力)", null, !StatusAlreadyUpdated);
                        }
                        StatusAlreadyUpdated = true;
                    }


                    string _applicationName="";
                    if (Command.ContainsKey("appName"))
                    {
                        _applicationName = (string)Command["appName"];

                    }
                    else
                    {
                        _applicationName = "udtalk";

                    }

                    // Refreshes the author record. A missing name becomes a placeholder and a
                    // missing appName becomes "udtalk".
                    AuthorClass _Author =new AuthorClass
                            {
                                ID = uniquedIdentifier,
                                Name = (Command.ContainsKey("name")) ? (string)Command["name"] : "unknow:2",
                                IP = "",
                                ToolName = _applicationName 
                            };
                    MainWindow.cls_DS.DataAdd(MainWindow.MachanData, _Author, PartnerWnd, MainWindow.MyUserID);

                    //マイク入力機種を文字列に変更する
                    string MicroPhone = (Command.ContainsKey("microphone_type")) ? (string)Command["microphone_type"] : "0";
                    // Any peer whose application name does not contain "udtalk" is reported as
                    // having no microphone. For example, appName "Machan" yields none.
                    if (_applicationName.IndexOf("udtalk") < 0 || (Command.ContainsKey("speaking") && !Command.ContainsKey("speaking")))
                    {
                        MicroPhone = "-1";
                    }
                    if (MicroPhone == "-1") MicroPhone = "none";
                    if (MicroPhone == "0") MicroPhone = "internal";
                    if (MicroPhone == "1") MicroPhone = "bluetooth";
                    if (MicroPhone == "2") MicroPhone = "line";

                    JsonConverter RegistMessage = new JsonConverter();
                    RegistMessage.Item["Method"] = "REGIST";
                    RegistMessage.Item["Target"] = "USER";

                    // connecting becomes a JOIN for the rest of the program, and connected becomes
                    // an UPDATE.
                    if (phase == "connecting")
                    {
                        RegistMessage.Item["Mode"] = "JOIN";
                    }
                    else
                    {
                        RegistMessage.Item["Mode"] = "UPDATE";
                    }

                    RegistMessage.Item["DataRoute"] = "OUTER";
                    RegistMessage.Item["AuthorID"] = uniquedIdentifier;
                    RegistMessage.Item["SenderID"] = uniquedIdentifier;
                    RegistMessage.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                    RegistMessage.Item["AuthorName"] = _Author.Name;
                    RegistMessage.Item["TName"] = _applicationName;
                    RegistMessage.Item["ChainNG"] = "YES";
                    RegistMessage.Item["VoiceSource"] = MicroPhone;
                    if (Command.ContainsKey("speaking"))
                    {
                        RegistMessage.Item["VoiceStatus"] = ((bool)Command["speaking"]) ? "ON" : "OFF";
                    }
                    RegistMessage.Item["DisableAPI"] = DisableAPI;
                    MainCommand_Invoke(RegistMessage);
                    break;

                case "microphone_type":

                    //マイク入力機種を文字列に変更する
                    string typestring = (Command.ContainsKey("type")) ? (string)Command["type"] : "-1";
                    if (typestring == "-1") typestring = "none";
                    if (typestring == "0") typestring = "internal";
                    if (typestring == "1") typestring = "bluetooth";
                    if (typestring == "2") typestring = "line";


                    JsonConverter MainMessage1 = new JsonConverter();
                    MainMessage1.Item["Method"] = "REGIST";
                    MainMessage1.Item["Target"] = "USER";

                    MainMessage1.Item["Mode"] = "VOICE";

                    MainMessage1.Item["DataRoute"] = "OUTER";
                    MainMessage1.Item["AuthorID"] = uniquedIdentifier;
                    MainMessage1.Item["SenderID"] = uniquedIdentifier;
                    MainMessage1.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                    MainMessage1.Item["VoiceSource"] = typestring;
                    MainMessage1.Item["DisableAPI"] = DisableAPI;
                    MainCommand_Invoke(MainMessage1);

                    break;
                case "disconnected":

                    // Only known authors are removed and announced with BYE.
                    if (MainWindow.cls_DS.DataSearch_Author(MainWindow.MachanData, uniquedIdentifier) != null)
                    {
                        MainWindow.cls_DS.DataDel(MainWindow.MachanData, _FromAuthor, PartnerWnd);
                        JsonConverter MainMessage2 = new JsonConverter();
                        MainMessage2.Item["Method"] = "REGIST";
                        MainMessage2.Item["Target"] = "USER";
                        MainMessage2.Item["Mode"] = "BYE";
                        MainMessage2.Item["DataRoute"] = "OUTER";
                        MainMessage2.Item["AuthorID"] = uniquedIdentifier;
                        MainMessage2.Item["SenderID"] = uniquedIdentifier;
                        MainMessage2.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                        MainMessage2.Item["ChainNG"] = "YES";
                        MainMessage2.Item["DisableAPI"] = DisableAPI;
                        MainCommand_Invoke(MainMessage2);
                    }
                    break;

                case "limit":
                    // Throws FormatException if seconds is not an integer string.
                    int SecondLimit = int.Parse(Command["seconds"].ToString());
                    break;

                case "locked":
                    //現在更新を終了
                    string authorID = (string)Command["uniqueIdentifier"];
                    string token = "";
                    if (Command.ContainsKey("token"))
                    {
                        token = (string)Command["token"];
                    }

                    bool result = false;


                    string PlaybackMode1 = "FALSE";
                    if (Command.ContainsKey("playbackMode"))
                    {
                        PlaybackMode1 = ((bool)Command["playbackMode"]) ? "TRUE" : "FALSE";
                    }

                    //現在再生中をまだ処理する場合
                    if (PlaybackMode1 == "TRUE")
                    {
                        UDTalk_UtteranceLocked(op, sendingID, utteranceIdentifier, result, PlaybackMode1);
                    }
                    break;

                case "unlocked":
                    //現在更新を終了
                    string authorID2 = (string)Command["uniqueIdentifier"];
                    string recText2 = (string)Command["result"].ToString();
                    bool result2 = false;
                    // result arrives either as the string "1" or "0" or as a bool. Both forms are
                    // accepted.
                    if (Command["result"].GetType().ToString() == "System.String")
                    {
                        result2 = (recText2 == "1");
                    }
                    else
                    {
                        result2 = (bool)Command["result"];
                    }

                    string PlaybackMode2 = "FALSE";
                    if (Command.ContainsKey("playbackMode"))
                    {
                        PlaybackMode2 = ((bool)Command["playbackMode"]) ? "TRUE" : "FALSE";
                    }

                    //現在再生中をまだ処理する場合
                    if (PlaybackMode2 == "TRUE")
                    {
                        UDTalk_UtteranceUnlocked(op, sendingID, utteranceIdentifier, result2);
                    }
                    break;

                case "image":

                    // An incoming image becomes a HANDWRITE DRAW command with Action SEND. Without
                    // an image key, StreamData is empty.
                    var incomeCommand = Command;
                    var pictJsonMach = new JsonConverter();
                    pictJsonMach.Item["Method"] = "HANDWRITE";
                    pictJsonMach.Item["Mode"] = "DRAW";
                    pictJsonMach.Item["AuthorID"] = uniquedIdentifier;
                    pictJsonMach.Item["SenderID"] = sendingID;
                    pictJsonMach.Item["MsgID"] = utteranceIdentifier;
                    pictJsonMach.Item["CR"] = CarriageReturn;
                    pictJsonMach.Item["DataRoute"] = "OUTER";
                    pictJsonMach.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                    pictJsonMach.Item["MsgTxt"] = "";
                    pictJsonMach.Item["ChainNG"] = "YES";

                    if (Command.ContainsKey("image"))
                    {
                        // lineHeight and type must be integer strings. The raw bytes are inverted
                        // into a negative image and normalised to the line height before being
                        // re-encoded as PNG Base64.
                        int lineHeight = int.Parse(incomeCommand["lineHeight"].ToString());
                        int type = int.Parse(incomeCommand["type"].ToString());

                        //線数と位置情報を合わせて画像データを編集する
                        Image _TrimmedPict = BitmapTrimming.NormalizedImage(new System.Drawing.Bitmap(
                           MachanFunction.CreateNegativeImage(Image.FromStream(new System.IO.MemoryStream(Convert.FromBase64String(Convert.ToBase64String((byte[])Command["image"])))))), lineHeight, type);

                        var ms = new System.IO.MemoryStream();
                        ms.Seek(0, System.IO.SeekOrigin.Begin);
                        _TrimmedPict.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        ms.Seek(0, System.IO.SeekOrigin.Begin);

                        pictJsonMach.Item["StreamData"] = Convert.ToBase64String(ms.ToArray());
                        ms.Close();
                        ms.Dispose();
                    }
                    else
                    {
                        pictJsonMach.Item["StreamData"] = "";
                    }

                    pictJsonMach.Item["Action"] = "SEND";
                    pictJsonMach.Item["DisableAPI"] = DisableAPI;
                    MainCommand_Invoke(pictJsonMach);

                    break;
            
                case "speak_started":
                    // Speech start and end become VOICE STATUS commands with Result ON or OFF.
                    JsonConverter VoiceMessage2 = new JsonConverter();
                    VoiceMessage2.Item["Method"] = "VOICE";
                    VoiceMessage2.Item["Mode"] = "STATUS";
                    VoiceMessage2.Item["AuthorID"] = uniquedIdentifier;
                    VoiceMessage2.Item["SenderID"] = sendingID;
                    VoiceMessage2.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                    VoiceMessage2.Item["DataRoute"] = "OUTER";
                    VoiceMessage2.Item["Result"] = "ON";
                    VoiceMessage2.Item["ChainNG"] = "YES";
                    VoiceMessage2.Item["DisableAPI"] = DisableAPI;
                    MainCommand_Invoke(VoiceMessage2);
                    break;

                case "speak_ended":
                    JsonConverter VoiceMessage1 = new JsonConverter();
                    VoiceMessage1.Item["Method"] = "VOICE";
                    VoiceMessage1.Item["Mode"] = "STATUS";
                    VoiceMessage1.Item["AuthorID"] = uniquedIdentifier;
                    VoiceMessage1.Item["SenderID"] = sendingID;
                    VoiceMessage1.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                    VoiceMessage1.Item["DataRoute"] = "OUTER";
                    VoiceMessage1.Item["Result"] = "OFF";
                    VoiceMessage1.Item["ChainNG"] = "YES";
                    VoiceMessage1.Item["DisableAPI"] = DisableAPI;
                    MainCommand_Invoke(VoiceMessage1);
                    //音声認識メタデータ
                    if (Command.ContainsKey("optionalData"))
                    {
                        VoiceMessage1.Clear();
                        VoiceMessage1.Text = (string)Command["optionalData"];
                        VoiceMessage1.DivideTransact_Message();
                        MainCommand_Invoke(VoiceMessage1);
                    }

                    break;

                case "direct":
                case "created":
                case "updated":
                case "modified":
                case "segmented":
                case "finalized":
                case "removed":
                case "translated":

                    // Ids that begin an utterance are recorded once each. removed drops them again
                    // at the end of this case.
                    if ((phase == "direct") || (phase == "created") || (phase == "segmented"))
                    {
                        if (!RecievedIdList.Contains(utteranceIdentifier))
                        {
                            RecievedIdList.Add(utteranceIdentifier);
                        }
                    }

                    JsonConverter MainMessage = new JsonConverter();
                    MainMessage.Item["Method"] = "INPUT";
                    MainMessage.Item["Mode"] = "DATA";
                    MainMessage.Item["AuthorID"] = uniquedIdentifier;
                    MainMessage.Item["SenderID"] = sendingID;
                    MainMessage.Item["DataRoute"] = "OUTER";
                    MainMessage.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                    MainMessage.Item["MsgID"] = utteranceIdentifier;
                    MainMessage.Item["DisableAPI"] = DisableAPI;
                    MainMessage.Item["PlaybackData"] = PlaybackMode ? "TRUE" : "FALSE";
                    // With carriageReturn present, a text of exactly "\r\n" is sent as that text
                    // with an empty CR. Any other text is copied along with the given CR.
                    if (Command.ContainsKey("carriageReturn"))
                    {
                        if (text == "\r\n")
                        {
                            MainMessage.Item["CR"] = "";
                            MainMessage.Item["MsgTxt"] = "\r\n";
                        }
                        else
                        {
                            MainMessage.Item["CR"] = Command["carriageReturn"];
                            MainMessage.Item["MsgTxt"] = text;
                        }
                    }
                    else
                    {
                        //現在処理中で最終の発言でなかったら改行を行う
                        if (RecievedIdList.Count > 0)
                        {
                            // Without carriageReturn, the id prefix before ':' is looked for in
                            // the last received id. Last "abc:2" with incoming "abc:3" gives
                            // RETURN; incoming "xyz:0" gives an empty CR. An id just recorded
                            // above is itself last, so it gives RETURN.
                            string[] ConvKey = utteranceIdentifier.Split(':');
                            if (RecievedIdList.Last().IndexOf(ConvKey[0]) < 0)
                            {
                                MainMessage.Item["CR"] = "";
                            }
                            else
                            {
                                MainMessage.Item["CR"] = "RETURN";
                            }
                        }
                        else
                        {
                            MainMessage.Item["CR"] = "";
                        }
                        //改行は変えない
                        MainMessage.Item["MsgTxt"] = text;
                    }
                    MainMessage.Item["ChainNG"] = "YES";

                    if (Command.ContainsKey("extendResult")) MainMessage.Item["Morpheme"] = Command["extendResult"];
                    if (Command.ContainsKey("insertPosition")) MainMessage.Item["InsertPosition"] = Command["insertPosition"];
                    if (Command.ContainsKey("machanSubData")) MainMessage.Item["MsgTxt_Ex"] = Command["machanSubData"];
                    if (Command.ContainsKey("noMakeRubi")) MainMessage.Item["NoMakeRubi"] = Command["noMakeRubi"];
                    if (Command.ContainsKey("timestamp")) MainMessage.Item["Time"] = Command["timestamp"];

                    MainMessage.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;

                    // oxk data is forwarded as is. When it parses to JSON with a Text key, the
                    // HTML text replaces MsgTxt.
                    if (Command.ContainsKey("oxk"))
                    {
                        MainMessage.Item["oxk"] = Command["oxk"];

                        var comm = new JsonConverter { 
                            Text = (string)Command["oxk"] };
                        comm.DivideTransact_Message();
                        

                        if (comm.ContainsKey("Text"))
                        {
                            MainMessage.Item["MsgTxt"] = OxkConverter.makeHTMLtoText((string)comm.Item["Text"]);
                        }
                    }

                    if (Command.ContainsKey("inputStatus")) MainMessage.Item["InputStatus"] = Command["inputStatus"];
                    if (Command.ContainsKey("editorName")) MainMessage.Item["Name"] = Command["editorName"];

                    switch (phase)
                    {
                        // created, updated and modified become SET. direct and finalized become
                        // FIN. removed becomes DEL. translated becomes TRANSLATE.
                        case "created":
                        case "updated":
                        case "modified":
                            MainMessage.Item["Action"] = "SET";
                            MainCommand_Invoke(MainMessage);
                            break;
                        case "direct":
                        case "finalized":
                            MainMessage.Item["Action"] = "FIN";
                            MainCommand_Invoke(MainMessage);
                            break;
                        case "segmented":
                            MainMessage.Item["Action"] = "NEXT";
                            // segmented sets NEXT but this message is not dispatched.
                            break;
                        case "removed":
                            MainMessage.Item["Action"] = "DEL";
                            MainCommand_Invoke(MainMessage);
                            break;
                        case "translated":
                            MainMessage.Item["Action"] = "TRANSLATE";
                            MainMessage.Item["Langage"] = Command["translateTo"];
                            // Translations are addressed to the group's first id, formed as group
                            // id plus ":0".
                            MainMessage.Item["MsgID"] = (string)Command["utteranceGroupIdentifier"] + ":0";
                            MainCommand_Invoke(MainMessage);
                            break;

                    }

                    //入力を終了

                    if ((phase == "removed") && (RecievedIdList.Contains(utteranceIdentifier)))
                    {//入力終了
                        RecievedIdList.Remove(utteranceIdentifier);
                    }

                    break;


                //**********************************
                //Machan機能としたPostMessage
                //**********************************
                case "msg.machan.workerchat":                    
                case "msg.machan.alert":
                case "msg.machan.effect":
                case "msg.machan.roll":
                case "msg.machan.hb":
                case "msg.machan.timer":
                case "msg.machan.preview":

                    // These application messages carry an internal command as JSON text. It is
                    // rebuilt, stamped as coming from outside, and dispatched.
                    JsonConverter ProcessMessage2 = new JsonConverter { Text = text };
                    ProcessMessage2.DivideTransact_Message();
                    ProcessMessage2.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                    ProcessMessage2.Item["DataRoute"] = "OUTER";
                    ProcessMessage2.Item["ChainNG"] = "YES";
                    MainCommand_Invoke(ProcessMessage2);

                    break;
                //ユーザー内でのメッセージ
                //**********************************
                //Machan機能としたPostMessage
                //**********************************
                case "message":

                    string linkdata = (Command.ContainsKey("message")) ? (string)Command["message"] : "";

                    // Direct messages are processed only when unaddressed or addressed to the
                    // local user.
                    if ((sendtoID == "") || (sendtoID == MainWindow.MyUserID))
                    {
                        JsonConverter ProcessMessage = new JsonConverter { Text = linkdata };
                        ProcessMessage.DivideTransact_Message();
                        ProcessMessage.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                        ProcessMessage.Item["DataRoute"] = "OUTER";
                        ProcessMessage.Item["ChainNG"] = "YES";
                        MainCommand_Invoke(ProcessMessage);
                    }

                    break;

                 case "caption_send":

                    // A caption request becomes a CAPTION command. Mode is the upper-cased
                    // sendType, default SEND, and Target defaults to ALL.
                    JsonConverter CaptionMessage = new JsonConverter();
                    CaptionMessage.Item["Method"] = "CAPTION";
                    string sType = (Command.ContainsKey("sendType")) ?(string)Command["sendType"]  : "SEND";
                    CaptionMessage.Item["Mode"] = sType.ToUpper();

                    CaptionMessage.Item["DataRoute"] = "OUTER";
                    CaptionMessage.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                    CaptionMessage.Item["Target"] = (Command.ContainsKey("targetUser"))? (string)Command["targetUser"] : "ALL";
                    CaptionMessage.Item["AuthorID"] = uniquedIdentifier;
                    CaptionMessage.Item["SenderID"] = sendingID;
                    CaptionMessage.Item["ChainNG"] = "YES";
                    MainCommand_Invoke(CaptionMessage);
                    break;

            }
        }

        /// <summary>
        /// メッセージ会話の終了
        /// </summary>
        public void UDTalk_ExitRoom()
        {
            if (MainWindow == null) return;
            if (MainWindow.MyInputID != "")
            {

                InputWindow.Invoke(new Action(() =>
                {
                    EventArgs arg = EventArgs.Empty;
                    InputWindow.mnu_Edit_Handler(InputWindow.mnu_Edit_Cancel, arg);
                }));

            }
            StatusChange("通信切断", "",null,true);

            MainWindow.cls_Function.LogRecoder("UDtalk.RoomJoin", "DEBUG", "切断", "通信切断リクエスト開始", null);

            Machan_Comm_Logout();
        }

        /// <summary>
        /// UDtalk形式のメッセージを受付
        /// </summary>
        private void UDTalk_StartSharing(bool result)
        {
            if (result)
            {
                string _chStatus = "接続";
                if (_lastConnectionInfo != null)
                {
                    // JSON flags arrive as either bool or Int64. readOnly counts only when it is
                    // true or 1. A value of any other type counts as not read-only.
                    if (
                        (_lastConnectionInfo.RawInfo["readOnly"].GetType().ToString() == "System.Boolean" && (bool)_lastConnectionInfo.RawInfo["readOnly"]) ||
                        (_lastConnectionInfo.RawInfo["readOnly"].GetType().ToString() == "System.Int64" && (long)_lastConnectionInfo.RawInfo["readOnly"] == 1))
                    {
                        // Read-only with editable false or 0 means view-only: input is disabled.
                        // Read-only but editable clears and re-enables the input box for editing.
                        if ((_lastConnectionInfo.RawInfo["editable"].GetType().ToString() == "System.Boolean" && !(bool)_lastConnectionInfo.RawInfo["editable"]) ||
                            (_lastConnectionInfo.RawInfo["editable"].GetType().ToString() == "System.Int64" && (long)_lastConnectionInfo.RawInfo["editable"] == 0))
                        {

                            this.MainWindow.ViewOnlyMode = true;
                            _chStatus = "接続（閲覧)";
                            InputWindow.Invoke(new Action(() =>
                            {
                                this.InputWindow.DiseableInputEdit(-1);
                            }));

                        }
                        else
                        {
                            _chStatus = "接続(編集)";
                            InputWindow.Invoke(new Action(() =>
                            {
                                this.MainWindow.MyInputID = "";
                                this.InputWindow.InputText.Text = "";
                                this.InputWindow.EnableInputEdit(false, false, false);
                            }));
                        }
                    }
                    else
                    {
                        _chStatus = "接続(入力)";
                        InputWindow.Invoke(new Action(() =>
                        {
                            this.MainWindow.MyInputID = "";
                            this.InputWindow.InputText.Text = "";
                            this.InputWindow.EnableInputEdit(false, false, false);
                        }));
                    }

                    // Saving is forbidden only when allowSave is false or 0 and debug mode is off.
                    // A notice is then written to the message window as a MSG command.
                    if ((_lastConnectionInfo.RawInfo["allowSave"].GetType().ToString() == "System.Boolean" && !(bool)_lastConnectionInfo.RawInfo["allowSave"] && (!MainWindow.DebugMode)) ||
                        (_lastConnectionInfo.RawInfo["allowSave"].GetType().ToString() == "System.Int64" && (long)_lastConnectionInfo.RawInfo["allowSave"] == 0) && (!MainWindow.DebugMode))
                    {

                        this.AllowSave = false;
                        JsonConverter Msg = new JsonConverter();
                        Msg.Item["Method"] = "INPUT";
                        Msg.Item["Mode"] = "DATA";
                        Msg.Item["Action"] = "MSG";
                        Msg.Item["Target"] = "MSGWND";
                        Msg.Item["AuthorID"] = MainWindow.MyUserID;
                        Msg.Item["SenderID"] = MainWindow.MyUserID;
                        Msg.Item["ChainNG"] = "YES";
                        Msg.Item["MsgID"] = Guid.NewGuid().ToString();
                        Msg.Item["MsgTxt"] = "■このトークルームのデータ保存は禁止されており、保存できない設定に変更されました。";
                        MainCommand_Invoke(Msg);
                    }
                    else
                    {
                        this.AllowSave = true;
                    }
                }

                // Uses the default EnablePopup true, so the success is also shown as a balloon.
                StatusChange("QR接続をスタートしました", _chStatus);

              
            }

            else
            {

                StatusChange("QR接続NG。トーク公開が終了しています","×公開終了");
                Machan_Comm_Logout();

            }



        }

        /// <summary>
        /// 公開URLトーク解除
        /// </summary>
        private void UDtalk_CloseSharing()
        {
            StatusChange("QR接続が切断されました。", "");
            Machan_Comm_Logout();
        }

        /// <summary>
        /// UDtalk形式メッセージを送信して強制切断が発生しました
        /// </summary>
        private void UDTalk_OperatorClosed(RoomTalkOperator client)
        {
            StatusChange("通信が切断されました。","");
            Machan_Comm_Logout();
        }

        /// <summary>
        /// 発言が削除されました。
        /// </summary>
        private void UDTalk_UtteranceRemove(RoomTalkOperator client, UtteranceContainer utteranceContainer)
        {
            bool PlaybackMode = roomTalkOperator.PlaybackMode;
            JsonConverter UtteranceDeleteMessage = new JsonConverter();
            // A container with IsImage equal to 0 is reported as a HANDWRITE deletion. Any other
            // value is reported as an INPUT deletion.
            if (utteranceContainer.IsImage == 0)
                UtteranceDeleteMessage.Item["Method"] = "HANDWRITE";
            else
                UtteranceDeleteMessage.Item["Method"] = "INPUT";

            UtteranceDeleteMessage.Item["Mode"] = "DATA";
            UtteranceDeleteMessage.Item["AuthorID"] = utteranceContainer.uniqueIdentifier;
            UtteranceDeleteMessage.Item["SenderID"] = utteranceContainer.uniqueIdentifier;
            UtteranceDeleteMessage.Item["DataRoute"] = "OUTER";
            UtteranceDeleteMessage.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
            UtteranceDeleteMessage.Item["MsgID"] = utteranceContainer.utteranceIdentifier;
            UtteranceDeleteMessage.Item["DisableAPI"] = false;
            UtteranceDeleteMessage.Item["PlaybackData"] = PlaybackMode ? "TRUE" : "FALSE";
            UtteranceDeleteMessage.Item["ChainNG"] = "YES";
            UtteranceDeleteMessage.Item["Action"] = "DEL";
            MainCommand_Invoke(UtteranceDeleteMessage);
        }

        /// <summary>
        /// コレクションで会話会話一覧を取得する
        /// </summary>
        private void OnHostsInfoReceived(RoomTalkDetector op, Dictionary<string, List<Dictionary<string, object>>> receivedHostInfoDictionary)
        {
            var hasLastConnection = false;

            lock (_connectionInfoList)
            {
                _connectionInfoList.Clear();
            }



            lock (_connectionInfoList)
            {

                if (receivedHostInfoDictionary != null)
                {
                    foreach (var hostInfoKeyValue in receivedHostInfoDictionary)
                    {
                        foreach (var hostInfo in hostInfoKeyValue.Value)
                        {
                            var newConnectionInfo = new ConnectionInfo
                            {
                                DisplayName = hostInfo["name"] + "\n" + hostInfo["addressString"],
                                RawInfo = hostInfo,
                                Name = (string)hostInfo["name"],
                                Status = ""
                            };
                            if (_lastConnectionInfo != null)
                            {
                                // Keys are compared as the address string concatenated with the
                                // port, for example "hostA" and 80 give "hostA80".
                                if (((string)_lastConnectionInfo.RawInfo["addressString"]) + _lastConnectionInfo.RawInfo["portNo"] == ((string)newConnectionInfo.RawInfo["addressString"]) + newConnectionInfo.RawInfo["portNo"])
                                {
                                    newConnectionInfo.Status = _lastConnectionInfo.Status;
                                    _lastConnectionInfo = newConnectionInfo;
                                    hasLastConnection = true;
                                }
                                else
                                {
                                    newConnectionInfo.Status = "";
                                }
                            }
                            else
                            {
                                newConnectionInfo.Status = "";
                            }
                            _connectionInfoList.Add(newConnectionInfo);
                        }
                    }
                }
            }


            //ステータス変更
            StatusChange("接続先リストが更新されました",null,null,true);



            // 現在でない場合に、現在の入室状態なら状態を切断する
            if (!hasLastConnection && _lastConnectionInfo != null && !_connectionInfoList.Contains(_lastConnectionInfo) && !_talkSharingInfoList.Contains(_lastConnectionInfo))
            {
                StatusChange("切断されました",null,null,true);
                _lastConnectionInfo = null;
                // Logout is marshalled to the main window because this handler runs on the
                // detector's thread.
                MainWindow.Invoke(new Action(() =>
                {
                    this.Machan_Comm_Logout();
                }));
            }
        }

        /// <summary>
        /// Records a successful lock in LockedList, then always reports LOCK ON with Result YES or
        /// NO. The report is a HANDWRITE command when the utterance is the picture being drawn,
        /// otherwise an INPUT command.
        /// </summary>
        private void UDTalk_UtteranceLocked(RoomTalkOperator op, string uniquedIdentifier, string utteranceIdentifier, bool result,
            string Playback)
        {
            if (result)
            {
                this.LockedList[utteranceIdentifier] = uniquedIdentifier;
            }

            JsonConverter LockMessage = new JsonConverter();
            if (MainWindow.DrawPictID == utteranceIdentifier)
                LockMessage.Item["Method"] = "HANDWRITE";
            else
                LockMessage.Item["Method"] = "INPUT";
            LockMessage.Item["Mode"] = "LOCK";
            LockMessage.Item["Action"] = "ON";
            LockMessage.Item["AuthorID"] = "";
            LockMessage.Item["SenderID"] = uniquedIdentifier;
            LockMessage.Item["MsgID"] = utteranceIdentifier;
            LockMessage.Item["CR"] = "RETURN";
            LockMessage.Item["MsgTxt"] = "";
            LockMessage.Item["PlaybackFlag"] = Playback;
            LockMessage.Item["DataRoute"] = "OUTER";
            LockMessage.Item["ChainNG"] = "YES";
            LockMessage.Item["Result"] = (result) ? "YES" : "NO";
            LockMessage.Item["Token"] = "YES";
            MainCommand_Invoke(LockMessage);
        }

        /// <summary>
        /// Unlockされました
        /// </summary>
        private void UDTalk_UtteranceUnlocked(RoomTalkOperator op, string uniquedIdentifier, string utteranceIdentifier, bool result)
        {
            if (result && (this.LockedList.ContainsKey(utteranceIdentifier)))
            {
                this.LockedList.Remove(utteranceIdentifier);
            }



            JsonConverter UnlockMessage = new JsonConverter();
            if (MainWindow.DrawPictID == utteranceIdentifier)
                UnlockMessage.Item["Method"] = "HANDWRITE";
            else
                UnlockMessage.Item["Method"] = "INPUT";
            UnlockMessage.Item["Mode"] = "LOCK";
            UnlockMessage.Item["Action"] = "OFF";
            UnlockMessage.Item["AuthorID"] = "";
            UnlockMessage.Item["SenderID"] = uniquedIdentifier;
            UnlockMessage.Item["MsgID"] = utteranceIdentifier;
            UnlockMessage.Item["CR"] = "RETURN";
            UnlockMessage.Item["DataRoute"] = "OUTER";
            UnlockMessage.Item["MsgTxt"] = "";
            UnlockMessage.Item["Result"] = (result) ? "YES" : "NO";
            UnlockMessage.Item["ChainNG"] = "YES";
            MainCommand_Invoke(UnlockMessage);

        }

        /// <summary>
        /// 入力状態
        /// </summary>
        private bool UDTalk_IsUtteranceLock(string uniquedIdentifier, string utteranceIdentifier)
        {
            if (this.LockedList.ContainsKey(utteranceIdentifier))
            {
                if (uniquedIdentifier == "") return true;
                if (LockedList[utteranceIdentifier] == uniquedIdentifier)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 設定情報に更新かける
        /// </summary>
        public void SettingUpdate(bool Send)
        {
            if (this.roomTalkOperator != null)
            {
                this.roomTalkOperator.uniqueIdentifier = MainWindow.MyUserID;
                this.roomTalkOperator.uniqueIdentifier = MainWindow.MyUserID;
                this.roomTalkOperator.Name = ConfigWindow.AuthorName.Text;
                UDTalk.RoomTalkOperator.balloonColor = UDTalk_NetworkLibrary.UDTalk_NetworkLib.Color_Draw2Media(ConfigWindow.ColorPanel.BackColor);
                UDTalk.RoomTalkOperator.appName = "Machan";
                UDTalk.RoomTalkOperator.numberTag = "U";
                if (Send)
                    this.roomTalkOperator.SendConnecting();
            }
        }

        /// <summary>
        /// 部屋に入る
        /// </summary>
        public void GoJoinRoom(ConnectionInfo tConnectionInfo)
        {

            if (MainWindow == null) return;

            try
            {
                //一度切断
                Machan_Comm_Logout();
            }
            catch (Exception ex)
            {
                StatusChange("切断に失敗：" + ex.Message,"",null,true);
                MainWindow.cls_Function.LogRecoder("UDtalk.GoJoinRoom", "DEBUG", "接続エラー>切断に失敗:" + ex.Message, ex.StackTrace, null);
                //失敗しても止めない
                Machan_Comm_Logout();
            }

            MainWindow.EditNotAllowCh = false;
            MainWindow.ViewOnlyMode = false;

            roomTalkOperator = new UDTalk.RoomTalkOperator();
            this.SettingUpdate(false);
            UDTalk.RoomTalkOperator.numberTag = "M";
            UDTalk.RoomTalkOperator.appName = "Machan";
            UDTalk.RoomTalkOperator.ImageCachePath = MainWindow.PictTemplate_Path;
            this.AllowSave = true;

            // Fresh collections, so nothing from the previous session leaks into the new operator.
            roomTalkOperator.UtteranceContainerList = new ObservableCollection<UtteranceContainer>();
            roomTalkOperator.HostInfoList = new ObservableCollection<HostInfo>();
            roomTalkOperator.UtteranceIdentifierList = new ObservableCollection<string>();
            roomTalkOperator.UtteranceContainerDictionary = new Dictionary<string, UtteranceContainer>();

            roomTalkOperator.UtteranceLocked += UDTalk_UtteranceLocked;
            roomTalkOperator.UtteranceUnlocked += UDTalk_UtteranceUnlocked;
            roomTalkOperator.UtteranceMessage += UDTalk_UtteranceMessage;
            roomTalkOperator.UtteranceRemoved += UDTalk_UtteranceRemove;

            // Hooked here and unhooked in Machan_Comm_Logout before Close.
            roomTalkOperator.OperatorClosed += UDTalk_OperatorClosed;
            // Set before connecting so that every StatusChange during the join updates this
            // entry's row.
            this._lastConnectionInfo = tConnectionInfo;

            if (tConnectionInfo.RawInfo.ContainsKey("URL"))
            {//URLリストの場合は、再接続シーケンス



                StatusChange("QR接続をしています・・・ : " + tConnectionInfo.Name,"接続(応答待ち)");
                try
                {
                    roomTalkOperator.StartSharing(tConnectionInfo.RawInfo, new RoomTalkOperator.StartSharingDelegate(UDTalk_StartSharing), new RoomTalkOperator.StopSharingDelegate(UDtalk_CloseSharing));

                    // The QR window shows the joined URL. The update is marshalled only when
                    // called off the window's thread.
                    if (QRcode.Created)
                    {
                        if (QRcode.InvokeRequired)
                        {
                            QRcode.Invoke(new Action(() =>
                            {
                                QRcode.SetURL((string)tConnectionInfo.RawInfo["URL"]);
                            }));
                        }
                        else
                        {
                            QRcode.SetURL((string)tConnectionInfo.RawInfo["URL"]);
                        }
                    }
                }
                catch (Exception ex)
                {

                    StatusChange("接続に失敗：" + ex.Message,"",null,true);
                    MainWindow.cls_Function.LogRecoder("UDtalk.GoJoinRoom", "DEBUG", "接続エラー", "接続に失敗：" + ex.Message, null);

                    Machan_Comm_Logout();
                }

            }
            else
            {
                MainWindow.cls_Function.LogRecoder("UDtalk.GoJoinRoom", "DEBUG", "接続してます =" + (string)tConnectionInfo.RawInfo["addressString"] + ":" + (string)tConnectionInfo.RawInfo["portNo"], "", null);
                //通常の再接続シーケンス
                StatusChange("直接接続をしています・・・ :" + tConnectionInfo.Name,"接続準備");
                try
                {
                    if (tConnectionInfo.RawInfo.ContainsKey("allowSave"))
                    {
                        if ((tConnectionInfo.RawInfo["allowSave"].GetType().ToString() == "System.Boolean" && !(bool)tConnectionInfo.RawInfo["allowSave"] && (!MainWindow.DebugMode)) ||
                           (tConnectionInfo.RawInfo["allowSave"].GetType().ToString() == "System.Int64" && (long)tConnectionInfo.RawInfo["allowSave"] == 0) && (!MainWindow.DebugMode))
                        {

                            this.AllowSave = false;
                            JsonConverter Msg = new JsonConverter();
                            Msg.Item["Method"] = "INPUT";
                            Msg.Item["Mode"] = "DATA";
                            Msg.Item["Action"] = "MSG";
                            Msg.Item["DataRoute"] = "OUTER";
                            Msg.Item["Target"] = "MSGWND";
                            Msg.Item["AuthorID"] = MainWindow.MyUserID;
                            Msg.Item["SenderID"] = MainWindow.MyUserID;
                            Msg.Item["ChainNG"] = "YES";
                            Msg.Item["MsgID"] = Guid.NewGuid().ToString();
                            Msg.Item["MsgTxt"] = "■このトークルームのデータ保存は禁止されており、保存できない設定に変更されました。";
                            MainCommand_Invoke(Msg);
                        }
                    }

                    int portNo;
                    // portNo must be a string here. A value that does not parse leaves the port at
                    // 0.
                    int.TryParse((string)tConnectionInfo.RawInfo["portNo"], out portNo);
                    StatusChange("返答をまっています。:" + tConnectionInfo.Name, "接続(応答待ち)");
                    // A false result means the peer did not accept. Only the status is set, and
                    // the operator stays assigned.
                    if (!roomTalkOperator.ConnectWithName((string)tConnectionInfo.RawInfo["addressString"], portNo, tConnectionInfo.Name))
                    {
                        StatusChange("接続要請に相手が応じませんでした:" + tConnectionInfo.Name,"");
                    }
                }
                catch (Exception ex)
                {
                    StatusChange("接続に失敗：" + ex.Message,"",null,true);
                    MainWindow.cls_Function.LogRecoder("UDtalk.GoJoinRoom", "DEBUG", "接続エラー", ex.Message + ex.StackTrace, ex);
                    Machan_Comm_Logout();
                }
            }
        }

        /// <summary>
        /// Removes a sharing entry only when its Status is "", so a room being joined or connected
        /// is never dropped by the talk-id check.
        /// </summary>
        public void DelList(ConnectionInfo tConnectionInfo)
        {

            if (_talkSharingInfoList.Contains(tConnectionInfo))
            {
                if (tConnectionInfo.Status == "")
                {
                    lock (_talkSharingInfoList)
                    {
                        _talkSharingInfoList.Remove(tConnectionInfo);
                    }
                    StatusChange("リストを更新しました", "");

                }
            }
        }

        /// <summary>
        /// ステータスの公開と通知
        /// </summary>
        private async void StatusChange(string Stat, string chStatus, ConnectionInfo ConnectionInfo = null, bool EnablePopup = true)
        {
            try
            {
                ConnectionInfo tar = (ConnectionInfo == null) ? this._lastConnectionInfo : ConnectionInfo;
                
                if (tar != null)
                {
                    if (chStatus != null)
                    {
                        lock (_connectionInfoList)
                        {
                            if (_connectionInfoList.Contains(tar))
                            {
                                _connectionInfoList.Remove(tar);
                                tar.Status = chStatus;
                                _connectionInfoList.Add(tar);
                            }
                        }
                        lock (_talkSharingInfoList)
                        {

                            if (_talkSharingInfoList.Contains(tar))
                            {
                                _talkSharingInfoList.Remove(tar);
                                tar.Status = chStatus;
                                _talkSharingInfoList.Add(tar);
                            }

                        }
                    }
                }

                //メインルーチンを持つバックグラウンドで処理する

                await Task.Run(() =>
                    {


                        //UDtalkモードで動作中フラグの表記（接続動作テストの表示のため）
                        bool isUdtalk = MainWindow.mnu_UDtalk.Checked;
                        if (ConfigWindow.IsHandleCreated)
                        {
                            ConfigWindow.Invoke((System.Windows.Forms.MethodInvoker)(() =>
                            {
                                ConfigWindow.CommStatus.Text = Stat;
                                if (isUdtalk)
                                {
                                    ConfigWindow.RoomListUpdate(this._connectionInfoList, this._talkSharingInfoList);
                                }
                                else
                                {
                                    ConfigWindow.RoomListUpdate(this._connectionInfoList, null);
                                }
                            }));
                        }


                        // Popups are skipped during program shutdown. A balloon is shown only for
                        // texts containing 接続, and only when popups are enabled.
                        if (EnablePopup && (!MainWindow.ProgramTerminateRequest))
                        {
                            if (MainWindow != null)
                            {
                                MainWindow.Invoke((System.Windows.Forms.MethodInvoker)(() =>
                                {


                                    if (Stat.IndexOf("接続") >= 0)
                                    {

                                        if (MainWindow.mnu_DisabledPopup.Checked == false)
                                        {

                                            MainWindow.notifyIcon1.Visible = true;
                                            MainWindow.notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
                                            MainWindow.notifyIcon1.BalloonTipTitle = "接続状態";
                                            MainWindow.notifyIcon1.BalloonTipText = Stat;
                                            MainWindow.notifyIcon1.ShowBalloonTip(400);
                                        }
                                    }

                                    MainWindow.CommStatus.Text = Stat;

                                }));
                            }
                        }
                    }).ConfigureAwait(false);

                }
            catch
            {

            }

        }
        /// <summary>
        /// メインのコマンドを処理するように要請する
        /// </summary>
        private void MainCommand_Invoke(JsonConverter Command)
        {
            MainWindow.CommandRequest(Command, 1);
        }
        #endregion

    }
}
