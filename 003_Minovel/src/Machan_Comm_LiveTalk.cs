/*
 * Connects the program's JSON command stream to a UDP multicast group. Machan_Comm_Start joins a
 * group address built from two configuration lists and sends a Login packet. MCast_Recv parses
 * each incoming packet, registers unknown senders as authors and turns their messages into
 * INPUT/DATA commands. Machan_Comm_Recv works the other way: it turns local INPUT/HANDWRITE
 * commands into Input, Edit or Delete packets and sends them back into the main window marked
 * OUTER. Lock notices are not run at once: they wait in LockQueue until Lock_Tick drains it 50 ms
 * after the last one. Every command reaches MainWindow.CommandRequest on the window's thread
 * through MainCommand_Invoke.
 */
using TelvaNia;
using static TelvaNia.Minovel_Components;
using TelvaNia.Net;
using System.ServiceModel;

namespace Minovel
{
    /// <summary>
    /// LiveTalkシステムとの通信ロジック
    /// </summary>
    class Machan_Comm_LiveTalk
    {
        #region 変数
        /// <summary>
        /// Set by Machan_Comm_Start and replaced on every restart; it stays null until the first
        /// start, and Machan_Comm_Recv uses it without a null check, so a DATA, CANCEL or DEL
        /// command needs a started link first.
        /// </summary>
        public MultiCastService CommMCast = null;

        /// <summary>
        /// 親画面へのポインタ
        /// </summary>
        private Machan_MainWindow MainWindow = null;

        /// <summary>
        /// 設定用画面へのポインタ
        /// </summary>
        private Machan_Config_Wnd ConfigWindow = null;

        /// <summary>
        /// 入力窓へのポインタ
        /// </summary>
        private Machan_InputWnd InputWindow = null;

        /// <summary>
        /// 通信相手リスト窓へのポインタ
        /// </summary>
        private Machan_PartnerWnd PartnerWnd = null;

        /// <summary>
        /// データ配列操作用のクラス
        /// </summary>
        public DataProcedure cls_DS = new DataProcedure();

        /// <summary>
        /// Lock通知のキュー
        /// </summary>
        private System.Collections.Generic.Queue<JsonConverter> LockQueue = new System.Collections.Generic.Queue<JsonConverter>();

        /// <summary>
        /// ロック処理の遅延用タイマ
        /// </summary>
        private UiTimer _lockTimer = new UiTimer();

        /// <summary>
        /// 端末のログイン時間
        /// </summary>
        private uint LoginTime = (uint)((System.DateTime.UtcNow.Ticks - System.DateTime.Parse("1970-01-01 00:00:00").Ticks)/ 10000000);
        #endregion

        #region 初期化処理
        /// <summary>
        /// Only stores the window references; no socket is opened until Machan_Comm_Start is
        /// called.
        /// </summary>
        public Machan_Comm_LiveTalk(Machan_MainWindow tMainWindow ,Machan_Config_Wnd tConfig, Machan_InputWnd tInput, Machan_PartnerWnd Partner)
        {
            // The lock notice timer keeps one Tick handler; each notice only restarts it.
            _lockTimer.Tick += Lock_Tick;
            MainWindow = tMainWindow;
            ConfigWindow = tConfig;
            InputWindow = tInput;
            PartnerWnd = Partner;
        }
        #endregion

        #region 外部アクセス用処理
        /// <summary>
        /// メニューからの開始命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnu_Machan2014_Comm_Start_Click(object sender, System.EventArgs e)
        {
            // Machan_Comm_Start also calls Machan_Comm_Stop itself, so a restart from the menu
            // posts the DISCONNECT command twice before it rejoins.
            Machan_Comm_Stop();
            Machan_Comm_Start();
        }

        /// <summary>
        /// メニューからの終了命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnu_Machan2014_Comm_End_Click(object sender, System.EventArgs e)
        {
            // Stops the multicast link and posts a DISCONNECT registration for this terminal.
            Machan_Comm_Stop();
        }

        /// <summary>
        /// 通信開始処理
        /// </summary>
        public void Machan_Comm_Start()
        {
            // Closes any earlier link first, so a restart never leaves two services delivering
            // packets into MCast_Recv.
            Machan_Comm_Stop();

            CommMCast = new MultiCastService();

            CommMCast.LocalAddr = ConfigWindow.SendOwnerIP;
            CommMCast.TransAddr = "239.0." + (ConfigWindow.LiveTalkGrp1.SelectedIndex + 1) + "." + (ConfigWindow.LiveTalkGrp2.SelectedIndex +1);
            CommMCast.Port = 10240;
            // The handler is attached before Start, so packets that arrive once the service runs
            // are already routed to MCast_Recv.
            CommMCast.Receive += new MultiCastService.GetCommandHandler(MCast_Recv);
            CommMCast.Start();

            //Memberコマンドの送信
            var memberCommand = new JsonConverter();
            // The GUID is this terminal's MyUserID; MCast_Recv compares incoming Member GUIDs with
            // it to skip this terminal's own packets.
            memberCommand.Item["GUID"] = MainWindow.MyUserID;
            memberCommand.Item["hideInputProgress"] = false;
            memberCommand.Item["loginID"] = -1L;
            // LoginTime is whole seconds since 1970, computed once when the object is built, so
            // every restart sends the same value.
            memberCommand.Item["loginTime"] = "/Date(" + LoginTime + ")/";
            memberCommand.Item["name"] = ConfigWindow.AuthorName.Text;
            memberCommand.Item["Status"] = 0L;

            //Loginコマンドの送信
            var loginCommand = new JsonConverter();
            loginCommand.Item["CallMember"] = null;
            // The member record is nested as serialized JSON text here, but as an object in the
            // Input packets; MCast_Recv accepts both forms.
            loginCommand.Item["Member"] = memberCommand.Text;
            loginCommand.Item["Message"] = null;
            loginCommand.Item["MessageStatus"] = 0L;
            loginCommand.Item["Oper"] = "Login";
            loginCommand.Item["Status"] = null;
            // Only the Login packet is transmitted, and it carries the member record inside it;
            // its Message is null, so receivers only register the sender.
            CommMCast.Transmit(loginCommand.Text);
        }

        /// <summary>
        /// 通信停止処理
        /// </summary>
        public void Machan_Comm_Stop()
        {
            // The null check lets Stop run before any Start, for example from Machan_Comm_Start on
            // its first call.
            if (CommMCast != null)
            {
                CommMCast.Stop();
            }

            // The DISCONNECT command is posted even when no link was ever started.
            var cmd = new JsonConverter();
            cmd.Item["Method"] = "REGIST";
            cmd.Item["Target"] = "USER";
            cmd.Item["Mode"] = "DISCONNECT";
            cmd.Item["AuthorID"] = MainWindow.MyUserID;
            cmd.Item["SenderID"] = MainWindow.MyUserID;
            cmd.Item["ChainNG"] = "YES";
            // Mode 2 is passed straight to CommandRequest here, while commands coming from the
            // network and from lock handling go through MainCommand_Invoke with mode 1.
            MainWindow.CommandRequest(cmd, 2);
        }

        /// <summary>
        /// LiveTalkからの受信処理
        /// </summary>
        /// <param name="Command"></param>
        public void Machan_Comm_Recv(JsonConverter Command)
        {
            // Only INPUT and HANDWRITE commands are acted on; every other Method falls through
            // with no effect.
            var method = (string)Command.Item["Method"];

            if (method == "INPUT" || method == "HANDWRITE")
            {
                //編集ロック要求
                if ((string)Command.Item["Mode"] == "LOCK")
                {
                    // A local LOCK request is copied into a fresh OUTER command that keeps its
                    // Action, IDs, MsgID and CR, with an empty text and YES result flags.
                    var lockONMsg = new JsonConverter();
                    lockONMsg.Item["Method"] = "INPUT";
                    lockONMsg.Item["Mode"] = "LOCK";
                    lockONMsg.Item["Action"] = Command.Item["Action"];
                    lockONMsg.Item["AuthorID"] = Command.Item["AuthorID"];
                    lockONMsg.Item["SenderID"] = Command.Item["SenderID"];
                    lockONMsg.Item["MsgID"] = Command.Item["MsgID"];
                    lockONMsg.Item["CR"] = Command.Item["CR"];
                    lockONMsg.Item["MsgTxt"] = "";
                    // Ticks are 10,000,000 per second, so dividing by 10000000.0 gives seconds
                    // since 1970 with a fractional part; 15,000,000 ticks, for example, becomes
                    // 1.5.
                    lockONMsg.Item["TimeStamp"] = (System.DateTime.UtcNow.Ticks - new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                    lockONMsg.Item["DataRoute"] = "OUTER";
                    lockONMsg.Item["ChainNG"] = "YES";
                    lockONMsg.Item["Result"] = "YES";
                    lockONMsg.Item["Token"] = "YES";

                    // The queue is guarded because Lock_Tick drains it; enqueuing here and
                    // draining there must not overlap.
                    lock (LockQueue)
                    {
                        LockQueue.Enqueue(lockONMsg);
                    }

                    // Stop and Start restart the 50 ms countdown, so a burst of notices closer
                    // than 50 ms apart is flushed together in a single tick.
                    _lockTimer.Stop();
                    _lockTimer.Interval = new System.TimeSpan(0, 0, 0, 0, 50);
                    _lockTimer.Start();
                }

                //FIX→START(編集開始)要求が来たらロックをかけてやる
                if((string)Command.Item["Mode"] == "FIX" && (string)Command.Item["Action"] == "START")
                {
                    // Looks the message up in MachanData by MsgID; if it is not found, no lock is
                    // queued for a FIX/START request.
                    ViewDataClass tClass = new ViewDataClass();
                    tClass = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, Command.Item["MsgID"].ToString());

                    if (tClass != null)
                    {
                        var lockONMsg = new JsonConverter();
                        lockONMsg.Item["Method"] = "INPUT";
                        lockONMsg.Item["Mode"] = "LOCK";
                        // Action is always ON here. AuthorID comes from the stored message rather
                        // than from the command, and SenderID is this terminal.
                        lockONMsg.Item["Action"] = "ON";
                        lockONMsg.Item["DataRoute"] = "OUTER";
                        lockONMsg.Item["AuthorID"] = tClass.AuthorID;
                        lockONMsg.Item["SenderID"] = MainWindow.MyUserID;
                        lockONMsg.Item["MsgID"] = Command.Item["MsgID"];
                        // CR is "RETURN" when the stored item has its carriage-return flag set,
                        // and empty otherwise.
                        lockONMsg.Item["CR"] = tClass.CarrigeReturn ? "RETURN" : "";
                        lockONMsg.Item["TimeStamp"] = (System.DateTime.UtcNow.Ticks - new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                        lockONMsg.Item["MsgTxt"] = "";
                        lockONMsg.Item["ChainNG"] = "YES";
                        lockONMsg.Item["Result"] = "YES";
                        lockONMsg.Item["Token"] = "YES";

                        lock (LockQueue)
                        {
                            LockQueue.Enqueue(lockONMsg);
                        }

                        _lockTimer.Stop();
                        _lockTimer.Interval = new System.TimeSpan(0, 0, 0, 0, 50);
                        _lockTimer.Start();
                    }
                }

                //データ追加要求
                if ((string)Command.Item["Mode"] == "DATA")
                {
                    // These four actions produce an outgoing Input or Edit packet. CANCEL and DEL
                    // are handled further down, FIN also releases the lock below, and any other
                    // action sends nothing.
                    if ((string)Command.Item["Action"] == "DIRECT" || (string)Command.Item["Action"] == "MONITOR" || (string)Command.Item["Action"] == "FIN" || (string)Command.Item["Action"] == "SET")
                    {
                        // Built as plain dictionaries and serialized with Newtonsoft.Json, so
                        // Member and Message are nested as JSON objects rather than as text.
                        var InputCommand = new System.Collections.Generic.Dictionary<string, object>();

                        var iLiveEditMember = new System.Collections.Generic.Dictionary<string, object>();
                        var iLiveEditMessage = new System.Collections.Generic.Dictionary<string, object>();

                        // The GUID is the command's SenderID, while the name is always the local
                        // author name from the configuration.
                        iLiveEditMember["GUID"] = Command.Item["SenderID"];
                        iLiveEditMember["hideInputProgress"] = false;
                        iLiveEditMember["loginID"] = 0L;
                        iLiveEditMember["loginTime"] = "/Date(" + LoginTime + ")/";
                        iLiveEditMember["name"] = ConfigWindow.AuthorName.Text;
                        iLiveEditMember["Status"] = 0L;

                        iLiveEditMessage["DType"] = 0L;
                        iLiveEditMessage["Lang"] = "ja";
                        iLiveEditMessage["Method"] = 2L;
                        iLiveEditMessage["StampID"] = -1L;
                        iLiveEditMessage["TargetID"] = Command.Item["MsgID"];
                        iLiveEditMessage["Text"] = Command.Item["MsgTxt"];
                        iLiveEditMessage["Status"] = 0L;

                        InputCommand["CallMember"] = null;
                        InputCommand["Member"] = iLiveEditMember;
                        InputCommand["Message"] = iLiveEditMessage;

                        // MessageStatus 2 marks final text (FIN, DIRECT) and 1 marks text still in
                        // progress (MONITOR, SET); on receipt MCast_Recv maps 2 back to FIN and
                        // any other status to SET.
                        if ((string)Command.Item["Action"] == "FIN" || (string)Command.Item["Action"] == "DIRECT")
                        {
                            InputCommand["MessageStatus"] = 2L;
                        }
                        else
                        {
                            InputCommand["MessageStatus"] = 1L;
                        }

                        // Oper becomes "Edit" only when AlreadyFinalized is present and true; a
                        // missing key or false gives "Input".
                        if (!Command.ContainsKey("AlreadyFinalized") || !(bool)Command.Item["AlreadyFinalized"])
                        {
                            InputCommand["Oper"] = "Input";
                        }
                        else
                        {
                            InputCommand["Oper"] = "Edit";
                        }

                        InputCommand["Status"] = null;

                        // Needs a started link, because CommMCast is used without a null check.
                        CommMCast.Transmit(Newtonsoft.Json.JsonConvert.SerializeObject(InputCommand));

                        //入力窓にデータ入力を反映させる
                        Command.Item["DataRoute"] = "OUTER";
                        // The caller's own command object is changed in place and then sent back
                        // through MainCommand_Invoke marked as an outside-route, non-chained
                        // command.
                        Command.Item["ChainNG"] = "YES";
                        MainCommand_Invoke(Command);

                    }

                    //確定処理
                    if ((string)Command.Item["Action"] == "FIN")
                    {
                        ViewDataClass tClass = new ViewDataClass();
                        // FIN ends editing, so the lock on that message is released after the text
                        // has been sent.
                        tClass = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, (string)Command.Item["MsgID"]);

                        // The lock is released unless UnlockRequest is present and false: a
                        // missing key or true queues an OFF notice, while false leaves the lock
                        // on.
                        if (Command.ContainsKey("UnlockRequest") == false || (bool)Command.Item["UnlockRequest"] == true)
                        {
                            if (tClass != null)
                            {
                                var lockONMsg = new JsonConverter();
                                lockONMsg.Item["Method"] = "INPUT";
                                lockONMsg.Item["Mode"] = "LOCK";
                                // OFF goes through the same 50 ms queue as ON, so a release that
                                // follows a lock inside one burst is applied after it, in queue
                                // order.
                                lockONMsg.Item["Action"] = "OFF";
                                lockONMsg.Item["AuthorID"] = tClass.AuthorID;
                                lockONMsg.Item["SenderID"] = MainWindow.MyUserID;
                                lockONMsg.Item["MsgID"] = Command.Item["MsgID"];
                                lockONMsg.Item["CR"] = tClass.CarrigeReturn ? "RETURN" : "";
                                lockONMsg.Item["TimeStamp"] = (System.DateTime.UtcNow.Ticks - new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                                lockONMsg.Item["MsgTxt"] = "";
                                lockONMsg.Item["ChainNG"] = "YES";
                                lockONMsg.Item["Token"] = "YES";
                                lockONMsg.Item["Result"] = "YES";
                                lockONMsg.Item["DataRoute"] = "OUTER";

                                lock (LockQueue)
                                {
                                    LockQueue.Enqueue(lockONMsg);
                                }

                                _lockTimer.Stop();
                                _lockTimer.Interval = new System.TimeSpan(0, 0, 0, 0, 50);
                                _lockTimer.Start();
                            }
                        }
                    }

                    
                    //取消え処理
                    if ((string)Command.Item["Action"] == "CANCEL" || (string)Command.Item["Action"] == "DEL")
                    {
                        // CANCEL and DEL both become a Delete packet with MessageStatus 2;
                        // MCast_Recv maps Oper "Delete" back to DEL.
                        var InputCommand = new System.Collections.Generic.Dictionary<string, object>();

                        var iLiveEditMember = new System.Collections.Generic.Dictionary<string, object>();
                        var iLiveEditMessage = new System.Collections.Generic.Dictionary<string, object>();

                        iLiveEditMember["GUID"] = Command.Item["SenderID"];
                        iLiveEditMember["hideInputProgress"] = false;
                        iLiveEditMember["loginID"] = 0L;
                        iLiveEditMember["loginTime"] = "/Date(" + LoginTime + ")/";
                        iLiveEditMember["name"] = ConfigWindow.AuthorName.Text;
                        iLiveEditMember["Status"] = 0L;

                        iLiveEditMessage["DType"] = 0L;
                        iLiveEditMessage["Lang"] = "ja";
                        iLiveEditMessage["Method"] = 2L;
                        iLiveEditMessage["StampID"] = -1L;
                        iLiveEditMessage["TargetID"] = Command.Item["MsgID"];
                        iLiveEditMessage["Text"] = Command.Item["MsgTxt"];
                        iLiveEditMessage["Status"] = 0L;

                        InputCommand["CallMember"] = null;
                        InputCommand["Member"] = iLiveEditMember;
                        InputCommand["Message"] = iLiveEditMessage;
                        InputCommand["MessageStatus"] = 2L;
                        InputCommand["Oper"] = "Delete";
                        InputCommand["Status"] = null;

                        // Like the Input packet, this needs CommMCast to have been created by
                        // Machan_Comm_Start.
                        CommMCast.Transmit(Newtonsoft.Json.JsonConvert.SerializeObject(InputCommand));

                        //入力窓にデータ入力を反映させる
                        Command.Item["DataRoute"] = "OUTER";
                        Command.Item["ChainNG"] = "YES";
                        // The same command is also applied locally as an OUTER command, so the
                        // input window reflects the deletion.
                        MainCommand_Invoke(Command);
                    }
                }
            }
        }

        /// <summary>
        /// 停止処理
        /// </summary>
        public void Machan_Comm_Clear()
        {
            //特に何もしない
        }
        #endregion

        #region タイマー
        /// <summary>
        /// ロック処理の遅延実現用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Lock_Tick(object sender,System.EventArgs e)
        {
            // Stopping first makes the timer fire once per burst; the next lock notice starts it
            // again.
            _lockTimer.Stop();

            lock (LockQueue)
            {
                // Drains every queued notice, including any added while the timer was waiting, and
                // runs them in the order they arrived.
                while (LockQueue.Count > 0)
                {
                    MainCommand_Invoke(LockQueue.Dequeue());
                }
            }
        }
        #endregion

        #region LiveTalk通信処理
        /// <summary>
        /// 受信処理
        /// </summary>
        /// <param name="data_Conv"></param>
        private void MCast_Recv(System.Net.IPEndPoint groupEP, string data_Conv)
        {
            // Defaults stay empty when a part is missing: with no Member, authorID "" still
            // differs from MyUserID and the packet is processed; with no Message, msgID "" means
            // no input command is made.
            string authorID = "";
            string hostName = "";
            string msgTxt = "";
            string msgID = "";

            // The raw packet text is parsed by DivideTransact_Message into Command.Item.
            JsonConverter Command = new JsonConverter();
            Command.Text = data_Conv;
            Command.DivideTransact_Message();

            JsonConverter Member = new JsonConverter();
            if (Command.ContainsKey("Member"))
            {
                // Member can arrive as JSON text, as in Login packets, or as a nested object, as
                // in Input packets; both are turned into text and parsed again into Member.Item.
                if (Command.Item["Member"].GetType().FullName == "System.String")
                {
                    Member.Text = (string)Command.Item["Member"];
                }
                else
                {
                    Member.Text = ((Newtonsoft.Json.Linq.JObject)Command.Item["Member"]).ToString();
                }
                Member.DivideTransact_Message();
                authorID = (string)Member.Item["GUID"];
                hostName = (string)Member.Item["name"];
            }

            JsonConverter Message = new JsonConverter();
            // Login packets carry Message = null, so they skip this block and leave msgID empty.
            if (Command.ContainsKey("Message") && Command.Item["Message"] != null)
            {
                if (Command.Item["Message"].GetType().FullName == "System.String")
                {
                    Message.Text = Command.Item["Message"].ToString();
                }
                else
                {
                    Message.Text = ((Newtonsoft.Json.Linq.JObject)Command.Item["Message"]).ToString();
                }
                Message.DivideTransact_Message();

                msgID = (string)Message.Item["TargetID"];
                msgTxt = (string)Message.Item["Text"];
            }

            //自分が発生させたコマンドでなければ処理する
            if (authorID != MainWindow.MyUserID)
            {
                //相手側の端末情報がリストに登録されていなければリストに追加
                AuthorClass tClass = cls_DS.DataSearch_Author(MainWindow.MachanData, authorID);
                // Packets whose GUID equals MyUserID were skipped above. An unknown sender is
                // added once with its name and the source IP; later packets find it by ID.
                if (tClass == null)
                {
                    tClass = new AuthorClass();
                    tClass.Name = hostName;
                    // The IP is taken from the UDP source endpoint, not from the packet contents.
                    tClass.IP = groupEP.Address.ToString();
                    tClass.ID = authorID;
                    tClass.CommType = "udp";
                    tClass.Group = "";
                    tClass.ToolName = "jp.co.fujitsu.livetalk";
                    cls_DS.DataAdd(MainWindow.MachanData, tClass, PartnerWnd, MainWindow.MyUserID);
                }

                //データ入力要求
                if (msgID != "")
                {
                    // Only packets with a non-empty TargetID become INPUT/DATA commands.
                    var InputCommand = new JsonConverter();

                    InputCommand.Item["Method"] = "INPUT";
                    InputCommand.Item["Mode"] = "DATA";
                    // Oper "Delete" wins first, then MessageStatus 2 gives FIN, and anything else
                    // gives SET; for example, Oper "Input" with status 1 becomes SET.
                    if ((string)Command.Item["Oper"] == "Delete")
                    {
                        InputCommand.Item["Action"] = "DEL";
                    }
                    else if((long)Command.Item["MessageStatus"] == 2)
                    {
                        InputCommand.Item["Action"] = "FIN";
                    }else
                    {
                        InputCommand.Item["Action"] = "SET";
                    }
                    // Both IDs are the peer's ID, so the command is treated as authored and sent
                    // by that peer.
                    InputCommand.Item["AuthorID"] = tClass.ID;
                    InputCommand.Item["SenderID"] = tClass.ID;

                    InputCommand.Item["IP"] = groupEP.Address.ToString();
                    InputCommand.Item["MsgID"] = msgID;
                    InputCommand.Item["MsgTxt"] = msgTxt;
                    InputCommand.Item["TimeStamp"] = (System.DateTime.UtcNow.Ticks - new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                    // Incoming text always carries CR "RETURN" and ShowText "YES", whatever the
                    // sender's line state.
                    InputCommand.Item["CR"] = "RETURN";
                    InputCommand.Item["ShowText"] = "YES";
                    InputCommand.Item["ChainNG"] = "YES";
                    InputCommand.Item["DataRoute"] = "OUTER";

                    MainCommand_Invoke(InputCommand);
                }
            }
        }


        /// <summary>
        /// コマンドリストに入っているコマンドを実行させる
        /// 処理を入力窓のスレッドからにするためにInvokeさせる
        /// </summary>
        private void MainCommand_Invoke(JsonConverter Command)
        {
            //処理を入力窓のスレッドからにするためにInvokeさせる
            if (MainWindow.InvokeRequired)
            {
                // Invoke runs CommandRequest on the window's thread and makes the calling receive
                // or timer thread wait until it has finished.
                MainWindow.Invoke(new System.Windows.Forms.MethodInvoker(delegate
                {
                    MainWindow.CommandRequest(Command, 1);
                }));
            }
            else
            {
                MainWindow.CommandRequest(Command, 1);
            }
        }
        #endregion

        #region 入力転送処理
        /// <summary>
        /// 入力情報受け取り
        /// </summary>
        /// <param name="SendMsg"></param>
        [OperationContract(IsOneWay=true)]
        public void DataInComming(JsonConverter SendMsg)
        {
            // Marked as non-chained and passed on with mode 2; no multicast packet is sent from
            // here.
            SendMsg.Item["ChainNG"] = "YES";
            MainWindow.CommandRequest(SendMsg, 2);
        }
        #endregion
    }
}
