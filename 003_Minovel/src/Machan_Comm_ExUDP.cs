/*
 * Connects the main window to a UDP peer that exchanges plain text. Each received datagram is
 * decoded and handed to the main window as a finished INPUT line. Text from INPUT commands the
 * main window passes in is broadcast back to the configured port. Machan_Comm_Start configures the
 * one shared CommUDP instance from the config window and starts it, and Machan_Comm_Stop stops it.
 */
using System;
using System.Text;
using System.Net;
using System.Windows.Forms;

namespace Minovel
{
    class Machan_Comm_ExUDP
    {
        public Machan_MainWindow MainWindow;
        public Machan_Config_Wnd ConfigWindow;

        /// <summary>
        /// One instance is created with the object and reused across every Stop and Start, so
        /// settings applied by an earlier Start stay on it.
        /// </summary>
        public TelvaNia.Net.UDPService CommUDP = new TelvaNia.Net.UDPService();

        public Machan_Comm_ExUDP(Machan_MainWindow tMainWindow, Machan_Config_Wnd tConfig)
        {

            MainWindow = tMainWindow;
            ConfigWindow = tConfig;

        }

        private void mnu_Machan2014_Comm_Start_Click(object sender, EventArgs e)
        {
            Machan_Comm_Stop();
            Machan_Comm_Start();
        }

        private void mnu_Machan2014_Comm_End_Click(object sender, EventArgs e)
        {
            Machan_Comm_Stop();
        }

        public void Machan_Comm_Start()
        {
            // Without an owner IP, nothing is reconfigured and the service starts with whatever
            // address, port and handler it already holds, which may be none on the first Start.
            if (ConfigWindow.SendOwnerIP != null)
            {
                CommUDP.Addr = ConfigWindow.SendOwnerIP;
                CommUDP.BroadcastAddr = ConfigWindow.SendOwnerBC;
                CommUDP.Port = (int)ConfigWindow.ExUDPPort.Value;
                CommUDP.UseAllAddr = false;
                // The handler is detached before it is attached, so repeated Starts keep only one
                // handler and one datagram produces one input line.
                CommUDP.ReceiveByte -= UDP_Recv;
                CommUDP.ReceiveByte += UDP_Recv;
                CommUDP.Encode = System.Text.Encoding.GetEncoding(932);
            }

            CommUDP.Start();
        }

        public void Machan_Comm_Stop()
        {
            CommUDP.Stop();

        }

        public void Machan_Comm_Clear()
        {

        }

        public void Machan_Comm_Recv(TelvaNia.JsonConverter Command)
        {
            string Method = (string)Command.Item["Method"];

            // Every INPUT command is broadcast, whatever its Action or Mode, so partial and
            // finished edits alike reach the peer, while other methods are ignored.
            switch (Method)
            {
                case "INPUT":

                    // Outgoing text is encoded with CommUDP.Encode, as received text is read.
                    CommUDP.Transmit(ConfigWindow.SendOwnerBC, CommUDP.Port, CommUDP.Encode.GetBytes(Command.Item["MsgTxt"].ToString()), true, false);
                    break;
                default:
                    break;
            }

        }

        private void UDP_Recv(System.Net.IPEndPoint groupEP, byte[] data)
        {
            // The whole datagram becomes the message text, with no header parsing.
            string TmpTxt = CommUDP.Encode.GetString(data);
            TelvaNia.JsonConverter NewCommand = new TelvaNia.JsonConverter();
            NewCommand.Item["Method"] = "INPUT";
            NewCommand.Item["Mode"] = "DATA";
            NewCommand.Item["Action"] = "FIN";
            NewCommand.Item["AuthorID"] = MainWindow.MyUserID;
            NewCommand.Item["SenderID"] = MainWindow.MyUserID;
            NewCommand.Item["MsgID"] = System.Guid.NewGuid().ToString();
            NewCommand.Item["MsgTxt"] = TmpTxt;
            NewCommand.Item["CR"] = "";
            NewCommand.Item["ChainNG"] = "YES";
            NewCommand.Item["DataRoute"] = "OUTER";
            // Ticks since the Unix epoch divided by ten million give fractional seconds, so a gap
            // of 15,000,000 ticks yields 1.5.
            NewCommand.Item["TimeStamp"] = (Convert.ToDouble(DateTime.UtcNow.Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000);

            // The received line is always attributed to the local user, and it goes to the main
            // window with argument 2.
            MainWindow.CommandRequest(NewCommand, 2);
        }

    }
}
