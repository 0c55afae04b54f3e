using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace UDTalk
{
    public class RoomTalkDetector
    {
        private UdpClient _udpClient;
        
        /// <summary>
        /// Maps a sender's IP string to the host list from that sender's latest accepted packet.
        /// Handlers and GetReceivedHostInfoDictionary get this same instance, which is changed in
        /// place on the receive thread.
        /// </summary>
        private Dictionary<string, List<Dictionary<string, object>>> _receivedHostInfoDictionary;
        private Dictionary<string, object> _publishTokenDictionary; //Token,Date: to block overlap multicasting in *UDP multicast, 1 host can receive *DUPLICATED packet from ONLY MYSELF!*

        public string Protocol = "_roomtalk";

        public delegate void HostsInfoReceivedDelegate(RoomTalkDetector client, Dictionary<string, List<Dictionary<string, object>>> hostsDictionary);

        public HostsInfoReceivedDelegate HostsInfoReceived;

        public Dictionary<string, List<Dictionary<string, object>>> GetReceivedHostInfoDictionary()
        {
            return _receivedHostInfoDictionary;
        }

        /// <summary>
        /// Calling Start again closes the previous client and forgets all senders and tokens. With
        /// localEP given, the socket binds to that address and port and joins the group on that
        /// interface; otherwise it binds any address on port 51947.
        /// </summary>
        public void Start(IPEndPoint localEP = null) //To Specify Interface: Specify
        {
            if (_udpClient?.Client != null)
            {
                _udpClient?.Close();
            }

            _receivedHostInfoDictionary = new Dictionary<string, List<Dictionary<string, object>>>();
            _publishTokenDictionary = new Dictionary<string, object>();

            try
            {
                _udpClient = new UdpClient();
                // ReuseAddress lets other sockets on this machine bind the same port.
                _udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                _udpClient.Client.Bind(localEP ?? new IPEndPoint(IPAddress.Any, 51947));
                if (localEP == null)
                {
                    _udpClient.JoinMulticastGroup(IPAddress.Parse("239.0.0.0"));
                }
                else
                {
                    _udpClient.JoinMulticastGroup(IPAddress.Parse("239.0.0.0"), localEP.Address);
                }

                // Loopback makes this machine receive its own multicasts.
                _udpClient.MulticastLoopback = true;
                if (Environment.OSVersion.Platform == PlatformID.Win32NT) _udpClient.AllowNatTraversal(true);
                try
                {
                    // Any exception from this zero-length send is ignored, so it cannot stop
                    // Start.
                    _udpClient.Send(new byte[] { 0 }, 0, localEP);
                }
                catch { }

                _udpClient?.BeginReceive(new AsyncCallback(OnReadSocket), this);
            }
            catch (Exception err)
            {
                // Setup failures propagate to the caller after the dictionaries have already been
                // reset.
                throw err;
            }
        }

        public void Stop()
        {
            if (_udpClient?.Client != null)
            {
                _udpClient?.DropMulticastGroup(IPAddress.Parse("239.0.0.0"));
            }
            _udpClient?.Close();
        }

        private void OnReadSocket(IAsyncResult ar)
        {
            try
            {
                IPEndPoint senderAddress = null;
                if (_udpClient?.Client != null)
                {
                    try
                    {
                        // EndReceive fills senderAddress, and the sender's IP, not any packet
                        // field, becomes the dictionary key and each host's addressString.
                        Dictionary<string, object> packet = CommandUnarchiver.unarchiveCommand(_udpClient?.EndReceive(ar, ref senderAddress));

                        // A missing token becomes the empty string, so repeated tokenless packets
                        // from one sender count as the same token.
                        string receivedToken = packet.ContainsKey("publishToken") ? (string)(packet["publishToken"]) : "";
                        string protocol = packet.ContainsKey("protocol") ? (string)(packet["protocol"]) : "";

                        if (protocol.Equals(Protocol))
                        {
                            string hostIPAddress = senderAddress.Address.ToString();

                            // A missing hosts key or a non-array value throws here; the catch
                            // below ignores the packet, and the next receive is still posted.
                            JArray hosts = (JArray)(packet["hosts"]);
                            var receivedHostInfo = new List<Dictionary<string, object>>();

                            for(int i=0;i<hosts.Count();i++)
                            {
                                JToken host = hosts[i];
                                var hostDictionary = new Dictionary<string, object>();

                                hostDictionary["name"] = (string)(host["name"]);
                                hostDictionary["hostName"] = (string)(host["hostName"]);
                                hostDictionary["portNo"] = (string)(host["portNo"]);
                                hostDictionary["addressString"] = hostIPAddress; //Address <-> String cannot convert..
                                ((Dictionary<string, object>)hostDictionary)["password"] = (string)(host["password"]);
                                // allowSave is copied only when it is a plain JSON value, keeping
                                // its underlying type, such as bool.
                                if (host["allowSave"] is JValue allowSave) hostDictionary["allowSave"] = allowSave.Value;

                                receivedHostInfo.Add(hostDictionary);
                            }

                            if (receivedHostInfo.Any())
                            {
                                // A sender is ignored while it repeats its last token, even if its
                                // host list changed. Example: tokens a, a, b from one sender give
                                // two events, and the second replaces that sender's list.
                                if (!_publishTokenDictionary.ContainsKey(hostIPAddress) || !_publishTokenDictionary[hostIPAddress].Equals(receivedToken))
                                {
                                    _publishTokenDictionary[hostIPAddress] = receivedToken;

                                    _receivedHostInfoDictionary[hostIPAddress] = receivedHostInfo;
                                    if (HostsInfoReceived != null)
                                        HostsInfoReceived(this, _receivedHostInfoDictionary);
                                }
                            }
                            else if (_receivedHostInfoDictionary.ContainsKey(hostIPAddress))
                            {
                                // An empty host list removes a known sender; for an unknown sender
                                // nothing changes and no event is raised.
                                _publishTokenDictionary.Remove(hostIPAddress);
                                _receivedHostInfoDictionary.Remove(hostIPAddress);

                                if (HostsInfoReceived != null)
                                {
                                    HostsInfoReceived(this, _receivedHostInfoDictionary);
                                }
                            }
                        }
                    }
                    catch (ObjectDisposedException)
                    {
                        // The client was closed, for example by Stop, so no new receive is posted.
                        return;
                    }
                    catch(Exception)
                    {

                    }
                    // Posted after every datagram, including ones that failed to parse.
                    _udpClient?.BeginReceive(new AsyncCallback(OnReadSocket), this);
                }
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch(Exception)
            {
            }
        }
    }
}
