/*
 * Relays text between a local WebSocket link and UDP. The connect button opens the WebSocket at a
 * fixed local address. Registration replies record the user ID and decide whether the UDP button
 * is enabled. Finished text messages are shown and can be forwarded as datagrams to the configured
 * address and port. The UDP button starts a listener that wraps each received string as a DIRECT
 * input message and sends it back over the WebSocket under the recorded ID.
 */
using System;
using System.Windows.Forms;
using System.Text;
using TelvaNia;
using TelvaNia.Net;
using WebSocket4Net;

namespace DalnoRo
{
    public partial class ControlMain : Form
    {
        /// <summary>
        /// Null until the first connect click, then replaced by a new socket on each later click.
        /// </summary>
        public WebSocket wSocket = null;
        /// <summary>
        /// Null until the UDP button is used; while set, finished incoming messages are also
        /// forwarded by UDP.
        /// </summary>
        public TelvaNia.Net.UDPService UdpSocket = null;

        /// <summary>
        /// Empty until a REGIST/API/CONNECT reply supplies SenderID; it then stamps both AuthorID
        /// and SenderID of messages relayed from UDP.
        /// </summary>
        public string MyUserID = "";

        public ControlMain()
        {
            InitializeComponent();
            // Index 0 is Shift-JIS, which the UDP start maps to code page 932, so the drop-down
            // list never starts without a choice.
            SelectEncode.SelectedIndex = 0;
        }

        private void ConnectBtn_Click(object sender, EventArgs e)
        {
            if (wSocket != null)
            {
                // Handlers are detached before closing so that events from the replaced socket no
                // longer reach this form.
                wSocket.MessageReceived -= wSocket_MessageReceived;
                wSocket.DataReceived -= wSocket_DataReceived;
                wSocket.Close();
            }
            wSocket = new WebSocket("ws://127.0.0.1:50000/");
            wSocket.NoDelay = true;
            wSocket.ReceiveBufferSize = 81920;
            wSocket.AutoSendPingInterval = 10;

            wSocket.MessageReceived += wSocket_MessageReceived;
            wSocket.DataReceived += wSocket_DataReceived;

            wSocket.Opened += (s, es) =>
            {
                //接続時
            };

            wSocket.Closed += (s, es) =>
            {
                //切断時
            };

            wSocket.Open();
        }

        private void wSocket_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
           JsonConverter msg = new JsonConverter();
            msg.Text = e.Message;
            msg.DivideTransact_Message();

            // The body reads and updates controls, so it is run on the form's thread through
            // Invoke.
            this.Invoke((MethodInvoker)(() =>
            {

                RecvList.Text += msg.Text + "\r\n";

                // Only this registration reply decides the UDP button's state: UDtalkAPI "YES"
                // enables it, and any other value disables it.
                if ((string)(msg.Item["Method"]) == "REGIST" && (string)(msg.Item["Target"]) == "API" && (string)(msg.Item["Mode"]) == "CONNECT")
                {
                    if ((string)(msg.Item["UDtalkAPI"]) == "YES")
                    {
                        ConnectUDP.Enabled = true;
                    }
                    else
                    {
                        ConnectUDP.Enabled = false;
                    }
                }

                if ((string)(msg.Item["Method"]) == "INPUT" && (string)(msg.Item["Mode"]) == "DATA")
                {
                    if ((string)(msg.Item["Action"]) == "FIN" || (string)(msg.Item["Action"]) == "DIRECT")
                    {
                        RecvText.Text += (string)(msg.Item["MsgTxt"]) + "\r\n";

                        if (UdpSocket != null)
                        {
                            // With SendFixedOnly checked, only messages whose AlreadyFinalized is
                            // true are forwarded; unchecked, every FIN or DIRECT message is.
                            if ((SendFixedOnly.Checked == true && (bool)(msg.Item["AlreadyFinalized"])) || (SendFixedOnly.Checked == false))
                            {
                                int UDPPort = 6711;
                                // If ConnectPort does not parse as a whole number, UDPPort stays 6711.
                                if (!int.TryParse(ConnectPort.Text, out UDPPort)) UDPPort = 6711;
                                // The destination port comes from the same ConnectPort box that
                                // can set the listen port; for example, "6730" sends to port 6730.
                                UdpSocket.Transmit(ConnectIP.Text, UDPPort, (string)(msg.Item["MsgTxt"]) + "\r\n", false, false);
                            }
                        }
                    }
                }

                if ((string)(msg.Item["Method"]) == "REGIST" && (string)(msg.Item["Mode"]) == "CONNECT" && (string)(msg.Item["Target"]) == "API")
                {
                    MyUserID = (string)(msg.Item["SenderID"]);
                }

            }));

        }

        void wSocket_DataReceived(object sender, DataReceivedEventArgs e)
        {
            this.Invoke((MethodInvoker)(() =>
            {
                // Binary frames are logged as dash-separated hex pairs, so bytes 0x01 0xAB appear
                // as "01-AB".
                RecvList.Text += BitConverter.ToString(e.Data) + "\r\n";
            }));
        }


        /// <summary>
        /// Wired to the ConnectUDP button; any earlier listener is stopped before a new one is
        /// built.
        /// </summary>
        private void ConnectTCP_Click(object sender, EventArgs e)
        {
            if (UdpSocket != null)
            {
                UdpSocket.Stop();
                UdpSocket = null;
            }

            UdpSocket = new UDPService();

            int UseListenPort=23;
            // As with the send port, an unparsable ConnectPort leaves 23.
            if (!int.TryParse(ConnectPort.Text, out UseListenPort)) UseListenPort = 23;
            UdpSocket.Addr = "127.0.0.1";

            // Unchecked, the listener always uses 60010; checked with "6730" in the box, it uses
            // 6730.
            UdpSocket.Port = (UseServerPortSet.Checked == true) ? UseListenPort : 60010;
            UdpSocket.Encode = (SelectEncode.SelectedIndex == 0) ? Encoding.GetEncoding(932) : Encoding.UTF8;
            UdpSocket.Start();
            // Each received string d becomes a new message with a fresh GUID as MsgID, so repeated
            // texts still get distinct IDs.
            UdpSocket.Receive += (s, d) =>
            {
                // Any exception is caught and ignored, for example the one raised when no
                // WebSocket has been created yet.
                try
                {

                    JsonConverter sendMsg = new JsonConverter();
                    sendMsg.Item["Method"] = "INPUT";
                    sendMsg.Item["Mode"] = "DATA";
                    sendMsg.Item["Action"] = "DIRECT";
                    sendMsg.Item["AuthorID"] = MyUserID;
                    sendMsg.Item["SenderID"] = MyUserID;
                    sendMsg.Item["MsgID"] = Guid.NewGuid().ToString();
                    sendMsg.Item["MsgTxt"] = d;
                    sendMsg.Item["CR"] = "RETURN";
                    sendMsg.Item["DisableAPI"] = true;
                    wSocket.Send(sendMsg.Text);

                }
                catch
                {
                }

            };
        }


        private void RecvList_TextChanged(object sender, EventArgs e)
        {

        }

        private void RecvText_TextChanged(object sender, EventArgs e)
        {

        }

        private void ControlMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the UDP listener is stopped here; Application.Exit then ends the message loop.
            if (UdpSocket != null)
            {
                UdpSocket.Stop();
            }

            Application.Exit();
        }
    }
}
