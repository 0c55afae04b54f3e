using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Diagnostics;


namespace TelvaNia.Net
{
    public class TCPClientControl
    {

        public delegate void GetCommandHandler(string data);

        public static Encoding DefaultEncoder = Encoding.UTF8;

        public event GetCommandHandler OnReceive;

		// Buffer for receiving data from remote device.
		private byte[] bytes = new byte[8192];
        // The response from the remote device.
        private static String response = String.Empty;
        static ManualResetEventSlim connectDone = new ManualResetEventSlim(false);
        static ManualResetEventSlim sendDone = new ManualResetEventSlim(false);
        static ManualResetEventSlim receiveDone = new ManualResetEventSlim(false);

        private bool onThreadRun = false;
        private Socket tcp ;
        int CommPort;
        private string CommAddr = "127.0.0.1";
        private System.Text.StringBuilder sb = new StringBuilder();
        public Encoding Encode
        {
            get { return DefaultEncoder; }
            set { DefaultEncoder = value; }
        }

        public string Addr
        {
            get { return CommAddr; }
            set { CommAddr = value; }
        }

        public int Port
        {
            get { return CommPort; }
            set { CommPort = value; }
        }
        Thread ManageThread;
        public void Start()
        {
            if(tcp != null)
                Stop();
            
            try
            {
                IPAddress ip;
                IPAddress.TryParse(CommAddr, out ip);
                IPEndPoint ep = new IPEndPoint(ip, CommPort);
                tcp = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
                tcp.BeginConnect(ep, ConnectCallback, tcp);
                
                ManageThread = new Thread(tcp_thread_readone);
                ManageThread.Start();
            }
            catch
            {

            }     
        }

        public void Stop()
        {
            onThreadRun = false;
            if (tcp != null)
            {
                try
                {
                    if(ManageThread != null )
                        ManageThread.Join(1000); // Thread.Abort crashes Mono; the loop ends on onThreadRun = false.
                }
                catch
                {
                }
                try
                {
                    tcp.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                    tcp.Close();
                }
                catch
                {

                }
            }
            tcp = null;
        }

        public void Send(string data)
        {
            // Convert the string data to byte data using ASCII encoding.
            byte[] byteData = Encoding.ASCII.GetBytes(data);
            
            // Begin sending the data to the remote device.
            sendDone.Reset();
            tcp.BeginSend(byteData, 0, byteData.Length, 0,
                new AsyncCallback(SendCallback), tcp);
            sendDone.Wait();
        }

        public void Send(string data, Encoding tEncode)
        {
            // Convert the string data to byte data using the given encoding.
            byte[] byteData = tEncode.GetBytes(data);

            // Begin sending the data to the remote device.
            sendDone.Reset();
            tcp.BeginSend(byteData, 0, byteData.Length, 0,
                new AsyncCallback(SendCallback), tcp);
            sendDone.Wait();
        }

        public void Send(byte[] byteData)
        { 
            // Begin sending the data to the remote device.
            sendDone.Reset();
            tcp.BeginSend(byteData, 0, byteData.Length, 0,
                new AsyncCallback(SendCallback), tcp);
            sendDone.Wait();
        }

        private static void SendCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.
                Socket tcp = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.
                int bytesSent = tcp.EndSend(ar);

                // Signal that all bytes have been sent.
                sendDone.Set();
            }
            catch (Exception e)
			{
				Console.WriteLine(e.ToString());
				sendDone.Set();
			}
        }
        private static void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.
                Socket tcp = (Socket)ar.AsyncState;

                // Complete the connection.
                tcp.EndConnect(ar);

                // Signal that the connection has been made.
                connectDone.Set();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }
        
        private void tcp_thread_readone()
        {
            onThreadRun = true;
            while (onThreadRun == true)
            {

                try
                {
                if (tcp.Available > 0)
                {

                    int bytecnt = tcp.Receive(bytes);
                    sb.Append( DefaultEncoder.GetString(bytes, 0, bytecnt));
                    String content = sb.ToString();
                    string content2 = "" ;

                    while (content.IndexOf("\n") >= 0) 
                    {
                        content2 += content.Substring(0, content.IndexOf("\n") + 1);
                        content = content.Remove(0, content.IndexOf("\n")+1);
                    }
                    if (content2.Length > 0)
                    {
                        sb.Remove(0, content2.Length);

                        response = content2;

                        // Signal that all bytes have been received.
                        receiveDone.Set();

                    }
                    lock (response)
                    {
                        if (OnReceive != null)
                        {
                            OnReceive.Invoke(response);
                        }
                        response = "";
                    }
                }
                }
                catch (Exception)
                {
                }
                Stopwatch sw = new Stopwatch();
                sw.Start();
                do
                {

                } while (sw.ElapsedMilliseconds < 10);
                sw.Stop();
                sw = null;
            }
        }
    }
}
