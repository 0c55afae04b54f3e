/*
 * Runs one client's side of a room chat over a socket. Commands are dictionaries serialized by
 * CommandArchiver; each is sent to the room and also fed back into the same receive handler, so
 * local and remote messages follow one path. Connect installs that handler. It decodes each
 * command, moves onto the UI thread through the main window, and dispatches on the phase.
 * Handshake phases record each sender's name and colours, lock replies are matched against the
 * last lock token, and utterance phases build or change UtteranceContainer objects in a shared
 * list and dictionary. Callers learn of results through the public delegate fields, and must call
 * Connect before any send method.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using TelvaNia;
using System.Collections.ObjectModel;
using System.Drawing;

namespace UDTalk
{
    /// <summary>
    /// Adds the room protocol on top of RoomTalkClient's byte transport; ReceiveData, CloseSocket,
    /// SendData, BeginReceive and Connect are inherited from it.
    /// </summary>
    class RoomTalkOperator : RoomTalkClient
    {
        public delegate void OperatorClosedDelegate(RoomTalkOperator client);
        public delegate void UtteranceMessageDelegate(RoomTalkOperator client, Dictionary<string, object> command);
        public delegate void UtteranceChangedDelegate(RoomTalkOperator client, Dictionary<string, object> command);
        public delegate void UtteranceRemovedDelegate(RoomTalkOperator client, UtteranceContainer utteranceContainer);
        public delegate void UtteranceConnectingDelegate(RoomTalkOperator client, Dictionary<string, object> command);
        /// <summary>
        /// isCurrentToken tells whether the reply carries the token of this client's most recent
        /// LockUtterance call; result is passed on exactly as the room sent it.
        /// </summary>
        public delegate void UtteranceLockedDelegate(RoomTalkOperator client, string uniquedIdentifier, string utteranceIdentifier, bool isCurrentToken, bool result);
        public delegate void UtteranceUnlockedDelegate(RoomTalkOperator client, string uniquedIdentifier, string utteranceIdentifier);
        public delegate void UtteranceTrialDelegate(RoomTalkOperator client, int trialSeconds);

        /// <summary>
        /// Both collections start null and must be assigned by the owner before any segmented,
        /// direct or removed command arrives. The dictionary finds a container by
        /// utteranceIdentifier, and the observable list holds the same containers in arrival order
        /// for display.
        /// </summary>
        public ObservableCollection<UtteranceContainer> UtteranceContainerList = null;
        public Dictionary<string, UtteranceContainer> UtteranceContainerDictionary = null;

        /// <summary>
        /// All of these are raised on the UI thread from the receive or close handlers, and each is
        /// optional except OperatorClosed and UtteranceRemoved, which are called without a null
        /// check.
        /// </summary>
        public OperatorClosedDelegate OperatorClosed = null;
        public UtteranceMessageDelegate UtteranceMessage = null;
        public UtteranceChangedDelegate UtteranceChanged = null;
        public UtteranceRemovedDelegate UtteranceRemoved = null;
        public UtteranceConnectingDelegate UtteranceConnecting = null;
        public UtteranceLockedDelegate UtteranceLocked = null;
        public UtteranceUnlockedDelegate UtteranceUnlocked = null;
        public UtteranceTrialDelegate UtteranceTrial = null;

        /// <summary>
        /// Identifies this client in every outgoing command and keys its own entry in the
        /// connection table, so it has to be set before Connect, because SendConnecting reads it.
        /// </summary>
        public string uniqueIdentifier
        {
            get
            {
                return this._uniqueIdentifier;
            }
            set
            {
                this._uniqueIdentifier = value;
            }
        }

        public string Name { get; set; }
        /// <summary>
        /// Sent as balloon colour fractions in the handshake and in SendUserdataUpdate; a default
        /// Color has zero components and is sent as 0.00.
        /// </summary>
        public Color UserColor;

        private string _uniqueIdentifier = "";
        /// <summary>
        /// Sent as the name key of the handshake, and copied by peers into containers for this
        /// client's utterances.
        /// </summary>
        public string Username = Environment.UserName;

        /// <summary>
        /// Latest handshake command per sender uniqueIdentifier, including this client's own entry.
        /// Containers copy uniqueIdentifier and name from it, so a sender with no entry gets no
        /// container.
        /// </summary>
        private Dictionary<string, object> _connectionInfoDictionary = null;
        private UDGate.UDGateMain _mainWindow;
        /// <summary>
        /// Seconds left in a trial session, set by a trial command and counted down by
        /// dispatcherTimer_Tick.
        /// </summary>
        private int _trialSeconds = 0;

        public string appName = "UDtalk";
        public string appVersion = "2.1";
        /// <summary>
        /// GUID of the most recent LockUtterance request; while it is null, every locked reply
        /// reports isCurrentToken as false.
        /// </summary>
        private string _lastLockToken = null;

        public RoomTalkOperator(UDGate.UDGateMain mainWindow)
        {
            this._mainWindow = mainWindow;
            this._connectionInfoDictionary = new Dictionary<string, object>();
        }

        /// <summary>
        /// Returns the stored handshake command for a sender, or null when none has been recorded.
        /// </summary>
        public Dictionary<string, object> ConnectionInfo(string uniqueIdentifier)
        {
            if (this._connectionInfoDictionary.ContainsKey(uniqueIdentifier))
            {
                return (Dictionary<string, object>)this._connectionInfoDictionary[uniqueIdentifier];
            }
            else
            {
                return null;
            }
        }

        public bool Connect(string IPAddress, int Port)
        {

            // Installed before base.Connect so it is in place when BeginReceive starts delivering
            // data; the send methods also call it directly to loop their own commands back.
            this.ReceiveData = delegate(RoomTalkClient client, byte[] data)
            {
                Dictionary<string, object> incomingCommand = CommandUnarchiver.unarchiveCommand(data);

                // A disposed window can no longer run Invoke, so the handler detaches itself and
                // this data is dropped.
                if (_mainWindow.IsDisposed)
                {
                    this.ReceiveData = null;
                    return;
                }
                // Invoke runs the dispatch on the window's UI thread and waits for it; when called
                // from the UI thread itself, as the send methods do, it runs inline. Handlers may
                // therefore touch controls and the observable list.
                _mainWindow.Invoke(new Action<Dictionary<string, object>>((command) =>
                {
                    // A missing uniqueIdentifier or phase becomes an empty string, and an empty
                    // phase falls through to the final branch.
                    string currentUniqueIdentifier = command.ContainsKey("uniqueIdentifier") ? (string)command["uniqueIdentifier"] : "";
                    string phase = command.ContainsKey("phase") ? (string)command["phase"] : "";

                    if (phase == "initialize")
                    {
                        // nothing to be done
                    }
                    else if (phase == "connecting")
                    {
                        // A peer announcing itself gets this client's details back with phase
                        // connected, and its own details are stored. A connected reply is only
                        // stored, which ends the exchange instead of echoing back and forth.
                        this.SendConnected();

                        this._connectionInfoDictionary[currentUniqueIdentifier] = command;

                        if (this.UtteranceConnecting != null)
                        {
                            this.UtteranceConnecting(this, command);
                        }
                    }
                    else if (phase == "connected")
                    {
                        // Also reached by SendUserdataUpdate from peers, so a later name or colour
                        // change overwrites the stored entry.
                        this._connectionInfoDictionary[currentUniqueIdentifier] = command;

                        // Do not call UtteranceConnecting
                    }
                    else if (phase == "locked")
                    {
                        string uniqueIdentifier = (string)command["uniqueIdentifier"];
                        string utteranceIdentifier = (string)command["utteranceIdentifier"];
                        // token may be absent; the empty string then never equals a GUID token, so
                        // isCurrentToken is false.
                        string token = command.ContainsKey("token") ? (string)command["token"] : "";
                        bool result = (bool)command["result"];

                        if (this.UtteranceLocked != null)
                        {
                            // Comparing with the last token separates the answer to this client's
                            // latest request from replies to other clients or to earlier requests.
                            bool isCurrentToken = token.Equals(this._lastLockToken);
                            this.UtteranceLocked(this, uniqueIdentifier, utteranceIdentifier, isCurrentToken, result);
                        }
                    }
                    else if (phase == "unlocked")
                    {
                        string uniqueIdentifier = (string)command["uniqueIdentifier"];
                        string utteranceIdentifier = (string)command["utteranceIdentifier"];

                        if (this.UtteranceUnlocked != null)
                        {
                            this.UtteranceUnlocked(this, uniqueIdentifier, utteranceIdentifier);
                        }
                    }
                    else if (phase == "speak_started" || phase == "speak_ended")
                    {
                    }
                    else if (phase == "trial")
                    {
                        // ToString before int.Parse accepts the seconds whether they arrive as a
                        // number or a string; a non-numeric value throws.
                        this._trialSeconds = int.Parse(command["seconds"].ToString());
                        if (this.UtteranceTrial != null)
                        {
                            this.UtteranceTrial(this, this._trialSeconds);
                        }
                    }
                    else
                    {
                        // Every other phase lands here. speak_started and speak_ended stop above,
                        // so they reach UtteranceMessage but never UtteranceChanged.
                        Dictionary<string, object> dictionary = command;

                        // Commands without utteranceIdentifier, and phases not listed below such
                        // as image, change no container but still raise UtteranceChanged.
                        if (command.ContainsKey("utteranceIdentifier"))
                        {
                            string utteranceIdentifier = (string)dictionary["utteranceIdentifier"];
                            // The first segment of an utterance creates its container from the
                            // sender's stored name and identifier, and later segments with the
                            // same identifier are appended. Example: segments "Hel" then "lo" for
                            // id u1 give one container whose Text is "Hello".
                            if (phase == "segmented")
                            {
                                UtteranceContainer utteranceContainer = null;
                                if (!this.UtteranceContainerDictionary.ContainsKey(utteranceIdentifier))
                                {
                                    // Without a handshake entry for the sender the segment is
                                    // dropped, because no name or identifier can be copied.
                                    if (this._connectionInfoDictionary.ContainsKey(currentUniqueIdentifier))
                                    {
                                        Dictionary<string, object> connectionInfo = (Dictionary<string, object>)this._connectionInfoDictionary[currentUniqueIdentifier];
                                        utteranceContainer = new UtteranceContainer();
                                        utteranceContainer.uniqueIdentifier = (string)connectionInfo["uniqueIdentifier"];
                                        utteranceContainer.Name = (string)connectionInfo["name"];

                                        this.UtteranceContainerDictionary[utteranceIdentifier] = utteranceContainer;
                                        this.UtteranceContainerList.Add(utteranceContainer);
                                    }
                                    else
                                    {
                                        // unidentified utterance (original sender is lost).
                                    }
                                }
                                else
                                {
                                    utteranceContainer = this.UtteranceContainerDictionary[utteranceIdentifier];
                                }
                                if (utteranceContainer != null)
                                {
                                    utteranceContainer.Add(dictionary);
                                }
                            }
                            else if (phase == "created" || phase == "updated" || phase == "finalized" || phase == "modified")
                            {
                                // These phases replace the matching stored entry in place through
                                // Update instead of adding one; an unknown utterance is ignored.
                                if (this.UtteranceContainerDictionary.ContainsKey(utteranceIdentifier))
                                {
                                    UtteranceContainer utteranceContainer = this.UtteranceContainerDictionary[utteranceIdentifier];
                                    utteranceContainer.Update(dictionary);
                                }
                                else
                                {
                                    // unidentified utterance (original sender is lost).
                                }
                            }
                            else if (phase == "direct")
                            {
                                // Unlike segmented, a direct command always builds a new container
                                // holding just this entry, and the dictionary slot for the
                                // identifier then points to that newest container.
                                UtteranceContainer utteranceContainer = null;
                                if (this._connectionInfoDictionary.ContainsKey(currentUniqueIdentifier))
                                {
                                    Dictionary<string, object> connectionInfo2 = (Dictionary<string, object>)this._connectionInfoDictionary[currentUniqueIdentifier];
                                    utteranceContainer = new UtteranceContainer();
                                    utteranceContainer.uniqueIdentifier = (string)connectionInfo2["uniqueIdentifier"];
                                    utteranceContainer.Name = (string)connectionInfo2["name"];
                                    this.UtteranceContainerDictionary[utteranceIdentifier] = utteranceContainer;
                                    this.UtteranceContainerList.Add(utteranceContainer);
                                    utteranceContainer.Add(dictionary);
                                }
                            }
                            else if (phase == "removed")
                            {
                                // Removes the container from both collections so they stay in
                                // step, then passes it to UtteranceRemoved.
                                if (this.UtteranceContainerDictionary.ContainsKey(utteranceIdentifier))
                                {
                                    UtteranceContainer utteranceContainer = this.UtteranceContainerDictionary[utteranceIdentifier];
                                    this.UtteranceContainerDictionary.Remove(utteranceIdentifier);
                                    this.UtteranceContainerList.Remove(utteranceContainer);
                                    this.UtteranceRemoved(this, utteranceContainer);
                                }
                                else
                                {
                                    // unidentified utterance (original sender is lost).
                                }
                            }
                        }

                        // Raised after the collections are updated, so handlers see the new state.
                        if (this.UtteranceChanged != null)
                        {
                            this.UtteranceChanged(this, command);
                        }

                    }

                    // Raised for every phase, including handshake, lock and trial commands.
                    if(this.UtteranceMessage  != null)
                    { 
                        this.UtteranceMessage(this, command);
                    }
                }), incomingCommand);

            };
            // Socket closure is reported on the UI thread through OperatorClosed, which must be
            // set before connecting.
            this.CloseSocket = delegate(RoomTalkClient client)
            {
                _mainWindow.Invoke(new Action(() =>
                {
                    this.OperatorClosed(this);
                }));
            };
            // On failure neither receiving nor the handshake starts. On success receiving starts
            // before the connecting announcement, so replies to it can be picked up.
            if (base.Connect(IPAddress, Port) == false)
            {
                return false;
            }
            else
            {
                this.BeginReceive();
                this.SendConnecting();
                return true;
            }
        }

        /// <summary>
        /// Counts the trial down once per tick and ends the session when the counter reads zero.
        /// The decrement also runs on that tick, so the count goes negative and the close runs
        /// once. Example: with 2 seconds the first two ticks leave 1 and then 0, and the third tick
        /// closes.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (this._trialSeconds == 0)
            {
                this.Close();
                this.UtteranceContainerList.Clear();
                this.UtteranceContainerDictionary.Clear();
                this.OperatorClosed(this);
            }
            this._trialSeconds--;
        }

        /// <summary>
        /// Hides the base Close with the same behaviour; a call through a RoomTalkClient reference
        /// goes straight to base.Close.
        /// </summary>
        public new void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Sends an utterance phase and loops it back through ReceiveData, so the local collections
        /// change the same way as for remote text. A null currentUniqueIdentifier means this
        /// client, while sendingUniqueIdentifier always names this client, so text can be sent
        /// under another speaker's identifier.
        /// </summary>
        public void SendUtterance(string phase, string text, string currentUniqueIdentifier , string utteranceIdentifier, Color Cr)
        {
            Dictionary<string, object> outgoingCommand = new Dictionary<string, object>();
            outgoingCommand.Add("uniqueIdentifier", currentUniqueIdentifier != null ? currentUniqueIdentifier : this.uniqueIdentifier);
            outgoingCommand.Add("phase", phase);
            outgoingCommand.Add("text", text);
            outgoingCommand.Add("utteranceIdentifier", utteranceIdentifier);
            outgoingCommand.Add("timestamp", Minovel_Components.GetTimeUnixFormat(DateTime.Now));
            outgoingCommand.Add("sendingUniqueIdentifier", uniqueIdentifier);
            
            // Transparent means no colour key is sent. Otherwise each component is divided by 256
            // and written with two decimals, for example R 128 gives 0.50 and R 255 gives 1.00.
            if (Cr != Color.Transparent)
            {
                Dictionary <string,string> color = new Dictionary<string, string>();

                color["r"] = string.Format("{0:f2}", (Cr.R / 256f));
                color["g"] = string.Format("{0:f2}", (Cr.G / 256f));
                color["b"] = string.Format("{0:f2}", (Cr.B / 256f));

                outgoingCommand.Add("color", color);
            }
                
            byte[] data = CommandArchiver.archiveCommand(outgoingCommand);

            this.SendData(data);
            // The loopback needs the ReceiveData handler that Connect installs.
            this.ReceiveData(this, data);
        }


        /// <summary>
        /// Same as SendUtterance but without colour, adding the oxk string as an extra key.
        /// </summary>
        public void SendUtterance_Oxk(string phase, string text, string oxk_data, string currentUniqueIdentifier, string utteranceIdentifier)
        {
            Dictionary<string, object> outgoingCommand = new Dictionary<string, object>();
            outgoingCommand.Add("uniqueIdentifier", currentUniqueIdentifier != null ? currentUniqueIdentifier : this.uniqueIdentifier);
            outgoingCommand.Add("phase", phase);
            outgoingCommand.Add("text", text);
            outgoingCommand.Add("utteranceIdentifier", utteranceIdentifier);
            outgoingCommand.Add("timestamp", Minovel_Components.GetTimeUnixFormat(DateTime.Now));
            outgoingCommand.Add("sendingUniqueIdentifier", uniqueIdentifier);
            outgoingCommand.Add("oxk", oxk_data);
            

            byte[] data = CommandArchiver.archiveCommand(outgoingCommand);

            this.SendData(data);
            this.ReceiveData(this, data);

        }


        /// <summary>
        /// Broadcasts the removal and loops it back, which removes the container locally and raises
        /// UtteranceRemoved; no text or timestamp is sent.
        /// </summary>
        public void RemoveUtterance(string utteranceIdentifier)
        {
            Dictionary<string, object> outgoingCommand = new Dictionary<string, object>();
            outgoingCommand.Add("uniqueIdentifier", uniqueIdentifier);
            outgoingCommand.Add("phase", "removed");
            outgoingCommand.Add("utteranceIdentifier", utteranceIdentifier);

            byte[] data = CommandArchiver.archiveCommand(outgoingCommand);

            this.SendData(data);
            this.ReceiveData(this, data);
        }

        /// <summary>
        /// Announces this client to the room; peers answer through SendConnected.
        /// </summary>
        private void SendConnecting()
        {
            Dictionary<string, object> outgoingCommand = new Dictionary<string, object>();
            outgoingCommand.Add("uniqueIdentifier", this.uniqueIdentifier);
            outgoingCommand.Add("phase", "connecting");
            outgoingCommand.Add("timestamp", Minovel_Components.GetTimeUnixFormat(DateTime.Now));
            if (appName != "")
            {
                outgoingCommand.Add("appName", appName);
            }
            outgoingCommand.Add("name", this.Username);

            outgoingCommand.Add("balloon_color_r", string.Format("{0:f2}", (this.UserColor.R / 256f)));
            outgoingCommand.Add("balloon_color_g", string.Format("{0:f2}", (this.UserColor.G / 256f)));
            outgoingCommand.Add("balloon_color_b", string.Format("{0:f2}", (this.UserColor.B / 256f)));

            outgoingCommand.Add("version", appVersion);


            this.SendData(CommandArchiver.archiveCommand(outgoingCommand));

            // Storing the own announcement lets looped-back segmented and direct commands find
            // this client's name; without it the client's own utterances would get no container.
            this._connectionInfoDictionary[uniqueIdentifier] = outgoingCommand;
        }

        /// <summary>
        /// Reply to a peer's connecting command. Unlike SendConnecting, it neither loops back nor
        /// touches the own entry.
        /// </summary>
        private void SendConnected()
        {
            Dictionary<string, object> outgoingCommand = new Dictionary<string, object>();
            outgoingCommand.Add("uniqueIdentifier", this.uniqueIdentifier);
            outgoingCommand.Add("phase", "connected");
            outgoingCommand.Add("timestamp", Minovel_Components.GetTimeUnixFormat(DateTime.Now));
            if (appName != "")
            {
                outgoingCommand.Add("appName", appName);
            }
            outgoingCommand.Add("name", this.Username);

            outgoingCommand.Add("balloon_color_r", string.Format("{0:f2}", (this.UserColor.R / 256f)));
            outgoingCommand.Add("balloon_color_g", string.Format("{0:f2}", (this.UserColor.G / 256f)));
            outgoingCommand.Add("balloon_color_b", string.Format("{0:f2}", (this.UserColor.B / 256f)));

            outgoingCommand.Add("version", appVersion);

            this.SendData(CommandArchiver.archiveCommand(outgoingCommand));
        }

        /// <summary>
        /// Rebroadcasts name and colours under phase connected, so peers overwrite their stored
        /// entry without replying; appName and version are left out. The own entry is replaced too,
        /// so later own utterances carry the new name.
        /// </summary>
        public void SendUserdataUpdate()
        {
            Dictionary<string, object> outgoingCommand = new Dictionary<string, object>();
            outgoingCommand.Add("uniqueIdentifier", this.uniqueIdentifier);
            outgoingCommand.Add("phase", "connected");
            outgoingCommand.Add("timestamp", Minovel_Components.GetTimeUnixFormat(DateTime.Now));
            outgoingCommand.Add("name", this.Username);
            outgoingCommand.Add("balloon_color_r", string.Format("{0:f2}", (this.UserColor.R / 256f)));
            outgoingCommand.Add("balloon_color_g", string.Format("{0:f2}", (this.UserColor.G / 256f)));
            outgoingCommand.Add("balloon_color_b", string.Format("{0:f2}", (this.UserColor.B / 256f)));

            this.SendData(CommandArchiver.archiveCommand(outgoingCommand));

            this._connectionInfoDictionary[uniqueIdentifier] = outgoingCommand;
        }

        /// <summary>
        /// Sends an image utterance. Its phase matches no container branch, so the loopback only
        /// raises UtteranceChanged and UtteranceMessage.
        /// </summary>
        public void SendHandwritedUtterance(byte[] Image , string utteranceIdentifier)
        {
            Dictionary<string, object> outgoingCommand = new Dictionary<string, object>();
            outgoingCommand.Add("archiverVersion", 2);
            outgoingCommand.Add("uniqueIdentifier", this.uniqueIdentifier);
            outgoingCommand.Add("phase", "image");
            outgoingCommand.Add("utteranceIdentifier", utteranceIdentifier);
            outgoingCommand.Add("lineHeight", 176);
            outgoingCommand.Add("type", 1);
            // This timestamp is in 100-nanosecond ticks since 1970 taken from local time, while
            // the other commands use Minovel_Components.GetTimeUnixFormat.
            outgoingCommand.Add("timestamp", DateTime.Now.Ticks - DateTime.Parse("1970/1/1 00:00:00").Ticks);
            outgoingCommand.Add("image", Image);

            byte[] data = CommandArchiver.archiveCommand(outgoingCommand);

            this.SendData(data);
            this.ReceiveData(this, data);
        }



        /// <summary>
        /// Asks the room for a lock with a fresh GUID token and remembers it, so the locked reply
        /// can be matched. The request is not looped back, and nothing changes locally until that
        /// reply arrives.
        /// </summary>
        public void LockUtterance(string utteranceIdentifier)
        {
            Dictionary<string, object> outgoingCommand = new Dictionary<string, object>();
            string token = System.Guid.NewGuid().ToString();
            outgoingCommand.Add("uniqueIdentifier", this.uniqueIdentifier);
            outgoingCommand.Add("command", "lock");
            outgoingCommand.Add("utteranceIdentifier", utteranceIdentifier);
            outgoingCommand.Add("token", token);
            this._lastLockToken = token;
            byte[] data = CommandArchiver.archiveCommand(outgoingCommand);
            this.SendData(data);
        }

        /// <summary>
        /// The fresh token is not stored, so unlocked replies are passed on without any token
        /// check.
        /// </summary>
        public void UnlockUtterance(string utteranceIdentifier)
        {
            Dictionary<string, object> outgoingCommand = new Dictionary<string, object>();
            string token = System.Guid.NewGuid().ToString();
            outgoingCommand.Add("uniqueIdentifier", this.uniqueIdentifier);
            outgoingCommand.Add("command", "unlock");
            outgoingCommand.Add("utteranceIdentifier", utteranceIdentifier);
            outgoingCommand.Add("token", token);
            byte[] data = CommandArchiver.archiveCommand(outgoingCommand);
            this.SendData(data);
        }
    }
}
