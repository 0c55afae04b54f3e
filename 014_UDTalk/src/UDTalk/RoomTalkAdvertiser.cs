/*
 * Multicasts the registered hosts over UDP once a second, grouped by a protocol key. Regist and
 * DeleteAll change the shared hostsArray under LockObj. Start opens the socket and a repeating
 * timer whose handler serializes each protocol's list through CommandArchiver and sends it to a
 * fixed multicast group and port. Stop sends one last message per protocol with an empty host
 * list, then closes the socket. Each Start draws a new publishToken, which goes into every message
 * sent during that run.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows;
using System.Net;

namespace UDTalk
{
    public class RoomTalkAdvertiser
    {
        /// <summary>
        /// Maps a protocol key to its host entries, each a dictionary with the keys name, hostName,
        /// addressString, portNo, password and allowSave; it is read and written only under
        /// LockObj.
        /// </summary>
        private readonly Dictionary<string, List<Dictionary<string, object>>> hostsArray = new Dictionary<string, List<Dictionary<string, object>>>();

        /// <summary>
        /// Holds a fresh GUID string from each Start and goes into every message that is sent.
        /// </summary>
        private string publishToken = "";

        private readonly object LockObj = new object();

        /// <summary>
        /// The key Regist uses when it gets an empty protocol.
        /// </summary>
        public string Protocol = "_roomtalk";

        /// <summary>
        /// リスト情報に対象ユーザー情報を追加する
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="hostName">hostName</param>
        /// <param name="addressString">IP Address</param>
        /// <param name="portNo">Port Number</param>
        /// <param name="password">password</param>
        /// <param name="protocol">protocol</param>
        /// <param name="AllowSave">allow save</param>
        public void Regist(string name, string hostName, string addressString, int portNo, string password,string protocol="",bool AllowSave=true)
        {
            // The entry is built outside the lock; nothing checks for duplicates, so registering
            // the same host twice gives two entries.
            var hostInfo = new Dictionary<string, object>();
            hostInfo.Add("name", name);
            hostInfo.Add("hostName", hostName);
            hostInfo.Add("addressString", addressString);
            hostInfo.Add("portNo", portNo);
            hostInfo.Add("password", password);
            hostInfo.Add("allowSave", AllowSave);

            // An empty protocol, which is the default, files the entry under the current value of
            // the Protocol field.
            var prot = protocol;
            if(prot == "")
            {
                prot = Protocol;
            }

            lock(this.LockObj)
            {
                if (!hostsArray.ContainsKey(prot))
                {
                    hostsArray.Add(prot, new List<Dictionary<string, object>>());
                }

                hostsArray[prot].Add(hostInfo);
            }
        }

        /// <summary>
        /// リスト情報をすべて削除する
        /// </summary>
        public void DeleteAll()
        {
            lock (this.LockObj)
            {
                // Lists are cleared but their keys stay, so the timer still sends a message with
                // an empty host list for every protocol seen before.
                foreach (KeyValuePair<string, List<Dictionary<string, object>>> kvp in hostsArray)
                {
                    kvp.Value.Clear();
                }
            }
        }

        /// <summary>
        /// アドバタイザ
        /// </summary>
        UdpClient udpClient = null;

        System.Timers.Timer sendHostsTimer = null;

        /// <summary>
        /// 開始処理
        /// </summary>
        public void Start(IPEndPoint localEP=null)
        {
            // 既存のものは閉じる
            if (udpClient != null && udpClient.Client != null)
            {
                udpClient?.Close();
            }

            publishToken = Guid.NewGuid().ToString();

            // With AutoReset the timer fires every 1000 ms until Stop. Elapsed runs on thread-pool
            // threads, which is why the handler takes LockObj while it reads hostsArray.
            sendHostsTimer = new System.Timers.Timer();
            sendHostsTimer.Enabled = true;
            sendHostsTimer.AutoReset = true;
            sendHostsTimer.Interval = 1000;
            sendHostsTimer.Elapsed += OnSendHostsTimerEvent;

            try
            {
                // 初期化処理

                if (localEP == null)
                {
                    // Without localEP the IPv4 client stays unbound and joins the group on the
                    // default interface; with localEP it binds there and joins on that address.
                    udpClient = new UdpClient(AddressFamily.InterNetwork);
                    udpClient.JoinMulticastGroup(System.Net.IPAddress.Parse("239.0.0.0"));
                }
                else
                {
                    //特定のIPに対して処理
                    udpClient = new UdpClient(localEP);
                    udpClient.JoinMulticastGroup(System.Net.IPAddress.Parse("239.0.0.0"), localEP.Address);
                }
                // Loopback lets the sending machine receive its own announcements as well.
                udpClient.MulticastLoopback = true;
            }
            catch (Exception ex)
            {
                // On failure the error is shown and udpClient is left null; the timer keeps firing
                // but sends nothing until the next Start.
                MessageBox.Show(ex.ToString());
                udpClient = null;
            }
        }

        /// <summary>
        /// 停止処理
        /// </summary>
        public void Stop()
        {
            // Stop only sends and closes when a socket is open, but it clears udpClient either
            // way.
            if (udpClient != null && udpClient.Client != null)
            {
                // The timer is stopped first, so no regular message carrying the full list goes
                // out after the final empty one.
                sendHostsTimer.Stop();
                sendHostsTimer = null;

                Dictionary<string, Object> hostsCommand = new Dictionary<string, Object>();


                lock(this.LockObj)
                {
                    foreach (KeyValuePair<string, List<Dictionary<string, object>>> kvp in hostsArray)
                    {

                        // Each protocol key gets a message with an empty host list under the
                        // current publishToken.
                        List <Dictionary<string, object>> list= new List<Dictionary<string, object>>();
                        hostsCommand["phase"] = "hosts";
                        hostsCommand["protocol"] = kvp.Key;
                        hostsCommand["hosts"] = list;
                        hostsCommand["publishToken"] = publishToken;

                        try
                        {
                            // Send errors are swallowed so the rest of the protocols still get
                            // their message and the socket still closes.
                            var messageBytes = CommandArchiver.archiveCommand(hostsCommand);
                            udpClient?.Send(messageBytes, messageBytes.Length, "239.0.0.0", 51947);
                        }
                        catch (Exception)
                        {

                        }

                    }
                }

                udpClient?.Close();
            }
            udpClient = null;
        }

        private void OnSendHostsTimerEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            if (udpClient != null && udpClient.Client != null)
            {
                // One dictionary is reused for every protocol, and each pass overwrites all four
                // keys before it is serialized.
                Dictionary<string, Object> hostsCommand = new Dictionary<string, Object>();

                lock (this.LockObj)
                {
                    foreach (KeyValuePair<string, List<Dictionary<string, object>>> kvp in hostsArray)
                    {
                        hostsCommand["phase"] = "hosts";
                        hostsCommand["protocol"] = kvp.Key;
                        // The live list is serialized while the lock is held, so Regist and
                        // DeleteAll can't change it in the middle of a send.
                        hostsCommand["hosts"] = kvp.Value;
                        hostsCommand["publishToken"] = publishToken;

                        try
                        {
                            var messageBytes = CommandArchiver.archiveCommand(hostsCommand);
                            udpClient?.Send(messageBytes, messageBytes.Length, "239.0.0.0", 51947);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
        }
    }
}
