using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;

namespace TelvaNia.Net
{
    public class TCPService
    {
        public delegate void GetCommandHandler(TcpClient listener,NetworkStream stream, string Data);
        public event GetCommandHandler Receive;

        TcpListener TcpServer = null;
        Thread tcp_work;
        public int CommPort = 5007;

        private int tcp_total_thread = 0;

        private bool onThreadRun;

        List<TcpClient> TcpObjAll = new List<TcpClient>();

        public int Port
        {
            get { return CommPort; }
            set { CommPort = value; }
        }
        public string CommAddr = "127.0.0.1";

        public string Addr
        {
            get { return CommAddr; }
            set { CommAddr = value; }
        }

        public bool bUseAllAddr = true;
        public bool UseAllAddr
        {
            get { return bUseAllAddr; }
            set { bUseAllAddr = value; }
        }
        public int ClientCount
        {
            get { return tcp_total_thread; }
        }

        private void tcp_thread_readone()
        {
            if (TcpServer.Pending() == false)
                return;

            TcpClient listener = TcpServer.AcceptTcpClient();
            NetworkStream stream = listener.GetStream();
            lock (TcpObjAll)
            {
                TcpObjAll.Add(listener);
                tcp_total_thread = TcpObjAll.Count;
            }

            listener.ReceiveTimeout = 15000;

            if (onThreadRun == true)
            {
                Byte[] bytes = new Byte[2048];
                bool terminate = false;
                while (onThreadRun == true && terminate == false)
                {
                    Array.Clear(bytes, 0, 2048);
                    try
                    {
                        int read_bytes = 0;
                        read_bytes = stream.Read(bytes, 0, bytes.Length);

                        String bystr = Encoding.UTF8.GetString(bytes, 0, read_bytes);

                        if (read_bytes != 0)
                        {
                            if (Receive != null)
                            {
                                Receive.Invoke(listener, stream, bystr);
                            }
                        }
                        else
                            terminate = true;
                    }
                    catch (ThreadAbortException ex)
                    {
                        break;
                    }
                    catch (Exception ex)
                    {
                        terminate = true;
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
            lock (TcpObjAll)
            {
                TcpObjAll.Remove(listener);
                tcp_total_thread = TcpObjAll.Count;
            }
            stream.Close();
            listener.Close();
        }

        public void Transmit(System.Net.Sockets.TcpClient listener , string message)
        {
            if (listener != null)
            {
                NetworkStream stream = listener.GetStream();

                // Encode the data string into a byte array.
                byte[] msg = System.Text.Encoding.UTF8.GetBytes(message);

                // Send the data through the socket.
                stream.Write(msg, 0, msg.Length);

            }
        }

        public void Transmit_all(string message)
        {
            TcpClient[] clients;
            lock (TcpObjAll)
            {
                clients = TcpObjAll.ToArray();
            }
            for (int i = 0; i < clients.Length; i++)
            {
                try
                {
                    TcpClient listener = clients[i];
                    if (listener.Connected == true)
                    {
                        NetworkStream stream = listener.GetStream();
                        byte[] msg = System.Text.Encoding.UTF8.GetBytes(message);

                        stream.Write(msg, 0, msg.Length);
                    }
                }
                catch (Exception ex)
                {
                    
                }
            }
        }

        private void tcp_thread_listner()
        {
            if (bUseAllAddr == false)
            {
                TcpServer = new TcpListener(IPAddress.Parse(CommAddr), CommPort);
            }
            else
            {
                IPAddress ipa = IPAddress.Any;
                TcpServer = new TcpListener(ipa, CommPort);
            }

            TcpServer.Server.SetSocketOption( SocketOptionLevel.Socket ,SocketOptionName.ReuseAddress,true);

            TcpServer.Start();
            

            while (onThreadRun == true)
            {
                if (TcpServer.Pending() == true)
                {
                    if (tcp_total_thread > 100)
                    {
                        TcpServer.AcceptTcpClient().Close();
                    }
                    else
                    {
                        Thread tcp_term = new Thread(tcp_thread_readone);
                        tcp_term.Start();
                    }
                }
                Stopwatch sw = new Stopwatch();
                sw.Start();
                do
                {

                } while (sw.ElapsedMilliseconds < 100);
                sw.Stop();
                sw = null;
            }

        }


        public void Start()
        {
            tcp_work = new Thread(tcp_thread_listner);
            onThreadRun = true;
            tcp_work.Start();
        }

        public void Stop()
        {
            onThreadRun = false;
            if (!tcp_work.Join(1000)) // the loop ends on onThreadRun = false; Thread.Abort can crash Mono
                tcp_work.Abort();

            while (true)
            {

                if ((tcp_work.ThreadState & (System.Threading.ThreadState.Stopped |
                    System.Threading.ThreadState.Aborted)) != 0)
                {
                    break;
                }
                Stopwatch sw = new Stopwatch();
                sw.Start();
                do
                {

                } while (sw.ElapsedMilliseconds < 100);
                sw.Stop();
                sw = null;
            }
            TcpServer.Stop();
            tcp_work = null;
            TcpServer = null;
        }
    }
}
