/*
 * Bridges the main window and other terminals speaking a comma-separated text protocol over UDP
 * broadcast on a fixed port. Outgoing INPUT commands are turned into datagrams whose first
 * character marks the kind of update, followed by the local screen name and the text. Incoming
 * datagrams are parsed back into INPUT or ALERT commands. Replies about locking are queued and
 * sent to the main window in one batch by a short timer. Every command reaches the main window
 * through MainCommand_Invoke, which moves the call onto the UI thread when needed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Threading;

namespace Minovel
{
    class Machan_Comm_Machan2
    {

        private Machan_MainWindow MainWindow;
        private Machan_Config_Wnd ConfigWindow;
        private Machan_InputWnd InputWindow;
        private Machan_PartnerWnd PartnerWnd;

        /// <summary>
        /// This is null before the first Start and after any Stop, and each Start creates a fresh
        /// instance so the receive handler is attached exactly once per instance.
        /// </summary>
        public TelvaNia.Net.UDPService CommUDP;
        /// <summary>
        /// Used to look up and register author records for incoming senders.
        /// </summary>
        public DataProcedure cls_DS = new DataProcedure();

        //排他
        UiTimer _lockTimer = new UiTimer();
        /// <summary>
        /// Lock replies built in Machan_Comm_Recv wait here until Lock_Tick drains them, and the
        /// queue itself is the monitor for every access.
        /// </summary>
        Queue<TelvaNia.JsonConverter> LockQueue = new Queue<TelvaNia.JsonConverter>();

        /// <summary>
        /// Maps a sender's IP text to the message ID of the line that sender is still typing, so
        /// successive partial updates edit one message.
        /// </summary>
        Dictionary<string, string> InputIDList = new Dictionary<string, string>();

        /// <summary>
        /// 他のMachan2端末と通信するための機能
        /// </summary>
        public Machan_Comm_Machan2(Machan_MainWindow tMainWindow, Machan_Config_Wnd tConfig,
            Machan_InputWnd tInput, Machan_PartnerWnd pPartner)
        {
            // The lock notice timer keeps one Tick handler; each notice only restarts it.
            _lockTimer.Tick += Lock_Tick;

            MainWindow = tMainWindow;
            ConfigWindow = tConfig;
            InputWindow = tInput;
            PartnerWnd = pPartner;

        }

        public void Machan_Comm_Start()
        {
            // Stopping first also sends a DISCONNECT registration to the main window, so a restart
            // reports a disconnect before reconnecting.
            if (CommUDP != null)
            {
                Machan_Comm_Stop();
            }
            CommUDP = new TelvaNia.Net.UDPService();
            if (ConfigWindow.SendOwnerIP != null)
            {
                CommUDP.Addr = ConfigWindow.SendOwnerIP;
                CommUDP.BroadcastAddr = ConfigWindow.SendOwnerBC;
                // The port is fixed here and not taken from the config window.
                CommUDP.Port = 6767;
                CommUDP.UseAllAddr = false;
                CommUDP.ReceiveByte += UDP_Recv;
                CommUDP.Encode = Encoding.GetEncoding(932);
            }

            CommUDP.Start();
        }

        public void Machan_Comm_Stop()
        {
            // If Start was never called (a line checked before its start), CommUDP is still null.
            CommUDP?.Stop();
            CommUDP = null;

            // The main window is told the local user has disconnected, and this happens even when
            // no service was running.
            TelvaNia.JsonConverter Command = new TelvaNia.JsonConverter();
            Command.Item["Method"] = "REGIST";
            Command.Item["Target"] = "USER";
            Command.Item["Mode"] = "DISCONNECT";
            Command.Item["AuthorID"] = MainWindow.MyUserID;
            Command.Item["SenderID"] = MainWindow.MyUserID;
            Command.Item["ChainNG"] = "YES";

            MainCommand_Invoke(Command);

        }

        public void Machan_Comm_Clear()
        {

        }

        public void Machan_Comm_Recv(TelvaNia.JsonConverter Command)
        {

            string Method = (string)Command.Item["Method"];

            switch (Method)
            {
                case "INPUT":

                    // Braille-mode commands take the else branch and are sent only with the A
                    // header.
                    if ((string)Command.Item["Mode"] != "BRAILLE")      //ここから
                    {
                        string TmpTxt = "";
                        string Header = "*";

                        /// Command.Machan2("PRESS", MyKeycode)の受理
                        if ((string)Command.Item["Action"] == "PRESS")
                        {
                            Header = "#";
                            // A key press is sent as # plus screen name plus key, with no comma,
                            // so a receiver splitting on commas sees no text part.
                            TmpTxt = (string)Command.Item["PressKey"];

                            // For example, with screen name abc and key x, the datagram text is
                            // #abcx.
                            string SendStr = string.Format("{0}{1}{2}",
                                Header, MainWindow.MyScreenName, TmpTxt);

                            CommUDP.Transmit(ConfigWindow.SendOwnerBC, (int)CommUDP.Port,
                               CommUDP.Encode.GetBytes(SendStr.ToString()), true, false);

                        }

                        /// Command.Machan2("SET", テキスト)の受理
                        if ((string)Command.Item["Action"] == "SET" || (string)Command.Item["Action"] == "DIRECT"
                            || (string)Command.Item["Action"] == "MONITOR")
                        {

                            Header = "P";
                            TmpTxt = (string)Command.Item["MsgTxt"];

                            // A SET update is sent twice, first with header P and then with header
                            // C, carrying the same text, so with name abc and text hi the peers
                            // get Pabc,hi and then Cabc,hi.
                            string SendStr = string.Format("{0}{1},{2}",
                                Header, MainWindow.MyScreenName, TmpTxt);
                            CommUDP.Transmit(ConfigWindow.SendOwnerBC, (int)CommUDP.Port,
                               CommUDP.Encode.GetBytes(SendStr.ToString()), true, false);


                            Header = "C";
                            TmpTxt = (string)Command.Item["MsgTxt"];
                            

                            string SendStr0 = string.Format("{0}{1},{2}",
                                Header, MainWindow.MyScreenName, TmpTxt);
                            CommUDP.Transmit(ConfigWindow.SendOwnerBC, (int)CommUDP.Port,
                               CommUDP.Encode.GetBytes(SendStr0.ToString()), true, false);

                        }

                        /// Command.Machan2("FIN", テキスト)の受理
                        if ((string)Command.Item["Action"] == "FIN" || (string)Command.Item["Action"] == "DIRECT")
                        {

                            // DIRECT matches both this test and the one above, so a DIRECT command
                            // sends four datagrams: P, C, T, then an empty P.
                            Header = "T";
                            TmpTxt = (string)Command.Item["MsgTxt"];
                            // The line break is added only to the sent text and is not written
                            // back into the command.
                            if ((string)Command.Item["CR"] == "RETURN")
                            {
                                TmpTxt += Environment.NewLine;
                            }

                            string SendStr = string.Format("{0}{1},{2}",
                                Header, MainWindow.MyScreenName, TmpTxt);
                            CommUDP.Transmit(ConfigWindow.SendOwnerBC, (int)CommUDP.Port,
                               CommUDP.Encode.GetBytes(SendStr.ToString()), true, false);


                            // An empty P after the finished line clears the peers' in-progress
                            // text for this sender.
                            Header = "P";
                            TmpTxt = "";
                            string SendStr0 = string.Format("{0}{1},{2}",
                                Header, MainWindow.MyScreenName, TmpTxt);
                            CommUDP.Transmit(ConfigWindow.SendOwnerBC, (int)CommUDP.Port,
                               CommUDP.Encode.GetBytes(SendStr0.ToString()), true, false);


                        }

                        //遠隔地に配慮しない排他
                        if ((string)Command.Item["Mode"] == "LOCK")
                        {
                            // A lock notice is echoed back to the main window as an approved lock
                            // with Result YES, keeping its Action, IDs and CR.
                            TelvaNia.JsonConverter TmpCom = new TelvaNia.JsonConverter();
                            TmpCom.Item["Method"] = "INPUT";
                            TmpCom.Item["Mode"] = "LOCK"; ;
                            TmpCom.Item["Action"] = Command.Item["Action"];
                            TmpCom.Item["AuthorID"] = Command.Item["AuthorID"];
                            TmpCom.Item["SenderID"] = Command.Item["SenderID"];
                            TmpCom.Item["MsgID"] = Command.Item["MsgID"];
                            TmpCom.Item["CR"] = Command.Item["CR"];
                            // Seconds since the Unix epoch with a fractional part, computed as in
                            // the other commands of this class.
                            TmpCom.Item["TimeStamp"] = (Convert.ToDouble(DateTime.UtcNow.Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000);
                            TmpCom.Item["MsgTxt"] = "";
                            TmpCom.Item["Result"] = "YES";
                            TmpCom.Item["ChainNG"] = "YES";
                            TmpCom.Item["Token"] = "YES";
                            TmpCom.Item["DataRoute"] = "OUTER";


                            lock (LockQueue)
                            {
                                LockQueue.Enqueue(TmpCom);
                            }

                            // Restarting the timer on each notice makes the queue flush 50 ms
                            // after the last notice in a burst, so several notices arriving close
                            // together are delivered in one tick.
                            _lockTimer.Stop();
                            _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                            _lockTimer.Start();
                        }


                        //Command.Machan2("LOCK",)の受理(応答義務は逆側が排他開始要求受けた時(Mode:FIX;Action:START))
                        if ((string)Command.Item["Mode"] == "FIX"
                            && (string)Command.Item["Action"] == "START")
                        {
                            TelvaNia.Minovel_Components.ViewDataClass WantLock = new TelvaNia.Minovel_Components.ViewDataClass();
                            // The lock is granted only for a message that already exists in the
                            // local data, and an unknown MsgID produces no reply.
                            WantLock = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData,
                                (string)Command.Item["MsgID"]);
                            if (WantLock != null)
                            {
                                TelvaNia.JsonConverter TmpCom = new TelvaNia.JsonConverter();
                                TmpCom.Item["Method"] = "INPUT";
                                TmpCom.Item["Mode"] = "LOCK"; ;
                                TmpCom.Item["Action"] = "ON";
                                // The author and CR come from the stored message rather than from
                                // the request, while the sender becomes the local user.
                                TmpCom.Item["AuthorID"] = WantLock.AuthorID;
                                TmpCom.Item["SenderID"] = MainWindow.MyUserID;
                                TmpCom.Item["MsgID"] = Command.Item["MsgID"];
                                TmpCom.Item["CR"] = WantLock.CarrigeReturn ? "RETURN" : "";
                                TmpCom.Item["TimeStamp"] = (Convert.ToDouble(DateTime.UtcNow.Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000);
                                TmpCom.Item["MsgTxt"] = "";
                                TmpCom.Item["Result"] = "YES";
                                TmpCom.Item["ChainNG"] = "YES";
                                TmpCom.Item["Token"] = "YES";
                                TmpCom.Item["DataRoute"] = "OUTER";

                                lock (LockQueue)
                                {
                                    LockQueue.Enqueue(TmpCom);
                                }

                                _lockTimer.Stop();
                                _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                                _lockTimer.Start();

                            }

                        }

                        //Command.Machan2("DATA",)の受理(応答義務は逆側が入力終了した時(Mode:DATA;Action:FIN))
                        if ((string)Command.Item["Mode"] == "DATA"
                            && (string)Command.Item["Action"] == "FIN")
                        {
                            TelvaNia.Minovel_Components.ViewDataClass UnlockView = new TelvaNia.Minovel_Components.ViewDataClass();
                            // The lookup runs before the UnlockRequest check, but its result is
                            // used only when the unlock goes ahead.
                            UnlockView = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData,
                                Command.Item["MsgID"].ToString());

                            // An explicit UnlockRequest of false leaves the message locked, and
                            // the return ends the whole method since nothing else follows this
                            // block.
                            if (Command.ContainsKey("UnlockRequest") && !((bool)Command.Item["UnlockRequest"]))
                            {
                                return;
                            }


                            if (UnlockView != null)
                            {
                                TelvaNia.JsonConverter TmpCom = new TelvaNia.JsonConverter();
                                TmpCom.Item["Method"] = "INPUT";
                                TmpCom.Item["Mode"] = "LOCK"; ;
                                // This builds the same reply shape as the lock grant but with
                                // Action OFF and without a Result entry.
                                TmpCom.Item["Action"] = "OFF";
                                TmpCom.Item["AuthorID"] = UnlockView.AuthorID;
                                TmpCom.Item["SenderID"] = MainWindow.MyUserID;
                                TmpCom.Item["MsgID"] = Command.Item["MsgID"];
                                TmpCom.Item["CR"] = UnlockView.CarrigeReturn ? "RETURN" : "";
                                TmpCom.Item["TimeStamp"] = (Convert.ToDouble(DateTime.UtcNow.Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000);
                                TmpCom.Item["MsgTxt"] = "";
                                TmpCom.Item["ChainNG"] = "YES";
                                TmpCom.Item["Token"] = "YES";
                                TmpCom.Item["DataRoute"] = "OUTER";

                                lock (LockQueue)
                                {
                                    LockQueue.Enqueue(TmpCom);
                                }

                                _lockTimer.Stop();
                                _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                                _lockTimer.Start();

                            }

                        }
                    }
                    else
                    {

                        {



                            // Braille text goes out only for SET or FIN, with header A, while
                            // other Actions send nothing.
                            if ((string)Command.Item["Action"] == "SET" || (string)Command.Item["Action"] == "FIN")
                            {

                                string Header = "A";
                                string TmpTxt = (string)Command.Item["MsgTxt"];

                                string SendStr = string.Format("{0}{1},{2}",
                                    Header, MainWindow.MyScreenName, TmpTxt);
                                CommUDP.Transmit(ConfigWindow.SendOwnerBC, (int)CommUDP.Port,
                                   CommUDP.Encode.GetBytes(SendStr.ToString()), true, false);

                            }
                        }

                    }       //ここまで
                    break;

                case "ALERT":
                    break;

                default:
                    break;
            }
        }

        private void UDP_Recv(System.Net.IPEndPoint groupEP, byte[] data)
        {
            // Datagram text is expected as one header character, the sender's screen name, a
            // comma, then the message text.
            string UDPRecvData = CommUDP.Encode.GetString(data);


            /// CMachan2適用
            /// このパートでコランドを作成する
            if (UDPRecvData.Length > 3)
            {
                string[] TmpArray = UDPRecvData.Split(',');
                string TmpTxt = "";

                if (TmpArray.Length >= 2)
                {
                    if (TmpArray.Length > 2)
                    {
                        // Splitting on commas also cuts the message text, so the pieces after the
                        // first are joined back with commas, and Pabc,hi,there gives the text
                        // hi,there.
                        for (int i = 1; i < TmpArray.Length; i++)
                        {
                            TmpTxt += TmpArray[i];
                            if (i + 1 != TmpArray.Length)
                            {
                                TmpTxt += ",";
                            }
                        }

                    }
                    else
                    {
                        // With no comma at all, the text stays empty and the whole datagram after
                        // the header is taken as the name.
                        TmpTxt = TmpArray[1];
                    }
                }

                // The sender is identified by its IP address, not by its screen name, so one
                // address counts as one author.
                string Author_ID = groupEP.Address.ToString();
                // Dropping the header character leaves the screen name, so Tabc,hi gives abc.
                string Author_Name = TmpArray[0].Substring(1, TmpArray[0].Length - 1);
                string TmpInputID = Guid.NewGuid().ToString();


                // A sender with a line in progress reuses its ID, and otherwise the new GUID above
                // starts a new line.
                if (InputIDList.ContainsKey(Author_ID))
                {
                    TmpInputID = InputIDList[Author_ID].ToString();
                }


                /// キー入力(Message変更含む)
                if (UDPRecvData.Substring(0, 1) == "C"
                   || UDPRecvData.Substring(0, 1) == "P"
                   || UDPRecvData.Substring(0, 1) == "T")
                {
                    TelvaNia.JsonConverter NewCommand = new TelvaNia.JsonConverter();
                    NewCommand.Item["Method"] = "INPUT";
                    NewCommand.Item["Mode"] = "DATA";

                    // T finishes the line under its current ID and then stores a fresh ID, so the
                    // sender's next update starts a new message, and for example P, P, T share ID
                    // g1 while the following P gets g2.
                    if (UDPRecvData.Substring(0, 1) == "T")
                    {
                        NewCommand.Item["Action"] = "FIN";
                        InputIDList[Author_ID] = Guid.NewGuid().ToString();
                    }
                    else
                    {
                        NewCommand.Item["Action"] = "SET";
                        InputIDList[Author_ID] = TmpInputID;
                    }

                    NewCommand.Item["AuthorID"] = Author_ID;
                    NewCommand.Item["IP"] = groupEP.Address.ToString();
                    NewCommand.Item["SenderID"] = MainWindow.MyUserID;
                    NewCommand.Item["TimeStamp"] = (Convert.ToDouble(DateTime.UtcNow.Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000);
                    NewCommand.Item["MsgID"] = TmpInputID;
                    NewCommand.Item["MsgTxt"] = TmpTxt;
                    // CR is RETURN unless the input window's return-insert menu item is checked.
                    NewCommand.Item["CR"] = (InputWindow.mnu_Ret_Insert.Checked == true) ? "" : "RETURN";
                    NewCommand.Item["DataRoute"] = "OUTER";
                    NewCommand.Item["ChainNG"] = "YES";

                    MainCommand_Invoke(NewCommand);

                    // An unknown sender gets a new blank author record, whose empty name always
                    // differs from the received one, so it is registered.
                    TelvaNia.Minovel_Components.AuthorClass TmpAuthor = 
                        cls_DS.DataSearch_Author(MainWindow.MachanData, Author_ID) ?? new TelvaNia.Minovel_Components.AuthorClass();
                    // The author record is registered for a new IP and re-registered when the screen name changes.
                    if (TmpAuthor.Name != Author_Name)
                    {
                        TmpAuthor.Name = Author_Name;
                        TmpAuthor.IP = groupEP.Address.ToString();
                        TmpAuthor.ID = Author_ID;
                        TmpAuthor.ToolName = "jp.ac.welretix.Machan.2";
                        cls_DS.DataAdd(MainWindow.MachanData, TmpAuthor, PartnerWnd, MainWindow.MyUserID);
                    }

                }

                /// 点字表示, コミュニケーション支援装置 制御信号(TTI 2002)
                if (UDPRecvData.Substring(0, 1) == "A"
                    )
                {

                    // An A datagram becomes an ALERT attributed to the local user, with a new
                    // message ID each time.
                    TelvaNia.JsonConverter NewCommand = new TelvaNia.JsonConverter();
                    NewCommand.Item["Method"] = "ALERT";
                    NewCommand.Item["Mode"] = "DATA";
                    NewCommand.Item["Action"] = "SET";
                    NewCommand.Item["AuthorID"] = MainWindow.MyUserID;
                    NewCommand.Item["SenderID"] = MainWindow.MyUserID;
                    NewCommand.Item["IP"] = groupEP.Address.ToString();
                    NewCommand.Item["MsgID"] = Guid.NewGuid().ToString();
                    NewCommand.Item["TimeStamp"] = (Convert.ToDouble(DateTime.UtcNow.Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000);
                    NewCommand.Item["MsgTxt"] = TmpTxt;
                    NewCommand.Item["CR"] = "RETURN";
                    NewCommand.Item["ChainNG"] = "YES";
                    NewCommand.Item["DataRoute"] = "OUTER";

                    MainCommand_Invoke(NewCommand);

                }
            }

        }


        private void Lock_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps the tick from firing again until a new notice restarts the
            // timer.
            _lockTimer.Stop();

            lock (LockQueue)
            {
                // The whole queue is drained under the lock, so notices enqueued by another thread
                // wait until this batch has been handed to the main window.
                while (LockQueue.Count > 0)
                {
                    MainCommand_Invoke(LockQueue.Dequeue());
                }
            }

        }


        /// <summary>
        /// Every command from this class goes to the main window with argument 1.
        /// </summary>
        private void MainCommand_Invoke(TelvaNia.JsonConverter Command)
        {
            // Commands can come from the UDP receive callback or from the timer, so the call is
            // moved onto the window's thread whenever the caller is on a different one.
            if (MainWindow.InvokeRequired)
            {
                MainWindow.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    this.MainWindow.CommandRequest(Command, 1);
                }));
            }
            else
            {
                this.MainWindow.CommandRequest(Command, 1);
            }
        }

    }
}
