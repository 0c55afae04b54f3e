using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;

namespace UDTalk
{
    class RoomTalkDetector : IDisposable
    {
        // 参考にした資料： http://www.atmarkit.co.jp/fdotnet/dotnettips/829asyncudp/asyncudp.html

        private UdpClient _udpClient;

        /// <summary>
        /// Only datagrams whose protocol field equals this string exactly are processed; with the
        /// default empty string, only messages carrying an empty protocol pass.
        /// </summary>
        public string Protocol = "";

        // ホスト情報のディクショナリ。
        Dictionary<string, List< Dictionary<string,string>>> _receivedHostInfoDictionary;
        // IPアドレスをキーとする、公開端末側のランダム文字列（セッションごとに変わる）のディクショナリ。
        Dictionary<string, string> _publishTokenDictionary;

        //HostsInfoReceivedプロパティは、ホスト情報を受信したときに呼ばれるメソッドを宣言したデリゲートに使う（このクラスを使用したクラスで指定）
        public HostsInfoReceivedDelegate HostsInfoReceived;

        /// <summary>
        /// メソッドを呼ぶためのdelegateの型宣言
        /// </summary>
        /// <param name="client"></param>
        /// <param name="hostsDictionary"></param>
        public delegate void HostsInfoReceivedDelegate(
            RoomTalkDetector client,
            Dictionary<string, List<Dictionary<string, string>>> hostsDictionary);


        /// <summary>
        /// Set once under the lock in Dispose(bool), so the socket is closed at most once however
        /// many times Dispose is called.
        /// </summary>
        private bool disposed = false;

        // Disposeメソッドの呼び出しで必要になる。
        public void Dispose()
        {
            Dispose(true);

            // GCに、Finalizeの対象からオブジェクトを外すように通知
            GC.SuppressFinalize(this);
        }


        // 先送りできないCloseの代行。Disposeメソッドの呼び出しで必要になる。
        protected virtual void Dispose(bool disposing)
        {
            lock (this)
            {
                if (disposed)
                {
                    return;


                }
                this.disposed = true;

                // The socket is closed only on an explicit Dispose call; a call with disposing
                // false just marks the object disposed.
                if (disposing)
                {
                    if (_udpClient != null)
                    {
                        _udpClient.Close();
                    }

                }
            }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy; Start replaces it with a new instance, and the
        /// receive callback writes to it while holding a lock on it.
        /// </summary>
        public Dictionary<string, List<Dictionary<string, string>>> GetReceivedHostInfoDictionary()
        {
            return _receivedHostInfoDictionary;
        }

        /// <summary>
        /// 受信動作を開始する
        /// onReadSocket が開始され、ここでデータを受け取るたびに、プロトコル下位に振る。
        /// </summary>
        public void Start(string AssignIP, int PortNo)
        {
            // Restarting closes the previous socket first; its pending receive callback then
            // returns, because its socket is gone or it no longer matches _udpClient.
            if (_udpClient != null)
            {
                Stop();
            }

            // Ports outside 1024–65535 fall back to the default, so for example 80 or 0 becomes
            // 51947.
            if (PortNo < 1024 || PortNo > 65535)
            {
                PortNo = 51947;  // RoomTalkのデフォルトの受け口
            }


            // Each Start begins with empty tables, so hosts and tokens learned on an earlier
            // socket are forgotten and are reported again when they next announce.
            _receivedHostInfoDictionary = new Dictionary<string, List<Dictionary<string, string>>>();
            _publishTokenDictionary = new Dictionary<string, string>();

            try
            {
                if (AssignIP != "")
                {
                    IPEndPoint ep = new IPEndPoint(IPAddress.Parse(AssignIP), PortNo);
                    _udpClient = new UdpClient(ep);
                }
                else
                {
                    // 指定IP番号がない場合にはワイルドカードにバインドされる。
                    // 指定PortNo以外の解放済みポート番号でのバインドを回避するためにこのようなコードとしている。
                    _udpClient = new UdpClient(AddressFamily.InterNetwork);
                    _udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    _udpClient.Client.Bind(new IPEndPoint(IPAddress.Any, PortNo));
                }
                _udpClient.JoinMulticastGroup(IPAddress.Parse("239.0.0.0"));
                _udpClient.MulticastLoopback = true;
                
              
                // The client itself is passed as the async state so the callback can tell which
                // socket completed.
                _udpClient.BeginReceive(new AsyncCallback(this.OnReadSocket), _udpClient);
               
                
            }
            catch (Exception)
            {
                throw;
            }

        } // End Start


        /// <summary>
        /// 受信動作を停止
        /// </summary>
        public void Stop()
        {
            // 5.2
            if (_udpClient != null)
            {
                if(_udpClient.Client != null)
                {
                    // Closing the underlying socket first makes a pending receive callback see a
                    // null Client or an ObjectDisposedException and return without re-arming.
                    _udpClient.Client.Close();
                }

                _udpClient.Close();
            }
        }

        /// <summary>
        /// 受信動作中にデータ受信されたときに起動するスレッド。
        /// 受信したデータのサイズが0以上のときには hostsInfoReceived を起動する。
        /// </summary>
        /// <param name="ar"></param>
        private void OnReadSocket(IAsyncResult ar)
        {
            UdpClient client = (UdpClient)ar.AsyncState;

            // Closeされているときには、速やかに終了する。OS側ではロックしたままなので。
            if (client.Client == null)
            {
                return;
            }

            byte[] data=new byte[0];
            IPEndPoint remoteEP = null;
            try
            {
                // Disposal and socket errors end the receive loop silently; any other exception
                // leaves data as the empty array and processing continues below.
                data = client.EndReceive(ar, ref remoteEP);
            }
            catch (Exception exc)
            {
                // 切断処理。
                if (exc.GetType() == typeof(System.ObjectDisposedException)
                    || exc.GetType() == typeof(System.Net.Sockets.SocketException))
                {
                    return;
                }
            }

            // A callback from a socket replaced by a later Start ends here.
            if (client != _udpClient)
            {
                return;
            }

            // 次のコールバックの受付。
            client.BeginReceive(new AsyncCallback(this.OnReadSocket), client);


            
            // Receiving has already been re-armed, so a malformed datagram or a throwing callback,
            // both swallowed by this try, cannot stop the loop.
            try
            {
                Dictionary<string, object> command = CommandUnarchiver.unarchiveCommand(data);

                // A missing publishToken counts as the empty string, which then becomes the stored
                // token for the sender.
                string receivedPublishToken = (command.ContainsKey("publishToken")) ? (string)command["publishToken"] : "";

                if (((string)command["protocol"]).Equals(Protocol))
                {
                    // 受信データから Dictionary<string, object> にデータを展開。
                    JArray hostsResult = (JArray)command["hosts"];

                    // hostsResult から、ホスト情報を取り出し、ディクショナリをデータにした新たなリストを生成している。
                    List<Dictionary<string, string>> hostsInfoList = new List<Dictionary<string, string>>();
                    // Only the five listed fields are copied into plain string dictionaries; other
                    // fields of a host are dropped, and a missing field becomes null.
                    for (int i = 0; i < hostsResult.Count(); i++)
                    {
                        var host = hostsResult[i];
                        var newHost = new Dictionary<string, string>();
                        newHost["name"] = (string)host["name"];
                        newHost["hostName"] = (string)host["hostName"];
                        newHost["portNo"] = (string)host["portNo"];
                        newHost["addressString"] = (string)host["addressString"];
                        newHost["password"] = (string)host["password"];
                        hostsInfoList.Add(newHost);
                    } // End for

                    // 送信元アドレス
                    string fromAddr = remoteEP.Address.ToString();

                    // A non-empty announcement is recorded only when the sender is new or its
                    // token differs. A repeat with the same token is ignored even if its host list
                    // changed, so tokens A, A, B from one address fire the callback twice.
                    if (hostsInfoList.Count() != 0)
                    {
                        // 送信元IPアドレスが未登録か、トークンが変わっていたときに登録し直す。
                        if (!_publishTokenDictionary.ContainsKey(fromAddr) 
                                || !_publishTokenDictionary[fromAddr].Equals(receivedPublishToken))
                        {
                            // 6.0
                            lock (_receivedHostInfoDictionary)
                            {
                                // The callback runs while both locks are held and gets the live
                                // dictionary, so the next datagram cannot update the tables until
                                // it returns.
                                lock (_publishTokenDictionary)
                                {
                                    // 新しいトークンは、IP番号に紐付け
                                    _publishTokenDictionary[fromAddr] = receivedPublishToken;
                                    _receivedHostInfoDictionary[fromAddr] = hostsInfoList;
                                    
                                    
                                    if (HostsInfoReceived != null)
                                    {
                                        //5.3  見つかったすべての宣言リスト
                                        HostsInfoReceived(this, _receivedHostInfoDictionary);
                                    }
                                }
                            }
                        }
                        
                        

                    }
                    // ホスト情報が空で、送信元IPアドレスが登録済みなら、登録を削除する。
                    else if (_receivedHostInfoDictionary.ContainsKey(fromAddr))
                    {
                        //5.3
                        lock (_receivedHostInfoDictionary)
                        {
                            // An empty list from a known sender withdraws all its hosts; an empty
                            // list from an unknown address changes nothing and fires nothing.
                            lock (_publishTokenDictionary)
                            {
                                _publishTokenDictionary.Remove(fromAddr);
                                _receivedHostInfoDictionary.Remove(fromAddr); 
                                if (HostsInfoReceived != null)
                                {
                                    HostsInfoReceived(this, _receivedHostInfoDictionary); // 見つかったすべての辞書
                                }
                            }
                            
                        }
                    }

                }

            }
            catch (Exception)
            {
            }

        } // End onReadSocket



    } // End class
} // End namespace
