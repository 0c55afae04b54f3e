/*
 * Bridges a UDP text feed to a local WebSocket server and shows the traffic in a list. The
 * WebSocket connect button opens the socket, and the server's registration reply enables the UDP
 * button and stores the user ID. The UDP button then starts a listener on port 6972 and sends
 * handshake strings to port 6970. Each new datagram goes through UDP_Recv into
 * ParseControlCommand, which splits it into colon fields and turns INPUT, INPUTadd,
 * FIXstart/FIX/FIXend and UNDO commands into JSON INPUT messages. The utterance IDs, sub-counter
 * and buffers persist between datagrams, so the order of commands matters, and UI updates are
 * marshalled with Invoke.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelvaNia;
using TelvaNia.Net;
using System.Net;
using System.Threading;

namespace DalnoRo
{
    //制御セッション
    public class ControlMain : Form
    {
        //WebSocketクラス
        public WebSocket4Net.WebSocket wSocket = null;
        //UDP受信クラス
        public UDPService UdpSocket = null;
        //自身のユーザーID保存用
        public string MyUserID = "";

        //受信対象バッファ
        private string currentUtteranceIdentifier = "";
        /// <summary>
        /// ID that the next UNDO deletes on the server and from utteranceBuffer; INPUT sets it to a
        /// GUID, INPUTadd to a "GUID-n" piece ID, and FIXstart, FIXend and UNDO clear it.
        /// </summary>
        private string currentUtteranceIdentifier_Last = "";
        /// <summary>
        /// Maps every MsgID sent by INPUT, INPUTadd, FIXstart and FIXend to its text; only UNDO
        /// removes entries, and Add throws on a repeated key.
        /// </summary>
        private Dictionary<string, string> utteranceBuffer = new Dictionary<string, string>();
        /// <summary>
        /// Raw second fields of FIX commands, kept in arrival order; FIXstart empties it and FIXend
        /// replays it.
        /// </summary>
        private List<string> FixedBuffer = new List<string>();
        /// <summary>
        /// Last UDP datagram seen, so an identical datagram arriving right after it is ignored.
        /// </summary>
        private string Recvdat_Old = "";


        /// <summary>
        /// Piece counter appended to currentUtteranceIdentifier; INPUTadd raises it per piece and
        /// FIXend per line, and it goes back to 0 when a new GUID is made.
        /// </summary>
        private int currentUtteranceIdentifier_SubID = 0;

        //初期化
        public ControlMain()
        {
            //GUIを初期化
            InitializeComponent();
        }

        //接続ボタンが押された時の処理
        private void ConnectBtn_Click(object sender, EventArgs e)
        {
            // Handlers are detached from the old socket before Close, so late events from it
            // cannot reach the list once the new socket is in place.
            if (wSocket != null)
            {
                wSocket.MessageReceived -= wSocket_MessageReceived;
                wSocket.DataReceived -= wSocket_DataReceived;
                wSocket.Close();
            }
            // Every click builds a new socket to local port 50000; an old connection is never
            // reused.
            wSocket = new WebSocket4Net.WebSocket("ws://127.0.0.1:50000/", "", null, null, "", "", WebSocket4Net.WebSocketVersion.None, null);

            //処理フレームのパケットを即座に実行
            wSocket.NoDelay = true;
            //受信バッファ数
            wSocket.ReceiveBufferSize = (1024 * 80);        //（1024byte * 80 ）バイト分のバッファ
            // Sets the interval of the library's automatic ping.
            wSocket.AutoSendPingInterval = 10;


            //Wwbsocket通信イベント登録:ウェブソケットメッセージ受信時のイベント
            wSocket.MessageReceived += new EventHandler<WebSocket4Net.MessageReceivedEventArgs>(wSocket_MessageReceived);
            //Wwbsocket通信イベント登録:ウェブソケットデータ受信時のイベント
            wSocket.DataReceived += new EventHandler<WebSocket4Net.DataReceivedEventArgs>(wSocket_DataReceived);


            // Opened and Closed do nothing, so the link state is not shown; Open below returns
            // before the connection exists, and replies arrive through MessageReceived.
            wSocket.Opened += new EventHandler((object s, EventArgs es) => {  });
            wSocket.Closed += new EventHandler((object s, EventArgs es) => {  });

            //WebSocketへ接続を開始する
            wSocket.Open();
        }

        //ウェブソケットメッセージ受信時のイベント
        private void wSocket_MessageReceived(object sender, WebSocket4Net.MessageReceivedEventArgs e)
        {
            // Each text frame is parsed into a fresh JsonConverter, whose Item fields drive the
            // checks below.
            JsonConverter msg = new JsonConverter();

            msg.Text = e.Message;

            msg.DivideTransact_Message();

            // The event is raised off the UI thread, so the list and button updates run through
            // Invoke on the form's thread.
            this.Invoke(new MethodInvoker(delegate()
            {
                RecvList.Items.Add(msg.Text);

                // The server's registration reply enables the UDP button, which starts disabled,
                // so UDP forwarding can be started only after this reply.
                if ((string)msg.Item["Method"] == "REGIST" && (string)msg.Item["Target"] == "API" && (string)msg.Item["Mode"] == "CONNECT")
                {
                    if ((string)msg.Item["UDtalkAPI"] == "YES")
                    {
                        ConnectUDP.Enabled = true;
                    }
                    else
                    {
                        ConnectUDP.Enabled = true;
                    }
                }
                // Finished (FIN) or direct (DIRECT) inputs from the server get their MsgTxt added
                // to the list as a second row after the raw JSON.
                if ((string)msg.Item["Method"] == "INPUT" && (string)msg.Item["Mode"] == "DATA")
                {
                    if ((string)msg.Item["Action"] == "FIN" || (string)msg.Item["Action"] == "DIRECT")
                    {
                        this.Invoke(new MethodInvoker(() => { RecvList.Items.Add(msg.Item["MsgTxt"]); }));
                    }
                }

                // MyUserID becomes the AuthorID and SenderID of every message sent later; it stays
                // "" until this reply has arrived.
                if ((string)msg.Item["Method"] == "REGIST" && (string)msg.Item["Mode"] == "CONNECT" && (string)msg.Item["Target"] == "API")
                {
                    MyUserID = (string)msg.Item["SenderID"];
                }
            }));
        }

        //ウェブソケットデータ受信時のイベント
        private void wSocket_DataReceived(object sender, WebSocket4Net.DataReceivedEventArgs e)
        {
            // Binary frames are written as hyphenated hex; for example, bytes 0x01 0xAB become
            // "01-AB".
            this.Invoke(new MethodInvoker(() => { RecvList.Text += BitConverter.ToString(e.Data) + "\r\n"; }));
        }

        //UDP接続実行ボタンが押された時の処理
        private void ConnectTCP_Click(object sender, EventArgs e)
        {
            // A second click replaces the earlier listener: it is stopped and dropped before a new
            // one is made.
            if (UdpSocket != null)
            {
                UdpSocket.Stop();
                UdpSocket = null;
            }
            UdpSocket = new UDPService();

            //アドレス
            try
            {

                // With UseAllAddr false the listener uses only the loopback address.
                UdpSocket.Addr = "127.0.0.1";
                UdpSocket.UseAllAddr = false;

                UdpSocket.Port = 6972;
                // The handler is attached before Start, so the first datagram already reaches
                // UDP_Recv.
                UdpSocket.Receive += new UDPService.GetCommandHandler_Str(UDP_Recv);
                UdpSocket.Start();

                // The status text is set before the handshake sends, so it stays even if a send
                // below throws and the catch swallows it.
                StatusBar.Text = "MITAVIA　←|→ 転送ポート";

                //一応制御信号を送る
                UdpSocket.Transmit("127.0.0.1", 6970, "CLIENT:INPUTW:", false, false);
                // The handshake goes out only after Start, so replies to port 6972 find a running
                // listener.
                UdpSocket.Transmit("127.0.0.1", 6970, "REQ-MYIP:", false, false);
                UdpSocket.Transmit("127.0.0.1", 6970, "INTEAM:", false, false);
                UdpSocket.Transmit("127.0.0.1", 6970, "ReqText:", false, false);
                UdpSocket.Transmit("127.0.0.1", 6970, "GETCOLOR:", false, false);
                UdpSocket.Transmit("127.0.0.1", 6970, "UserName:UDtalk:", false, false);
            }
            catch
            {
            }
        }

        //UDPで受信した時の処理
        private void UDP_Recv(IPEndPoint groupEP, string data)
        {
            // Any exception from parsing or sending is swallowed, so one bad datagram does not
            // stop later ones.
            try
            {

                StatusBar.Text = "MITAVIA　←＝→ 転送ポート";
                // Only a change from the previous datagram is parsed; "INPUT:'a'" twice in a row
                // is handled once, but "INPUT:'a'", "INPUT:'b'", "INPUT:'a'" is handled three
                // times.
                if (Recvdat_Old != data)
                {
                    List<string> commands = ParseControlCommand(data);

                    foreach (var command in commands)
                    {
                        // Each string returned by ParseControlCommand is sent back to the address
                        // and port the datagram came from.
                        UdpSocket.Transmit(groupEP.Address.ToString(), groupEP.Port, command, false, false);
                    }
                }
            }
            catch
            {

            }
            // Recvdat_Old is updated even after an exception, so a failing datagram repeated right
            // away is not tried again.
            Recvdat_Old = data;
        }

        /// <summary>
        /// ポートに付随するコマンドを解析します
        /// </summary>
        /// <param name="str">ポートから送信された文字列</param>
        /// <returns></returns>
        public List<string> ParseControlCommand(string str)
        {
            // The list passed back to UDP_Recv for replies.
            List<string> retC = new List<string>();

            // Every string is logged on the UI thread; the list keeps at most 500 rows by dropping
            // the oldest and scrolls to the newest.
            this.Invoke(new MethodInvoker(() => { RecvList.Items.Add(str); if (RecvList.Items.Count > 500) { RecvList.Items.RemoveAt(0); } if (RecvList.Items.Count > 0) { RecvList.TopIndex = RecvList.Items.Count - 1; } }));
            // The loop below runs once, over the single received string.
            string[] work = { str };
            for (int i = 0; i < work.Count(); i++)
            {
                // Fields are split on ':' first, and escapes are decoded afterwards, so encoded
                // colons inside text do not create extra fields.
                string[] MathStr = work[i].Split(':');
                for (int j = 0; j < MathStr.Count(); j++)
                {
                    // For example, "INPUT:'a@[CLON]b'" splits into "INPUT" and "'a@[CLON]b'", and
                    // the second field becomes "'a:b'".
                    MathStr[j] = MathStr[j].Replace("@[CLON]", ":");
                    MathStr[j] = MathStr[j].Replace("@[CR]", "\n");
                }

                // At least two fields and a socket object are needed; a string without ':' or
                // received before the WebSocket button was pressed is only logged.
                if (MathStr.Count() > 1 && wSocket != null)
                {
                    // INPUT carries one complete line of text, which is sent as its own utterance
                    // with a line return.
                    if (MathStr[0] == "INPUT" && MathStr.Length > 1)
                    {
                        string repl_chr = MathStr[1];

                        // "[K]" is decoded last, so "[K]COLON]" ends as the literal text "[COLON]"
                        // instead of being turned into ':'.
                        repl_chr = repl_chr.Replace("[COLON]", ":");
                        repl_chr = repl_chr.Replace("[AP]", "'");
                        repl_chr = repl_chr.Replace("[CR]", "");
                        repl_chr = repl_chr.Replace("[K]", "[");

                        // Both null markers are removed wherever they appear in the text.
                        repl_chr = repl_chr.Replace("(null)", "");
                        repl_chr = repl_chr.Replace("$null$", "");

                        // Backtick-digit pairs are removed; "`3abc" becomes "abc".
                        repl_chr = repl_chr.Replace("`0", "");
                        repl_chr = repl_chr.Replace("`1", "");
                        repl_chr = repl_chr.Replace("`2", "");
                        repl_chr = repl_chr.Replace("`3", "");
                        repl_chr = repl_chr.Replace("`4", "");
                        repl_chr = repl_chr.Replace("`5", "");
                        repl_chr = repl_chr.Replace("`6", "");
                        repl_chr = repl_chr.Replace("`7", "");
                        repl_chr = repl_chr.Replace("`8", "");
                        repl_chr = repl_chr.Replace("`9", "");




                        // When the checkbox is ticked, carriage returns, line feeds and NUL
                        // characters are dropped from the text.
                        if (cb_PassCR.Checked == true)
                        {
                            repl_chr = repl_chr.Replace("\r", "");
                            repl_chr = repl_chr.Replace("\n", "");
                            repl_chr = repl_chr.Replace("\0", "");
                        }
                        // The first and last characters are cut off; "'hello'" becomes "hello",
                        // and a single character is left as it is.
                        if (repl_chr.Length >= 2)
                        {
                            repl_chr = repl_chr.Substring(1, repl_chr.Length - 2);
                        }

                        // Either erase marker makes the text empty, so no utterance is sent for
                        // it.
                        if (repl_chr == "●消去●" || repl_chr == "○消去○")
                        {
                            repl_chr = "";
                        }
                        else if (repl_chr == "$改行$")
                        {
                            // The line-break marker clears the text, ends any current utterance
                            // and sends one empty DIRECT message with a line return.
                            repl_chr = "";
                            currentUtteranceIdentifier = "";
                            currentUtteranceIdentifier_SubID = 0;
                            //確定動作に移る
                            try
                            {

                                // A fresh GUID is made as the MsgID of the empty line.
                                string UUID = Guid.NewGuid().ToString();

                                JsonConverter sendDat = new JsonConverter();

                                sendDat.Item["Method"] = "INPUT";
                                sendDat.Item["Mode"] = "DATA";
                                sendDat.Item["Action"] = "DIRECT";
                                sendDat.Item["AuthorID"] = MyUserID;
                                sendDat.Item["SenderID"] = MyUserID;
                                sendDat.Item["MsgID"] = UUID;
                                sendDat.Item["MsgTxt"] = repl_chr;
                                sendDat.Item["CR"] = "RETURN";

                                sendDat.Item["Target"] = "API";
                                // Every outgoing message in this method carries Target "API" and
                                // DisableAPI true.
                                sendDat.Item["DisableAPI"] = true;
                                wSocket.Send(sendDat.Text);

                                // currentUtteranceIdentifier was cleared above, so _Last becomes
                                // "" here.
                                currentUtteranceIdentifier_Last = currentUtteranceIdentifier;
                            }
                            catch
                            {
                            }
                        }
                        // Non-empty text becomes a new utterance with its own GUID, sent as SET
                        // followed by FIN under the same MsgID.
                        if (repl_chr != "")
                        {
                            currentUtteranceIdentifier = System.Guid.NewGuid().ToString();

                            // This Add is outside the try, so if it throws, the exception leaves
                            // the method and UDP_Recv catches it.
                            utteranceBuffer.Add(currentUtteranceIdentifier, repl_chr);

                            try
                            {
                                JsonConverter sendDat = new JsonConverter();

                                sendDat.Item["Method"] = "INPUT";
                                sendDat.Item["Mode"] = "DATA";
                                sendDat.Item["Action"] = "SET";
                                sendDat.Item["AuthorID"] = MyUserID;
                                sendDat.Item["SenderID"] = MyUserID;
                                sendDat.Item["MsgID"] = currentUtteranceIdentifier;
                                sendDat.Item["MsgTxt"] = repl_chr;
                                sendDat.Item["CR"] = "RETURN";

                                sendDat.Item["Target"] = "API";
                                sendDat.Item["DisableAPI"] = true;
                                wSocket.Send(sendDat.Text);
                                // The thread waits 100 ms after each send, so one INPUT takes at
                                // least about 200 ms.
                                System.Threading.Thread.Sleep(100);

                                //確定も送る
                                sendDat.Clear();

                                sendDat.Item["Method"] = "INPUT";
                                sendDat.Item["Mode"] = "DATA";
                                sendDat.Item["Action"] = "FIN";
                                sendDat.Item["AuthorID"] = MyUserID;
                                sendDat.Item["SenderID"] = MyUserID;
                                sendDat.Item["MsgID"] = currentUtteranceIdentifier;
                                sendDat.Item["MsgTxt"] = repl_chr;
                                sendDat.Item["CR"] = "RETURN";

                                sendDat.Item["Target"] = "API";
                                sendDat.Item["DisableAPI"] = true;
                                wSocket.Send(sendDat.Text);
                                System.Threading.Thread.Sleep(100);
                            }
                            catch { }

                            // _Last now points at this utterance for UNDO; clearing the current ID
                            // makes the next INPUT get a new GUID.
                            currentUtteranceIdentifier_Last = currentUtteranceIdentifier;
                            currentUtteranceIdentifier = "";
                        }
                    }

                    // INPUTadd sends one line in pieces: each piece gets the same GUID with a
                    // rising suffix and no line return, until the line-break marker closes it.
                    if (MathStr[0] == "INPUTadd" && MathStr.Length > 1)
                    {
                        string repl_chr = MathStr[1];
                        repl_chr = repl_chr.Replace("[COLON]", ":");
                        repl_chr = repl_chr.Replace("[AP]", "'");
                        repl_chr = repl_chr.Replace("[CR]", "");
                        repl_chr = repl_chr.Replace("[K]", "[");

                        repl_chr = repl_chr.Replace("(null)", "");
                        repl_chr = repl_chr.Replace("$null$", "");

                        repl_chr = repl_chr.Replace("`0", "");
                        repl_chr = repl_chr.Replace("`1", "");
                        repl_chr = repl_chr.Replace("`2", "");
                        repl_chr = repl_chr.Replace("`3", "");
                        repl_chr = repl_chr.Replace("`4", "");
                        repl_chr = repl_chr.Replace("`5", "");
                        repl_chr = repl_chr.Replace("`6", "");
                        repl_chr = repl_chr.Replace("`7", "");
                        repl_chr = repl_chr.Replace("`8", "");
                        repl_chr = repl_chr.Replace("`9", "");

                        if (cb_PassCR.Checked == true)
                        {
                            repl_chr = repl_chr.Replace("\r", "");
                            repl_chr = repl_chr.Replace("\n", "");
                            repl_chr = repl_chr.Replace("\0", "");
                        }
                        if (repl_chr.Length >= 2)
                        {
                            repl_chr = repl_chr.Substring(1, repl_chr.Length - 2);
                        }

                        if (repl_chr == "●消去●" || repl_chr == "○消去○")
                        {
                            repl_chr = "";
                        }
                        else if (repl_chr == "$改行$")
                        {
                            // The closing message is sent only if at least one piece went out; a
                            // break marker with no pieces only resets the state.
                            if (currentUtteranceIdentifier_SubID > 0)
                            {
                                currentUtteranceIdentifier_SubID++;

                                // After pieces "GUID-1" and "GUID-2", the closing ID is "GUID-3".
                                string ID = currentUtteranceIdentifier + "-" + currentUtteranceIdentifier_SubID;


                                try
                                {

                                    //空文字列＋FIN：修正バッファのクリア
                                    JsonConverter sendDat = new JsonConverter();

                                    sendDat.Item["Method"] = "INPUT";
                                    sendDat.Item["Mode"] = "DATA";
                                    // The closing piece is an empty SET and FIN with CR "RETURN",
                                    // which ends the line the earlier pieces built.
                                    sendDat.Item["Action"] = "SET";
                                    sendDat.Item["AuthorID"] = MyUserID;
                                    sendDat.Item["SenderID"] = MyUserID;
                                    sendDat.Item["MsgID"] = ID;
                                    sendDat.Item["MsgTxt"] = "";
                                    sendDat.Item["CR"] = "RETURN";
                                    sendDat.Item["Target"] = "API";
                                    sendDat.Item["DisableAPI"] = true;
                                    wSocket.Send(sendDat.Text);
                                    System.Threading.Thread.Sleep(100);

                                    //確定も送る
                                    sendDat.Clear();

                                    sendDat.Item["Method"] = "INPUT";
                                    sendDat.Item["Mode"] = "DATA";
                                    sendDat.Item["Action"] = "FIN";
                                    sendDat.Item["AuthorID"] = MyUserID;
                                    sendDat.Item["SenderID"] = MyUserID;
                                    sendDat.Item["MsgID"] = ID;
                                    sendDat.Item["MsgTxt"] = "";
                                    sendDat.Item["CR"] = "RETURN";
                                    sendDat.Item["Target"] = "API";
                                    sendDat.Item["DisableAPI"] = true;
                                    wSocket.Send(sendDat.Text);
                                    System.Threading.Thread.Sleep(100);
                                }
                                catch { }
                            }

                            // The text and the utterance state are reset, so the non-empty branch
                            // below is skipped and the next piece starts a new GUID.
                            repl_chr = "";

                            currentUtteranceIdentifier = "";
                            currentUtteranceIdentifier_SubID = 0;
                        }

                        if (repl_chr != "")
                        {
                            string ID = "";
                            // A new GUID is made only when no line is open, so pieces that follow
                            // share it.
                            if (currentUtteranceIdentifier == "")
                            {
                                currentUtteranceIdentifier = Guid.NewGuid().ToString();
                                currentUtteranceIdentifier_SubID = 0;
                            }
                            currentUtteranceIdentifier_SubID++;
                            // For example, the first two pieces of a line get IDs "GUID-1" and
                            // "GUID-2".
                            ID = currentUtteranceIdentifier + "-" + currentUtteranceIdentifier_SubID;
                            // _Last is set to the piece ID, so UNDO removes only the most recent
                            // piece, not the whole line.
                            currentUtteranceIdentifier_Last = ID;
                            utteranceBuffer.Add(ID, repl_chr);

                            try
                            {
                                JsonConverter sendDat = new JsonConverter();

                                sendDat.Item["Method"] = "INPUT";
                                sendDat.Item["Mode"] = "DATA";
                                sendDat.Item["Action"] = "SET";
                                sendDat.Item["AuthorID"] = MyUserID;
                                sendDat.Item["SenderID"] = MyUserID;
                                sendDat.Item["MsgID"] = ID;
                                sendDat.Item["MsgTxt"] = repl_chr;
                                // CR "" leaves the line open; only the line-break marker sends CR
                                // "RETURN".
                                sendDat.Item["CR"] = "";
                                sendDat.Item["Target"] = "API";
                                sendDat.Item["DisableAPI"] = true;
                                wSocket.Send(sendDat.Text);
                                System.Threading.Thread.Sleep(100);

                                //確定も送る
                                sendDat.Clear();

                                sendDat.Item["Method"] = "INPUT";
                                sendDat.Item["Mode"] = "DATA";
                                sendDat.Item["Action"] = "FIN";
                                sendDat.Item["AuthorID"] = MyUserID;
                                sendDat.Item["SenderID"] = MyUserID;
                                sendDat.Item["MsgID"] = ID;
                                sendDat.Item["MsgTxt"] = repl_chr;
                                sendDat.Item["CR"] = "";
                                sendDat.Item["Target"] = "API";
                                sendDat.Item["DisableAPI"] = true;
                                wSocket.Send(sendDat.Text);
                                System.Threading.Thread.Sleep(100);

                            }
                            catch { }
                        }
                    }

                    // FIXstart opens a correction block: it empties FixedBuffer, clears _Last and
                    // sends the opening marker as a DIRECT message.
                    if (MathStr[0] == "FIXstart")
                    {
                        FixedBuffer.Clear();

                        currentUtteranceIdentifier_Last = "";
                        String sendStr = "《訂正開始》↓";

                        currentUtteranceIdentifier = System.Guid.NewGuid().ToString();

                        utteranceBuffer.Add(currentUtteranceIdentifier, sendStr);

                        try
                        {
                            JsonConverter sendDat = new JsonConverter();
                            sendDat.Item["Method"] = "INPUT";
                            sendDat.Item["Mode"] = "DATA";
                            sendDat.Item["Action"] = "DIRECT";
                            sendDat.Item["AuthorID"] = MyUserID;
                            sendDat.Item["SenderID"] = MyUserID;
                            sendDat.Item["MsgID"] = currentUtteranceIdentifier;
                            sendDat.Item["MsgTxt"] = sendStr;
                            sendDat.Item["CR"] = "RETURN";
                            sendDat.Item["Target"] = "API";
                            sendDat.Item["DisableAPI"] = true;
                            wSocket.Send(sendDat.Text);
                            System.Threading.Thread.Sleep(100);
                        }
                        catch { }

                        // The marker's ID is not kept, so the lines sent by FIXend get their own
                        // GUIDs.
                        currentUtteranceIdentifier = "";
                    }
                    // FIXend sends each line buffered by FIX as its own DIRECT message, then the
                    // closing marker.
                    if (MathStr[0] == "FIXend")
                    {
                        string puts_1 = "";
                        for (int i2 = 0; i2 < FixedBuffer.Count; i2++)
                        {

                            puts_1 = FixedBuffer[i2];

                            //0.0000も入っているので対策
                            if (puts_1.Length >= 2)
                            {
                                puts_1 = puts_1.Substring(1, puts_1.Length - 2);
                            }

                            //空なら識別子を生成
                            if (puts_1 == "" || currentUtteranceIdentifier == "")
                            {
                                // Because the current ID is cleared at the end of every pass, each
                                // line gets a new GUID with piece number 1, e.g. "GUID:1", joined
                                // with ':' unlike INPUTadd's '-'.
                                currentUtteranceIdentifier = System.Guid.NewGuid().ToString();
                                currentUtteranceIdentifier_SubID = 0;
                            }
                            //一文ごとに枝番を生成
                            currentUtteranceIdentifier_SubID++;
                            string ID = currentUtteranceIdentifier + ":" + currentUtteranceIdentifier_SubID;
                            // The text is stored before token decoding, so utteranceBuffer holds
                            // the undecoded form.
                            utteranceBuffer.Add(ID, puts_1);

                            // Same decoding as INPUT, except that the checkbox filter and the
                            // erase and line-break markers are not applied here.
                            puts_1 = puts_1.Replace("[COLON]", ":");
                            puts_1 = puts_1.Replace("[AP]", "'");
                            puts_1 = puts_1.Replace("[CR]", "");
                            puts_1 = puts_1.Replace("[K]", "[");

                            puts_1 = puts_1.Replace("(null)", "");
                            puts_1 = puts_1.Replace("$null$", "");

                            puts_1 = puts_1.Replace("`0", "");
                            puts_1 = puts_1.Replace("`1", "");
                            puts_1 = puts_1.Replace("`2", "");
                            puts_1 = puts_1.Replace("`3", "");
                            puts_1 = puts_1.Replace("`4", "");
                            puts_1 = puts_1.Replace("`5", "");
                            puts_1 = puts_1.Replace("`6", "");
                            puts_1 = puts_1.Replace("`7", "");
                            puts_1 = puts_1.Replace("`8", "");
                            puts_1 = puts_1.Replace("`9", "");


                            try
                            {
                                JsonConverter sendDat = new JsonConverter();
                                sendDat.Item["Method"] = "INPUT";
                                sendDat.Item["Mode"] = "DATA";
                                // Each corrected line is sent as DIRECT with a line return, with
                                // no SET/FIN pair.
                                sendDat.Item["Action"] = "DIRECT";
                                sendDat.Item["AuthorID"] = MyUserID;
                                sendDat.Item["SenderID"] = MyUserID;
                                sendDat.Item["MsgID"] = ID;
                                sendDat.Item["MsgTxt"] = puts_1;
                                sendDat.Item["CR"] = "RETURN";
                                sendDat.Item["Target"] = "API";
                                sendDat.Item["DisableAPI"] = true;
                                wSocket.Send(sendDat.Text);
                                System.Threading.Thread.Sleep(100);
                            }
                            catch { }
                            currentUtteranceIdentifier = "";
                        }
                        // With an empty FixedBuffer, only this closing marker is sent.
                        puts_1 = "《訂正ここまで》↑";
                        currentUtteranceIdentifier = System.Guid.NewGuid().ToString();
                        utteranceBuffer.Add(currentUtteranceIdentifier, puts_1);


                        try
                        {
                            JsonConverter sendDat = new JsonConverter();
                            sendDat.Item["Method"] = "INPUT";
                            sendDat.Item["Mode"] = "DATA";
                            sendDat.Item["Action"] = "DIRECT";
                            sendDat.Item["AuthorID"] = MyUserID;
                            sendDat.Item["SenderID"] = MyUserID;
                            sendDat.Item["MsgID"] = currentUtteranceIdentifier;
                            sendDat.Item["MsgTxt"] = puts_1;
                            sendDat.Item["CR"] = "";
                            sendDat.Item["Target"] = "API";
                            sendDat.Item["DisableAPI"] = true;
                            wSocket.Send(sendDat.Text);
                            System.Threading.Thread.Sleep(100);
                        }
                        catch { }

                        currentUtteranceIdentifier = "";
                        // _Last is cleared, so an UNDO right after FIXend sends DEL with an empty
                        // MsgID. FixedBuffer is kept, so a second FIXend without FIXstart sends
                        // the same lines again.
                        currentUtteranceIdentifier_Last = "";
                    }
                    // UNDO deletes the most recent utterance or piece, on the server and in
                    // utteranceBuffer.
                    if (MathStr[0] == "UNDO")
                    {
                        // The buffer is locked while the DEL is sent and the entry is removed.
                        lock (utteranceBuffer)
                        {
                            try
                            {
                                //削除要求送信
                                JsonConverter sendDat = new JsonConverter();

                                sendDat.Item["Method"] = "INPUT";
                                sendDat.Item["Mode"] = "DATA";
                                sendDat.Item["Action"] = "DEL";
                                sendDat.Item["AuthorID"] = MyUserID;
                                sendDat.Item["SenderID"] = MyUserID;
                                // The DEL carries the last sent ID, the one removed locally below.
                                sendDat.Item["MsgID"] = currentUtteranceIdentifier_Last;
                                sendDat.Item["MsgTxt"] = "";
                                sendDat.Item["CR"] = "";
                                sendDat.Item["Target"] = "API";
                                sendDat.Item["DisableAPI"] = true;
                                wSocket.Send(sendDat.Text);
                                System.Threading.Thread.Sleep(100);
                            }
                            catch
                            {
                            }

                            // Remove returns false for a missing key, so an empty or already
                            // removed _Last changes nothing.
                            utteranceBuffer.Remove(currentUtteranceIdentifier_Last);
                        }

                        // Clearing _Last means only one step can be undone; a second UNDO sends
                        // DEL with an empty MsgID.
                        currentUtteranceIdentifier_Last = "";
                    }
                    if (MathStr[0] == "FIX")
                    {
                        // The field is stored undecoded; FIXend strips and decodes it later.
                        FixedBuffer.Add(MathStr[1]);
                    }
                    // GROUPINPUT needs at least four fields; with fewer, MathStr[3] throws
                    // IndexOutOfRangeException, which propagates to UDP_Recv's catch.
                    if (MathStr[0] == "GROUP" && MathStr[1] == "GROUPINPUT")
                    {
                        string repl_chr = MathStr[3];
                        repl_chr = repl_chr.Replace("[COLON]", ":");
                        repl_chr = repl_chr.Replace("[AP]", "'");
                        repl_chr = repl_chr.Replace("[CR]", "");
                        repl_chr = repl_chr.Replace("[K]", "[");

                        // The same wrapper stripping as INPUT is applied to the fourth field.
                        if (repl_chr.Length >= 2)
                        {
                            repl_chr = repl_chr.Substring(1, repl_chr.Length - 2);
                        }

                        if (repl_chr == "$改行$")
                        {
                            repl_chr = "";
                        }

                        if (repl_chr == "●消去●" || repl_chr == "○消去○" || repl_chr == "$null$" || repl_chr == "(null)" || repl_chr == "")
                        {
                        }
                        else
                        {
                        }
                    }
                }
            }
            // The reply list goes back to UDP_Recv, which sends each entry to the datagram's
            // sender.
            return retC;
        }
        private void RecvList_TextChanged(object sender, EventArgs e)
        {
        }

        private void RecvText_TextChanged(object sender, EventArgs e)
        {
        }

        //フォームが閉じられる時
        private void ControlMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The UDP listener is stopped before Application.Exit ends the program.
            if (UdpSocket != null)
            {
                UdpSocket.Stop();
            }
            // Application.Exit closes all open forms and ends the message loop.
            Application.Exit();
        }

        #region "GUI"

        //Windowsフォームデザイナーが生成したコード

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button ConnectBtn;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button ConnectUDP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label6;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel StatusBar;
        /// <summary>
        /// Log of raw WebSocket messages, echoed inputs and UDP datagrams; ParseControlCommand
        /// keeps it at 500 rows or fewer.
        /// </summary>
        private ListBox RecvList;
        /// <summary>
        /// When ticked, INPUT and INPUTadd drop CR, LF and NUL characters before cutting the
        /// wrapper characters.
        /// </summary>
        private CheckBox cb_PassCR;

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を与えて呼び出してください。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlMain));
            this.ConnectBtn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cb_PassCR = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ConnectUDP = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusBar = new System.Windows.Forms.ToolStripStatusLabel();
            this.RecvList = new System.Windows.Forms.ListBox();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConnectBtn
            // 
            this.ConnectBtn.Location = new System.Drawing.Point(14, 30);
            this.ConnectBtn.Margin = new System.Windows.Forms.Padding(2);
            this.ConnectBtn.Name = "ConnectBtn";
            this.ConnectBtn.Size = new System.Drawing.Size(83, 26);
            this.ConnectBtn.TabIndex = 1;
            this.ConnectBtn.Text = "接続";
            this.ConnectBtn.UseVisualStyleBackColor = true;
            this.ConnectBtn.Click += new System.EventHandler(this.ConnectBtn_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cb_PassCR);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.ConnectUDP);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.ConnectBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(546, 95);
            this.panel1.TabIndex = 4;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // cb_PassCR
            // 
            this.cb_PassCR.AutoSize = true;
            this.cb_PassCR.Location = new System.Drawing.Point(240, 30);
            this.cb_PassCR.Name = "cb_PassCR";
            this.cb_PassCR.Size = new System.Drawing.Size(124, 16);
            this.cb_PassCR.TabIndex = 7;
            this.cb_PassCR.Text = "改良文字を無視する";
            this.cb_PassCR.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 69);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(173, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "※UDトーク法人ログインが必要です";
            this.label6.Visible = false;
            // 
            // ConnectUDP
            // 
            this.ConnectUDP.Enabled = false;
            this.ConnectUDP.Location = new System.Drawing.Point(143, 29);
            this.ConnectUDP.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.ConnectUDP.Name = "ConnectUDP";
            this.ConnectUDP.Size = new System.Drawing.Size(82, 26);
            this.ConnectUDP.TabIndex = 4;
            this.ConnectUDP.Text = "接続";
            this.ConnectUDP.UseVisualStyleBackColor = true;
            this.ConnectUDP.Click += new System.EventHandler(this.ConnectTCP_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(139, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "②ITBCとつなぐ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "①まあちゃんへの接続";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusBar});
            this.statusStrip1.Location = new System.Drawing.Point(0, 187);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStrip1.Size = new System.Drawing.Size(546, 22);
            this.statusStrip1.TabIndex = 8;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusBar
            // 
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Size = new System.Drawing.Size(31, 17);
            this.StatusBar.Text = "待機";
            // 
            // RecvList
            // 
            this.RecvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RecvList.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.RecvList.FormattingEnabled = true;
            this.RecvList.Location = new System.Drawing.Point(0, 95);
            this.RecvList.Name = "RecvList";
            this.RecvList.Size = new System.Drawing.Size(546, 92);
            this.RecvList.TabIndex = 9;
            // 
            // ControlMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 209);
            this.Controls.Add(this.RecvList);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MaximizeBox = false;
            this.Name = "ControlMain";
            this.Text = "まあちゃん ← MITAVIA2転送";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ControlMain_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion
    }
}
