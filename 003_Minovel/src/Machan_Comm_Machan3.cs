/*
 * Bridges the application's command objects and a plain-text UDP broadcast protocol on port 6767.
 * Outgoing INPUT and ALERT commands given to Machan_Comm_Recv become Unicode strings made of a
 * one-letter kind, the own screen name and, after a comma, the text, and are broadcast to the
 * configured address. Lock, fix-start and data-finish commands also queue LOCK commands, which a
 * 50 ms timer hands to the main window as a batch. Incoming datagrams go through UDP_Recv, which
 * parses the same format back into INPUT or ALERT commands, keeps one message ID per sender
 * address and records the sender as a partner. Every command sent inward passes through
 * MainCommand_Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Text;
using System.Net;
using TelvaNia;
using static TelvaNia.Minovel_Components;
using TelvaNia.Net;

namespace Minovel
{
    class Machan_Comm_Machan3
    {
        private Machan_MainWindow MainWindow;
        private Machan_Config_Wnd ConfigWindow;
        private Machan_InputWnd InputWindow;
        private Machan_PartnerWnd PartnerWnd;
        /// <summary>
        /// Null until Machan_Comm_Start runs and set back to null by Machan_Comm_Stop;
        /// Machan_Comm_Recv transmits through it, so Start must run first.
        /// </summary>
        public UDPService CommUDP;
        public DataProcedure cls_DS = new DataProcedure();

        /// <summary>
        /// Restarted on every queued lock notice, so the queue is flushed only after 50 ms pass
        /// with no new notice.
        /// </summary>
        UiTimer _lockTimer = new UiTimer();
        /// <summary>
        /// Filled by Machan_Comm_Recv and drained by Lock_Tick; every access locks the queue
        /// itself.
        /// </summary>
        Queue<JsonConverter> LockQueue = new Queue<JsonConverter>();
        /// <summary>
        /// Maps a sender's IP address string to the message ID its current line is written under,
        /// so successive partial updates land on one entry.
        /// </summary>
        Dictionary<String, String> InputIDList = new Dictionary<String, String>();

        public Machan_Comm_Machan3(Machan_MainWindow tMainWindow, Machan_Config_Wnd tConfig, Machan_InputWnd tInput,Machan_PartnerWnd pPartner)
        {
            // The lock notice timer keeps one Tick handler; each notice only restarts it.
            _lockTimer.Tick += Lock_Tick;
            MainWindow = tMainWindow;
            ConfigWindow = tConfig;
            InputWindow = tInput;
            PartnerWnd = pPartner;
        }

        /// <summary>
        /// Any running service is stopped first, so a restart never leaves two listeners on the
        /// port.
        /// </summary>
        public void Machan_Comm_Start()
        {
            if (CommUDP != null)
            {
                Machan_Comm_Stop();
            }

            CommUDP = new UDPService();
            // Address, port, receive handler and encoding are applied only when an own IP is
            // configured; Start is called either way.
            if(ConfigWindow.SendOwnerIP != null)
            { 
                CommUDP.Addr = ConfigWindow.SendOwnerIP;
                CommUDP.BroadcastAddr = ConfigWindow.SendOwnerBC;
                CommUDP.Port = 6767;
                CommUDP.UseAllAddr = false;
                CommUDP.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv);
                // Both Transmit and UDP_Recv encode and decode through this property, so peers
                // must also use UTF-16 text.
                CommUDP.Encode = Encoding.Unicode;
            }
            CommUDP.Start();
        }

        /// <summary>
        /// The DISCONNECT registration goes only to the main window, not over UDP, and is sent even
        /// when no service was running.
        /// </summary>
        public void Machan_Comm_Stop()
        {
            CommUDP?.Stop();
            CommUDP = null;

            JsonConverter Command = new JsonConverter();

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

        /// <summary>
        /// The Action and Mode checks below are separate ifs, not else-ifs, so one command can send
        /// several datagrams and also queue a lock; DIRECT, for example, sends P, C, T and an empty
        /// P in that order.
        /// </summary>
        public void Machan_Comm_Recv(JsonConverter Command)
        {
            
            switch ((String)Command.Item["Method"])  // メソッド
            {
                case "INPUT":   // 打鍵
                    {
                        // Braille input is not relayed in this protocol at all.
                        if ((String)Command.Item["Mode"] == "BRAILLE")
                        {
                            return;
                        }

                        String MachanOrder;
                        String OrderResult;
                        MachanOrder = "*";

                        if ((String)Command.Item["Action"] == "PRESS")
                        {
                            MachanOrder = "#";
                            OrderResult = (String)Command.Item["PressKey"];
                            String Orders;

                            // A key press has no comma between name and key, e.g. "#Ann" + "x"
                            // gives "#Annx"; UDP_Recv here acts only on C, P, T and A, so incoming
                            // "#" datagrams make no command.
                            Orders = MachanOrder + MainWindow.MyScreenName + OrderResult;

                            CommUDP.Transmit(ConfigWindow.SendOwnerBC, CommUDP.Port, CommUDP.Encode.GetBytes(Orders.ToString()), true, false);
                        }

                        if ((String)Command.Item["Action"] == "SET" || (String)Command.Item["Action"] == "DIRECT" || (String)Command.Item["Action"] == "MONITOR")
                        {

                            // P and C datagrams carry the same in-progress text.
                            MachanOrder = "P";
                            OrderResult = (String)Command.Item["MsgTxt"];
                            String POrders;

                            POrders = MachanOrder + MainWindow.MyScreenName + "," + OrderResult;

                            CommUDP.Transmit(ConfigWindow.SendOwnerBC, CommUDP.Port, CommUDP.Encode.GetBytes(POrders.ToString()), true, false);

                            MachanOrder = "C";
                            OrderResult = (String)Command.Item["MsgTxt"];
                            String COrders;
                            COrders = MachanOrder + MainWindow.MyScreenName + "," + OrderResult;

                            CommUDP.Transmit(ConfigWindow.SendOwnerBC, CommUDP.Port, CommUDP.Encode.GetBytes(COrders.ToString()), true, false);

                        }

                        if ((String)Command.Item["Action"] == "FIN" || (String)Command.Item["Action"] == "DIRECT")
                        {
                            MachanOrder = "T";
                            OrderResult = (String)Command.Item["MsgTxt"];
                            // A RETURN flag adds CRLF to the finished text, so the line break
                            // travels inside the T datagram.
                            if ((String)Command.Item["CR"] == "RETURN")
                            {
                                OrderResult += "\r\n";
                            }

                            String TOrders;
                            TOrders = MachanOrder + MainWindow.MyScreenName + "," + OrderResult;

                            CommUDP.Transmit(ConfigWindow.SendOwnerBC, CommUDP.Port, CommUDP.Encode.GetBytes(TOrders.ToString()), true, false);


                            // After a finished line an empty P datagram is sent to clear the
                            // in-progress text.
                            MachanOrder = "P";
                            OrderResult = "";
                            String TPOrders;

                            TPOrders = MachanOrder + MainWindow.MyScreenName + "," + OrderResult;

                            CommUDP.Transmit(ConfigWindow.SendOwnerBC, CommUDP.Port, CommUDP.Encode.GetBytes(TPOrders.ToString()), true, false);

                        }

                        // An incoming lock is relayed as a copy with a fresh timestamp, empty text
                        // and the original Action, author, sender, MsgID and CR.
                        if ((String)Command.Item["Mode"] == "LOCK")
                        {
                            JsonConverter newCommand = new JsonConverter();

                            newCommand.Item["Method"] = "INPUT";
                            newCommand.Item["Mode"] = "LOCK";
                            newCommand.Item["Action"] = Command.Item["Action"];
                            newCommand.Item["AuthorID"] = Command.Item["AuthorID"];
                            newCommand.Item["SenderID"] = Command.Item["SenderID"];
                            newCommand.Item["MsgID"] = Command.Item["MsgID"];
                            newCommand.Item["CR"] = Command.Item["CR"];
                            // Seconds since the Unix epoch as a double: ticks are 100 ns, so a
                            // difference of 15,000,000 ticks gives 1.5.
                            newCommand.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                            newCommand.Item["MsgTxt"] = "";
                            newCommand.Item["Result"] = "YES";
                            newCommand.Item["ChainNG"] = "YES";
                            newCommand.Item["Token"] = "YES";
                            newCommand.Item["DataRoute"] = "OUTER";
                            lock (LockQueue)
                            {
                                LockQueue.Enqueue(newCommand);
                            }
                            // Stopping before setting the interval and starting again pushes the
                            // flush back, so a burst of notices is delivered together.
                            _lockTimer.Stop();
                            _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                            _lockTimer.Start();
                        }

                        if ((String)Command.Item["Mode"] == "FIX" && (String)Command.Item["Action"] == "START")
                        {
                            ViewDataClass CommandSeeker = new ViewDataClass();
                            // Looks up the stored line by MsgID; when none exists nothing is
                            // queued. Author and CR flag come from the stored entry, the sender is
                            // this user.
                            CommandSeeker = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, (String)Command.Item["MsgID"]);
                            if (CommandSeeker != null)
                            {
                                JsonConverter newCommand = new JsonConverter();

                                newCommand.Item["Method"] = "INPUT";
                                newCommand.Item["Mode"] = "LOCK";
                                newCommand.Item["Action"] = "ON";
                                newCommand.Item["AuthorID"] = CommandSeeker.AuthorID;
                                newCommand.Item["SenderID"] = MainWindow.MyUserID;
                                newCommand.Item["MsgID"] = Command.Item["MsgID"];
                                newCommand.Item["CR"] = CommandSeeker.CarrigeReturn ? "RETURN" : ""; // CR
                                newCommand.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                                newCommand.Item["MsgTxt"] = "";
                                newCommand.Item["ChainNG"] = "YES";
                                newCommand.Item["Result"] = "YES";
                                newCommand.Item["Token"] = "YES";
                                newCommand.Item["DataRoute"] = "OUTER";
                                lock (LockQueue)
                                {
                                    LockQueue.Enqueue(newCommand);
                                }
                                _lockTimer.Stop();
                                _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                                _lockTimer.Start();
                            }
                        }

                        // データ部分の処理
                        if ((String)Command.Item["Mode"] == "DATA" && (String)Command.Item["Action"] == "FIN")
                        {
                            ViewDataClass CommandSeeker = new ViewDataClass();
                            // The lookup happens before the UnlockRequest check, but its result is
                            // used only when an unlock follows.
                            CommandSeeker = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, (String)Command.Item["MsgID"]);

                            // A command carrying UnlockRequest set to false finishes the data
                            // without releasing the lock; a missing key means unlock.
                            if (Command.ContainsKey("UnlockRequest") && !(Boolean)Command.Item["UnlockRequest"])
                            {
                                break;
                            }

                            if(CommandSeeker != null)
                            {
                                JsonConverter newCommand = new JsonConverter();

                                newCommand.Item["Method"] = "INPUT";
                                newCommand.Item["Mode"] = "LOCK";
                                newCommand.Item["Action"] = "OFF";
                                // Queues LOCK OFF for the stored entry's author, the counterpart
                                // of the LOCK ON sent at fix start.
                                newCommand.Item["AuthorID"] = CommandSeeker.AuthorID;
                                newCommand.Item["SenderID"] = MainWindow.MyUserID;
                                newCommand.Item["MsgID"] = Command.Item["MsgID"];
                                newCommand.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                                newCommand.Item["CR"] = CommandSeeker.CarrigeReturn ? "RETURN" : "";
                                newCommand.Item["MsgTxt"] = "";
                                newCommand.Item["ChainNG"] = "YES";
                                newCommand.Item["Result"] = "YES";
                                newCommand.Item["Token"] = "YES";
                                newCommand.Item["DataRoute"] = "OUTER";
                                lock (LockQueue)
                                {
                                    LockQueue.Enqueue(newCommand);
                                }
                                _lockTimer.Stop();
                                _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                                _lockTimer.Start();
                            }
                        }

                        break;
                    }
                   
                case "ALERT":
                    {
                        String MachanOrder;
                        String OrderResult;

                        // 1行表示はすぐに送る
                        if ((String)Command.Item["Action"] == "SET" || (String)Command.Item["Action"] == "FIN")
                        {
                            // Alerts are one-line and complete, so both SET and FIN send an A
                            // datagram at once; other actions send nothing.
                            MachanOrder = "A";
                            OrderResult = (String)Command.Item["MsgTxt"];
                            String AOrders;

                            AOrders = MachanOrder + MainWindow.MyScreenName + "," + OrderResult;

                            CommUDP.Transmit(ConfigWindow.SendOwnerBC, CommUDP.Port, CommUDP.Encode.GetBytes(AOrders.ToString()), true, false);

                        }
                        break;
                    }
            }
        }

        private void UDP_Recv(IPEndPoint groupEP, Byte[] data)
        {
            // The whole datagram is decoded with the service's encoding before any parsing.
            String szData = CommUDP.Encode.GetString(data);

            // Datagrams of three characters or fewer are ignored.
            if (szData.Length > 3)
            {
                String[] RecvBuffer = szData.Split(',');

                String RecvMsg = "";

                // Everything after the first comma is rejoined with commas, e.g. "TAnn,hi,there"
                // gives RecvMsg "hi,there"; with no comma RecvMsg stays empty.
                if(RecvBuffer.Length >= 2)
                {
                    if (RecvBuffer.Length > 2)
                    {
                        for (int j = 1; j < RecvBuffer.Length; j++)
                        {
                            RecvMsg += RecvBuffer[j];
                            if ((j + 1) != RecvBuffer.Length)
                            {
                                RecvMsg += ",";
                            }
                        }
                    }
                    else
                    {
                        RecvMsg = RecvBuffer[1];
                    }
                }

                String szUserID = groupEP.Address.ToString();
                // The first field minus its kind letter is the sender's screen name, e.g. "TAnn"
                // gives "Ann"; the sender's IP string serves as its user ID.
                String szUserName = RecvBuffer[0].Substring(1, RecvBuffer[0].Length - 1);
                String szMsgID = System.Guid.NewGuid().ToString();

                // A sender with a line in progress keeps its stored MsgID; otherwise the new GUID
                // above is used.
                if (InputIDList.ContainsKey(szUserID))
                {
                    szMsgID = InputIDList[szUserID].ToString();
                }

                if (szData.Substring(0, 1) == "C" || szData.Substring(0, 1) == "P" || szData.Substring(0, 1) == "T")
                {
                    JsonConverter newCommand = new JsonConverter();

                    newCommand.Item["Method"] = "INPUT";
                    newCommand.Item["Mode"] = "DATA";
                    // A finished line is sent under the current ID, then a fresh ID is stored so
                    // the sender's next text starts a new entry.
                    if (szData.Substring(0, 1) == "T")
                    {
                        newCommand.Item["Action"] = "FIN";
                        InputIDList[szUserID] = System.Guid.NewGuid().ToString();
                    }
                    else
                    {
                        newCommand.Item["Action"] = "SET";
                        // C and P keep the sender on the same ID, so repeated updates overwrite
                        // one line.
                        InputIDList[szUserID] = szMsgID;
                    }
                    newCommand.Item["AuthorID"] = szUserID;
                    newCommand.Item["IP"] = groupEP.Address.ToString();
                    newCommand.Item["SenderID"] = MainWindow.MyUserID;
                    newCommand.Item["MsgID"] = szMsgID;    // この文字列を新規生成すると、同じ行の入力文字列の最後に新しく書く
                    newCommand.Item["MsgTxt"] = RecvMsg;
                    newCommand.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                    // With the return-insert menu item checked no CR flag is set; unchecked, every
                    // incoming line carries RETURN.
                    newCommand.Item["CR"] = (InputWindow.mnu_Ret_Insert.Checked)?"":"RETURN";
                    newCommand.Item["ChainNG"] = "YES";
                    newCommand.Item["DataRoute"] = "OUTER";

                    MainCommand_Invoke(newCommand);

                    // The partner entry is added for a new peer and rewritten when the peer's screen name
                    // differs from the stored one.
                    AuthorClass SteamAuthor = cls_DS.DataSearch_Author(MainWindow.MachanData, szUserID) ?? new AuthorClass();
                    if (SteamAuthor.Name != szUserName)
                    {
                        SteamAuthor.Name = szUserName;
                        SteamAuthor.IP = groupEP.Address.ToString();
                        SteamAuthor.ID = szUserID;
                        SteamAuthor.ToolName = "jp.ac.welretix.Machan.3";
                        cls_DS.DataAdd(MainWindow.MachanData, SteamAuthor, PartnerWnd, MainWindow.MyUserID);
                    }
                }
                // Alerts get a new MsgID each time and do not touch InputIDList or the partner
                // list.
                if (szData.Substring(0, 1) == "A")
                {
                    JsonConverter newCommand = new JsonConverter();

                    newCommand.Item["Method"] = "ALERT";
                    newCommand.Item["Mode"] = "DATA";
                    newCommand.Item["Action"] = "SET";
                    // The alert is filed under this user's own ID, not the sender's; the sender
                    // appears only in the IP item.
                    newCommand.Item["AuthorID"] = MainWindow.MyUserID;
                    newCommand.Item["SenderID"] = MainWindow.MyUserID;
                    newCommand.Item["IP"] = groupEP.Address.ToString();
                    newCommand.Item["MsgID"] = System.Guid.NewGuid().ToString();
                    newCommand.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
                    newCommand.Item["MsgTxt"] = RecvMsg;  // こちらは1行表示で完結させる
                    newCommand.Item["CR"] = "RETURN";
                    newCommand.Item["DataRoute"] = "OUTER";
                    newCommand.Item["ChainNG"] = "YES";

                    MainCommand_Invoke(newCommand);

                }
            }         
        }

        /// <summary>
        /// The timer is stopped first so it fires once per burst; the queue is drained under its
        /// lock in arrival order.
        /// </summary>
        private void Lock_Tick(object sender, EventArgs e)
        {
            _lockTimer.Stop();

            lock (LockQueue)
            {
                while (LockQueue.Count > 0)
                {
                    MainCommand_Invoke(LockQueue.Dequeue());
                }
            }
        }

        /// <summary>
        /// CommandRequest is run on the main window's thread: from other threads, such as the UDP
        /// receive path, the call is marshalled with Invoke, which waits for it to finish.
        /// </summary>
        void MainCommand_Invoke(JsonConverter Command)
        {
            if (MainWindow.InvokeRequired)
            {
                MainWindow.Invoke(new System.Windows.Forms.MethodInvoker(() => {
                    MainWindow.CommandRequest(Command, 1);
                }));
            }
            else {
                MainWindow.CommandRequest(Command, 1);
            }
        }
    }
}
