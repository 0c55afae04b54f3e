using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Drawing;
using TelvaNia;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace UDGate
{
    public partial class UDGateMain : Form
    {
        /// <summary>
        /// UDトークのGate
        /// </summary>
        public List<UDTalk.HostInfo> hostInfoLists;
        /// <summary>
        /// This list and the dictionary below are handed to each operator built in GoJoinRoom, so
        /// the operator fills them; ByeRoom_Click empties both after the operator is closed.
        /// </summary>
        private ObservableCollection<UDTalk.UtteranceContainer> utteranceContainerList;
        private Dictionary<string, UDTalk.UtteranceContainer> utteranceContainerDictionary;
        private List<string> FixedBuffer;
        private Dictionary<string, string> utteranceBuffer;
        private UDTalk.RoomTalkDetector roomTalkDetector;
        private UDTalk.RoomTalkOperator roomTalkOperator;
        /// <summary>
        /// Set by list selection and by ConnectToRoomTalkServer. GoJoinRoom reads its Name for the
        /// window title, so it must be non-null before a join.
        /// </summary>
        public UDTalk.HostInfo SelectedBrowseData;

        /// <summary>
        /// This initial instance is stopped and replaced as soon as the constructor calls
        /// CommOn_Click, and again on every later click.
        /// </summary>
        public TelvaNia.Net.TCPClientControl CommTCP = new TelvaNia.Net.TCPClientControl();

        /// <summary>
        /// A GUID made once per form. It is given to the operator as its identity and sent as the
        /// unique identifier of every utterance.
        /// </summary>
        string uniqueIdentifier = "";
        string currentuniqueIdentifier = "";
        /// <summary>
        /// Holds a fresh GUID only while one utterance is being sent; the _Last field keeps the
        /// identifier of the most recent utterance sent.
        /// </summary>
        string currentUtteranceIdentifier = "";
        string currentUtteranceIdentifier_Last = "";
        /// <summary>
        /// Set by a WHYPO line and required before a closing RECOGOUT triggers a send. It persists
        /// across payloads, just as UnSendedText does.
        /// </summary>
        bool RecoOK = false;
        int currentUtteranceIdentifier_SubID = 0;
        string UnSendedText = "";

        System.Threading.Mutex mutex;
        public Dictionary<string, string> MITAVIAMember = new Dictionary<string, string>();
        /// <summary>
        /// Milliseconds of connection left, counted down by the timer; 300000 is five minutes. A
        /// trial notice overwrites it, and -1 makes the timer stop without counting.
        /// </summary>
        int NetworkDisconnectLimit = 300000;
        /// <summary>
        /// Built without a due time, so it never fires until UDTalk_UtteranceTrial calls Change.
        /// </summary>
        System.Threading.Timer NetworkDisconnectTimer;

        public UDGateMain()
        {
            InitializeComponent();
            this.utteranceContainerList = new ObservableCollection<UDTalk.UtteranceContainer>();
            this.utteranceContainerDictionary = new System.Collections.Generic.Dictionary<string, UDTalk.UtteranceContainer>();
            this.hostInfoLists = new System.Collections.Generic.List<UDTalk.HostInfo>();
            this.FixedBuffer = new System.Collections.Generic.List<string>();
            roomTalkDetector = new UDTalk.RoomTalkDetector();
            NetworkDisconnectTimer = new System.Threading.Timer(new System.Threading.TimerCallback(NetworkDisconnectTimer_Elapsed));
            this.utteranceBuffer = new Dictionary<string,string>();
            uniqueIdentifier = System.Guid.NewGuid().ToString();
            this.currentuniqueIdentifier = uniqueIdentifier;
            this.currentUtteranceIdentifier = "";
            // Subscribed before Start so that the first announcement already reaches the room
            // list.
            this.roomTalkDetector.HostsInfoReceived += RoomListChanged;
            this.roomTalkDetector.Protocol = "_roomtalk";
            this.mutex = new System.Threading.Mutex(false, "udtalkserver");
            this.roomTalkDetector.Start("", 51947);
            EventArgs u = new System.EventArgs();
            // Called directly so the TCP link opens at startup without a menu click.
            CommOn_Click(this, u);



        }


        /// <summary>
        /// Runs on the detector's thread. It rebuilds hostInfoLists under a lock, keeping only
        /// hosts whose address and port are both non-empty. It then repopulates the list box on the
        /// UI thread and re-selects the previously selected room by name.
        /// </summary>
        void RoomListChanged(UDTalk.RoomTalkDetector client, Dictionary<string, List<Dictionary<string, string>>> hostsDictionary)
        {

            lock (this.hostInfoLists)
            {



                hostInfoLists.Clear();
                // A null dictionary leaves the room list empty.
                if (hostsDictionary != null)
                {
                    foreach (KeyValuePair<string, List<Dictionary<string, string>>> vv in hostsDictionary)
                    {
                        foreach (Dictionary<string, string> ddd in vv.Value)
                        {
                            UDTalk.HostInfo hoost = new UDTalk.HostInfo();
                            hoost.Name = ddd["name"];
                            hoost.rawHostInfo = ddd;
                            // Hosts with an empty address or port cannot be joined, so they are
                            // not listed.
                            if (ddd["addressString"] != "" && ddd["portNo"] != "")
                            {
                                hostInfoLists.Add(hoost);
                            }
                            else
                            {
                                hoost = null;
                            }
                        }
                    }
                }

            }


            string SelName = "";
            // Invoke blocks the detector thread until the UI list has been rebuilt.
            this.Invoke(new Action(() => {
                if (UDtalkServerList.SelectedIndex >= 0)
                {
                    // The name is captured before Clear, because clearing the items loses the
                    // selection. For example, if "RoomA" was selected and a host named "RoomA" is
                    // still announced, it is selected again; otherwise nothing is selected.
                    SelName = ((UDTalk.HostInfo)UDtalkServerList.Items[UDtalkServerList.SelectedIndex]).Name;
                }
                UDtalkServerList.Items.Clear();
                foreach (UDTalk.HostInfo i in hostInfoLists)
                {
                    UDtalkServerList.DisplayMember = "Name";
                    UDtalkServerList.Items.Add(i);
                }
                if (hostInfoLists.Exists(h => h.Name == SelName))
                {
                    // Setting SelectedItem raises SelectedIndexChanged, which updates
                    // SelectedBrowseData to the refreshed HostInfo object.
                    UDtalkServerList.SelectedItem = hostInfoLists.Find(h => h.Name == SelName);
                }

            }));
        }

        private void CommOn_Click(object sender, EventArgs e)
        {
            try
            {
                // Any earlier client is stopped first, and an error from stopping is ignored.
                CommTCP.Stop();
            }
            catch { }
            CommTCP = null;
            CommTCP = new TelvaNia.Net.TCPClientControl();
            try
            {
                CommTCP.Addr = "127.0.0.1";
                CommTCP.Port = 5530;
                // The receive handler is attached before Start so the first payload is not lost.
                CommTCP.OnReceive += new TelvaNia.Net.TCPClientControl.GetCommandHandler(this.TCP_Recv);

                // Code page 932 is Shift_JIS, which is used to decode the incoming bytes.
                CommTCP.Encode = System.Text.Encoding.GetEncoding((int)932);
                CommTCP.Start();

                // The status changes only if Start did not throw.
                CommStatus.Text = "Julius　←|→ トランスポーター";
            }
            catch { }
        }

        private void CommOff_Click(object sender, EventArgs e)
        {
            CommTCP.Stop();
            CommStatus.Text = "Julius　←×→ トランスポーター";
        }
        /// <summary>
        /// The last payload received. An identical payload arriving right after it is skipped. For
        /// example, "A","A" parses once, while "A","B","A" parses all three.
        /// </summary>
        string Recvdat_Old = "";
        /// <summary>
        /// Recv
        /// </summary>
        /// <param name="Data"></param>
        private void TCP_Recv(String Data)
        {
            try
            {
                CommStatus.Text = "Julius　←＝→ トランスポーター";
                if (Recvdat_Old != Data)
                {
                    ParseControlCommand(Data);
                }
            }
            catch { }

            // Updated even when parsing throws, so a payload that failed is not retried if it
            // repeats.
            Recvdat_Old = Data;
        }
        /// <summary>
        /// Splits on '\n' and scans each line for recognizer output. Words from WHYPO lines build
        /// up in UnSendedText, which persists across calls, so a result split over several payloads
        /// still joins up. A closing RECOGOUT after a WHYPO line sends the text if any was
        /// collected, and clears it; with no room joined the text is dropped.
        /// </summary>
        public List<string> ParseControlCommand(string str)
        {
            List<string> ret = new List<string>();
            String[] data = str.Split('\n');

            for (int counter = 0; counter < data.Count(); counter++)
            {
                String tStr = data[counter];
                // tStr is declared inside the loop, so each posted lambda echoes its own line to
                // RecvList, not the last one.
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    RecvList.Items.Add(tStr);
                }));

                if (tStr.IndexOf("<WHYPO") >= 0)
                {
                    RecoOK = true;
                    // Every WORD value on the line is appended. For example, <WHYPO WORD="good"
                    // CLASSID="1"/> appends "good".
                    var word = Regex.Matches(tStr, "WORD=\"([^\"]*)\"");
                    foreach (Match m in word)
                    {
                        UnSendedText += m.Groups[1].ToString();
                    }
                }

                if (RecoOK && tStr.IndexOf("</RECOGOUT")>=0)
                {
                    RecoOK = false;
                    if (UnSendedText.Length > 0)
                    {
                        lock (this.UnSendedText)
                        {
                            // Each utterance gets a fresh GUID, and all three phases below share
                            // it.
                            currentUtteranceIdentifier = System.Guid.NewGuid().ToString();
                            // The utterance is sent as segmented with a ".." placeholder, then
                            // updated and finalized with the full text. With no operator, the ?.
                            // calls do nothing.
                            roomTalkOperator?.SendUtterance("segmented", "..", this.currentuniqueIdentifier, currentUtteranceIdentifier, Color.Transparent);
                            roomTalkOperator?.SendUtterance("updated", UnSendedText, this.currentuniqueIdentifier, currentUtteranceIdentifier, Color.Transparent);
                            roomTalkOperator?.SendUtterance("finalized", UnSendedText, this.currentuniqueIdentifier, currentUtteranceIdentifier, Color.Transparent);
                            currentUtteranceIdentifier_Last = currentUtteranceIdentifier;
                            currentUtteranceIdentifier = "";
                            UnSendedText = "";
                        }
                    }

                }
            }

            return ret;
        }

        /// <summary>
        /// With no room selected, nothing happens and no status is shown.
        /// </summary>
        private void JoinRoom_Click(object sender, EventArgs e)
        {
            if (SelectedBrowseData != null)
            {
                ConnectToRoomTalkServer(SelectedBrowseData, Password.Text);
            }
        }

        private void UDTalk_OperatorClosed(UDTalk.RoomTalkOperator op)
        {
            StatusText.Text = "通信切断しました。";
        }
        /// <summary>
        /// Checks that the host has an address and port, then compares the announced password, if
        /// any, with the one typed in before calling GoJoinRoom. Any exception, such as a missing
        /// key in rawHostInfo, is reported as a failed connection.
        /// </summary>
        public void ConnectToRoomTalkServer(UDTalk.HostInfo hostInfoList, string Password)
        {
            if (hostInfoList != null)
            {
                StatusChange("接続を開始・・・ :" + hostInfoList.rawHostInfo["name"]);
                // Connect
                try
                {
                    if (hostInfoList.rawHostInfo != null && hostInfoList.rawHostInfo["addressString"] != "" && hostInfoList.rawHostInfo["portNo"] != "")
                    {
                        // Stored so that GoJoinRoom titles the window with this host's name.
                        SelectedBrowseData = hostInfoList;
                        if (hostInfoList.rawHostInfo["password"] == "" || hostInfoList.rawHostInfo["password"] == Password)
                        {

                            int ii;
                            // A port that does not parse leaves ii at 0. For example, "abc" gives
                            // 0.
                            int.TryParse(hostInfoList.rawHostInfo["portNo"], out ii);
                            GoJoinRoom(hostInfoList.rawHostInfo["addressString"], ii);
                        }
                        else
                        {
                            StatusChange("入室パスワードが一致しません。");
                        }


                    }
                    else
                    {
                        StatusChange("接続先がみつかりません。");
                    }
                }
                catch (System.Exception)
                {
                    StatusChange("接続に失敗。通信が正常に行えませんでした。");
                }

            }
            else
            {
                StatusChange("接続先を選んでください。");
            }
        }

        /// <summary>
        /// Reads the known keys with empty-string defaults, and isOwn is true when no
        /// sendingUniqueIdentifier is present. The result stays local to the method.
        /// </summary>
        private void UDTalk_UtteranceChanged(UDTalk.RoomTalkOperator op, Dictionary<string, object> Command)
        {
            string resultUniqueIdentifier = Command.ContainsKey("uniqueIdentifier") ? (string)Command["uniqueIdentifier"] : "";
            string resultUtteranceIdentifier = Command.ContainsKey("utteranceIdentifier") ? (string)Command["utteranceIdentifier"] : "";
            string sendingUniqueIdentifier = Command.ContainsKey("sendingUniqueIdentifier") ? (string)Command["sendingUniqueIdentifier"] : "";
            string resultText = Command.ContainsKey("text") ? (string)Command["text"] : "";
            string phase = Command.ContainsKey("phase") ? (string)Command["phase"] : "";
            bool isOwn = (sendingUniqueIdentifier == "");
            string resultStr = "";

            // 全項目を展開。
            foreach (KeyValuePair<string, object> v in Command) // Loop
            {
                // For example, {phase: updated, text: hi} yields "phase=updated,text=hi,".
                resultStr = resultStr + v.Key + "=" + v.Value.ToString() + ",";
            }
        }

        /// <summary>
        /// トライアル検出
        /// </summary>
        /// <param name="op"></param>
        /// <param name="trialSecond"></param>
        private void UDTalk_UtteranceTrial(UDTalk.RoomTalkOperator op, int trialSecond)
        {
            // The limit is converted from seconds to milliseconds. For example, 600 gives 600000,
            // which the timer counts down by 1000 each second.
            this.NetworkDisconnectLimit = trialSecond * 1000;
            // Starts one-second ticks. The MessageBox that follows blocks this handler's thread
            // until it is dismissed.
            NetworkDisconnectTimer.Change(1000, 1000);
            MessageBox.Show("トライアルモードです。一定時間が経つと止まります。\r\nUDトークのアドオン購入でこの制限は解除されます。", "トライアルモードを検出", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }


        /// <summary>
        /// 各種アプリからの通知システム
        /// </summary>
        /// <param name="op"></param>
        /// <param name="uniquedIdentifier"></param>
        /// <param name="utteranceIdentifier"></param>
        /// <param name="isCurrentToken"></param>
        /// <param name="result"></param>
        private void UDTalk_UtteranceLocked(UDTalk.RoomTalkOperator op, string uniquedIdentifier, string utteranceIdentifier, bool isCurrentToken, bool result)
        {
        }
        /// <summary>
        /// ロックを公開
        /// </summary>
        /// <param name="op"></param>
        /// <param name="uniquedIdentifier"></param>
        /// <param name="utteranceIdentifier"></param>
        private void UDTalk_UtteranceUnlocked(UDTalk.RoomTalkOperator op, string uniquedIdentifier, string utteranceIdentifier)
        {
        }

        /// <summary>
        /// 音声結果の削除。
        /// </summary>
        /// <param name="op"></param>
        /// <param name="utteranceContainer"></param>
        private void UDTalk_UtteranceRemoved(UDTalk.RoomTalkOperator op, UDTalk.UtteranceContainer utteranceContainer)
        {
        }

        /// <summary>
        /// 1)UDトークの所定ホストに接続
        /// </summary>
        public void GoJoinRoom(string Address, int Port)
        {

            StatusText.Text = "接続しています・・・ :" + Address;
            // A new operator is made per join; one still in a room is closed first, as ByeRoom
            // does. Handlers and the shared collections are attached before Connect, and ByeRoom
            // clears those same collections.
            roomTalkOperator?.Close();
            roomTalkOperator?.Dispose();
            // The operator is given this form, and the same uniqueIdentifier used in
            // ParseControlCommand's sends is set on it below.
            roomTalkOperator = new UDTalk.RoomTalkOperator(this);
            roomTalkOperator.UtteranceContainerList = this.utteranceContainerList;
            roomTalkOperator.UtteranceContainerDictionary = this.utteranceContainerDictionary;
            roomTalkOperator.uniqueIdentifier = uniqueIdentifier;
            roomTalkOperator.appName = "MITAVIA"; // hard coded
            roomTalkOperator.appVersion = "2.4"; // hard coded
            roomTalkOperator.OperatorClosed += UDTalk_OperatorClosed;
            roomTalkOperator.UtteranceMessage += UDTalk_UtteranceChanged;
            roomTalkOperator.UtteranceRemoved += UDTalk_UtteranceRemoved;
            roomTalkOperator.UtteranceLocked += UDTalk_UtteranceLocked;
            roomTalkOperator.UtteranceUnlocked += UDTalk_UtteranceUnlocked;
            roomTalkOperator.UtteranceTrial += UDTalk_UtteranceTrial;
            // The name and color are read at join time, so later edits take effect only on the
            // next join.
            roomTalkOperator.Username = DefUserName.Text;
            roomTalkOperator.UserColor = ColorPanel.BackColor;
            // Both callers set SelectedBrowseData before reaching here.
            string roomname = SelectedBrowseData.Name;

            // Connect runs on a pool task, but Wait below blocks the UI thread until it finishes.
            Task connectTask = Task.Factory.StartNew(() =>
            {

                if (!roomTalkOperator.Connect(Address, Port))
                {
                    // BeginInvoke is needed because the UI thread is blocked in Wait; Invoke would
                    // deadlock. The posted updates run after GoJoinRoom returns.
                    this.BeginInvoke((MethodInvoker)(() =>
                    {
                        Text = "トランスポーター" + " - (未接続)";
                        StatusText.Text = "通信が切断されました:" + Address;
                    }));
                    return;
                }
                else
                {
                    this.BeginInvoke((MethodInvoker)(() =>
                    {
                        Text = "トランスポーター" + " - " + roomname;
                        StatusText.Text = "接続完了。通信できます。:" + Address;
                    }));
                }

            });
            connectTask.Wait();
            connectTask.Dispose();
        }

        private void UDGateMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            CommTCP.Stop();
            if (roomTalkOperator != null)
            {
                roomTalkOperator.Close();
                roomTalkOperator.Dispose();

                // Zero makes the next tick drive the limit below zero, stop the timer and show the
                // disconnected status.
                NetworkDisconnectLimit = 0;
            }
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void ColorPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private void ColorPanel_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                Color col = colorDialog1.Color;
                // The new color reaches the room only on the next GoJoinRoom.
                ColorPanel.BackColor = col;
            }
        }


        // 制限時間経過したらすべて止める。
        private void NetworkDisconnectTimer_Elapsed(object sender)
        {
            // 続行ですか
            if (NetworkDisconnectLimit != -1)
            {

                // Each tick removes one second. For example, 600000 becomes 599000 on the first
                // tick and shows "00:09:59".
                this.NetworkDisconnectLimit -= 1000;
                if (NetworkDisconnectLimit <= 0)
                {
                    // At zero or below, the ticks are stopped and the room operator is closed.
                    NetworkDisconnectTimer.Change(-1, -1);
                    if (roomTalkOperator != null)
                    {
                        roomTalkOperator.Close();
                    }
                }
                if (NetworkDisconnectLimit == -1)
                {
                    StatusText.Text = "【接続】UDトーク課金済み：時間無制限モード";
                }
                else if (NetworkDisconnectLimit >= 0)
                {
                    TimeSpan ts = TimeSpan.FromMilliseconds(NetworkDisconnectLimit);
                    // Adding the span to DateTime(0) formats it as a clock. For example, 65000 ms
                    // shows "00:01:05".
                    this.StatusText.Text = "【接続】残り" + (new DateTime(0)).Add(ts).ToString("HH:mm:ss");
                }
                else
                {
                    // Reached once the limit has gone below zero, as after the form closes.
                    StatusText.Text = "【切断】時間切れ もしくは 通信切断";

                }
            }
            else
            {
                // With a limit of -1 no countdown happens, and the first tick just stops the
                // timer.
                NetworkDisconnectTimer.Change(-1, -1);
            }
        }

        private void UDtalkServerList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A deselection (index -1) keeps the previous SelectedBrowseData.
            if (UDtalkServerList.SelectedIndex >= 0)
            {
                if (UDtalkServerList.Items[UDtalkServerList.SelectedIndex] == null) return;
                SelectedBrowseData = (UDTalk.HostInfo)UDtalkServerList.Items[UDtalkServerList.SelectedIndex];
            }
        }
        private void ByeRoom_Click(object sender, EventArgs e)
        {
            if (roomTalkOperator != null)
            {
                roomTalkOperator.Close();
                roomTalkOperator.Dispose();
                // Nulling the field makes ParseControlCommand skip its sends and keeps GoJoinRoom
                // from closing the operator a second time.
                roomTalkOperator = null;
            }
            // 中身をクリア
            utteranceContainerList.Clear();
            utteranceContainerDictionary.Clear();
            utteranceBuffer.Clear();
        }

        private void StatusChange(string Stat)
        {
            try
            {
                // Any exception from setting the status text is swallowed.
                StatusText.Text = Stat;
            }
            catch { }
        }

        private void RecvList_DoubleClick(object sender, EventArgs e)
        {
            // Clears the whole log, including the initial "[Start]" entry.
            RecvList.Items.Clear();
        }
    }
}
