using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Net.Sockets;
using WebSocket4Net;
using TelvaNia;

namespace DalnoRo
{
    public partial class ControlMain : Form
    {
        /// <summary>
        /// Replaced on every connect click; ReadThread_Tick sends forwarded Chatwork messages
        /// through it.
        /// </summary>
        public WebSocket wSocket;
        /// <summary>
        /// Sent as the X-ChatWorkToken header; while empty, both the poll and the post in
        /// ReadThread_Tick are skipped.
        /// </summary>
        public string APIKEY = "";
        /// <summary>
        /// Filled only from a REGIST/CONNECT/API socket message, so a non-empty value implies
        /// wSocket has been created; used as AuthorID and SenderID.
        /// </summary>
        public string MyUserID = "";

        /// <summary>
        /// Parallel to ChatList.Items: entry i is the room_id of the room named at item i, so
        /// ChatList.SelectedIndex indexes it directly.
        /// </summary>
        private List<long> IDList = new List<long>();
        /// <summary>
        /// Texts waiting to be posted to Chatwork; the socket handler adds on the UI thread and the
        /// tick drains all of them into one post.
        /// </summary>
        private List<String> MsgData = new List<string>();
        /// <summary>
        /// Bodies that came from the socket side; polled Chatwork messages whose body equals one of
        /// these exactly are not forwarded, so they are not echoed back.
        /// </summary>
        private List<String> SendTransrateMsgData = new List<string>();

        public ControlMain()
        {
            InitializeComponent();
        }

        private void ConnectBtn_Click(object sender, EventArgs e)
        {
            //接続準備
            //まあちゃん側のエンドポイント名を入力
            if (wSocket != null)
            {
                wSocket.MessageReceived -= wSocket_MessageReceived;
                wSocket.DataReceived -= wSocket_DataReceived;
                wSocket.Close();
            }
            // Fixed local endpoint over plain ws, so the certificate setting below does not come
            // into play.
            wSocket = new WebSocket("ws://127.0.0.1:50000/");
            wSocket.Security.AllowUnstrustedCertificate = false;
            wSocket.NoDelay = true;
            // 80 KB receive buffer.
            wSocket.ReceiveBufferSize = 1024 * 80;
            // Each click creates a new socket and handlers; the previous socket is closed above.
            wSocket.AutoSendPingInterval = 10;

            /* WebSocket データ受信コールバック */
            wSocket.MessageReceived += wSocket_MessageReceived;
            wSocket.DataReceived += wSocket_DataReceived;

            // BeginInvoke queues the label update onto the UI thread without making the socket's
            // event thread wait for it.
            wSocket.Opened += (s, es) => this.BeginInvoke(new MethodInvoker(() => StatusLabel.Text = "まあちゃんに接続しました"));
            wSocket.Closed += (s, es) => this.BeginInvoke(new MethodInvoker(() => StatusLabel.Text = "まあちゃんから切断しました"));

            //接続
            wSocket.Open();

        }

        /// <summary>
        /// Parses one text frame, then uses Invoke to run the checks synchronously on the UI
        /// thread, the same thread that reads and clears MsgData in ReadThread_Tick.
        /// </summary>
        void wSocket_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            JsonConverter MessageIn = new JsonConverter();
            MessageIn.Text = e.Message;
            MessageIn.DivideTransact_Message();

            this.Invoke((MethodInvoker)(() => {
                // && short-circuits, so the Mode and Action keys are only read after Method
                // matches; a finished input is queued only in the toward-Chatwork direction.
                if ((string)((Dictionary<string, object>)MessageIn.Item)["Method"] == "INPUT" && (string)((Dictionary<string, object>)MessageIn.Item)["Mode"] == "DATA" && (string)((Dictionary<string, object>)MessageIn.Item)["Action"] == "FIN")
                {
                    if (toChatwork.Checked == true)
                    {
                        MsgData.Add((string)((Dictionary<string, object>)MessageIn.Item)["MsgTxt"]);
                    }
                }

                // A translation is queued only in the toward-socket direction with return enabled,
                // and it is also recorded so the next poll skips it.
                if ((string)((Dictionary<string, object>)MessageIn.Item)["Method"] == "INPUT" && (string)((Dictionary<string, object>)MessageIn.Item)["Mode"] == "DATA" && (string)((Dictionary<string, object>)MessageIn.Item)["Action"] == "TRANSLATE")
                {
                    if (toMachan.Checked == true && TransferTransrate.Checked == true)
                    {
                        MsgData.Add((string)((Dictionary<string, object>)MessageIn.Item)["MsgTxt"]);
                        SendTransrateMsgData.Add((string)((Dictionary<string, object>)MessageIn.Item)["MsgTxt"]);
                    }
                }

                // The reply to registration carries this client's ID.
                if ((string)((Dictionary<string, object>)MessageIn.Item)["Method"] == "REGIST" && (string)((Dictionary<string, object>)MessageIn.Item)["Mode"] == "CONNECT" && (string)((Dictionary<string, object>)MessageIn.Item)["Target"] == "API")
                {
                    MyUserID = (string)((Dictionary<string, object>)MessageIn.Item)["SenderID"];
                }
            }));
        }

        /// <summary>
        /// Binary frames are ignored.
        /// </summary>
        void wSocket_DataReceived(object sender, DataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// GETs /rooms and parses the JSON array. Each element is re-parsed from its ToString()
        /// text into a dictionary, whose name goes to ChatList and whose room_id goes to IDList at
        /// the same index. An exception leaves both lists as far as they were filled.
        /// </summary>
        private void ConnectBtnAPI_Click(object sender, EventArgs e)
        {
            HttpWebRequest webreq;
            webreq = (HttpWebRequest)WebRequest.Create(Machan_TransportChatwork.Properties.Settings.Default.ApiUrl + "/rooms");
            webreq.Method = "GET";

            try
            {
                // Both lists are cleared together so their indexes stay aligned.
                ChatList.Items.Clear();
                IDList.Clear();

                webreq.Headers.Add("X-ChatWorkToken", APIKEY);

                HttpWebResponse response = (HttpWebResponse)webreq.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    StatusLabel.Text = "Chatworkログイン成功";

                    string jsonString = new StreamReader(response.GetResponseStream()).ReadToEnd();

                    JsonListConverter workJSON = new TelvaNia.JsonListConverter();
                    workJSON.Text = jsonString;
                    workJSON.DivideTransact_Message();

                    foreach (object item in (List<object>)workJSON.Item)
                    {
                        JsonConverter workJSON2 = new TelvaNia.JsonConverter();
                        workJSON2.Text = item.ToString();
                        workJSON2.DivideTransact_Message();

                        ChatList.Items.Add((string)((Dictionary<string, object>)workJSON2.Item)["name"]);
                        // The cast requires the parser to return room_id as a long.
                        IDList.Add((long)((Dictionary<string, object>)workJSON2.Item)["room_id"]);
                    }

                }
                else
                {
                    StatusLabel.Text = "Chatworkログイン失敗";
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Disabling the timer here and re-enabling it in finally keeps ticks from stacking up
        /// while the blocking requests run; the early return below also passes through finally.
        /// </summary>
        private void ReadThread_Tick(object sender, EventArgs e)
        {
            ReadThread.Enabled = false;

            try
            {
                // The pull half runs only in the toward-socket direction.
                if ((ChatList.Text != "") && (MyUserID != "") && (toMachan.Checked == true) && (APIKEY != ""))
                {

                    HttpWebRequest webreq;
                    // The room ID is taken from IDList at the selected index.
                    webreq = (HttpWebRequest)WebRequest.Create(Machan_TransportChatwork.Properties.Settings.Default.ApiUrl + "/rooms/" + this.IDList[ChatList.SelectedIndex] + "/messages?force=0");
                    webreq.Method = "GET";

                    try
                    {
                        // Raises the limit on concurrent connections per host.
                        System.Net.ServicePointManager.DefaultConnectionLimit = 300;

                        webreq.Headers.Add("X-ChatWorkToken",APIKEY);

                        HttpWebResponse response = (HttpWebResponse)webreq.GetResponse();
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            StatusLabel.Text = "チャットデータ取得";

                            string jsonString = new StreamReader(response.GetResponseStream()).ReadToEnd();

                            JsonListConverter workJSON = new TelvaNia.JsonListConverter();
                            workJSON.Text = jsonString;
                            workJSON.DivideTransact_Message();

                            foreach (object item in (List<object>)workJSON.Item)
                            {
                                JsonConverter workJSON2 = new TelvaNia.JsonConverter();
                                workJSON2.Text = item.ToString();
                                workJSON2.DivideTransact_Message();

                                if (!this.SendTransrateMsgData.Contains((string)((Dictionary<string, object>)workJSON2.Item)["body"]))
                                {
                                    // MsgID joins the message ID and the room ID, e.g. message 123
                                    // in room 456 gives "123-456".
                                    String MID = ((long)((Dictionary<string, object>)workJSON2.Item)["message_id"]).ToString();
                                    JsonConverter workJSON3 = new TelvaNia.JsonConverter();
                                    ((Dictionary<string, object>)workJSON3.Item)["Method"] = "INPUT";
                                    ((Dictionary<string, object>)workJSON3.Item)["Mode"] = "DATA";
                                    ((Dictionary<string, object>)workJSON3.Item)["Action"] = "DIRECT";
                                    ((Dictionary<string, object>)workJSON3.Item)["AuthorID"] = MyUserID;
                                    ((Dictionary<string, object>)workJSON3.Item)["SenderID"] = MyUserID;
                                    ((Dictionary<string, object>)workJSON3.Item)["MsgID"] = MID + "-" + this.IDList[ChatList.SelectedIndex];
                                    ((Dictionary<string, object>)workJSON3.Item)["MsgTxt"] = (string)((Dictionary<string, object>)workJSON2.Item)["body"];
                                    ((Dictionary<string, object>)workJSON3.Item)["CR"] = "RETURN";

                                    // Each message that is not skipped goes out as one
                                    // INPUT/DATA/DIRECT frame.
                                    this.wSocket.Send(workJSON3.Text);

                                }
                            }

                        }
                        else
                        {
                            StatusLabel.Text = "チャットデータ取得失敗(未更新)";
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // The push half runs on every tick whether or not the pull half ran.
                if ((ChatList.Text != "") && (MyUserID != ""))
                {
                    if ((toChatwork.Checked == true) || (TransferTransrate.Checked == true))
                    {
                        if (APIKEY != "")
                        {
                            JsonConverter workJSON3 = new TelvaNia.JsonConverter();

                            // With nothing queued no request is made; finally still re-enables the
                            // timer.
                            if (this.MsgData.Count == 0)
                            {
                                return;
                            }

                            string msgWork = "";
                            string rawMsg = "";
                            // Entries are concatenated with no separator, e.g. ["ab", "cd"]
                            // becomes "abcd".
                            lock (this.MsgData)
                            {
                                for (int i = 0; i < this.MsgData.Count; i++)
                                {
                                    msgWork = msgWork + this.MsgData[i];
                                }
                                this.MsgData.Clear();

                                // Posted text is remembered so the next poll does not forward it
                                // back to the socket.
                                if (toMachan.Checked == true && TransferTransrate.Checked == true)
                                {
                                    this.SendTransrateMsgData.Add(msgWork);
                                }
                                rawMsg = msgWork;

                                // EscapeDataString percent-encodes non-ASCII characters as UTF-8,
                                // so the ASCII encoding below loses nothing; "a b" becomes
                                // "body=a%20b".
                                msgWork = "body=" + Uri.EscapeDataString(msgWork);
                            }

                            // The queue is already cleared; if the post throws, the joined text is
                            // put back at the front of the queue.
                            byte[] postData = Encoding.ASCII.GetBytes(msgWork);

                            HttpWebRequest webreq;
                            // POSTs to the room selected in ChatList.
                            webreq = (HttpWebRequest)WebRequest.Create(Machan_TransportChatwork.Properties.Settings.Default.ApiUrl + "/rooms/" + this.IDList[ChatList.SelectedIndex] + "/messages");
                            webreq.Method = "POST";

                            webreq.ContentType = "application/x-www-form-urlencoded";
                            webreq.ContentLength = postData.Length;
                            // A null proxy sends the request directly rather than through the
                            // system proxy.
                            webreq.Proxy = null;

                            System.Net.ServicePointManager.DefaultConnectionLimit = 300;

                            try
                            {
                                webreq.Headers.Add("X-ChatWorkToken",APIKEY);

                                System.IO.Stream st = webreq.GetRequestStream();
                                st.Write(postData, 0, postData.Length);
                                st.Close();

                                HttpWebResponse response = (HttpWebResponse)webreq.GetResponse();
                                // Any status other than OK sets the not-updated label.
                                if (response.StatusCode == HttpStatusCode.OK)
                                {
                                    StatusLabel.Text = "チャットデータ送信完了";
                                }
                                else
                                {
                                    StatusLabel.Text = "チャットデータ送信失敗(未更新)";
                                }
                                response.Close();
                            }
                            catch (Exception)
                            {
                                this.MsgData.Insert(0, rawMsg);
                                StatusLabel.Text = "チャットデータ送信失敗";
                            }

                            webreq = null;
                        }
                    }
                }
            }
            finally
            {
                ReadThread.Enabled = true;

            }

        }

        /// <summary>
        /// Stores the typed key, then reuses the API button's handler to reload the room list with
        /// it.
        /// </summary>
        private void SetAPIPass_Click(object sender, EventArgs e)
        {
            APIKEY = APIPass.Text;
            ConnectBtnAPI_Click(sender, e);

        }
    }
}
