using System;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;

namespace TelvaNia.Net
{
    public class MultiCastService
    {
        public delegate void GetCommandHandler(IPEndPoint groupEP, string data);
        public event GetCommandHandler Receive;
        Thread multicast_work = null;
        UdpClient udp = null;
        bool onThreadRun;

        private int CommPort = 0;
        public int Port
        {
            get { return CommPort; }
            set { CommPort = value; }
        }

        private string CommAddr = "127.0.0.1";
        public string LocalAddr
        {
            get { return CommAddr; }
            set { CommAddr = value; }
        }

        private string CommMAddr = "224.0.1.1";
        public string TransAddr
        {
            get { return CommMAddr; }
            set { CommMAddr = value; }
        }

        public void Start()
        {
            IPAddress ip = IPAddress.Parse(CommAddr);

            onThreadRun = true;

            multicast_work = new Thread(multicast_thread);
            multicast_work.IsBackground = true;
            multicast_work.Start();
            while (udp == null && multicast_work.IsAlive) Thread.Sleep(1);    // the socket exists before the first Transmit
        }

        public void Stop()
        {
            try
            {
                onThreadRun = false;
                if (multicast_work.IsAlive == true && udp != null)
                {
                    if (!multicast_work.Join(1000)) // the loop ends on onThreadRun = false; Thread.Abort can crash Mono
                        multicast_work.Abort();
                    while (true)
                    {
                        if ((multicast_work.ThreadState & (System.Threading.ThreadState.Stopped |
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
                    udp.Close();
                }
            }
            catch
            {
            }
            multicast_work = null;
            udp = null;
        }

        private void multicast_thread()
        {
            IPAddress multicastaddress  = IPAddress.Parse(CommMAddr);
            // Linux hands multicast only to sockets bound to the group (or any) address, so there the group is bound, shared.
            bool unix = Environment.OSVersion.Platform == PlatformID.Unix;
            IPEndPoint localEndpoint = new IPEndPoint(unix ? multicastaddress : IPAddress.Parse(CommAddr), CommPort);
            IPEndPoint remoteEndPoint = new IPEndPoint(multicastaddress, CommPort);
            try
            {
                udp = new UdpClient(AddressFamily.InterNetwork);
                udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, unix);
                udp.Client.Bind(localEndpoint);
                udp.JoinMulticastGroup(multicastaddress);
            }
            catch (Exception ex)
            {
                return;
            }
            try
            {
                udp.MulticastLoopback = false;
                while (onThreadRun == true)
                {
                    if (udp.Available > 0)
                    {
                        Byte[] bytes = new Byte[17000];
                        bytes = udp.Receive(ref remoteEndPoint);

                        String bystr = Encoding.UTF8.GetString(bytes, 0, bytes.Length);

                        if (Receive != null)
                        {
                            try
                            {
                                Receive.Invoke(remoteEndPoint, bystr);
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }
                }
            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                if (multicastaddress != null)
                {
                    udp.DropMulticastGroup(multicastaddress);
                }   
            }
        }

        public async void Transmit(String message)
        {
            try
            {
                Byte[] datagram = Encoding.UTF8.GetBytes(message);
                await udp.SendAsync(datagram, datagram.Length, CommMAddr, CommPort).ConfigureAwait(false);
            }
            catch(Exception ex)
            {
            }
        }
    }
}
