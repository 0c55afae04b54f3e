using System;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using System.Net;
using System.Threading.Tasks;

namespace TelvaNia.Net
{
    public class UDPService
    {
        public delegate void GetCommandHandler_Str(IPEndPoint groupEP, string data);
        public delegate void GetCommandHandler_Byte(IPEndPoint groupEP, byte[] data);

        private Encoding DefaultEncoder = Encoding.UTF8;
        public Encoding Encode
        {
            get { return DefaultEncoder; }
            set { DefaultEncoder = value; }
        }

        public event GetCommandHandler_Str Receive;
        public event GetCommandHandler_Byte ReceiveByte;
        UdpClient UdpServer;
        IPEndPoint groupEP;
        bool StopRequest = true;
        private int CommPort;
        public int Port
        {
            get { return CommPort; }
            set { CommPort = value; }
        }
        private string CommAddr = "127.0.0.1";
        public string Addr
        {
            get { return CommAddr; }
            set { CommAddr = value; }
        }

        private string CommBCAddr = "127.0.0.255";
        public string BroadcastAddr
        {
            get { return CommBCAddr; }
            set { CommBCAddr = value; }
        }
        private bool bUseAllAddr = true;
        public bool UseAllAddr
        {
            get { return bUseAllAddr; }
            set { bUseAllAddr = value; }
        }
        public void Start()
        {
            IPAddress ipa;

            StopRequest = false;
            if (bUseAllAddr)
            {
                ipa = IPAddress.Any;
            }
            else
            {
                ipa = IPAddress.Parse(CommAddr);
            }

            try
            {
                groupEP = new IPEndPoint(ipa, CommPort);
                UdpServer = new UdpClient(groupEP);
                UdpServer.EnableBroadcast = true;
                try { UdpServer.AllowNatTraversal(true); } catch (SocketException) { } // not supported on Linux (Mono)
            }
            catch (Exception ex)
            {
                throw;
            }

            try
            {
                UdpServer.BeginReceive(new AsyncCallback(ReceiveCallback), this);
            }
            catch (SocketException ex)
            {
            }
            catch (ObjectDisposedException ex)
            {
            }
        }

        public void Stop()
        {
            try
            {
                StopRequest = true;
                if (UdpServer != null)
                {
                    UdpServer.Close();

                }
            }
            catch
            {

            }
        }

        private void ReceiveCallback(IAsyncResult AR)
        {
            if (!StopRequest)
            {
                byte[] bytes = new Byte[0];
                IPEndPoint remote = null;
                if (UdpServer == null || UdpServer.Client == null)
                    return;
                try
                {
                    bytes = UdpServer.EndReceive(AR, ref remote);
                }
                catch (Exception ex)
                {
                    if (ex.GetType() == typeof(ObjectDisposedException) ||
                        ex.GetType() == typeof(SocketException)) 
                    {
                        return;
                    }
                }
                try
                {
                    String bystr = DefaultEncoder.GetString(bytes, 0, bytes.Length);


                    if (Receive != null)
                    {
                        Receive.Invoke(remote, bystr);
                    }

                    if (ReceiveByte != null)
                    {
                        ReceiveByte.Invoke(remote, bytes);
                    }
                }
                catch (Exception ex)
                {

                }
                try
                {
                    UdpServer.BeginReceive(new AsyncCallback(ReceiveCallback), this);
                }
                catch (Exception ex)
                {
                }
            }
        }

        public void Transmit(string IP, int Port, string Data, bool bc_any, bool isAsync = false)
        {
            Byte[] bytes = DefaultEncoder.GetBytes(Data);

            Transmit(IP, Port, bytes, bc_any, isAsync);
		}

        public async void Transmit(string IP, int Port, Byte[] Data, bool bc_any, bool isAsync = false)
        {
            if (UdpServer == null)
                return;

            try
            {
                if (!isAsync)
                {
                    if (bc_any == true)
                        UdpServer.Send(Data, Data.Length, CommBCAddr, Port);
                    else
                    {
                        if(IP != null)
                            UdpServer.Send(Data, Data.Length, IP, Port);
                    }
                }
                else
                {
                    if (bc_any == true)
                        await UdpServer.SendAsync(Data, Data.Length, CommBCAddr, Port).ConfigureAwait(false);
                    else
                    {
                        if (IP != null)
                            await UdpServer.SendAsync(Data, Data.Length, IP, Port).ConfigureAwait(false);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        public void Transmit(Byte[] Data)
        {
            IPAddress ip_bcadder = IPAddress.Parse(CommBCAddr);
            this.Transmit(ip_bcadder.ToString(), this.Port , Data, true, false);
        }
    }
}
