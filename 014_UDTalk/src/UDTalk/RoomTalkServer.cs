/*
 * Runs a TCP relay for a room of clients: it listens on Port, accepts connections asynchronously
 * and wraps each socket in a RoomTalkClient kept in a shared list guarded by syncObject. Each
 * incoming payload is unarchived into a dictionary and stamped with a per-utterance time from
 * StoreDate. It then goes to the ReceiveData callback and, unless that callback claims it, is
 * re-archived and relayed to every non-private client except the sender. StartRoomTalkServer must
 * run first because it creates the client list, and StopRoomTalkServer closes everything and nulls
 * it. Static helpers list the up IPv4 interfaces and resolve one to an address.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;

namespace UDTalk
{
    public class RoomTalkServer
    {
        public string Protocol = "_roomtalk";
        public string Domain = "local.";
        public string Name = null;
        public int Port = 9999;
        /// <summary>
        /// Maps an utterance identifier to the timestamp it was given, so later messages of the
        /// same utterance reuse that time; it is emptied only by StopRoomTalkServer.
        /// </summary>
        public Dictionary<string, double> StoreDate = new Dictionary<string, double>();
        /// <summary>
        /// Seconds since local midnight when the server object was built; timestamps are seconds
        /// elapsed since then, e.g. built at 10:00 (36000) and stamped at 10:05 (36300) gives 300.
        /// </summary>
        private readonly double OffsetDate = DateTime.Now.TimeOfDay.TotalSeconds;

        private System.Net.Sockets.Socket listenSocket;

        private readonly object syncObject = new object();

        /// <summary>
        /// Null until StartRoomTalkServer runs, and null again after StopRoomTalkServer; adds,
        /// removes and broadcasts go through syncObject.
        /// </summary>
        public List<RoomTalkClient> RoomTalkClientList = null;

        public delegate void AccepteClientDelegate(RoomTalkClient client);

        public AccepteClientDelegate AcceptClient;

        public delegate bool ReceiveDataDelegate(RoomTalkClient client, Dictionary<string, object> dictionary);

        /// <summary>
        /// Returning true tells the relay the message was handled, so it is not forwarded to the
        /// other clients.
        /// </summary>
        public ReceiveDataDelegate ReceiveData;

        public delegate void ClientHandleClosedDelegate(RoomTalkClient client);

        /// <summary>
        /// Invoked while syncObject is held, before the closed client is removed from the list.
        /// </summary>
        public ClientHandleClosedDelegate HandleClosed;

        //----------------------------------------------
        //RoomTalkServerをスタートする
        //----------------------------------------------
        public bool StartRoomTalkServer(IPAddress ipAddress)
        {
            // A fresh list is made on each start, so clients from an earlier run are not carried
            // over.
            RoomTalkClientList = new List<RoomTalkClient>();

            try
            {
                // IPv4 TCP only; a null ipAddress binds to every local address on Port.
                listenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                if (ipAddress == null)
                {
                    listenSocket.Bind(new IPEndPoint(System.Net.IPAddress.Any, this.Port));
                }
                else
                { 
                    listenSocket.Bind(new IPEndPoint(ipAddress, this.Port));
                }

                listenSocket.Listen(100);


                //非同期でクライアントからの接続を受け付ける
                //接続があればcallbackメソッドが非同期で呼ばれる
                //stateは任意の値でこの場合サーバー自身を指定する
                listenSocket.BeginAccept(AcceptCallback, this);                
            }
            catch (Exception e)
            {
                // Failures from socket creation, Bind or Listen reach the caller, so the method
                // either returns true or throws.
                throw e;
            }

            return true;
        }

        //----------------------------------------------
        //RoomTalkServerをストップする
        //----------------------------------------------
        public void StopRoomTalkServer()
        {
            // The listener is closed first so that the pending accept callback either fails in
            // EndAccept or finds a null listener, and the accept loop stops re-arming.
            this.StoreDate.Clear();
            this.listenSocket.Close();
            this.listenSocket = null;

            try
            {
                //全てのクライアントを切断する
                for (int i = this.RoomTalkClientList.Count - 1; i >= 0; i--)
                {
                    this.RoomTalkClientList[i].Close();
                }
                this.RoomTalkClientList.Clear();
            }
            catch
            {
            }
            this.RoomTalkClientList = null;
        }

        //-----------------------------------------------------------------
        //接続しているクライアント全てにデータを送信する
        //-----------------------------------------------------------------
        public void SendData(Byte[] data)
        {
            // The lock keeps the list from changing under the loop while clients connect or
            // disconnect; private clients are skipped, and a failing client does not stop the
            // others.
            lock (this.syncObject)
            {
                //全てのクライアントにデータを送る
                foreach (RoomTalkClient client in this.RoomTalkClientList)
                {
                    try
                    {
                        //プライベートなClientでなかったら送信する
                        if (!client.IsPrivate)
                        {
                            client?.SendData(data);
                        }
                    }   
                    catch (Exception) { }
                }
            }
        }

        public void SendData(Dictionary<string, object> command)
        {
            lock (this.syncObject)
            {
                // Timestamps are rewritten only when the command already carries a timeStamp key;
                // it then reads the utteranceIdentifier as a string.
                if (command.ContainsKey("timeStamp"))
                {
                    if (!this.StoreDate.ContainsKey((string)command["utteranceIdentifier"]))
                    {
                        var t = DateTime.Now.TimeOfDay.TotalSeconds - this.OffsetDate;
                        // Adds a day when the clock has passed midnight since startup: built at
                        // 23:00 (82800) and sent at 01:00 (3600) gives -79200, plus 86400, which
                        // is 7200 seconds.
                        command["timeStamp"] = t <= 0 ? t + TimeSpan.FromDays(1).TotalSeconds : t; //時間線をまたいだ場合に対処
                        this.StoreDate[(string)command["utteranceIdentifier"]] = (double)command["timeStamp"];
                    }
                    else
                    {
                        command["timeStamp"] = this.StoreDate[(string)command["utteranceIdentifier"]];
                    }
                }

                // Archived once, so every client gets the same bytes.
                Byte[] d = CommandArchiver.archiveCommand(command);
                //全てのクライアントにデータを送る
                foreach (RoomTalkClient client in this.RoomTalkClientList)
                {
                    try
                    {
                        //プライベートなClientでなかったら送信する
                        if (!client.IsPrivate)
                        {
                            try
                            {
                                client?.SendData(d);
                            }
                            catch (Exception) { }
                        }
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread for each accepted connection; the server instance comes back
        /// through AsyncState.
        /// </summary>
        private static void AcceptCallback(IAsyncResult ar)
        {
            // BeginAcceptの2番目の引数に渡したオブジェクトは
            // AsyncState で受け取ることができます
            RoomTalkServer server = (RoomTalkServer)ar.AsyncState;
            Socket clientSocket = null;
            // If EndAccept throws, for example because the listener was closed, the method returns
            // without calling BeginAccept again, which ends the accept loop.
            try
            {
                //クライアントからの接続を受け付ける
                clientSocket = server.listenSocket?.EndAccept(ar);

                //接続されたクライアントを処理する
                if (clientSocket != null)
                {
                    server.AcceptCallback(clientSocket);
                }
            }
            catch (Exception)
            {
                return;
            }

            // Re-arms accepting for the next connection only after this one was handed off.
            try
            {
                //再び非同期でクライアントからの接続を受け付ける
                server.listenSocket?.BeginAccept(AcceptCallback, server);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Registers the new client before its handlers are attached and before receiving starts,
        /// then reports it through AcceptClient last.
        /// </summary>
        private void AcceptCallback(Socket clientSocket)
        {
            //新たに発見したクライアントの処理用のオブジェクトをつくる
            RoomTalkClient rt_client = new RoomTalkClient(clientSocket);

            //リストにクライアントを追加する
            Monitor.Enter(this.syncObject);
            RoomTalkClientList.Add(rt_client);
            Monitor.Exit(this.syncObject);

            //データを受信したときに呼び出されるメソッドを追加する
            rt_client.ReceiveData += delegate (RoomTalkClient client, byte[] data)
            {
                //受け取ったデータをCommandに変換して
                var dic = CommandUnarchiver.unarchiveCommand(data);

                var broadCast = true;

                object identifierValue;
                // A missing or non-string identifier becomes null, and such messages keep whatever
                // timeStamp they arrived with.
                var utteranceIdentifier = dic.TryGetValue("utteranceIdentifier", out identifierValue) ? identifierValue as string : null;

                lock (this.syncObject)
                {
                    // With a timeStamp and an identifier, the first message of an utterance is
                    // stamped and recorded, and later ones get the recorded value.
                    if (dic.ContainsKey("timeStamp") && utteranceIdentifier != null)
                    {
                        if (!this.StoreDate.ContainsKey(utteranceIdentifier))
                        {
                            var t = DateTime.Now.TimeOfDay.TotalSeconds - this.OffsetDate;
                            if (t <= 0)
                            {
                               //時間線をまたいだ場合に対処
                               t += TimeSpan.FromDays(1).TotalSeconds;
                            }
                            dic["timeStamp"] = t;
                            this.StoreDate[utteranceIdentifier] = (double)dic["timeStamp"];
                        }
                        else
                        {
                            dic["timeStamp"] = this.StoreDate[utteranceIdentifier];
                        }
                    }
                    else if (utteranceIdentifier != null)
                    {
                        // An identifier without a timeStamp always gets a new stamp, and that
                        // stamp overwrites the stored one, so later stamped messages of the
                        // utterance reuse this newest value.
                        var t = DateTime.Now.TimeOfDay.TotalSeconds - this.OffsetDate;
                        if (t <= 0)
                        {
                            //時間線をまたいだ場合に対処
                            t += TimeSpan.FromDays(1).TotalSeconds;
                        }
                        dic["timeStamp"] = t;
                        this.StoreDate[utteranceIdentifier] = (double)dic["timeStamp"];
                    }
                }

                //データを受信したことを通知する
                if (ReceiveData != null)
                {
                    try
                    {
                        // Exceptions thrown by the handler are swallowed, and the message is still
                        // relayed.
                        if (ReceiveData(client, dic))
                        {
                            broadCast = false;
                        }
                    }
                    catch { }
                }
                //受け取ったCommandの内容を送信元以外に反射させるようにする
                //ただし、プライべートな通信はしない

                if (broadCast && dic.Any())
                {
                    // Empty dictionaries are not relayed; the dictionary is re-archived because
                    // its timeStamp may have changed, and the sender and private clients are left
                    // out.
                    Monitor.Enter(this.syncObject);
                    try
                    {
                        data = CommandArchiver.archiveCommand(dic);

                        foreach (RoomTalkClient c in RoomTalkClientList)
                        {
                            if (!c.IsPrivate && c != client)
                            {
                                c?.SendData(data);
                            }
                        }
                    }
                    finally
                    {
                        Monitor.Exit(this.syncObject);
                    }
                }
            };

            //切断されたときに呼び出されるメソッドを追加する
            rt_client.CloseSocket += delegate (RoomTalkClient client)
            {
                // The null-conditional on the list covers a close that arrives after
                // StopRoomTalkServer has nulled it.
                Monitor.Enter(this.syncObject);
                try
                {
                    this.HandleClosed?.Invoke(client);
                    this.RoomTalkClientList?.Remove(client);
                }
                finally
                {
                    Monitor.Exit(this.syncObject);
                }
            };

            //クライアントからのデータの受信を開始する
            rt_client.BeginReceive();

            //接続したクライアントを通知する
            this.AcceptClient?.Invoke(rt_client);
        }

        /// <summary>
        /// Adds an adapter's name once for each non-loopback IPv4 address it has, so an adapter
        /// with two such addresses appears twice; adapters that are not up are left out.
        /// </summary>
        public static List<string> GetInterfaces()
        {
            List<string> list = new List<string>();

            //すべてのネットワークインターフェイスに関する情報を取得

            foreach (System.Net.NetworkInformation.NetworkInterface adapter in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                //動作していないインターフェイスなら飛ばす。
                if (adapter.OperationalStatus != System.Net.NetworkInformation.OperationalStatus.Up)
                {
                    continue;
                }

                //このインターフェイスに関連付けられているIPアドレスを調べる
                foreach (System.Net.NetworkInformation.UnicastIPAddressInformation info in adapter.GetIPProperties().UnicastAddresses)
                {
                    //IPアドレスの種類を取得する
                    System.Net.IPAddress addr = info.Address;

                    if (System.Net.IPAddress.IsLoopback(addr))
                        continue;
                    if (addr.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                        continue;
                    list.Add(adapter.Name);
                }
            }

            return list;
        }

        /// <summary>
        /// Matches the name exactly and case-sensitively, and returns the first non-loopback IPv4
        /// address of the first up adapter with that name, or null if there is none.
        /// </summary>
        public static IPAddress GetIPAddressWithInterface(string name)
        {
            //すべてのネットワークインターフェイスに関する情報を取得
            foreach (System.Net.NetworkInformation.NetworkInterface adapter in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                if (!adapter.Name.Equals(name))
                {
                    continue;
                }
                //動作していないインターフェイスなら飛ばす。
                if (adapter.OperationalStatus != System.Net.NetworkInformation.OperationalStatus.Up)
                {
                    continue;
                }
                //このインターフェイスに関連付けられているIPアドレスを調べる
                foreach (System.Net.NetworkInformation.UnicastIPAddressInformation info in adapter.GetIPProperties().UnicastAddresses)
                {
                    //IPアドレスの種類を取得する
                    IPAddress addr = info.Address;

                    if (System.Net.IPAddress.IsLoopback(addr))
                        continue;
                    if (addr.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                        continue;

                    //解決
                    return addr;
                }
            }

            return null;
        }
    }
}
