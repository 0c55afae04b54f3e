/*
 * Bridges one IRC room and the main window's command flow in both directions. Machan_Comm_Start
 * creates the client, and Machan_IRC_Open reads server, port and identity from cls_Config, hooks
 * the client events and connects. Once connected the room is joined; once joined, JoinRoom is set
 * and each room message goes to MainWindow as an INPUT/DIRECT command. Machan_Comm_Recv sends
 * qualifying input text back into the room. MainWindow and cls_Config must be set before Open, and
 * status text is shown on cls_Config through StatusChange.
 */
using System;
using System.Windows.Forms;
using IrcDotNet;
using TelvaNia;
using Minovel;

namespace Minovel
{
    class Machan_Output_Comm_IRC : IDisposable
    {
        /// <summary>
        /// A new GUID per instance, stamped as AuthorID and SenderID on every command built from a
        /// room message.
        /// </summary>
        public string IrcInputIdentifer = System.Guid.NewGuid().ToString();
        public Machan_MainWindow MainWindow;
        public Machan_Config_Wnd cls_Config;
        public StandardIrcClient cls_IRCclient;
        /// <summary>
        /// Stays null until the join completes, and Stop and Close clear it; Machan_Comm_Recv sends
        /// nothing while it is null.
        /// </summary>
        public IrcChannelEventArgs JoinRoom;

        bool disposed;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The lock makes the check and set of disposed atomic, so the client is disposed at most
        /// once even when calls race.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (this)
            {
                if (!disposed)
                {
                    disposed = true;
                    if (disposing)
                    {
                        if (cls_IRCclient != null)
                        {
                            cls_IRCclient.Dispose();
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Any existing client is stopped before it is replaced; the new client has no event
        /// handlers until Machan_IRC_Open.
        /// </summary>
        public void Machan_Comm_Start()
        {
            if (cls_IRCclient != null)
            {
                Machan_Comm_Stop();
            }
            cls_IRCclient = new StandardIrcClient();
        }
        /// <summary>
        /// Commands whose Method is not INPUT are ignored.
        /// </summary>
        public void Machan_Comm_Recv(JsonConverter Command)
        {
            string Method = (string)Command.Item["Method"];
            if (Method == "INPUT")
            {
                Method = (string)Command.Item["Action"];
                // Only DIRECT and FIN input actions go to the room; other actions are dropped, and so are
                // the room's own messages (SendText hands them on under IrcInputIdentifer).
                if ((Method == "DIRECT" || Method == "FIN") && (string)Command.Item["SenderID"] != IrcInputIdentifer)
                {
                    // Sending needs the config window and a joined room, and ?. skips the send
                    // while LocalUser is null.
                    if (cls_Config != null)
                    {
                        if (JoinRoom != null)
                        {
                            cls_IRCclient.LocalUser?.SendMessage(JoinRoom.Channel, (string)Command.Item["MsgTxt"]);
                        };
                    };
                };
            }
        }

        public void Machan_Comm_Stop()
        {
            // Cleared first so Machan_Comm_Recv stops sending into the room before the client goes
            // away.
            JoinRoom = null;
            if (cls_IRCclient != null)
            {
                cls_IRCclient.Dispose();
            }
        }

        private void MainCommand_Invoke(JsonConverter Command)
        {
            MainWindow.CommandRequest(Command, 1);
        }

        /// <summary>
        /// Port falls back to 6667 when the text is not an integer: "7000" gives 7000, "abc" or an
        /// empty box gives 6667.
        /// </summary>
        public void Machan_IRC_Open()
        {
            int Server_PortNo = 6667;
            if (!int.TryParse(cls_Config.IRC_PortNo.Text, out Server_PortNo))
            {
                Server_PortNo = 6667;
            }

            // Handlers are attached before Connect so that no early connection event is missed.
            cls_IRCclient.Connected += ircClient_Connected;
            cls_IRCclient.Disconnected += ircClient_DisConnected;
            cls_IRCclient.ConnectFailed += ircClient_ConnectFailed;
            cls_IRCclient.ErrorMessageReceived += ircClient_ErrorMessageReceived;
            cls_IRCclient.RawMessageReceived += ircClient_RawMessageReceived;

            // The false argument turns off SSL; Connect returns before the outcome is known, which
            // the handlers report later.
            cls_IRCclient.Connect(cls_Config.IRC_ServerURL.Text, Server_PortNo, false, this.RegistrationInfo);
            StatusChange("接続準備中…");
        }

        private void ircClient_RawMessageReceived(object sender, IrcRawMessageEventArgs e)
        {

        }

        /// <summary>
        /// Client events arrive off the UI thread, so the label update is marshalled with the
        /// synchronous Invoke when needed.
        /// </summary>
        public void StatusChange(string Status)
        {
            if (this.cls_Config.InvokeRequired)
            {
                MethodInvoker tmp = new MethodInvoker(delegate ()
                {
                    this.cls_Config.IRC_Status.Text = Status;
                });
                this.cls_Config.Invoke(tmp);
            }
            else
            {
                this.cls_Config.IRC_Status.Text = Status;
            }
        }


        /// <summary>
        /// Also called from the Disconnected and ConnectFailed handlers, so it only calls
        /// Disconnect while still connected.
        /// </summary>
        public void Machan_IRC_Close()
        {
            if (cls_IRCclient.IsConnected)
            {
                cls_IRCclient.Disconnect();
            }
            JoinRoom = null;
            StatusChange("切断しました");
        }

        public IrcRegistrationInfo RegistrationInfo
        {
            get
            {
                // Built fresh on every read from the config text boxes; the nickname fills both
                // RealName and NickName.
                IrcUserRegistrationInfo Infocli = new IrcUserRegistrationInfo
                {
                    UserName = cls_Config.IRC_UserName.Text,
                    RealName = cls_Config.IRC_NickName.Text
                };
                Infocli.NickName = cls_Config.IRC_NickName.Text;
                Infocli.Password = cls_Config.IRC_UserPass.Text;
                return Infocli;
            }
        }

        private void ircClient_ErrorMessageReceived(object sender, EventArgs e)
        {
            this.MainWindow.cls_Function.LogRecoder("IRC", "ERROR", "エラー:", e.ToString());
        }

        private void ircClient_DisConnected(object sender, EventArgs e)
        {
            StatusChange("通信切断しました");
            Machan_IRC_Close();
        }

        private void ircClient_ConnectFailed(object sender,EventArgs e)
        {
            StatusChange("接続できませんでした");
            Machan_IRC_Close();
        }

        /// <summary>
        /// JoinedChannel is subscribed before the join request so that the join notice is caught;
        /// failures are logged, not thrown back into the client.
        /// </summary>
        private void ircClient_Connected(object sender, EventArgs e)
        {
            try
            {
                StatusChange("接続しました");
                cls_IRCclient.LocalUser.JoinedChannel += LocalUser_JoinedChannel;
                cls_IRCclient.Channels.Join(cls_Config.IRC_RoomName.Text);
            }
            catch (Exception ex)
            {
                this.MainWindow.cls_Function.LogRecoder("IRC_cnt", "ERROR", "エラー:", ex.Message);
            }
        }

        private void LocalUser_JoinedChannel(object sender, IrcChannelEventArgs e)
        {
            try
            {
                // Handler goes on the first channel in the client's list, and JoinRoom is set last
                // so that sending starts only after this succeeds.
                cls_IRCclient.Channels[0].MessageReceived += Form1_MessageReceived;
                StatusChange("入室完了しました");
                JoinRoom = e;
            }
            catch (Exception ex)
            {
                this.MainWindow.cls_Function.LogRecoder("IRC_jch", "ERROR", "エラー:", ex.Message);
            }
        }

        private void Form1_MessageReceived(object sender, IrcMessageEventArgs e)
        {
            // Each text said in the room is handed on unfiltered.
            SendText(e.Text);
        }

        private void SendText(string Text)
        {
            try
            {
                // A new MsgID per message while AuthorID and SenderID stay fixed, so
                // Machan_Comm_Recv drops the echo when the command comes back to it.
                JsonConverter Command = new JsonConverter();
                Command.Item["Method"] = "INPUT";
                Command.Item["Mode"] = "DATA";
                Command.Item["Action"] = "DIRECT";
                Command.Item["AuthorID"] = IrcInputIdentifer;
                Command.Item["SenderID"] = IrcInputIdentifer;
                Command.Item["MsgID"] = Guid.NewGuid().ToString();
                Command.Item["MsgTxt"] = Text;
                Command.Item["CR"] = "RETURN";
                MainCommand_Invoke(Command);
            }
            catch (Exception ex)
            {
                this.MainWindow.cls_Function.LogRecoder("IRC_recv", "ERROR", "エラー:", ex.Message);
            }
        }
    }
}
