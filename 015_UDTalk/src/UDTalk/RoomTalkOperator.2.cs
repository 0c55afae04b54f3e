/*
 * Drives one RoomTalkClient connection for the main window. Connect installs a ReceiveData and a
 * CloseSocket handler, opens the connection, starts receiving and announces this user with a
 * connecting message. Each received message is decoded and dispatched on the UI thread by its
 * phase. Dispatch keeps a table of peer connection info and, in the caller-supplied
 * UtteranceContainerList and UtteranceContainerDictionary, containers keyed by utterance
 * identifier. The Send methods build command dictionaries, archive them with CommandArchiver and
 * send them; utterance commands are also fed back through ReceiveData, so local tables change as
 * they would for a peer's message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using TelvaNia;
using System.Net;


namespace UDTalk
{
    class RoomTalkOperator: RoomTalkClient
    {

        public delegate void UtteranceMessageDelegate(RoomTalkOperator client, Dictionary<string, object> command);
        public delegate void UtteranceChangedDelegate(RoomTalkOperator client, Dictionary<string, object> command);
        public delegate void UtteranceConnectingDelegate(RoomTalkOperator client, Dictionary<string, object> command);
        /// <summary>
        /// isCurrentToken is true when the reply's token equals the one from this operator's most
        /// recent LockUtterance call.
        /// </summary>
        public delegate void UtteranceLockedDelegate(RoomTalkOperator client, string uniquedIdentifier, string utteranceIdentifier, bool isCurrentToken, bool result);
        public delegate void UtteranceUnlockedDelegate(RoomTalkOperator client, string uniquedIdentifier, string utteranceIdentifier);
        public delegate void UtteranceRemovedDelegate(RoomTalkOperator client, UtteranceContainer utteranceContainer);
        public delegate void UtteranceTrialDelegate(RoomTalkOperator client, int trialSeconds);
        public delegate void OperatorClosedDelegate(RoomTalkOperator client);

        /// <summary>
        /// Neither collection is created in this class; both have to be assigned before utterance
        /// messages arrive, since the utterance branches of the receive handler use them directly.
        /// </summary>
        public ObservableCollection<UtteranceContainer> UtteranceContainerList;
        public Dictionary<string, UtteranceContainer> UtteranceContainerDictionary;

        public OperatorClosedDelegate OperatorClosed;
        public UtteranceMessageDelegate UtteranceMessage;
        public UtteranceChangedDelegate UtteranceChanged;
        public UtteranceRemovedDelegate UtteranceRemoved;
        public UtteranceConnectingDelegate UtteranceConnecting;
        public UtteranceLockedDelegate UtteranceLocked;
        public UtteranceUnlockedDelegate UtteranceUnlocked;
        public UtteranceTrialDelegate UtteranceTrial;

        // デフォルトのユーザーネーム
        public string Username = System.Environment.UserName;

        /// <summary>
        /// Each channel is sent as a two-decimal fraction of 256: 255 gives 0.996, printed as 1.00,
        /// and 128 gives 0.50.
        /// </summary>
        public Color UserColor;

        /// <summary>
        /// Stamped on outgoing commands as uniqueIdentifier and sendingUniqueIdentifier, and used
        /// as the key for this user's own connection entry; empty until set.
        /// </summary>
        private string _uniqueIdentifier = "";
        public string uniqueIdentifier
        {
            get { return _uniqueIdentifier; }
            set { _uniqueIdentifier = value; }
        }

        public string Name
        {
            get;
            set;
        }

        public string appName = "UDtalk";
        public string appVersion = "2.1";

        /// <summary>
        /// Maps a sender's uniqueIdentifier to the last connecting or connected command received
        /// from it or sent by this operator; segmented and direct utterances are accepted only from
        /// senders found here.
        /// </summary>
        private Dictionary<string, object> _connectionInfoDictionary;
        private UDGate.UDGateMain _mainWindow;

        /// <summary>
        /// Seconds left in the trial period, set by a trial message and counted down by
        /// dispatcherTimer_Tick.
        /// </summary>
        private int _trialSeconds;
        /// <summary>
        /// Token of the most recent lock request; each LockUtterance overwrites it, so replies to
        /// earlier requests report isCurrentToken false.
        /// </summary>
        private string _lastLockToken = null; // 5.2

        public RoomTalkOperator(UDGate.UDGateMain mainWindow)
        {
            _mainWindow = mainWindow;
            _connectionInfoDictionary = new Dictionary<string, object>();
        }

        /// <summary>
        /// Returns the stored connection command for the identifier, or null if none has been seen.
        /// </summary>
        public Dictionary<string, object> ConnectionInfo(string uniqueIdentifier)
        {
            if (_connectionInfoDictionary.ContainsKey(uniqueIdentifier))
            {
                return (Dictionary<string, object>)_connectionInfoDictionary[uniqueIdentifier];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 通信接続。接続したら受信を開始し、接続要求を発する
        /// </summary>
        /// <param name="IPAddress">IP（サーバー）アドレス</param>
        /// <param name="Port">ポート番号</param>
        /// <returns></returns>
        public bool Connect(string IPAddress, int Port)
        {
            //データの受信を開始。
            this.ReceiveData = delegate(RoomTalkClient client, byte[] data)
            {
                // Decoding runs on the receiving thread; only the dispatch below is marshalled to
                // the window.
                Dictionary<string, object> receivedCommand = CommandUnarchiver.unarchiveCommand(data);

                // Once the window is gone the handler detaches itself, since Invoke on a disposed
                // control would throw.
                if (_mainWindow.IsDisposed)
                {
                    ReceiveData = null;
                    return;
                }

                // Invoke blocks until the UI thread has handled the message, so messages are
                // processed one at a time, in the order this handler receives them.
                _mainWindow.Invoke(new Action<Dictionary<string, object>>((Dictionary<string,object> command) =>
                {
                    // A missing uniqueIdentifier becomes the empty string, which is then used as
                    // the key in the tables below.
                    string uniqueIdentifier = command.ContainsKey("uniqueIdentifier")
                        ? (string)command["uniqueIdentifier"] : "";
                    string phase = (string)command["phase"];

                switch (phase) {
                    case "initialize":
                        // 元々、自分が発信したイベントが返事として帰ってくる。この処理は意味がない。
                        break;

                    // A peer announcing itself gets a connected reply with this user's details,
                    // and its own details are stored so its later utterances can be given a name.
                    case "connecting":  // repeat sending
                            SendConnected();  // response for retrieving preutterance info
                        _connectionInfoDictionary[uniqueIdentifier] = command;
                            if (UtteranceConnecting != null)
                                UtteranceConnecting(this, command);
                            break;

                    // Stores the details from a peer's reply or profile update, replacing any
                    // earlier entry for that identifier.
                    case "connected":
                        _connectionInfoDictionary[uniqueIdentifier] = command;
                        break;

                    case "locked":
                        { string _uniquedIdentifier = (string)command["uniqueIdentifier"];
                            string utteranceIdentifier = (string)command["utteranceIdentifier"];
                            // A reply without a token counts as the empty string, which never
                            // equals a GUID or the initial null, so it reports isCurrentToken
                            // false.
                            String token = (command.ContainsKey("token") ? (string)command["token"] : "");
                            bool result = (bool)command["result"];
                            if (UtteranceLocked != null) {
                                UtteranceLocked(this, _uniquedIdentifier, utteranceIdentifier, token.Equals(_lastLockToken), result);
                            }
                        }
                        break;

                    case "unlocked":
                        {
                            string _uniquedIdentifier = (string)command["uniqueIdentifier"];
                            string utteranceIdentifier = (string)command["utteranceIdentifier"];
                            if (UtteranceUnlocked != null) {
                                UtteranceUnlocked(this, _uniquedIdentifier, utteranceIdentifier);
                            }
                        }
                        break;

                    case "speak_started":  // ユーザの誰かが口頭読み上げを開始した（serveruserコンソール）
                        break;

                    case "speak_ended":  // ユーザの誰かが口頭読み上げを終了した（serveruserコンソール）
                        break;

                    case "trial":
                        // Going through ToString lets int.Parse accept the value whatever type the
                        // decoder produced for it.
                        _trialSeconds = int.Parse(command["seconds"].ToString());
                        if (UtteranceTrial != null) {
                            UtteranceTrial(this, _trialSeconds);
                        }
                        break;

                        default:

                            Dictionary<string, object> utteranceCommand = command;

                        // Messages without an utteranceIdentifier skip the utterance handling but
                        // still raise UtteranceChanged.
                        if (command.ContainsKey("utteranceIdentifier"))
                        {
                            // 発話に対する処理
                            // 共通データ
                            string utteranceIdentifier = (string)utteranceCommand["utteranceIdentifier"];

                            switch (phase)
                            {
                                    // The first segment for an identifier creates a container
                                    // named from the sender's connection entry, and later segments
                                    // are appended to it; segments from a sender with no
                                    // connection entry are dropped.
                                    case "segmented":
                                {
                                    // Container
                                        UtteranceContainer utc = null;
                                    if (!UtteranceContainerDictionary.ContainsKey(utteranceIdentifier))
                                    {
                                            if (_connectionInfoDictionary.ContainsKey(uniqueIdentifier))
                                            {
                                                Dictionary<string, object> connectioninfo = (Dictionary<string, object>)_connectionInfoDictionary[uniqueIdentifier];
                                                utc = new UtteranceContainer();

                                                utc.uniqueIdentifier = (string)connectioninfo["uniqueIdentifier"];
                                                utc.Name = (string)connectioninfo["name"]; ;
                                                UtteranceContainerDictionary[utteranceIdentifier] = utc;
                                                UtteranceContainerList.Add(utc);
                                        }
                                    }
                                    else
                                    {
                                        utc = UtteranceContainerDictionary[utteranceIdentifier];
                                    }
                                        if (utc != null) utc.Add(utteranceCommand);
                                    break;
                                    }

                                    // These phases replace an entry inside an existing container
                                    // and never create one, so they are ignored for unknown
                                    // identifiers.
                                    case "created":
                                    case "updated":
                                    case "finalized":
                                case "modified":
                                    {
                                    if (UtteranceContainerDictionary.ContainsKey(utteranceIdentifier))
                                    {
                                        UtteranceContainerDictionary[utteranceIdentifier].Update(utteranceCommand);
                                    }
                                    break;
                                    }

                                    // Builds a fresh container holding just this command whenever
                                    // the sender's connection entry is known, replacing any
                                    // dictionary entry for the identifier.
                                    case "direct":
                                    {
                                        UtteranceContainer utc = null;
                                        if (_connectionInfoDictionary.ContainsKey(uniqueIdentifier))
                                        {
                                            Dictionary<string, object> connectioninfo = (Dictionary<string, object>)_connectionInfoDictionary[uniqueIdentifier];
                                            utc = new UtteranceContainer();

                                            utc.uniqueIdentifier = (string)connectioninfo["uniqueIdentifier"];
                                            utc.Name = (string)connectioninfo["name"]; ;
                                            UtteranceContainerDictionary[utteranceIdentifier] = utc;
                                            UtteranceContainerList.Add(utc);
                                            utc.Add(utteranceCommand);
                                        }
                                        break;
                                    }
                            
                                // Removes the container from both collections and then reports it.
                                case "removed":
                                    {
                                    if (UtteranceContainerDictionary.ContainsKey(utteranceIdentifier))
                                    {
                                        UtteranceContainer utc = UtteranceContainerDictionary[utteranceIdentifier];
                                            UtteranceContainerDictionary.Remove(utteranceIdentifier);
                                        UtteranceContainerList.Remove(utc);
                                            UtteranceRemoved(this, utc);
                                    }
                                    break;
                                    }
                            }
                        }

                    // Raised for every message that reaches the default branch, after the tables
                    // have been updated.
                    if (UtteranceChanged != null)
                        UtteranceChanged(this, command);
                        break;
                }

                    // Raised for every message of any phase once the switch is done, including
                    // phases the switch ignores.
                    if (UtteranceMessage != null)
                        UtteranceMessage(this, command);

                }), receivedCommand);
            };

            // 通信断絶
            this.CloseSocket = delegate(RoomTalkClient client)
            {
                // Marshals the closed notification to the UI thread, where OperatorClosed is
                // invoked.
                _mainWindow.Invoke(new Action(() =>
                {
                    OperatorClosed(this);
                }));
            };

            // soket 直結シーケンス。+ 通信開始
            if (base.Connect(IPAddress, Port))
            {
                // Receiving starts before the connecting message is sent, so replies to it can be
                // received.
                base.BeginReceive(); // リモートサーバ側に後々接続したらデータ送信を始められるようにイベントを仕掛ける

                // 参加したというプロトコルを発信
                SendConnecting();


                return true;
            }
            else return false;

        }


        /// <summary>
        /// 通信終了前の最終処理
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // The check comes before the decrement: starting from 3, three ticks count down and
            // the fourth closes; the count then drops to -1, so later ticks do not close again.
            if (_trialSeconds == 0)
            {
                Close();

                // データリストのクリア
                this.UtteranceContainerList.Clear();
                this.UtteranceContainerDictionary.Clear();

                //通信終了の通知
                OperatorClosed(this);
            }

            _trialSeconds--;
        }

        /// <summary>
        /// Hides the base Close rather than overriding it, so the call comes here only through a
        /// RoomTalkOperator reference.
        /// </summary>
        public new void Close()
        {
            base.Close();
        }

        /// <summary>
        /// ハンドルネームをつけて発話を送り出す
        /// </summary>
        /// <param name="utteranceIdentifier"></param>
        /// <param name="text"></param>
        /// <param name="Cr"></param>
        public void SendUtterance(string phase, string text, 
            string currentUniqueIdentifier, string utteranceIdentifier, Color Cr)
        {
            Dictionary<string, object> command = new Dictionary<string, object>();
            // currentUniqueIdentifier attributes the message to another speaker's identifier,
            // while sendingUniqueIdentifier always names this operator; null falls back to this
            // operator's own identifier.
            command.Add("uniqueIdentifier", (currentUniqueIdentifier != null) ? currentUniqueIdentifier : uniqueIdentifier);
            command.Add("phase", phase); // "created", "updated", "finalized", "direct"
            command.Add("text", text);
            command.Add("utteranceIdentifier", utteranceIdentifier);
            command.Add("timestamp", (Minovel_Components.GetTimeUnixFormat(DateTime.Now)));
            command.Add("sendingUniqueIdentifier", uniqueIdentifier);

            // 3.5. color key 追加
            if (Cr != Color.Transparent)
            {
                var newColor = new Dictionary<string, string>();
                newColor["r"] = String.Format("{0:f2}", Cr.R / 256f);
                newColor["g"] = String.Format("{0:f2}", Cr.G / 256f);
                newColor["b"] = String.Format("{0:f2}", Cr.B / 256f);
                command.Add("color", newColor);
            }


            byte[] data = CommandArchiver.archiveCommand(command);
            SendData(data);
            // Feeding the same bytes to ReceiveData updates the local containers the same way a
            // peer's message would.
            ReceiveData(this, data);
        }

        /// <summary>
        /// ハンドルネームをつけて発話を送り出す
        /// </summary>
        /// <param name="utteranceIdentifier"></param>
        /// <param name="text"></param>
        public void SendUtterance_Oxk(string phase, string text,string oxk_data, 
            string currentUniqueIdentifier, string utteranceIdentifier)
        {
            Dictionary<string, object> command = new Dictionary<string, object>();
            command.Add("uniqueIdentifier", (currentUniqueIdentifier != null) ? currentUniqueIdentifier : uniqueIdentifier);
            command.Add("phase", phase);
            command.Add("text", text);
            command.Add("utteranceIdentifier", utteranceIdentifier);
            command.Add("timestamp", (Minovel_Components.GetTimeUnixFormat(DateTime.Now)));
            command.Add("sendingUniqueIdentifier", uniqueIdentifier);
            // Same as SendUtterance, but carries the extra oxk payload and never a colour.
            command.Add("oxk", oxk_data);

            byte[] data = CommandArchiver.archiveCommand(command);
            SendData(data);
            ReceiveData(this, data);
        }

        /// <summary>
        /// Broadcasts the removal and applies it locally through the same receive path, which
        /// deletes the container if present.
        /// </summary>
        public void RemoveUtterance(string utteranceIdentifier)
        {
            Dictionary<string, object> command = new Dictionary<string, object>();
            command.Add("uniqueIdentifier", uniqueIdentifier);
            command.Add("phase", "removed");
            command.Add("utteranceIdentifier", utteranceIdentifier);

            byte[] data = CommandArchiver.archiveCommand(command);
            SendData(data);
            ReceiveData(this, data);
        }

        /// <summary>
        /// 通信情報と端末情報を送る
        /// </summary>
        private void SendConnecting()  //　Connect要求
        {
            Dictionary<string, object> command = new Dictionary<string, object>();
            command.Add("uniqueIdentifier", uniqueIdentifier);
            command.Add("phase", "connecting");
            command.Add("timestamp", (Minovel_Components.GetTimeUnixFormat(DateTime.Now)));
            if (appName != "") command.Add("appName", appName);
            command.Add("name", Username);

            command.Add("balloon_color_r", String.Format("{0:f2}", UserColor.R / 256f));
            command.Add("balloon_color_g", String.Format("{0:f2}", UserColor.G / 256f));
            command.Add("balloon_color_b", String.Format("{0:f2}", UserColor.B / 256f));

            command.Add("version", appVersion);

            SendData(CommandArchiver.archiveCommand(command));

            // Storing this user's own command lets looped-back segmented and direct utterances
            // find a connection entry and get a container with this user's name.
            _connectionInfoDictionary[uniqueIdentifier] = command;
        }

        /// <summary>
        /// Sent in reply to each connecting message; it is not stored locally, since SendConnecting
        /// already stored this user's entry.
        /// </summary>
        private void SendConnected()
        {
            Dictionary<string, object> command = new Dictionary<string, object>();
            command.Add("uniqueIdentifier", uniqueIdentifier);
            command.Add("phase", "connected");
            command.Add("timestamp", (Minovel_Components.GetTimeUnixFormat(DateTime.Now)));
            if (appName != "") command.Add("appName", appName);
            command.Add("name", Username);

            command.Add("balloon_color_r", String.Format("{0:f2}", UserColor.R / 256f));
            command.Add("balloon_color_g", String.Format("{0:f2}", UserColor.G / 256f));
            command.Add("balloon_color_b", String.Format("{0:f2}", UserColor.B / 256f));

            command.Add("version", appVersion);


            SendData(CommandArchiver.archiveCommand(command));
        }

        public void SendUserdataUpdate()
        {
            Dictionary<string, object> command = new Dictionary<string, object>();
            command.Add("uniqueIdentifier", uniqueIdentifier);
            // Reuses the connected phase so peers overwrite their stored entry for this user;
            // unlike SendConnected it leaves out appName and version.
            command.Add("phase", "connected");
            command.Add("timestamp", (Minovel_Components.GetTimeUnixFormat(DateTime.Now)));
            command.Add("name", Username);

            command.Add("balloon_color_r", String.Format("{0:f2}", UserColor.R / 256f));
            command.Add("balloon_color_g", String.Format("{0:f2}", UserColor.G / 256f));
            command.Add("balloon_color_b", String.Format("{0:f2}", UserColor.B / 256f));


            SendData(CommandArchiver.archiveCommand(command));
        }

        public void SendHandwritedUtterance(Byte[] Image, string utteranceIdentifier)
        {
            // Image : 手書きの発話エリアのイメージ

            // init
            Dictionary<string, object> command = new Dictionary<string, object>();
            command.Add("archiverVersion", 2);
            command.Add("uniqueIdentifier", uniqueIdentifier);
            command.Add("phase", "image");
            command.Add("utteranceIdentifier", utteranceIdentifier);
            command.Add("lineHeight", 176);  // def : 176
            command.Add("type", 1);  // def : 1
            // Unlike the other messages, this timestamp is in ticks of 100 nanoseconds since the
            // parsed 1970 date, not a GetTimeUnixFormat value.
            command.Add("timestamp", (DateTime.Now.Ticks - DateTime.Parse("1970/1/1 00:00:00").Ticks));
            command.Add("image", Image);

            // send
            byte[] data = CommandArchiver.archiveCommand(command);
            SendData(data);
            // The image phase reaches the default branch but matches no utterance case, so locally
            // it only raises UtteranceChanged and UtteranceMessage.
            ReceiveData(this, data);
        }

        public void LockUtterance(string utteranceIdentifier)
        {
            Dictionary<string, object> command = new Dictionary<string, object>();
            // The token is recorded before sending, so the reply is compared against it; a second
            // lock before the first reply arrives makes that first reply non-current.
            string token = Guid.NewGuid().ToString();
            command.Add("uniqueIdentifier", uniqueIdentifier);
            command.Add("command", "lock");
            command.Add("utteranceIdentifier", utteranceIdentifier);
            command.Add("token", token);
            _lastLockToken = token;
            SendData(CommandArchiver.archiveCommand(command));
        }
        
        public void UnlockUtterance(string utteranceIdentifier)
        {
            Dictionary<string, object> command = new Dictionary<string, object>();
            // This token is not recorded, and unlocked replies are not matched against any token.
            string token = Guid.NewGuid().ToString();
            command.Add("uniqueIdentifier", uniqueIdentifier);
            command.Add("command", "unlock");
            command.Add("utteranceIdentifier", utteranceIdentifier);
            command.Add("token", token);
            SendData(CommandArchiver.archiveCommand(command));
        }
        
    } // End class

}
