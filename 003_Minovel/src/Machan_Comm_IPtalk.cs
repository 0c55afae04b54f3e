/*
 * Bridges the local caption session and peer terminals that exchange comma-separated text
 * datagrams over UDP. Machan_Comm_Start creates fifteen UDPService sockets on ports derived from a
 * channel index and broadcasts a join request. Each UDP_RecvNN handler turns incoming datagrams
 * into JsonConverter commands and hands them to the main window through MainCommand_Invoke.
 * Machan_Comm_Recv goes the other way, turning local commands into datagrams for every connected
 * author and the optional partner. Both directions share the IP-to-user-ID map, the sent and
 * locked message tables and PartnerIP, while lock echoes are queued and flushed by a 50 ms timer.
 */
using System;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Net;
using System.Linq;

using System.Text.RegularExpressions;
using System.Text;

using TelvaNia;
using static TelvaNia.Minovel_Components;
using TelvaNia.Net;


namespace Minovel
{
    /// <summary>
    /// One instance is built with all the forms and reused: Start can be called again at any time
    /// because it begins with Stop, which closes the old sockets and resets the session tables.
    /// </summary>
    class Machan_Comm_IPtalk
    {
        /// <summary>
        /// Handlers read menu check states on these forms and marshal to them with Invoke, so each
        /// form needs a created window handle before datagrams or commands arrive.
        /// </summary>
        Machan_MainWindow MainWindow;                   //メインフォーム
        Machan_Config_Wnd ConfigWindow;                 //設定フォーム
        Machan_InputWnd InputWindow;                    //手書きフォーム
        Machan_PartnerWnd PartnerWnd;                   //パートナーフォーム
        Machan_Playback PlaybackWnd;                    //リプレイフォーム					
        Machan_RollMonIPtalk RollMonIPtalkWnd;          //原稿モニタ(IPtalk)
        Machan_RollEditWnd RollWnd;                     //原稿フォーム

        /// <summary>
        /// Each service listens on 6700 plus its own number plus 100 times the selected channel
        /// index; with channel index 2, CommUDP11 uses 6911 and CommUDP40 uses 6940, so terminals
        /// must pick the same channel to meet.
        /// </summary>
        public UDPService CommUDP11;                     //IPtalkSocket
        public UDPService CommUDP12;                     //IPtalkSocket
        public UDPService CommUDP13;                     //IPtalkSocket
        public UDPService CommUDP18;                    //IPtalkSocket(接続管理)
        public UDPService CommUDP19;                    //IPtalkSocket(接続管理)
        public UDPService CommUDP21;                     //IPtalkSocket
        public UDPService CommUDP22;                     //IPtalkSocket(接続管理)
        public UDPService CommUDP23;                     //IPtalkSocket(接続管理)
        /// <summary>
        /// Stop sends the leave notice through this service, and UDP_Recv24 answers join requests
        /// and handles leave notices that arrive on it.
        /// </summary>
        public UDPService CommUDP24;                     //IPtalkSocket(接続管理):廃止
        public UDPService CommUDP27;                     //IPtalkSocket
        public UDPService CommUDP31;                     //IPtalkSocket
        public UDPService CommUDP34;                     //IPtalkSocket(原稿中継)
        public UDPService CommUDP35;                     //IPtalkSocket(原稿中継確定)
        public UDPService CommUDP39;                     //IPtalkSocket(遠隔)
        public UDPService CommUDP40;                     //IPtalkSocket(監視)

        /// <summary>
        /// Receive handlers look up and register authors through this instance, while
        /// Machan_Comm_Recv searches records through MainWindow.cls_DS; both work on the same
        /// MainWindow.MachanData.
        /// </summary>
        public DataProcedure cls_DS = new DataProcedure();      //データとかいろいろ

        /// <summary>
        /// Maps a user ID to the message ID of that user's in-progress line: UDP_Recv21 stores it
        /// so later previews and the final line from UDP_Recv11 share one ID, and UDP_Recv11 resets
        /// it to "" so the next line gets a fresh ID.
        /// </summary>
        Dictionary<string, string> InputIDList = new Dictionary<string, string>();     //発言ID管理
        /// <summary>
        /// Keyed by sender address text, valued by a user ID minted with Guid.NewGuid on first
        /// contact; Start pre-maps the owner address to MainWindow.MyUserID, and the PARTNER branch
        /// searches it backwards to turn a user ID into an address.
        /// </summary>
        Dictionary<string, string> UserIDList = new Dictionary<string, string>();       //受信先UserID
        /// <summary>
        /// MsgID to the text a line had when it was locked; the correction path in Machan_Comm_Recv
        /// diffs new text against this entry, and unlock or final-data commands remove it.
        /// </summary>
        Dictionary<string, string> FixedTextList = new Dictionary<string, string>();    //入力確定した発言
        /// <summary>
        /// Lines collected by UDP_Recv13 until the line-count error message arrives, at which point
        /// they are replayed onto stored records and the list is emptied.
        /// </summary>
        SynchronizedCollection<string> CorrectLine = new SynchronizedCollection<string>();             //訂正情報
        /// <summary>
        /// MsgIDs already pushed to peers or received from them; a FIN for an ID in this list takes
        /// the correction path instead of being sent again, which keeps text received from peers
        /// from being echoed back.
        /// </summary>
        SynchronizedCollection<string> SendedTextID = new SynchronizedCollection<string>();            //入力確定した発言

        /// <summary>
        /// Address of the current partner terminal, or "" when there is none; set by the PARTNER
        /// SET branch or a Req-Partner datagram, cleared by RESET, Can-Partner, UserLogout and
        /// Stop.
        /// </summary>
        string PartnerIP = "";                          //パートナーIP管理

        /// <summary>
        /// Restarted with a 50 ms interval each time a lock echo is queued, so a burst of echoes
        /// produced within 50 ms is delivered together by a single Lock_Tick.
        /// </summary>
        UiTimer _lockTimer = new UiTimer();
        /// <summary>
        /// Echo commands waiting for Lock_Tick; every access is wrapped in lock on the queue
        /// itself, and Stop does not empty it.
        /// </summary>
        Queue<JsonConverter> LockQueue = new Queue<JsonConverter>();

        /// <summary>
        /// Machan_Comm_Start must run before Machan_Comm_Clear or any send path, because the
        /// UDPService fields stay null until then.
        /// </summary>
        public Machan_Comm_IPtalk(Machan_MainWindow tMainWindow, Machan_Config_Wnd tConfig, Machan_InputWnd tInput, Machan_PartnerWnd Partner, Machan_Playback Playback, Machan_RollMonIPtalk tRollMonIPtalkWnd, Machan_RollEditWnd tRollWnd)
        {
            // The lock notice timer keeps one Tick handler; each notice only restarts it.
            _lockTimer.Tick += Lock_Tick;
            MainWindow = tMainWindow;
            ConfigWindow = tConfig;
            InputWindow = tInput;
            PartnerWnd = Partner;
            PlaybackWnd = Playback;
            RollMonIPtalkWnd = tRollMonIPtalkWnd;
            RollWnd = tRollWnd;
        }

        //Machanコネクトスタート
        public void Machan_Comm_Start()
        {
            // Closing the previous sockets first lets the same ports be bound again; it also
            // clears UserIDList before the owner mapping below is added, and it raises the
            // disconnect status text and DISCONNECT command on every start.
            Machan_Comm_Stop();                                     //再展開時の安全対策

            CommUDP11 = new UDPService();                           //Init
            CommUDP12 = new UDPService();                           //Init
            CommUDP13 = new UDPService();                           //Init
            CommUDP18 = new UDPService();                           //Init
            CommUDP19 = new UDPService();                           //Init
            CommUDP21 = new UDPService();                           //Init
            CommUDP22 = new UDPService();                           //Init
            CommUDP23 = new UDPService();                           //Init
            CommUDP24 = new UDPService();                           //Init
            CommUDP27 = new UDPService();                           //Init
            CommUDP31 = new UDPService();                           //Init
            CommUDP34 = new UDPService();                           //Init
            CommUDP35 = new UDPService();                           //Init
            CommUDP39 = new UDPService();                           //Init
            CommUDP40 = new UDPService();                           //Init

            // Switched back to false by Stop, so the flag tracks whether this connection is
            // active.
            MainWindow.Position_Fix_at_FIN = true;                  //確定リアルタイム位置調整

            PartnerIP = "";                                         //パートナーIP初期化

            int IPtalkCh = 0;
            // Invoke runs the delegate on the form's thread and waits, so IPtalkCh holds the
            // selected index before the ports are computed.
            ConfigWindow.Invoke(new MethodInvoker(delegate
            {
                IPtalkCh = ConfigWindow.IPtalkCh.SelectedIndex;
            }));

            //ローカルエコー設定を”なし”に
            InputWindow.Invoke(new MethodInvoker(delegate
            {
                // A checked current-line fix mode is switched to all-line mode through its own
                // click handler, so the menu state changes exactly as a user click would change
                // it.
                if(InputWindow.mnu_Fixmode_Cur.Checked)
                {
                    InputWindow.mnu_Fixmode_ALL_Click(null, null);
                }

                InputWindow.mnu_FixSending.Checked = true;                          //送出の更新を許可
            }));

            if (ConfigWindow.SendOwnerIP != null)
            {
                // Mapping the owner address to MyUserID lets datagrams from this machine resolve
                // to the local user and lets the PARTNER lookup find this machine by its ID.
                UserIDList[ConfigWindow.SendOwnerIP] = MainWindow.MyUserID;     //userIdの先頭は自分で

                //IPtalk受信用Pythonコンバーター
                CommUDP11.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP11.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                // Port 6711 with channel index 0, 6811 with index 1; every other service below
                // follows the same rule with its own base.
                CommUDP11.Port = 6711 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP11.UseAllAddr = false;
                this.CommUDP11.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv11);
                // Code page 932 is used both to encode outgoing text and to decode incoming bytes,
                // so peers must use the same code page for non-ASCII text to survive.
                CommUDP11.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //IPtalk受信用Python入力元
                CommUDP12.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP12.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP12.Port = 6712 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP12.UseAllAddr = false;
                this.CommUDP12.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv12);
                CommUDP12.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //IPtalk受信用Python訂正情報
                CommUDP13.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP13.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP13.Port = 6713 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP13.UseAllAddr = false;
                this.CommUDP13.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv13);
                CommUDP13.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //IPtalk接続用
                CommUDP18.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP18.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP18.Port = 6718 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP18.UseAllAddr = false;
                this.CommUDP18.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv18);
                CommUDP18.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //IPtalk接続用(パートナー)
                CommUDP19.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP19.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP19.Port = 6719 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP19.UseAllAddr = false;
                this.CommUDP19.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv19);
                CommUDP19.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //IPtalk受信用Pythonコンバーター
                CommUDP21.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP21.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP21.Port = 6721 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP21.UseAllAddr = false;
                this.CommUDP21.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv21);
                CommUDP21.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //IPtalk接続していいよ（IPtalkは返事返さないので、送っとく）
                CommUDP22.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP22.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP22.Port = 6722 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP22.UseAllAddr = false;
                this.CommUDP22.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv22);
                CommUDP22.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //IPtalk切断
                CommUDP23.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP23.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP23.Port = 6723 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP23.UseAllAddr = false;
                this.CommUDP23.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv23);
                CommUDP23.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //IPtalk機能照会（廃止）
                CommUDP24.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP24.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP24.Port = 6724 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP24.UseAllAddr = false;
                this.CommUDP24.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv24);
                CommUDP24.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //IPtalk受信用Pythonコンバーター
                CommUDP27.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP27.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP27.Port = 6727 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP27.UseAllAddr = false;
                this.CommUDP27.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv27);
                CommUDP27.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //原稿システム確定発言移動情報
                CommUDP31.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP31.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP31.Port = 6731 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP31.UseAllAddr = false;
                this.CommUDP31.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv31);
                CommUDP31.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //原稿情報：未確定
                CommUDP34.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP34.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP34.Port = 6734 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP34.UseAllAddr = false;
                this.CommUDP34.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv34);
                CommUDP34.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //原稿情報：確定
                CommUDP35.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP35.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP35.Port = 6735 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP35.UseAllAddr = false;
                this.CommUDP35.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv35);
                CommUDP35.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //原稿システム遠隔リモコン操作
                CommUDP39.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP39.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP39.Port = 6739 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP39.UseAllAddr = false;
                this.CommUDP39.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv39);
                CommUDP39.Encode = Encoding.GetEncoding(932);                    //送受信文字コード

                //原稿システム監視情報
                CommUDP40.Addr = ConfigWindow.SendOwnerIP;                       //Multicast受信アドレス
                CommUDP40.BroadcastAddr = ConfigWindow.SendOwnerBC;              //Broadcast送信アドレス（Auto IP）
                CommUDP40.Port = 6740 + IPtalkCh * 100;                              //受信ポート：Machan標準
                CommUDP40.UseAllAddr = false;
                this.CommUDP40.ReceiveByte += new UDPService.GetCommandHandler_Byte(UDP_Recv40);
                CommUDP40.Encode = Encoding.GetEncoding(932);                    //送受信文字コード
            }

            //通信開始
            CommUDP11.Start();
            CommUDP12.Start();
            CommUDP13.Start();

            CommUDP18.Start();
            CommUDP19.Start();
            CommUDP21.Start();
            CommUDP22.Start();
            CommUDP23.Start();
            CommUDP24.Start();
            CommUDP27.Start();
            CommUDP31.Start();
            CommUDP34.Start();
            CommUDP35.Start();
            CommUDP39.Start();
            CommUDP40.Start();

            //入力文送信対象メッセージＩＤをクリア
            CorrectLine.Clear();
            SendedTextID.Clear();

            //Join要求を送信
            string Message = string.Format("{0},{1},Req,{2}", CommUDP18.Addr, ConfigWindow.AuthorName.Text, ConfigWindow.IPtalkGroup.SelectedIndex + 1);
            CommUDP22.Transmit(CommUDP22.BroadcastAddr, CommUDP22.Port, CommUDP22.Encode.GetBytes(Message), true, false);
            StatusChange("Ready to launch.", null, true);
            return;
        }

        //Machanコネクトストップ
        public void Machan_Comm_Stop()
        {
            // Runs at the start of Stop, so the status text changes even when the services are
            // already null.
            StatusChange("通信切断しました", null, true);

            if (CommUDP11 != null) CommUDP11.Stop();
            if (CommUDP12 != null) CommUDP12.Stop();
            if (CommUDP13 != null) CommUDP13.Stop();
            if (CommUDP18 != null) CommUDP18.Stop();
            if (CommUDP19 != null) CommUDP19.Stop();
            if (CommUDP21 != null) CommUDP21.Stop();
            if (CommUDP22 != null) CommUDP22.Stop();
            if (CommUDP23 != null) CommUDP23.Stop();
            // The leave notice has four fields, "<address>,<name>,<group>,離脱", matching the leave
            // branch of UDP_Recv24 on receiving terminals; it is sent only when the service
            // exists.
            if (CommUDP24 != null)
            {
                //切断通知
                string MessageOut = string.Format("{0},{1},{2},離脱", CommUDP24.Addr, ConfigWindow.AuthorName.Text, ConfigWindow.IPtalkGroup.SelectedIndex + 1);
                CommUDP24.Transmit(CommUDP24.BroadcastAddr, CommUDP24.Port, CommUDP24.Encode.GetBytes(MessageOut), true, false);

                CommUDP24.Stop();               //切断通知の後
            }
            if (CommUDP27 != null) CommUDP27.Stop();
            if (CommUDP31 != null) CommUDP31.Stop();
            if (CommUDP34 != null) CommUDP34.Stop();
            if (CommUDP35 != null) CommUDP35.Stop();
            if (CommUDP39 != null) CommUDP39.Stop();
            if (CommUDP40 != null) CommUDP40.Stop();

            // Nulled fields make a second Stop skip every socket, and make Clear and the send
            // paths depend on a later Start.
            CommUDP11 = null;
            CommUDP12 = null;
            CommUDP13 = null;
            CommUDP18 = null;
            CommUDP19 = null;
            CommUDP21 = null;
            CommUDP22 = null;
            CommUDP23 = null;
            CommUDP24 = null;
            CommUDP27 = null;
            CommUDP31 = null;
            CommUDP34 = null;
            CommUDP35 = null;
            CommUDP39 = null;
            CommUDP40 = null;

            // Resets the per-session maps; CorrectLine and LockQueue keep their contents.
            PartnerIP = "";
            InputIDList.Clear();
            UserIDList.Clear();
            SendedTextID.Clear();
            FixedTextList.Clear();

            MainWindow.Position_Fix_at_FIN = false;

            // Tells the main window the local user left, using MyUserID for both author and
            // sender.
            var ErrSend = new JsonConverter();
            ErrSend.Add("Method", "REGIST");
            ErrSend.Add("Target", "USER");
            ErrSend.Add("Mode", "DISCONNECT");
            ErrSend.Add("AuthorID", MainWindow.MyUserID);
            ErrSend.Add("SenderID", MainWindow.MyUserID);
            ErrSend.Add("ChainNG", "YES");
            MainCommand_Invoke(ErrSend);
        }

        //Machan原稿クリア
        public void Machan_Comm_Clear()
        {
            //入力文送信対象メッセージＩＤをクリア
            InputIDList.Clear();
            SendedTextID.Clear();
            FixedTextList.Clear();

            //Join要求を送信
            string Message = string.Format("{0},{1},Req,{2}", CommUDP18.Addr, ConfigWindow.AuthorName.Text, ConfigWindow.IPtalkGroup.SelectedIndex + 1);
            CommUDP22.Transmit(CommUDP22.BroadcastAddr, CommUDP22.Port, CommUDP22.Encode.GetBytes(Message), true, false);
            StatusChange("Ready to launch.", null, true);
        }

        //Machan受信処理
        public void Machan_Comm_Recv(JsonConverter Command)
        {
            var ConnectedAuthorList = MainWindow.MachanData.Data_Auth;
            bool isBroadcast = false;
            bool isReturnCR = false;
            bool isAutoRubi = false;

            // Each flag is read on its form's thread when called from elsewhere, so the rest of
            // the method works on plain local copies.
            if (ConfigWindow.InvokeRequired)
            {
                ConfigWindow.Invoke(new Action(() => isBroadcast = ConfigWindow.IPtalk_BroadcastFlag.Checked));
            }
            else
            {
                isBroadcast = ConfigWindow.IPtalk_BroadcastFlag.Checked;
            }

            if (InputWindow.InvokeRequired)
            {
                InputWindow.Invoke(new Action(() => isReturnCR = !InputWindow.mnu_Ret_Enter.Checked));
            }
            else
            {
                isReturnCR = !InputWindow.mnu_Ret_Enter.Checked;
            }

            if (MainWindow.InvokeRequired)
            {
                MainWindow.BeginInvoke(new Action(() => isAutoRubi = MainWindow.mnu_AutoRubi.Checked || MainWindow.mnu_RubiPriorityforUDtalk.Checked));
            }
            else
            {
                isAutoRubi = MainWindow.mnu_AutoRubi.Checked || MainWindow.mnu_RubiPriorityforUDtalk.Checked;
            }

            bool isPlayback = false;

            switch ((string)Command.Item["Method"])
            {
                case "INPUT":
                    // TIMER actions produce no traffic; NEXT sends the line-break marker, prefixed
                    // with the own address, on port 21 to every connected author to reset their
                    // monitor line.
                    if ((string)Command.Item["Action"] == "TIMER") break;
                    if ((string)Command.Item["Action"] == "NEXT")
                    {
                        //モニタのクリア
                        string MessageOut2_Org = string.Format("{0},$改行$", CommUDP21.Addr);
                        foreach (KeyValuePair<string, AuthorClass> Ac in ConnectedAuthorList)
                        {
                            CommUDP21.Transmit(Ac.Value.IP, CommUDP21.Port, CommUDP21.Encode.GetBytes(MessageOut2_Org), false, false);
                        }
                        //パートナーモニタのクリア
                        if (PartnerIP != "" && (string)Command.Item["Mode"] != "BRAILLE")
                        {
                            //パートナーへ送信
                            CommUDP12.Transmit(PartnerIP, CommUDP12.Port, CommUDP12.Encode.GetBytes("$改行$"), false, false);
                        }
                        break;
                    }

                    // MsgTxt is the default text; when MsgTxt_Ex exists and auto-ruby is checked,
                    // the ruby-marked text is converted to backtick ruby tags instead.
                    string WriteIT = "";
                    if (Command.Item.ContainsKey("MsgTxt"))
                    {
                        WriteIT = (string)Command.Item["MsgTxt"];
                    }
                    //IPtalk送信時はIPtalklMachan間ルビ変換を行う
                    bool RubiCheck = false;
                    MainWindow.Invoke(new Action(() => RubiCheck = MainWindow.mnu_AutoRubi.Checked));

                    if (Command.Item.ContainsKey("MsgTxt_Ex") & RubiCheck == true)
                    {
                        //IPtalkにはルビは要らないので除去
                        WriteIT = Convert_DispayStringIPtalkRubi((string)Command.Item["MsgTxt_Ex"]);
                    }

                    // The monitor datagram carries the whole line on one line, so line breaks
                    // become "■": "ab\r\ncd" is sent as "ab■cd".
                    string WriteIT_CRtoBlank = WriteIT.Replace("\r\n", "■");
                    string WriteIT_RawForm = WriteIT;                               //記録用原文

                    // An empty line is never sent bare: a MONITOR update sends the 〇消去〇 marker and
                    // any other action sends the line-break marker.
                    if (WriteIT == "" || WriteIT == "\r\n")
                    {
                        if ((string)Command.Item["Action"] == "MONITOR")
                        {
                            WriteIT_CRtoBlank = "〇消去〇";
                        }
                        else
                        {
                            WriteIT_CRtoBlank = "$改行$";
                        }
                    }
                    // Monitor datagrams start with this terminal's address and a comma, which is
                    // the form UDP_Recv21 splits on the receiving side; partner datagrams below
                    // carry no prefix.
                    string MessageOut = string.Format("{0},{1}", CommUDP21.Addr, WriteIT_CRtoBlank);
                    string MessageOut2 = string.Format("{0},$改行$", CommUDP21.Addr);       //確定用
                    string MessageOut3 = string.Format("{0},〇消去〇", CommUDP21.Addr);
                    string MessageOut4 = string.Format("{0},●消去●", CommUDP21.Addr);

                    //パートナーへの送信
                    if (PartnerIP != "" && (string)Command.Item["Mode"] != "BRAILLE")
                    {
                        if ((string)Command.Item["Action"] == "DEL" || (string)Command.Item["Action"] == "CANCEL")
                        {
                            //パートナーへ送信
                            CommUDP12.Transmit(PartnerIP, CommUDP12.Port, CommUDP12.Encode.GetBytes("〇消去〇"), false, false);
                        }
                        else if ((string)Command.Item["Action"] == "FIN")
                        {
                            CommUDP12.Transmit(PartnerIP, CommUDP12.Port, CommUDP12.Encode.GetBytes("$改行$"), false, false);
                        }
                        else
                        {
                            //パートナーへ送信
                            CommUDP12.Transmit(PartnerIP, CommUDP12.Port, CommUDP12.Encode.GetBytes(WriteIT_CRtoBlank), false, false);
                        }
                    }
                    if ((string)Command.Item["Action"] == "DEL")
                    {
                        //接続先情報
                        foreach (KeyValuePair<string, AuthorClass> Ac in ConnectedAuthorList)
                        {
                            CommUDP21.Transmit(Ac.Value.IP, CommUDP21.Port, CommUDP21.Encode.GetBytes(MessageOut3), false, false);
                        };
                    }
                    else if ((string)Command.Item["Action"] == "SET" || (string)Command.Item["Action"] == "MONITOR" || (string)Command.Item["Action"] == "PRE")
                    {
                        //接続先情報
                        if ((string)Command.Item["Mode"] != "BRAILLE")
                        {
                            foreach (KeyValuePair<string, AuthorClass> Ac in ConnectedAuthorList)
                            {
                                CommUDP21.Transmit(Ac.Value.IP, CommUDP21.Port, CommUDP21.Encode.GetBytes(MessageOut), false, false);
                            };
                        }
                    }
                    else if ((string)Command.Item["Action"] == "FIN" || (string)Command.Item["Action"] == "DIRECT")
                    {
                        //位置調整のためにDataSearchで訂正しない
                        if (SendedTextID.Contains((string)Command.Item["MsgID"]))
                        {
                            //訂正情報の場合
                            ViewDataClass vdc = new ViewDataClass();
                            vdc = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, Command.Item["MsgID"].ToString());

                            if (vdc != null)
                            {
                                // Corrections are computed only for lines locked earlier, since
                                // the locked text in FixedTextList is the baseline the peers hold.
                                if (FixedTextList.ContainsKey((string)Command.Item["MsgID"]))
                                {
                                    string TextOrg = Command.Item.ContainsKey("MsgTxt_Ex") ? (string)Command.Item["MsgTxt_Ex"] : null;  //訂正した文（原稿は訂正が回線から戻るまで訂正前のまま）
                                    string TextFix = FixedTextList[(string)Command.Item["MsgID"]];  //サポートが入力した確定文
                                    if (TextOrg == null) TextOrg = WriteIT;

                                    // Both texts are split at line breaks and blank lines are
                                    // dropped, so "a\r\n\r\nb" and "a\r\nb" both become two lines
                                    // and compare line by line.
                                    List<string> TextOrgList = TextFix.Replace("\r\n", "\n").Split(new[] { '\n' }).ToList();
                                    List<string> TextDstList = TextOrg.Replace("\r\n", "\n").Split(new[] { '\n' }).ToList();

                                    //空白行は連絡しない様にする
                                    for (int Now = TextOrgList.Count - 1; Now >= 0; Now--)
                                    {
                                        if (TextOrgList[Now] == "") TextOrgList.RemoveAt(Now);
                                    }
                                    for (int Now = TextDstList.Count - 1; Now >= 0; Now--)
                                    {
                                        if (TextDstList[Now] == "") TextDstList.RemoveAt(Now);
                                    }

                                    //改行数が同じであれば修正（訂正情報の受信者は、原稿からMsgIDを探して訂正しないとエラー出るので注意）
                                    if (TextOrgList.Count == TextDstList.Count)
                                    {
                                        //送出済み文を連結
                                        string SendText = "";
                                        ViewDataClass DtChecked = new ViewDataClass();
                                        DtChecked = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, Command.Item["MsgID"].ToString(), 1, true, false, false);
                                        do
                                        {
                                            if (DtChecked == null) break;
                                            SendText += DtChecked.MsgData;
                                            DtChecked = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, DtChecked.MsgID, 1, true, false, false);
                                        } while (true);

                                        for (int Now = 0; Now < TextOrgList.Count; Now++)
                                        {
                                            // For each changed line, the number of times the old
                                            // line occurs in SendText is counted; two earlier
                                            // occurrences produce 3 in the fourth field of the
                                            // datagram.
                                            if (TextDstList[Now] != TextOrgList[Now] && TextOrgList[Now] != "")
                                            {
                                                MatchCollection m = Regex.Matches(SendText, Regex.Escape(TextOrgList[Now]));

                                                string SendString = "";
                                                // Both datagram forms have five fields, old text,
                                                // new text, false, occurrence and 8; auto-ruby
                                                // converts ruby markup to backtick tags, otherwise
                                                // the ruby blocks are cut out.
                                                if (isAutoRubi == true)
                                                {
                                                    SendString = Convert_DispayStringIPtalkRubi(TextOrgList[Now]) + "," + Convert_DispayStringIPtalkRubi(TextDstList[Now]) + ",false," + (m.Count + 1).ToString() + ",8";
                                                }
                                                else
                                                {
                                                    SendString = Convert_DispayStringMachanRubiCut(TextOrgList[Now]) + "," + Convert_DispayStringMachanRubiCut(TextDstList[Now]) + ",false," + (m.Count + 1).ToString() + ",8";
                                                }

                                                //IPtalkコネクタへ送信
                                                foreach (var Ac in ConnectedAuthorList)
                                                {
                                                    // Port 39 is the one UDP_Recv39 reads, with the same
                                                    // five-field layout.
                                                    CommUDP39.Transmit(Ac.Value.IP, CommUDP39.Port, CommUDP39.Encode.GetBytes(SendString), false, false);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            //接続先情報
                            foreach (var Ac in ConnectedAuthorList)
                            {
                                // First send: each author gets the raw text line by line on port
                                // 11; with Enter-as-return checked "ab\r\ncd" goes out as "ab",
                                // the line-break marker and "cd", otherwise just "ab" and "cd".
                                string WriteITs = WriteIT_RawForm;
                                while (WriteITs.IndexOf("\r\n") >= 0)
                                {
                                    string tWrite = "";
                                    if (WriteITs.IndexOf("\r\n") > 0)
                                    {
                                        tWrite = WriteITs.Substring(0, WriteITs.IndexOf("\r\n"));
                                    }
                                    WriteITs = WriteITs.Remove(0, WriteITs.IndexOf("\r\n") + 2);     //改行分クリア
                                    // The ID is added to SendedTextID only after the author loop,
                                    // so this check passes for every author in the same call.
                                    if (SendedTextID.IndexOf((string)Command.Item["MsgID"]) < 0)
                                    {
                                        if (tWrite != "")
                                        {
                                            //送信済み保持
                                            CommUDP11.Transmit(Ac.Value.IP, CommUDP11.Port, CommUDP11.Encode.GetBytes(tWrite), false, false);
                                        }
                                        if (!isReturnCR)
                                        {
                                            CommUDP11.Transmit(Ac.Value.IP, CommUDP11.Port, CommUDP11.Encode.GetBytes("$改行$"), false, false);
                                        }
                                    }
                                }
                                // Text after the last line break is sent without a trailing
                                // marker.
                                if (WriteITs != "")     //末尾
                                {
                                    if (SendedTextID.IndexOf((string)Command.Item["MsgID"]) < 0)
                                    {
                                        CommUDP11.Transmit(Ac.Value.IP, CommUDP11.Port, CommUDP11.Encode.GetBytes(WriteITs), false, false);
                                    }
                                }

                                // An empty line still reaches the peers as a single line-break
                                // marker.
                                if (WriteIT == "")
                                {
                                    if (SendedTextID.IndexOf((string)Command.Item["MsgID"]) < 0)
                                    {
                                        CommUDP11.Transmit(Ac.Value.IP, CommUDP11.Port, CommUDP11.Encode.GetBytes("$改行$"), false, false);
                                    }
                                }
                            }
                            //接続先情報 クリア
                            foreach (var Ac in ConnectedAuthorList)
                            {
                                CommUDP21.Transmit(Ac.Value.IP, CommUDP21.Port, CommUDP21.Encode.GetBytes(MessageOut2), false, false);
                            }
                            //送信済みにしておく
                            SendedTextID.Add((string)Command.Item["MsgID"]);
                        }
                    }
                    else if ((string)Command.Item["Action"] == "CANCEL")
                    {
                        //未確定発言クリア
                        foreach (KeyValuePair<string, AuthorClass> Ac in ConnectedAuthorList)
                        {
                            CommUDP21.Transmit(Ac.Value.IP, CommUDP21.Port, CommUDP21.Encode.GetBytes(MessageOut3), false, false);
                        }
                    }
                    else if ((string)Command.Item["Action"] == "SENDNAME")
                    {
                        //選択された端末に発言
                        foreach (KeyValuePair<string, AuthorClass> Ac in ConnectedAuthorList)
                        {
                            if (SendedTextID.IndexOf((string)Command.Item["MsgID"]) < 0)
                            {
                                CommUDP11.Transmit(Ac.Value.IP, CommUDP11.Port, CommUDP11.Encode.GetBytes(WriteIT), false, false);
                            }
                        }

                        //送信済みにしておく
                        SendedTextID.Add((string)Command.Item["MsgID"]);
                    }

                    // LOCK ON stores the record's current text as the correction baseline, LOCK
                    // OFF drops it; either way an echo with Result and Token set to YES is queued.
                    if ((string)Command.Item["Mode"] == "LOCK")
                    {
                        if ((string)Command.Item["Action"] == "ON")
                        {
                            var vdc = new ViewDataClass();
                            vdc = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, (string)Command.Item["MsgID"]);
                            if (vdc != null)
                            {
                                if (vdc.MsgSubData != null)
                                {
                                    // MsgSubData is preferred when the record has it, otherwise
                                    // MsgData, and the FIX branch below uses the same choice.
                                    FixedTextList[(string)Command.Item["MsgID"]] = vdc.MsgSubData;
                                }
                                else
                                {
                                    FixedTextList[(string)Command.Item["MsgID"]] = vdc.MsgData;
                                }
                            }
                        }
                        else
                        {
                            if (FixedTextList.ContainsKey((string)Command.Item["MsgID"]))
                            {
                                FixedTextList.Remove((string)Command.Item["MsgID"]);
                            }
                        }

                        //送出を確定（バグ回避のため）
                        var ErrSend = new JsonConverter();
                        ErrSend.Add("Method", "INPUT");
                        ErrSend.Add("Mode", "LOCK");
                        ErrSend.Add("Action", Command.Item["Action"]);
                        ErrSend.Add("AuthorID", Command.Item["AuthorID"]);
                        ErrSend.Add("SenderID", Command.Item["SenderID"]);
                        ErrSend.Add("MsgID", Command.Item["MsgID"]);
                        ErrSend.Add("CR", Command.Item["CR"]);
                        // Seconds since 1970-01-01 as a double: the tick difference is divided by
                        // 10,000,000 ticks per second, so 15,000,000 ticks give 1.5.
                        ErrSend.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
                        ErrSend.Add("MsgTxt", "");
                        ErrSend.Add("ChainNG", "YES");
                        ErrSend.Add("Result", "YES");
                        ErrSend.Add("Token", "YES");

                        //Machan送出キュー（タイマー呼び出し）に追加
                        lock (LockQueue)
                        {
                            LockQueue.Enqueue(ErrSend);
                        }

                        // Stopping before setting the interval and starting again moves the
                        // pending Tick 50 ms past this enqueue.
                        _lockTimer.Stop();
                        _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                        _lockTimer.Start();
                    }

                    // START and LOCK lock the line and queue a LOCK ON echo built from the stored
                    // record; UNLOCK drops the baseline and queues LOCK OFF; nothing is queued
                    // when the record is not found.
                    if ((string)Command.Item["Mode"] == "FIX")
                    {
                        //原稿側から端末の固定を解除する場合（次の発言は送らないようにする）
                        if ((string)Command.Item["Action"] == "START" || (string)Command.Item["Action"] == "LOCK")
                        {
                            //Auto渡し期間中にDBに書き込んでいるので、送ると二重になる
                            var vdc = new ViewDataClass();
                            vdc = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, (string)Command.Item["MsgID"]);
                            if (vdc != null)
                            {
                                if (vdc.MsgSubData != null)
                                {
                                    FixedTextList[(string)Command.Item["MsgID"]] = vdc.MsgSubData;
                                }
                                else
                                {
                                    FixedTextList[(string)Command.Item["MsgID"]] = vdc.MsgData;
                                }

                                //送出を確定（バグ回避のため）
                                var ErrSend = new JsonConverter();

                                ErrSend.Add("Method", "INPUT");
                                ErrSend.Add("Mode", "LOCK");
                                ErrSend.Add("Action", "ON");
                                ErrSend.Add("AuthorID", vdc.AuthorID);
                                ErrSend.Add("SenderID", MainWindow.MyUserID);
                                ErrSend.Add("MsgID", Command.Item["MsgID"]);
                                ErrSend.Add("CR", vdc.CarrigeReturn ? "RETURN" : "");
                                ErrSend.Add("MsgTxt", vdc.MsgData);

                                ErrSend.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
                                ErrSend.Add("Result", "YES");
                                ErrSend.Add("Token", "YES");
                                ErrSend.Add("ChainNG", "YES");

                                lock (LockQueue)
                                {
                                    LockQueue.Enqueue(ErrSend);
                                }

                                _lockTimer.Stop();
                                _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                                _lockTimer.Start();

                                //送出者が原稿の場合はここで画面表示とアラートだす
                                if ((string)Command.Item["SenderID"] == MainWindow.MyUserID)
                                {
                                    string MessageOut_Org = string.Format("{0},{1}", CommUDP21.Addr, vdc.MsgData);
                                    if (vdc.MsgData == "")
                                    {
                                        MessageOut_Org = string.Format("{0},$改行$", CommUDP21.Addr);
                                    }
                                    //接続先情報
                                    foreach (var Ac in ConnectedAuthorList)
                                    {
                                        CommUDP21.Transmit(Ac.Value.IP, CommUDP21.Port, CommUDP21.Encode.GetBytes(MessageOut_Org), false, false);
                                    }

                                    if (PartnerIP != "" && (string)Command.Item["Mode"] != "BRAILLE")
                                    {
                                        //パートナーへ送信
                                        CommUDP12.Transmit(PartnerIP, CommUDP12.Port, CommUDP12.Encode.GetBytes(vdc.MsgData), false, false);
                                    }
                                }
                            }
                        }
                        if ((string)Command.Item["Action"] == "UNLOCK")
                        {
                            ViewDataClass vdc = new ViewDataClass();
                            vdc = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, (string)Command.Item["MsgID"]);
                            if (vdc != null)
                            {
                                if (FixedTextList.ContainsKey((string)Command.Item["MsgID"]))
                                {
                                    FixedTextList.Remove((string)Command.Item["MsgID"]);
                                }
                                //送出を確定（バグ回避のため）
                                JsonConverter ErrSend = new JsonConverter();

                                ErrSend.Add("Method", "INPUT");
                                ErrSend.Add("Mode", "LOCK");
                                ErrSend.Add("Action", "OFF");
                                ErrSend.Add("AuthorID", vdc.AuthorID);
                                ErrSend.Add("SenderID", MainWindow.MyUserID);
                                ErrSend.Add("MsgID", Command.Item["MsgID"]);
                                ErrSend.Add("CR", vdc.CarrigeReturn ? "RETURN" : "");
                                ErrSend.Add("MsgTxt", "");
                                ErrSend.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
                                ErrSend.Add("Result", "YES");
                                ErrSend.Add("Token", "YES");
                                ErrSend.Add("ChainNG", "YES");

                                lock (LockQueue)
                                {
                                    LockQueue.Enqueue(ErrSend);
                                }

                                _lockTimer.Stop();
                                _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                                _lockTimer.Start();
                            }
                        }
                    }

                    //確定発言の固定解除と、メッセージの送出
                    if ((string)Command.Item["Mode"] == "DATA")
                    {
                        // A final data command drops the lock baseline and, unless UnlockRequest
                        // is present and false, queues a LOCK OFF echo for the record.
                        if ((string)Command.Item["Action"] == "FIN")
                        {
                            ViewDataClass vc = new ViewDataClass();
                            vc = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, Command.Item["MsgID"].ToString());
                            if (vc != null)
                            {
                                if (FixedTextList.ContainsKey((string)Command.Item["MsgID"]))
                                {
                                    FixedTextList.Remove((string)Command.Item["MsgID"]);
                                }

                                if (!Command.Item.ContainsKey("UnlockRequest") || (bool)Command.Item["UnlockRequest"])//\r\r付きだったら固定解除リクエストは送らない
                                {
                                    //送出を確定（バグ回避のため）
                                    JsonConverter ErrSend = new JsonConverter();

                                    ErrSend.Add("Method", "INPUT");
                                    ErrSend.Add("Mode", "LOCK");
                                    ErrSend.Add("Action", "OFF");
                                    ErrSend.Add("AuthorID", vc.AuthorID);
                                    ErrSend.Add("SenderID", MainWindow.MyUserID);
                                    ErrSend.Add("MsgID", Command.Item["MsgID"]);
                                    ErrSend.Add("CR", vc.CarrigeReturn ? "RETURN" : "");
                                    ErrSend.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
                                    ErrSend.Add("MsgTxt", "");
                                    ErrSend.Add("ChainNG", "YES");
                                    ErrSend.Add("Result", "YES");
                                    ErrSend.Add("Token", "YES");

                                    lock (LockQueue)
                                    {
                                        LockQueue.Enqueue(ErrSend);
                                    }

                                    _lockTimer.Stop();
                                    _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                                    _lockTimer.Start();
                                }
                            }
                        }
                        // Text starting with "@" is a command: "@clear" in any case, such as
                        // "@Clear all", sends cls on port 23, which UDP_Recv23 handles, and any
                        // other "@" text is sent nowhere; plain text goes to port 27 for
                        // UDP_Recv27.
                        if ((string)Command.Item["Action"] == "MSG")
                        {
                            //新規メッセージを送信
                            foreach (var Ac in ConnectedAuthorList)
                            {
                                // The Length checks guard each Substring, so "@" alone and "@cle"
                                // are not treated as clear.
                                if (((string)Command.Item["MsgTxt"]).Length > 0 && (((string)Command.Item["MsgTxt"]).ToLower()).Substring(0, 1) == "@")
                                {
                                    //やっつけ
                                    if (((string)Command.Item["MsgTxt"]).Length > 5 && ((((string)Command.Item["MsgTxt"]).ToLower()).Substring(0, 6) == "@clear"))
                                    {
                                        //送信済み保持
                                        if (SendedTextID.IndexOf((string)Command.Item["MsgID"]) < 0)
                                        {
                                            CommUDP23.Transmit(Ac.Value.IP, CommUDP23.Port, CommUDP23.Encode.GetBytes("cls"), false, false);
                                        }
                                    }
                                }
                                else
                                {
                                    if (SendedTextID.IndexOf((string)Command.Item["MsgID"]) < 0)
                                    {
                                        CommUDP27.Transmit(Ac.Value.IP, CommUDP27.Port, CommUDP27.Encode.GetBytes((string)Command.Item["MsgTxt"]), false, false);
                                    }
                                }
                            }
                            //送信済みにしておく
                            SendedTextID.Add((string)Command.Item["MsgID"]);
                            // Returning here skips the PARTNER block, which never applies to DATA
                            // commands.
                            return;
                        }
                    }

                    //パートナーIFの指示はパートナーへ
                    if ((string)Command.Item["Mode"] == "PARTNER")
                    {
                        // Reverse lookup of the author's address: with UserIDList holding {"A":
                        // id1}, AuthorID id1 gives "A"; no match gives the default pair whose Key
                        // is null.
                        string SendString = UserIDList.FirstOrDefault(x => x.Value == (string)Command.Item["AuthorID"]).Key;
                        //パートナー切り替え
                        if ((string)Command.Item["Action"] == "SET")
                        {
                            // An existing partner is released with Can-Partner before the new one
                            // is requested, so at most one partner is held.
                            if (PartnerIP != "")
                            {
                                //今つながっていたら切る
                                string Message = string.Format("{0},{1},{2},Can-Partner,Req", CommUDP19.Addr, PartnerIP, ConfigWindow.AuthorName.Text);
                                CommUDP19.Transmit(PartnerIP, CommUDP19.Port, CommUDP19.Encode.GetBytes(Message), false, false);
                                PartnerIP = "";
                            }
                            if (SendString != null)
                            {
                                //パートナー切り替え設定
                                PartnerIP = SendString;
                                //切り替え通信開始（相手に切り替えさせる）
                                string Message = string.Format("{0},{1},{2},Req-Partner,Req", CommUDP19.Addr, SendString, ConfigWindow.AuthorName.Text);
                                CommUDP19.Transmit(SendString, CommUDP19.Port, CommUDP19.Encode.GetBytes(Message), false, false);
                                return;
                            }
                        }
                        // RESET releases the current partner and does nothing when none is set.
                        if ((string)Command.Item["Action"] == "RESET" && PartnerIP != "")
                        {
                            //切り替え通信（相手に切り替えさせる）
                            string Message = string.Format("{0},{1},{2},Can-Partner,Req", CommUDP19.Addr, PartnerIP, ConfigWindow.AuthorName.Text);
                            CommUDP19.Transmit(PartnerIP, CommUDP19.Port, CommUDP19.Encode.GetBytes(Message), false, false);
                            PartnerIP = "";
                            return;
                        }
                    }
                    break;

                // Every ALERT action ends without sending anything.
                case "ALERT":
                    if ((string)Command.Item["Action"] == "SET") break;         // MsgTxtがないので
                    if ((string)Command.Item["Action"] == "FIN") break;         // MsgTxtは表示されないので
                    break;

                case "ROLLWND":     //原稿モニタからのイベント（原稿の文字列を取得）イベント
                    // The position message carries the line number in MsgID, as UDP_Recv40 builds
                    // it; an unparsable value leaves RecvPosition_Num at 0.
                    if ((string)Command.Item["Mode"] == "MONITOR" && (string)Command.Item["Action"] == "POS")
                    {
                        string RecvPosition = (string)Command.Item["MsgID"];
                        int RecvPosition_Num = 0;
                        int.TryParse(RecvPosition, out RecvPosition_Num);

                        //変化情報送出
                        foreach (var tAc in ConnectedAuthorList)
                        {
                            // The owner's own address is skipped, so only other authors get both
                            // roll lists cleared and then refilled.
                            if ((tAc.Value.IP != ConfigWindow.SendOwnerIP || isPlayback))
                            {
                                CommUDP34.Transmit(tAc.Value.IP, CommUDP34.Port, CommUDP34.Encode.GetBytes("$消去$"), false, false);
                                CommUDP35.Transmit(tAc.Value.IP, CommUDP35.Port, CommUDP35.Encode.GetBytes("$消去$"), false, false);
                                // The document is read on the roll window's thread, and all lines
                                // for one author are sent inside that Invoke.
                                RollWnd.Invoke(new Action(() =>
                                    {
                                        for (int Line = RecvPosition_Num - 10; Line < RecvPosition_Num + 20; Line++)
                                        {
                                            //改行分クリア
                                            if (Line < 0)
                                            {
                                                CommUDP35.Transmit(tAc.Value.IP, CommUDP35.Port, CommUDP35.Encode.GetBytes("$改行$"), false, false);
                                                continue;
                                            }

                                            string WriteIt = "";
                                            // Lines past the document end are not sent, so near
                                            // the end fewer than thirty lines go out.
                                            if (RollWnd.SyncRoll.Document.LineCount <= Line) break;
                                            try
                                            {
                                                int LineLength = RollWnd.SyncRoll.Document.GetLineLength(Line);
                                                WriteIt = RollWnd.SyncRoll.Document.GetTextInRange(Line, 0, Line, LineLength);
                                            }
                                            catch (Exception mE)
                                            {
                                                //たまに書き換えに失敗する
                                            }

                                            // A line that is empty, or whose read failed and left
                                            // WriteIt empty, becomes the line-break marker.
                                            if (WriteIt == "" || WriteIt == "\r\n") WriteIt = "$改行$";

                                            if (Line < RecvPosition_Num)
                                            {
                                                CommUDP35.Transmit(tAc.Value.IP, CommUDP35.Port, CommUDP35.Encode.GetBytes(WriteIt), false, false);
                                            }
                                            else
                                            {
                                                CommUDP34.Transmit(tAc.Value.IP, CommUDP34.Port, CommUDP34.Encode.GetBytes(WriteIt), false, false);
                                            }
                                        }
                                        // A master document also sends the position plus one on
                                        // port 40; with on-monitor checked the editor cursor moves
                                        // to the line before the position.
                                        if (RollWnd.mnu_MasterDocument.Checked)
                                        {
                                            CommUDP40.Transmit(tAc.Value.IP, CommUDP40.Port, CommUDP40.Encode.GetBytes((RecvPosition_Num + 1).ToString()), false, false);
                                        }
                                        if (RollWnd.mnu_OnMonitor.Checked)
                                        {
                                            RollWnd.CursorSet(RollWnd.SyncRoll, RecvPosition_Num - 1, 0, -5);
                                        }
                                    }));
                            }
                        }
                    }
                    // A sync request gets only a popup command; no file content is sent.
                    if ((string)Command.Item["Mode"] == "MONITOR" && (string)Command.Item["Action"] == "SYNCREQEST")
                    {
                        var SendAlert = new JsonConverter();
                        SendAlert.Add("Method", "POPUP");
                        SendAlert.Add("MsgTxt", "ファイル内容の同期がとれる機能はIPtalkにありません。子に同じファイル渡し、ひらいてください。");
                        SendAlert.Add("ChainNG", "YES");
                        MainCommand_Invoke(SendAlert);
                    }
                    break;
                default:
                    break;
            }
        }
        //Macnan側の入力
        void Lock_Tick(object sender, EventArgs e)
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

        //Machanに相当する情報を通知
        void UDP_Recv11(IPEndPoint groupEP, byte[] data)
        {
            //リプレイ中は通信は止める
            if (PlaybackWnd.TimeUpdate.Enabled && PlaybackWnd.NowRecording == false) { return; }


            // The first datagram from an address mints a new user ID; later datagrams from the
            // same address reuse it until Stop clears the map.
            if (!UserIDList.ContainsKey(groupEP.Address.ToString())) UserIDList[groupEP.Address.ToString()] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[groupEP.Address.ToString()];

            if (cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll) != null || ConfigWindow.IPtalk_BroadcastFlag.Checked)
            {
                //byte[]をStingに
                string mRxData = CommUDP11.Encode.GetString(data);
                //送信者情報の保存と取得（接続情報を配布）
                AuthorClass ClassAuthor = cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll);
                // With broadcast reception on, an unknown sender is registered as "noname" so the
                // line has an author to belong to.
                if (ClassAuthor == null)
                {
                    ClassAuthor = new AuthorClass();
                    ClassAuthor.Name = "noname";
                    ClassAuthor.IP = groupEP.Address.ToString();
                    ClassAuthor.ID = UserExsistsControll;
                    ClassAuthor.CommType = "udp";
                    ClassAuthor.Group = "";
                    ClassAuthor.ToolName = "jp.or.nck.iptalk9t";
                    if (ClassAuthor.IP == null)
                    {
                        IPAddress fakeIP = new IPAddress(0);
                        IPAddress.TryParse("10.0.0." + MainWindow.MachanData.Data_Auth.Count(), out fakeIP);
                        ClassAuthor.IP = fakeIP.ToString();
                    }
                    cls_DS.DataAdd(MainWindow.MachanData, ClassAuthor, PartnerWnd, MainWindow.MyUserID);
                }

                // The line-break marker becomes a real "\r\n" and "$null$" is removed before any
                // other processing.
                mRxData = mRxData.Replace("$null$", "");
                mRxData = mRxData.Replace("$改行$", "\r\n");

                // With braille assist checked, empty lines and bare line breaks are dropped;
                // otherwise every line passes.
                if (!InputWindow.mnu_BraillAssist.Checked || (InputWindow.mnu_BraillAssist.Checked && mRxData != "\r\n" && mRxData != ""))
                {
                    // The ID a preview from UDP_Recv21 left in InputIDList is reused, so the final
                    // text replaces that preview; with no entry or an empty one a new ID is made.
                    string MsgID = Guid.NewGuid().ToString();
                    if (InputIDList.ContainsKey(UserExsistsControll))
                    {
                        MsgID = InputIDList[UserExsistsControll];
                        if (MsgID == "") MsgID = Guid.NewGuid().ToString();
                    }

                    // Removes the markers "`0" through "`9" that the peer puts in its text.
                    for (int i = 0; i < 10; i++)
                    {
                        mRxData = mRxData.Replace("`" + i, "");
                    };

                    // With Enter-as-return checked the CR field is empty and an empty line becomes
                    // "\r\n"; otherwise CR is RETURN.
                    string Retern = "RETURN";
                    if (InputWindow.mnu_Ret_Enter.Checked)
                    {
                        Retern = "";
                        if (mRxData == "") mRxData = "\r\n";
                    }

                    //Machan側へ情報を送る
                    var RecvCommand = new JsonConverter();

                    RecvCommand.Add("Method", "INPUT");
                    RecvCommand.Add("Mode", "DATA");
                    RecvCommand.Add("Action", "FIN");
                    RecvCommand.Add("AuthorID", ClassAuthor.ID);
                    RecvCommand.Add("AuthorName", ClassAuthor.Name);
                    RecvCommand.Add("SenderID", ClassAuthor.ID);
                    RecvCommand.Add("IP", groupEP.Address.ToString());
                    RecvCommand.Add("MsgID", MsgID);
                    RecvCommand.Add("MsgTxt", mRxData);
                    RecvCommand.Add("CR", Retern);
                    RecvCommand.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);

                    //データの経路不明データとして加工する
                    RecvCommand.Add("DataRoute", "OUTER");
                    RecvCommand.Add("ShowText", "YES");
                    RecvCommand.Add("ChainNG", "YES");

                    //ルビタグを含むか確認する　IPtalk独自
                    RubiExpand(mRxData, ref RecvCommand);   //ルビは外側の工夫
                    RecvCommand.Item["MsgTxt"] = Convert_DispayStringIPtalkRubiCut((string)RecvCommand.Item["MsgTxt"]);   //ルビタグは中身

                    // Clearing the entry makes the next preview from this user start a new line.
                    InputIDList[UserExsistsControll] = "";
                    MainCommand_Invoke(RecvCommand);
                    // Recording the ID stops Machan_Comm_Recv from sending this line back to the
                    // peers when the main window passes it on as FIN.
                    SendedTextID.Add(MsgID);
                }
            }
        }

        //パートナーとの対話
        void UDP_Recv12(IPEndPoint groupEP, byte[] data)
        {
            //リプレイ中は通信は止める
            if (PlaybackWnd.TimeUpdate.Enabled && PlaybackWnd.NowRecording == false) { return; }

            if (!UserIDList.ContainsKey(groupEP.Address.ToString())) UserIDList[groupEP.Address.ToString()] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[groupEP.Address.ToString()];
        }

        //IPtalkルビ（`rあおたく`s青の森）を解析して、リストにする
        void RubiExpand(string Text, ref JsonConverter Command)
        {
            string WriteITs = Text;
            int start, middle;
            JsonListConverter Dictionaries = new JsonListConverter();

            while ((start = WriteITs.IndexOf("`r")) >= 0)
            {
                middle = WriteITs.IndexOf("`s");
                // Stops when no "`s" follows; an "`s" before the "`r" also ends the scan.
                if (start >= middle) break;                     //開始行以前に途切れていたら

                string SpokenForm = WriteITs.Substring(start + 2, middle - start - 2);
                int EndPos = (middle - start) / 2;
                if (EndPos == 0) EndPos = 1;
                // When the text ends early the written length is trimmed to what remains: with
                // only "XY" after "`s" the length drops from 3 to 2.
                if ((middle + 2 + EndPos) >= WriteITs.Length) EndPos = WriteITs.Length - (middle + 2);       //突然ストリームの最後がルビ開始タグの場合、取得処理を分割して届くときがある対策

                string WrittenForm = "";
                if (EndPos > 0) WrittenForm = WriteITs.Substring(middle + 2, EndPos);
                if (WrittenForm != "")
                {
                    WrittenForm = WrittenForm.Replace("`r", "");
                    WrittenForm = WrittenForm.Replace("`s", "");
                    WrittenForm = WrittenForm.Replace("`", "");
                    Dictionary<string, string> Contents = new Dictionary<string, string>();
                    Contents["writtenForm"] = WrittenForm;
                    Contents["spokenForm"] = SpokenForm;
                    Dictionaries.Item.Add(Contents);
                }
                // Cutting at middle + 1 keeps the text after the backtick of "`s", so the next
                // "`r" search starts past the tag just read.
                WriteITs = WriteITs.Substring(middle + 1, WriteITs.Length - middle - 1);
            }
            // Morpheme is set on every call, as an empty list when no tag pair is found.
            Command.Item["Morpheme"] = Dictionaries.ToString();
        }

        //リプレイの訂正情報
        void UDP_Recv13(IPEndPoint groupEP, byte[] data)
        {
            //リプレイ中は通信は止める
            if (PlaybackWnd.TimeUpdate.Enabled && PlaybackWnd.NowRecording == false) { return; }

            if (!UserIDList.ContainsKey(groupEP.Address.ToString())) UserIDList[groupEP.Address.ToString()] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[groupEP.Address.ToString()];

            //送信者情報の保存
            if (cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll) == null)
            {
                if(!ConfigWindow.IPtalk_BroadcastFlag.Checked) return;
            }

            //byte[]をStingに
            string mRxData = CommUDP13.Encode.GetString(data);

            mRxData = mRxData.Replace("$null$", "");

            if (mRxData == "＜エラー＞行数違い！")
            {
                string Before = "";
                // Walks from the last collected line backwards, each one overwriting the record
                // found from the previous record's MsgID (empty at first); with lines [a, b, c], c
                // and b are applied and index 0 is not.
                for (int i = CorrectLine.Count - 1; i > 0; i--)
                {
                    ViewDataClass DataBack = cls_DS.DataSearch_View(MainWindow.MachanData, Before, 1, false, true, true);
                    if (DataBack == null) break;
                    //Machan側へ情報を送る

                    var RecvCommand3 = new JsonConverter();
                    RecvCommand3.Add("Method", "INPUT");
                    RecvCommand3.Add("Mode", "DATA");
                    RecvCommand3.Add("Action", "FIN");
                    RecvCommand3.Add("AuthorID", DataBack.AuthorID);
                    RecvCommand3.Add("SenderID", MainWindow.MyUserID);
                    RecvCommand3.Add("IP", groupEP.Address.ToString());
                    RecvCommand3.Add("MsgID", DataBack.MsgID);
                    RecvCommand3.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
                    RecvCommand3.Add("MsgTxt", CorrectLine[i]);
                    RecvCommand3.Add("CR", "RETURN");
                    RecvCommand3.Add("ShowText", "YES");

                    //データの経路不明データとして加工する
                    RecvCommand3.Add("DataRoute", "OUTER");
                    RecvCommand3.Add("ChainNG", "YES");

                    //ルビタグを含むか確認する
                    RubiExpand(CorrectLine[i], ref RecvCommand3);
                    RecvCommand3.Item["MsgTxt"] = Convert_DispayStringIPtalkRubiCut((string)RecvCommand3.Item["MsgTxt"]);   //ルビタグは中身

                    Before = DataBack.MsgID;
                    MainCommand_Invoke(RecvCommand3);
                }
                CorrectLine.Clear();
            }
            else if (mRxData != "`*" && mRxData != "`@") CorrectLine.Add(mRxData);
        }

        //IPtalk接続要求ネゴ
        void UDP_Recv18(IPEndPoint groupEP, byte[] data)
        {
            // Fields of the five-field form: 0 sender address, 2 name, 3 Req or Ans, 4 group;
            // field 1 is not read here.
            string[] RxData = CommUDP18.Encode.GetString(data).Split(new[] { ',' });
            int IPtalkGroup = 0;

            ConfigWindow.Invoke(new MethodInvoker(delegate
            {
                IPtalkGroup = ConfigWindow.IPtalkGroup.SelectedIndex + 1;
            }));

            // Unlike the text handlers, this one keys the user ID on the address written in field
            // 0 rather than the datagram source.
            if (!UserIDList.ContainsKey(RxData[0])) UserIDList[RxData[0]] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[RxData[0]];

            //全員への送信のみのとき
            if (RxData.Count() == 5)
            {
                //要求に対して同意する
                //要求部分
                if (RxData[3] == "Req")
                {
                    //送信者情報の保存
                    AuthorClass ClassAuthor = cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll);
                    bool DataAdd = false;
                    if (ClassAuthor == null)
                    {
                        ClassAuthor = new AuthorClass();
                        DataAdd = true;
                    }
                    ClassAuthor.Name = RxData[2];
                    ClassAuthor.IP = RxData[0];
                    ClassAuthor.ID = UserExsistsControll;
                    ClassAuthor.CommType = "udp";
                    ClassAuthor.Group = RxData[4];
                    ClassAuthor.ToolName = "jp.or.nck.iptalk9t";
                    // The author is stored before the group check, so a join from another group is
                    // added and then removed again just below.
                    cls_DS.DataAdd(MainWindow.MachanData, ClassAuthor, PartnerWnd, MainWindow.MyUserID);

                    if (RxData[4] == IPtalkGroup.ToString())
                    {
                        //接続したグループだったら
                        string Message = string.Format("{0},{1},{2},Ans,{3}", CommUDP18.Addr, RxData[0], ConfigWindow.AuthorName.Text, RxData[4]);

                        //接続開始
                        CommUDP22.Transmit(RxData[0], CommUDP22.Port, CommUDP22.Encode.GetBytes(Message), false, false);
                        StatusChange("メンバーが参加しました : " + RxData[2], "", true);

                        var RecvCommand = new JsonConverter();
                        RecvCommand.Add("Method", "REGIST");
                        RecvCommand.Add("Target", "USER");
                        if (DataAdd)
                        {
                            RecvCommand.Add("Mode", "JOIN");
                        }
                        else
                        {
                            RecvCommand.Add("Mode", "UPDATE");
                        }
                        RecvCommand.Add("AuthorID", UserExsistsControll);
                        RecvCommand.Add("SenderID", UserExsistsControll);
                        RecvCommand.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
                        RecvCommand.Add("IP", RxData[0]);
                        RecvCommand.Add("AuthorName", ClassAuthor.Name);
                        RecvCommand.Add("TName", ClassAuthor.ToolName);
                        RecvCommand.Add("ChainNG", "YES");

                        //経路表示(IPtalkの相乗り防止のため）
                        RecvCommand.Add("DataRoute", "OUTER");
                        RecvCommand.Add("VoiceSource", "none");

                        MainCommand_Invoke(RecvCommand);
                    }
                    else
                    {
                        // A Req from another group is taken as that terminal leaving: the author
                        // is removed and UserLogout sends BYE and releases the partner if it was
                        // that address.
                        cls_DS.DataDel(MainWindow.MachanData, ClassAuthor, PartnerWnd);      //もしかして切断？
                        UserLogout(UserExsistsControll, RxData[0]); //固定管理でPartner情報がクリアされなかったので
                    }
                }
                else if (RxData[3] == "Ans")
                {
                    //送信者情報の保存
                    AuthorClass ClassAuthor = cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll);
                    //接続したグループだったら
                    if (RxData[4] == IPtalkGroup.ToString())
                    {
                        bool DataAdd = false;
                        if (ClassAuthor == null)
                        {
                            ClassAuthor = new AuthorClass();
                            DataAdd = true;
                        }
                        ClassAuthor.Name = RxData[2];
                        ClassAuthor.IP = RxData[0];
                        ClassAuthor.ID = UserExsistsControll;
                        ClassAuthor.CommType = "udp";
                        ClassAuthor.Group = RxData[4];
                        ClassAuthor.ToolName = "jp.or.nck.iptalk9t";
                        cls_DS.DataAdd(MainWindow.MachanData, ClassAuthor, PartnerWnd, MainWindow.MyUserID);

                        StatusChange("メンバーが参加しました : " + RxData[2], "", true);

                        var RecvCommand = new JsonConverter();
                        RecvCommand.Add("Method", "REGIST");
                        RecvCommand.Add("Target", "USER");
                        if (DataAdd)
                        {
                            RecvCommand.Add("Mode", "JOIN");
                        }
                        else
                        {
                            RecvCommand.Add("Mode", "UPDATE");
                        }
                        RecvCommand.Add("AuthorID", UserExsistsControll);
                        RecvCommand.Add("SenderID", UserExsistsControll);
                        RecvCommand.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
                        RecvCommand.Add("AuthorName", ClassAuthor.Name);
                        RecvCommand.Add("IP", RxData[0]);
                        RecvCommand.Add("TName", "jp.or.nck.iptalk9t");
                        RecvCommand.Add("ChainNG", "YES");
                        RecvCommand.Add("VoiceSource", "none");

                        //経路表示(IPtalkの相乗り防止のため）
                        RecvCommand.Add("DataRoute", "OUTER");

                        MainCommand_Invoke(RecvCommand);
                    }
                    else
                    {
                        cls_DS.DataDel(MainWindow.MachanData, ClassAuthor, PartnerWnd);      //もしかして切断？
                        UserLogout(UserExsistsControll, RxData[0]);
                    }
                }
            }

            //個別への返答のみのとき
            if (RxData.Count() == 4)
            {
                if (RxData[3] == "Ans")
                {
                    //送信者情報の保存
                    AuthorClass ClassAuthor = cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll);
                    bool DataAdd = false;
                    if (ClassAuthor == null)
                    {
                        ClassAuthor = new AuthorClass();
                        DataAdd = true;
                    }
                    ClassAuthor.Name = RxData[2];
                    ClassAuthor.IP = RxData[0];
                    ClassAuthor.ID = UserExsistsControll;
                    ClassAuthor.CommType = "udp";
                    ClassAuthor.Group = IPtalkGroup.ToString();
                    ClassAuthor.ToolName = "jp.or.nck.iptalk9t";
                    cls_DS.DataAdd(MainWindow.MachanData, ClassAuthor, PartnerWnd, MainWindow.MyUserID);

                    StatusChange("メンバーが参加しました : " + RxData[2], "", true);

                    var RecvCommand = new JsonConverter();
                    RecvCommand.Add("Method", "REGIST");
                    RecvCommand.Add("Target", "USER");
                    if (DataAdd)
                    {
                        RecvCommand.Add("Mode", "JOIN");
                    }
                    else
                    {
                        RecvCommand.Add("Mode", "UPDATE");
                    }
                    RecvCommand.Add("AuthorID", UserExsistsControll);
                    RecvCommand.Add("SenderID", UserExsistsControll);
                    RecvCommand.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
                    RecvCommand.Add("IP", RxData[0]);
                    RecvCommand.Add("AuthorName", RxData[2]);
                    RecvCommand.Add("TName", "jp.or.nck.iptalk9t");
                    RecvCommand.Add("ChainNG", "YES");
                    RecvCommand.Add("VoiceSource", "none");

                    //経路表示(IPtalkの相乗り防止のため）
                    RecvCommand.Add("DataRoute", "OUTER");

                    MainCommand_Invoke(RecvCommand);
                }
            }
        }

        //IPtalk接続パートナー要求ネゴ
        void UDP_Recv19(IPEndPoint groupEP, byte[] data)
        {
            string[] RxData = CommUDP19.Encode.GetString(data).Split(new[] { ',' });
            int IPtalkGroup = 0;

            ConfigWindow.Invoke(new MethodInvoker(delegate
            {
                IPtalkGroup = ConfigWindow.IPtalkGroup.SelectedIndex + 1;
            }));

            if (!UserIDList.ContainsKey(RxData[0])) UserIDList[RxData[0]] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[RxData[0]];

            if (RxData.Count() == 5)
            {
                if (RxData[3] == "Req-Partner")
                {
                    // The sender becomes the partner for either Req or Ans, and the main window is
                    // told with PARTNER SET.
                    PartnerIP = RxData[0];
                    var RecvCommand = new JsonConverter();
                    RecvCommand.Add("Method", "INPUT");
                    RecvCommand.Add("Mode", "PARTNER");
                    RecvCommand.Add("Action", "SET");
                    RecvCommand.Add("AuthorID", UserExsistsControll);
                    RecvCommand.Add("SenderID", UserExsistsControll);
                    RecvCommand.Add("IP", RxData[0]);
                    RecvCommand.Add("ChainNG", "YES");

                    //経路表示(IPtalkの相乗り防止のため）
                    RecvCommand.Add("DataRoute", "OUTER");

                    MainCommand_Invoke(RecvCommand);
                    // Only a Req gets a reply, so an Ans ends the exchange after two datagrams.
                    if (RxData[4] == "Req")
                    {
                        string Message = string.Format("{0},{1},{2},Req-Partner,Ans", CommUDP19.Addr, RxData[0], ConfigWindow.AuthorName.Text);
                        CommUDP19.Transmit(RxData[0], CommUDP19.Port, CommUDP19.Encode.GetBytes(Message), false, false);
                    }
                }
                if (RxData[3] == "Can-Partner")
                {
                    // Release applies only when the datagram comes from the current partner's
                    // address; a Req is still answered even when it does not.
                    if (PartnerIP == groupEP.Address.ToString())
                    {
                        PartnerIP = "";

                        var RecvCommand = new JsonConverter();
                        RecvCommand.Add("Method", "INPUT");
                        RecvCommand.Add("Mode", "PARTNER");
                        RecvCommand.Add("Action", "RESET");
                        RecvCommand.Add("AuthorID", UserExsistsControll);
                        RecvCommand.Add("SenderID", UserExsistsControll);
                        RecvCommand.Add("IP", RxData[0]);
                        RecvCommand.Add("ChainNG", "YES");

                        //経路表示(IPtalkの相乗り防止のため）
                        RecvCommand.Add("DataRoute", "OUTER");
                        MainCommand_Invoke(RecvCommand);
                    }
                    if (RxData[4] == "Req")
                    {
                        string Message = string.Format("{0},{1},{2},Can-Partner,Ans", CommUDP19.Addr, RxData[0], ConfigWindow.AuthorName.Text);
                        CommUDP19.Transmit(RxData[0], CommUDP19.Port, CommUDP19.Encode.GetBytes(Message), false, false);
                    }
                }
            }
        }

        //IPtalkモニタ
        void UDP_Recv21(IPEndPoint groupEP, byte[] data)
        {

            //リプレイ中は通信は止める
            if (PlaybackWnd.TimeUpdate.Enabled && PlaybackWnd.NowRecording == false) { return; }

            try
            {
                //byte[]をStingに
                string mRxData = CommUDP21.Encode.GetString(data);
                string[] RxData = mRxData.Split(new[] { ',' });

                if (RxData.Count() > 0)
                {
                    if (!UserIDList.ContainsKey(RxData[0])) UserIDList[RxData[0]] = Guid.NewGuid().ToString();
                    string UserExsistsControll = UserIDList[RxData[0]];

                    if (cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll) != null || ConfigWindow.IPtalk_BroadcastFlag.Checked)
                    {
                        mRxData = mRxData.Replace("$null$", "");
                        mRxData = mRxData.Replace("$改行$", "\r\n");

                        //送信者情報の保存
                        AuthorClass ClassAuthor = cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll);
                        // A first field shorter than 7 characters ends handling; a dotted
                        // four-number address is at least that long.
                        if (RxData[0].Length < 7) { return; }      //やっつけ
                        if (ClassAuthor == null)
                        {
                            ClassAuthor = new AuthorClass();
                            ClassAuthor.Name = "noname";
                            ClassAuthor.IP = RxData[0];
                            ClassAuthor.ID = UserExsistsControll;
                            ClassAuthor.CommType = "udp";
                            ClassAuthor.Group = "";
                            ClassAuthor.ToolName = "jp.or.nck.iptalk9t";
                            cls_DS.DataAdd(MainWindow.MachanData, ClassAuthor, PartnerWnd, MainWindow.MyUserID);
                        }

                        if (RxData.Count() < 2) { return; }            //やっつけ
                        // Only the address prefix is removed, so commas in the text survive:
                        // "<address>,ab,c" leaves "ab,c".
                        mRxData = mRxData.Substring(RxData[0].Length + 1);

                        string MsgID = Guid.NewGuid().ToString();
                        if (InputIDList.ContainsKey(UserExsistsControll))
                        {
                            MsgID = InputIDList[UserExsistsControll];
                            if (MsgID == "") MsgID = Guid.NewGuid().ToString();
                        }

                        //Machan側へ情報を送る
                        var RecvCommand = new JsonConverter();

                        RecvCommand.Add("Method", "INPUT");
                        RecvCommand.Add("Mode", "DATA");
                        RecvCommand.Add("Action", "PRE");
                        RecvCommand.Add("AuthorID", ClassAuthor.ID);
                        RecvCommand.Add("SenderID", ClassAuthor.ID);
                        RecvCommand.Add("IP", RxData[0]);
                        RecvCommand.Add("MsgID", MsgID);
                        RecvCommand.Add("AuthorName", ClassAuthor.Name);
                        RecvCommand.Add("MsgTxt", mRxData);
                        RecvCommand.Add("CR", "RETURN");
                        RecvCommand.Add("ShowText", "NO");

                        //データの経路不明データとして加工する
                        RecvCommand.Add("ChainNG", "YES");
                        RecvCommand.Add("DataRoute", "OUTER");

                        // Stored before the command is sent, so the next preview and UDP_Recv11
                        // reuse the same MsgID.
                        InputIDList[UserExsistsControll] = MsgID;
                        MainCommand_Invoke(RecvCommand);
                    }
                }
            }
            catch (Exception e)
            {

            }
        }

        //CommUDP22
        void UDP_Recv22(IPEndPoint groupEP, byte[] data)
        {
            string[] RxData = CommUDP18.Encode.GetString(data).Split(new[] { ',' });

            if (!UserIDList.ContainsKey(RxData[0])) UserIDList[RxData[0]] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[RxData[0]];

            //個別への返答のみのとき
            if (RxData.Count() == 4)
            {
                int IPtalkGroup = 0;
                ConfigWindow.Invoke(new MethodInvoker(delegate
                {
                    IPtalkGroup = ConfigWindow.IPtalkGroup.SelectedIndex + 1;
                }));
                if (RxData[3] == IPtalkGroup.ToString())
                {
                    if (RxData[2] == "Req")
                    {
                        //送信者情報の保存
                        AuthorClass ClassAuthor = cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll);
                        bool DataAdd = false;
                        if (ClassAuthor == null)
                        {
                            ClassAuthor = new AuthorClass();
                            DataAdd = true;
                        }
                        ClassAuthor.Name = RxData[1];
                        ClassAuthor.IP = RxData[0];
                        ClassAuthor.ID = UserExsistsControll;
                        ClassAuthor.CommType = "udp";
                        ClassAuthor.Group = RxData[3];
                        ClassAuthor.ToolName = "jp.or.nck.iptalk9t";
                        cls_DS.DataAdd(MainWindow.MachanData, ClassAuthor, PartnerWnd, MainWindow.MyUserID);

                        //要求に対して同意する
                        string Message = string.Format("{0},{1},{2},Ans,{3}", CommUDP18.Addr, RxData[0], ConfigWindow.AuthorName.Text, RxData[3]);

                        //接続開始
                        CommUDP18.Transmit(RxData[0], CommUDP18.Port, CommUDP18.Encode.GetBytes(Message), false, false);
                        StatusChange("メンバーが参加しました : " + RxData[1], "", true);

                        var RecvCommand = new JsonConverter();
                        RecvCommand.Add("Method", "REGIST");
                        RecvCommand.Add("Target", "USER");
                        if (DataAdd)
                        {
                            RecvCommand.Add("Mode", "JOIN");
                        }
                        else
                        {
                            RecvCommand.Add("Mode", "UPDATE");
                        }
                        RecvCommand.Add("AuthorID", UserExsistsControll);
                        RecvCommand.Add("SenderID", UserExsistsControll);
                        RecvCommand.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
                        RecvCommand.Add("IP", RxData[0]);
                        RecvCommand.Add("AuthorName", ClassAuthor.Name);
                        RecvCommand.Add("TName", ClassAuthor.ToolName);
                        RecvCommand.Add("ChainNG", "YES");
                        RecvCommand.Add("VoiceSource", "none");

                        //経路表示(IPtalkの相乗り防止のため）
                        RecvCommand.Add("DataRoute", "OUTER");

                        MainCommand_Invoke(RecvCommand);
                    }
                }
                else
                {
                    //送信者情報の保存
                    AuthorClass ClassAuthor = cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll);
                    if (ClassAuthor != null)
                    {
                        ClassAuthor.Name = RxData[1];
                        ClassAuthor.IP = RxData[0];
                        ClassAuthor.ID = UserExsistsControll;
                        ClassAuthor.CommType = "udp";
                        ClassAuthor.Group = RxData[3];
                        ClassAuthor.ToolName = "jp.or.nck.iptalk9t";

                        cls_DS.DataDel(MainWindow.MachanData, ClassAuthor, PartnerWnd);      //もしかして切断？
                        UserLogout(UserExsistsControll, RxData[0]);
                    }
                }
            }
        }

        //IPtalk訂正・削除・クリアコマンド
        void UDP_Recv23(IPEndPoint groupEP, byte[] data)
        {

            //リプレイ中は通信は止める
            if (PlaybackWnd.TimeUpdate.Enabled && PlaybackWnd.NowRecording == false) { return; }

            if (!UserIDList.ContainsKey(groupEP.Address.ToString())) UserIDList[groupEP.Address.ToString()] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[groupEP.Address.ToString()];

            //送信者情報の保存
            if (cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll) == null)
            {
                if(!ConfigWindow.IPtalk_BroadcastFlag.Checked) return;
            }

            //byte[]をStingに
            string mRxData = CommUDP11.Encode.GetString(data);

            //訂正コマンド
            if (mRxData.Length > 3 && mRxData.Substring(0, 4) == "undo")
            {
                //モニタの場合は最後の発言を取得
                ViewDataClass vd = cls_DS.DataSearch_View(MainWindow.MachanData, "", 1, false, true, true);
                if (vd != null)
                {
                    //Machan側へ情報を送る
                    var RecvCommand2 = new JsonConverter();
                    RecvCommand2.Add("Method", "INPUT");
                    RecvCommand2.Add("Mode", "DATA");
                    RecvCommand2.Add("Action", "DEL");
                    RecvCommand2.Add("AuthorID", vd.AuthorID);
                    RecvCommand2.Add("SenderID", MainWindow.MyUserID);
                    RecvCommand2.Add("IP", groupEP.Address.ToString());
                    RecvCommand2.Add("MsgID", vd.MsgID);
                    RecvCommand2.Add("MsgTxt", vd.MsgData);
                    RecvCommand2.Add("CR", vd.CarrigeReturn ? "RETURN" : "");
                    RecvCommand2.Add("ChainNG", "YES");

                    //経路表示(IPtalkの相乗り防止のため）
                    RecvCommand2.Add("DataRoute", "OUTER");
                    MainCommand_Invoke(RecvCommand2);
                }
            }
            //削除コマンド
            if (mRxData.Length > 2 && mRxData.Substring(0, 3) == "del")
            {
                //モニタの場合は最後の発言を取得
                ViewDataClass vd = cls_DS.DataSearch_View(MainWindow.MachanData, "", 1, false, true, true);
                if (vd != null)
                {
                    string WriteIT2 = vd.MsgData;
                    // "abc" becomes "ab" and is resent as FIN; a record of one character or less
                    // is deleted instead.
                    if ((WriteIT2.Length - 1) > 0)
                    {
                        WriteIT2 = WriteIT2.Substring(0, WriteIT2.Length - 1);

                        //Machan側へ情報を送る
                        var RecvCommand = new JsonConverter();

                        RecvCommand.Add("Method", "INPUT");
                        RecvCommand.Add("Mode", "DATA");
                        RecvCommand.Add("Action", "FIN");
                        RecvCommand.Add("AuthorID", vd.AuthorID);
                        RecvCommand.Add("SenderID", MainWindow.MyUserID);
                        RecvCommand.Add("IP", groupEP.Address.ToString());
                        RecvCommand.Add("MsgID", vd.MsgID);
                        RecvCommand.Add("MsgTxt", WriteIT2);
                        RecvCommand.Add("CR", vd.CarrigeReturn ? "RETURN" : "");
                        RecvCommand.Add("ChainNG", "YES");

                        //経路表示(IPtalkの相乗り防止のため）
                        RecvCommand.Add("DataRoute", "OUTER");

                        //ルビタグを含むか修正
                        RubiExpand(WriteIT2, ref RecvCommand);
                        RecvCommand.Item["MsgTxt"] = Convert_DispayStringIPtalkRubiCut((string)RecvCommand.Item["MsgTxt"]);

                        MainCommand_Invoke(RecvCommand);
                    }
                    else
                    {
                        WriteIT2 = "";
                        //Machan側へ情報を送る
                        var RecvCommand = new JsonConverter();
                        RecvCommand.Add("Method", "INPUT");
                        RecvCommand.Add("Mode", "DATA");
                        RecvCommand.Add("Action", "DEL");
                        RecvCommand.Add("AuthorID", vd.AuthorID);
                        RecvCommand.Add("SenderID", MainWindow.MyUserID);
                        RecvCommand.Add("IP", groupEP.Address.ToString());
                        RecvCommand.Add("MsgID", vd.MsgID);
                        RecvCommand.Add("MsgTxt", vd.MsgData);
                        RecvCommand.Add("CR", vd.CarrigeReturn ? "RETURN" : "");
                        RecvCommand.Add("ChainNG", "YES");

                        //経路表示(IPtalkの相乗り防止のため）
                        RecvCommand.Add("DataRoute", "OUTER");
                        MainCommand_Invoke(RecvCommand);
                    }

                }
            }

            //クリアコマンド
            if (mRxData.Length > 2 && mRxData.Substring(0, 3) == "cls")
            {
                //クリアやっつけ
                for (int i = 0; i < 100; i++)
                {
                    //Machan側へ情報を送る
                    var RecvCommand2 = new JsonConverter();
                    RecvCommand2.Add("Method", "INPUT");
                    RecvCommand2.Add("Mode", "DATA");
                    RecvCommand2.Add("Action", "FIN");
                    RecvCommand2.Add("AuthorID", MainWindow.MyUserID);
                    RecvCommand2.Add("SenderID", MainWindow.MyUserID);
                    RecvCommand2.Add("IP", groupEP.Address.ToString());
                    RecvCommand2.Add("MsgID", Guid.NewGuid().ToString());
                    RecvCommand2.Add("MsgTxt", "");
                    RecvCommand2.Add("CR", "RETURN");
                    RecvCommand2.Add("ChainNG", "YES");

                    //経路表示(IPtalkの相乗り防止のため）
                    RecvCommand2.Add("DataRoute", "OUTER");
                    MainCommand_Invoke(RecvCommand2);
                }
            }
        }

        //CommUDP24
        void UDP_Recv24(IPEndPoint groupEP, byte[] data)
        {
            //リプレイ中は通信は止める
            if (PlaybackWnd.TimeUpdate.Enabled && PlaybackWnd.NowRecording == false) { return; }

            string[] RxData = CommUDP18.Encode.GetString(data).Split(new[] { ',' });

            if (!UserIDList.ContainsKey(RxData[0])) UserIDList[RxData[0]] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[RxData[0]];

            //個別への返答のみのとき
            if (RxData.Count() == 4)
            {
                //送信者情報の保存
                AuthorClass ClassAuthor = cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll);
                if (ClassAuthor == null)
                {
                    ClassAuthor = new AuthorClass();
                }
                ClassAuthor.Name = RxData[1];
                ClassAuthor.IP = RxData[0];
                ClassAuthor.ID = UserExsistsControll;
                ClassAuthor.CommType = "udp";
                ClassAuthor.Group = RxData[3];
                ClassAuthor.ToolName = "jp.or.nck.iptalk9t";
                cls_DS.DataAdd(MainWindow.MachanData, ClassAuthor, PartnerWnd, MainWindow.MyUserID);

                if (RxData[3] == "Req")
                {
                    //要求に対して同意する
                    string Message = string.Format("{0},{1},{2},Ans,{3}", RxData[0], CommUDP24.Addr, RxData[2], "1");
                    //接続開始
                    CommUDP18.Transmit(RxData[0], CommUDP18.Port, CommUDP18.Encode.GetBytes(Message), false, false);
                }
                if (RxData[3] == "離脱")
                {
                    cls_DS.DataDel(MainWindow.MachanData, ClassAuthor, PartnerWnd);      //もしかして切断？
                    UserLogout(UserExsistsControll, RxData[0]);
                }
            }
        }

        /// <summary>
        /// Tells the main window the user left (BYE) and, when that address was the partner, clears
        /// PartnerIP and also sends PARTNER RESET.
        /// </summary>
        private void UserLogout(string UserIdentifer, string IPAddress)
        {
            var RecvCommand = new JsonConverter();
            RecvCommand.Add("Method", "REGIST");
            RecvCommand.Add("Target", "USER");
            RecvCommand.Add("Mode", "BYE");
            RecvCommand.Add("AuthorID", UserIdentifer);
            RecvCommand.Add("SenderID", UserIdentifer);
            RecvCommand.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
            RecvCommand.Add("IP", IPAddress);
            RecvCommand.Add("ChainNG", "YES");

            //経路表示(IPtalkの相乗り防止のため）
            RecvCommand.Add("DataRoute", "OUTER");

            MainCommand_Invoke(RecvCommand);

            if (PartnerIP == IPAddress)
            {
                PartnerIP = "";
                var RecvCommand2 = new JsonConverter();
                RecvCommand2.Add("Method", "INPUT");
                RecvCommand2.Add("Mode", "PARTNER");
                RecvCommand2.Add("Action", "RESET");
                RecvCommand2.Add("AuthorID", UserIdentifer);
                RecvCommand2.Add("SenderID", UserIdentifer);
                RecvCommand2.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
                RecvCommand2.Add("IP", IPAddress);
                RecvCommand2.Add("ChainNG", "YES");

                //経路表示(IPtalkの相乗り防止のため）
                RecvCommand2.Add("DataRoute", "OUTER");
                MainCommand_Invoke(RecvCommand2);
            }
        }

        //CommUDP27
        void UDP_Recv27(IPEndPoint groupEP, byte[] data)
        {

            //リプレイ中は通信は止める
            if (PlaybackWnd.TimeUpdate.Enabled && PlaybackWnd.NowRecording == false) { return; }

            if (!UserIDList.ContainsKey(groupEP.Address.ToString())) UserIDList[groupEP.Address.ToString()] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[groupEP.Address.ToString()];

            if (cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll) != null || ConfigWindow.IPtalk_BroadcastFlag.Checked)
            {
                //byte[]をStingに
                string mRxData = CommUDP27.Encode.GetString(data);

                //Machan側へ情報を送る
                var RecvCommand = new JsonConverter();
                RecvCommand.Add("Method", "INPUT");
                RecvCommand.Add("Mode", "DATA");
                RecvCommand.Add("Action", "MSG");
                RecvCommand.Add("Target", "MSGWND");
                RecvCommand.Add("AuthorID", MainWindow.MyUserID);
                RecvCommand.Add("SenderID", MainWindow.MyUserID);
                RecvCommand.Add("IP", groupEP.Address.ToString());
                RecvCommand.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
                RecvCommand.Add("MsgID", Guid.NewGuid().ToString());
                RecvCommand.Add("MsgTxt", mRxData);
                RecvCommand.Add("CR", "RETURN");
                RecvCommand.Add("ChainNG", "YES");

                //経路表示(IPtalkの相乗り防止のため）
                RecvCommand.Add("DataRoute", "OUTER");

                MainCommand_Invoke(RecvCommand);
            }
        }

        //CommUDP31
        void UDP_Recv31(IPEndPoint groupEP, byte[] data)
        {

            //リプレイ中は通信は止める
            if (PlaybackWnd.TimeUpdate.Enabled && PlaybackWnd.NowRecording == false) { return; }

            if (!UserIDList.ContainsKey(groupEP.Address.ToString())) UserIDList[groupEP.Address.ToString()] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[groupEP.Address.ToString()];

            if (cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll) != null || ConfigWindow.IPtalk_BroadcastFlag.Checked)
            {
                //byte[]をStingに
                string mRxData = CommUDP31.Encode.GetString(data);

            }
        }

        //IPtalk原稿データ送出
        void UDP_Recv34(IPEndPoint groupEP, byte[] data)
        {
            //リプレイ中は通信は止める
            if (PlaybackWnd.TimeUpdate.Enabled && PlaybackWnd.NowRecording == false) { return; }

            if (!UserIDList.ContainsKey(groupEP.Address.ToString())) UserIDList[groupEP.Address.ToString()] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[groupEP.Address.ToString()];
            if (cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll) != null || ConfigWindow.IPtalk_BroadcastFlag.Checked)
            {
                //byte[]をStingに
                string data_Conv = CommUDP34.Encode.GetString(data);

                RollMonIPtalkWnd.Invoke(new Action(() =>
                {
                    //呼び戻のため、コマンドチェック読み。
                    if (data_Conv == "$消去$")
                    {
                        RollMonIPtalkWnd.ListClear(false);
                        return;
                    }
                    if (data_Conv == "$改行$")
                    {
                        RollMonIPtalkWnd.ListAdd("", false);
                        return;
                    }
                    RollMonIPtalkWnd.ListAdd(data_Conv, false);
                }));

            }
        }

        //IPtalk原稿データ送出(確定)
        void UDP_Recv35(IPEndPoint groupEP, byte[] data)
        {

            //リプレイ中は通信は止める
            if (PlaybackWnd.TimeUpdate.Enabled && PlaybackWnd.NowRecording == false) { return; }

            if (!UserIDList.ContainsKey(groupEP.Address.ToString())) UserIDList[groupEP.Address.ToString()] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[groupEP.Address.ToString()];
            if (cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll) != null || ConfigWindow.IPtalk_BroadcastFlag.Checked)
            {
                //byte[]をStingに
                string data_Conv = CommUDP35.Encode.GetString(data);

                RollMonIPtalkWnd.Invoke(new Action(() =>
                {                //呼び戻のため、コマンドチェック読み。

                    if (data_Conv == "$消去$")
                    {
                        RollMonIPtalkWnd.ListClear(true);
                        return;
                    }
                    if (data_Conv == "$改行$")
                    {
                        RollMonIPtalkWnd.ListAdd("", true);
                        return;
                    }
                    RollMonIPtalkWnd.ListAdd(data_Conv, true);
                }));
            }
        }

        //IPtalk原稿システムリモコン
        void UDP_Recv39(IPEndPoint groupEP, byte[] data)
        {
            //リプレイ中は通信は止める
            if (PlaybackWnd.TimeUpdate.Enabled && PlaybackWnd.NowRecording == false) { return; }

            if (!UserIDList.ContainsKey(groupEP.Address.ToString())) UserIDList[groupEP.Address.ToString()] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[groupEP.Address.ToString()];

            if (cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll) != null || ConfigWindow.IPtalk_BroadcastFlag.Checked)
            {
                //byte[]をStingに
                string[] mRxData = CommUDP11.Encode.GetString(data).Split(new[] { ',' });

                //,で区切られた5つ情報、置き換え前文、置き換え後文、全置換フラグ、該当発言数、取得数

                //過去データのヒット文字列をカウント
                if (mRxData.Length == 5)
                {
                    // Direction counts records from the newest, 1, 2, 3 and so on, until the
                    // search returns null.
                    int Direction = 1;              //新しい文から
                    int ReplaceCount = 0;           //置き換えように構える
                    int HitCount = 0;

                    // A missing or unparsable occurrence leaves ReplaceCount at 0, which rewrites
                    // every matching record.
                    int.TryParse(mRxData[3], out ReplaceCount);

                    string mRxData0 = Convert_DispayStringIPtalkRubiCut(mRxData[0]);       //置き換え前（ルビ最終処理）
                    string mRxData1 = Convert_DispayStringIPtalkRubiCut(mRxData[1]);       //置き換え後（ルビ最終処理）

                    ViewDataClass DataBack = cls_DS.DataSearch_View(MainWindow.MachanData, "", Direction, false, false, true);
                    while (DataBack != null)
                    {
                        if (DataBack.MsgData.IndexOf(mRxData0) >= 0)
                        {
                            HitCount++;
                            // With ReplaceCount 2 the first match is skipped, the second is
                            // rewritten and the loop stops; each rewritten record has all copies
                            // of the old text replaced.
                            if (ReplaceCount == HitCount || ReplaceCount == 0)
                            {
                                //置き換えて上書き
                                //Machan側へ情報を送る
                                var RecvCommand = new JsonConverter();

                                RecvCommand.Add("Method", "INPUT");
                                RecvCommand.Add("Mode", "DATA");
                                RecvCommand.Add("Action", "FIN");
                                RecvCommand.Add("AuthorID", DataBack.AuthorID);
                                RecvCommand.Add("SenderID", MainWindow.MyUserID);
                                RecvCommand.Add("IP", groupEP.Address.ToString());
                                RecvCommand.Add("MsgID", DataBack.MsgID);
                                RecvCommand.Add("MsgTxt", DataBack.MsgData.Replace(mRxData0, mRxData1));
                                RecvCommand.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
                                RecvCommand.Add("CR", DataBack.CarrigeReturn ? "RETURN" : "");
                                RecvCommand.Add("ChainNG", "YES");

                                //経路表示(IPtalkの相乗り防止のため）
                                RecvCommand.Add("DataRoute", "OUTER");

                                //ルビ情報は元情報から復活と置き換え
                                string RubiConv = Convert_DispayStringIPtalkRubi(DataBack.MsgSubData ?? DataBack.MsgData);        //ルビ情報含む文字列に
                                RubiConv = RubiConv.Replace(mRxData[0], mRxData[1]);                        //置き換え

                                RubiExpand(RubiConv, ref RecvCommand);                                      //ルビは外側の工夫
                                RecvCommand.Item["MsgTxt"] = Convert_DispayStringIPtalkRubiCut((string)RecvCommand.Item["MsgTxt"]);   //ルビタグは中身
                                MainCommand_Invoke(RecvCommand);


                                if (ReplaceCount == HitCount) break;
                            }
                        }
                        Direction++;
                        DataBack = cls_DS.DataSearch_View(MainWindow.MachanData, "", Direction, false, false, true);
                    }
                }
            }
        }

        //IPtalk原稿システム原稿位置通知
        void UDP_Recv40(IPEndPoint groupEP, byte[] data)
        {
            //リプレイ中は通信は止める
            if (PlaybackWnd.TimeUpdate.Enabled && PlaybackWnd.NowRecording == false) { return; }

            if (!UserIDList.ContainsKey(groupEP.Address.ToString())) UserIDList[groupEP.Address.ToString()] = Guid.NewGuid().ToString();
            string UserExsistsControll = UserIDList[groupEP.Address.ToString()];

            if (cls_DS.DataSearch_Author(MainWindow.MachanData, UserExsistsControll) != null || ConfigWindow.IPtalk_BroadcastFlag.Checked)
            {
                //byte[]をStingに
                string data_Conv = CommUDP40.Encode.GetString(data);

                var RecvCommand = new JsonConverter();
                RecvCommand.Add("Method", "ROLLWND");
                RecvCommand.Add("AuthorID", MainWindow.MyUserID);
                RecvCommand.Add("SenderID", MainWindow.MyUserID);
                RecvCommand.Add("MsgID", Guid.NewGuid().ToString());
                RecvCommand.Add("Action", "POS");
                RecvCommand.Add("TimeStamp", ((DateTime.UtcNow).Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000.000);
                RecvCommand.Add("Mode", "MONITOR");
                // The GUID added above is overwritten, so MsgID carries the received position text
                // for the ROLLWND branch to parse.
                RecvCommand.Item["MsgID"] = data_Conv;

                //経路表示(IPtalkの相乗り防止のため）
                RecvCommand.Add("DataRoute", "OUTER");

                MainCommand_Invoke(RecvCommand);
            }
        }

        //Machanルビ（◤青の森|あおたく◢）をIPtalkルビ（`rあおたく`s青の森）に変換
        public string Convert_DispayStringIPtalkRubi(string Msg)
        {
            string Work = Msg;

            Regex r = new Regex(@"◤(.*?[^\|])\|(.*?[^◢])◢", RegexOptions.Compiled);

            foreach (Match m2 in r.Matches(Msg))
            {
                string NewString = "`r" + m2.Groups[2].ToString() + "`s" + m2.Groups[1].ToString();
                Work = Work.Replace(m2.Groups[0].ToString(), NewString);
            }

            return Work;
        }

        //IPtalkルビを取り除く
        public string Convert_DispayStringIPtalkRubiCut(string Msg)
        {
            string Work = Msg;

            Regex r = new Regex(@"`r(.*?[^`s]).?`s", RegexOptions.Compiled);

            foreach (Match m2 in r.Matches(Msg))
            {
                string NewString = @"";
                Work = Work.Replace(m2.Groups[0].ToString(), NewString);
            }

            //IPtalkの読点対応（消してます～)
            for (int i = 0; i < 10; i++)
            {
                Work = Work.Replace("`" + i, "");
            };

            return Work;
        }

        //Machanルビ（◤青の森|あおたく◢）を取り除く
        public string Convert_DispayStringMachanRubiCut(string Msg)
        {
            string Work = Msg;

            Regex r = new Regex(@"◤(.*?[^\|])\|(.*?[^◢])◢", RegexOptions.Compiled);

            foreach (Match m2 in r.Matches(Msg))
            {
                string NewString = @"";
                Work = Work.Replace(m2.Groups[0].ToString(), NewString);
            }

            //IPtalkの読点対応（消してます～)
            for (int i = 0; i < 10; i++)
            {
                Work = Work.Replace("`" + i, "");
            };

            return Work;
        }

        //Machanに相当する情報を通知
        private void MainCommand_Invoke(JsonConverter Command)
        {
            // Every command built in this class goes to MainWindow.CommandRequest with the same
            // second argument, 1.
            MainWindow.CommandRequest(Command, 1);
        }

        //接続状態の表示
        private void StatusChange(string Stat, string chStatus, bool EnablePopup = true)
        {
            MainWindow.BeginInvoke((MethodInvoker)delegate()
            {
                if (EnablePopup)
                {
                    if (Stat.IndexOf("接続") >= 0)
                    {
                        if(!MainWindow.mnu_DisabledPopup.Checked)
                        {
                            MainWindow.notifyIcon1.Visible = true;
                            MainWindow.notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
                            MainWindow.notifyIcon1.BalloonTipTitle = "接続状態";
                            MainWindow.notifyIcon1.BalloonTipText = Stat;
                            MainWindow.notifyIcon1.ShowBalloonTip(400);
                        }
                    }

                    MainWindow.CommStatus.Text = Stat;
                }
            });

            ConfigWindow.Invoke(new MethodInvoker(delegate
            {
                ConfigWindow.CommStatus.Text = Stat;
            }));
        }
    }
}
