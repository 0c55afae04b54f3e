/*
 * Sends microphone audio straight to a chosen output device, records audio to one WAV file per
 * message ID in a temp folder, and replays stored recordings. The replays are driven by JSON
 * messages from a WebSocket peer on the local machine. Each message is parsed on the socket thread
 * and then handled on the UI thread through Invoke. Captured chunks are queued by the capture
 * callback and drained by a worker thread, which also does its file writes on the UI thread
 * through Invoke. Monitoring must be running for recording and replay to work: the writer format
 * comes from the capture device, and replay needs the playback buffer. Stopping monitoring
 * restarts the application.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using WebSocket4Net;
using System.Diagnostics;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using NAudio.Wave;
using NAudio.CoreAudioApi;

namespace DalnoRo
{
    public partial class ControlMain : Form
    {
        /// <summary>
        /// Set from the REGIST/CONNECT/API reply and compared with each message's SenderID, so
        /// replay only reacts to this user's own messages.
        /// </summary>
        public string MyUserID = "";
        public WebSocket wSocket = null;

        /// <summary>
        /// ID of the last replay that was started; repeated START or SET messages for the same ID
        /// do not restart it. It is never cleared, so an ID cannot replay twice in a row.
        /// </summary>
        private string NowPlayID = "";

        private WaveInEvent waveIn = null;
        private WasapiOut waveOut = null;
        /// <summary>
        /// While true, live microphone audio is kept out of the playback buffer so only the
        /// replayed recordings are heard.
        /// </summary>
        private bool isReplay = false;
        /// <summary>
        /// Set once a connection has been attempted; starting monitoring connects first if it is
        /// still false.
        /// </summary>
        private bool isStarted = false;
        private bool isClosing = false;
        /// <summary>
        /// The form itself, used as the Invoke target from the writer thread.
        /// </summary>
        private System.Windows.Forms.Control threadid = null;

        /// <summary>
        /// Signalled for every captured chunk and once more on stop, so the writer thread wakes
        /// either to drain the queue or to exit.
        /// </summary>
        private ManualResetEvent sendDataEvent = new ManualResetEvent(false);
        private bool abortSendDataThread = false;

        /// <summary>
        /// A single playback buffer shared by live monitoring and replay; it is null whenever
        /// monitoring is off, and the replay branches check for that.
        /// </summary>
        private BufferedWaveProvider wavProvider = null;
        /// <summary>
        /// Endpoint IDs kept in the same order as the PlayList entries, so the selected index maps
        /// to a device ID.
        /// </summary>
        System.Collections.Generic.SynchronizedCollection<string> WaveClassList = new System.Collections.Generic.SynchronizedCollection<string>();
        string WaveTemplate_Path = "";
        private Thread sendDataTask = null;


        /// <summary>
        /// Message IDs in arrival order. A replay plays a window of neighbouring positions in this
        /// list, so the order matters.
        /// </summary>
        SynchronizedCollection<string> StoredID = new SynchronizedCollection<string>();
        /// <summary>
        /// IDs whose writer should be closed on the writer thread's next pass.
        /// </summary>
        private List<string> EndStore = new List<string>();
        /// <summary>
        /// Open writers keyed by message ID. Every captured chunk is written to all of them, so
        /// overlapping recordings each get the same audio.
        /// </summary>
        private Dictionary<string, WaveFileWriter> FileList = new Dictionary<string, WaveFileWriter>();
        /// <summary>
        /// Queue of captured chunks, filled by the capture callback and drained in FIFO order by
        /// WaveWrite_Task.
        /// </summary>
        private SynchronizedCollection<Array> VoiceByteList = new SynchronizedCollection<Array>();

        public ControlMain()
        {
            InitializeComponent();
            threadid = this;
            PlayList.Items.Clear();
            foreach (var endpoint in new MMDeviceEnumerator()
                .EnumerateAudioEndPoints(DataFlow.Render, DeviceState.Active))
            {
                PlayList.Items.Add(endpoint.FriendlyName);
                WaveClassList.Add(endpoint.ID);
                // Setting the index on each pass selects the first device. With no devices it
                // stays -1, and starting monitoring then fails at the device lookup and shows the
                // device error.
                PlayList.SelectedIndex = 0;
            }
            RecList.Items.Clear();
            // The position in RecList equals the WaveIn device number, which is used directly when
            // monitoring starts.
            for (int i = 0; i < NAudio.Wave.WaveIn.DeviceCount; i++)
            {
                NAudio.Wave.WaveInCapabilities caps = NAudio.Wave.WaveIn.GetCapabilities(i);
                RecList.Items.Add(caps.ProductName);
                RecList.SelectedIndex = 0;
            }
            // Index 1 means the value 1: a replay also plays one stored recording before and up to
            // two after the requested one.
            OFfsetIDCount.SelectedIndex = 1;

            // GetTempPath ends with a separator, so this yields a folder directly under the user's
            // temp directory.
            WaveTemplate_Path = System.IO.Path.GetTempPath() + "MachanWave";
            if (!System.IO.Directory.Exists(WaveTemplate_Path))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(WaveTemplate_Path);
                }
                catch(Exception ex)
                {
                    MessageBox.Show(this, "音声保存フォルダがつくれないので、強制終了します。\r\n" + WaveTemplate_Path, "エラー終了", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                }
                // Shown only when the folder had to be created; an existing folder leaves the
                // default status text.
                StatusText.Text = "フォルダ準備完了";
            }
        }


        private void ConnectBtn_Click(object sender, EventArgs e)
        {
            // The old socket's handlers are detached before closing it, so its late messages are
            // not processed a second time.
            if (wSocket != null)
            {
                wSocket.MessageReceived -= wSocket_MessageReceived;
                wSocket.DataReceived -= wSocket_DataReceived;
                wSocket.Close();
            }
            wSocket = new WebSocket("ws://127.0.0.1:50000/");
            wSocket.NoDelay = true;
            wSocket.ReceiveBufferSize = 81920;
            wSocket.AutoSendPingInterval = 10;
            wSocket.MessageReceived += new EventHandler<MessageReceivedEventArgs>(this.wSocket_MessageReceived);
            wSocket.DataReceived += new EventHandler<WebSocket4Net.DataReceivedEventArgs>(this.wSocket_DataReceived);
            // The s == wSocket check keeps events from a replaced socket from overwriting the
            // button text. Invoke is used because these events arrive off the UI thread.
            wSocket.Opened += new EventHandler((s, es) =>
            {
                ConnectBtn.Invoke(new Action(() =>
                {
                    if (s == wSocket) ConnectBtn.Text = "まあちゃんと接続されています";
                }));
            });
            wSocket.Closed += new EventHandler((s, es) =>
            {
                ConnectBtn.Invoke(new Action(() =>
                {
                    if (s == wSocket) ConnectBtn.Text = "まあちゃんと接続";
                }));
            });
            wSocket.Open();
            // Set as soon as Open is called, not when the connection succeeds.
            isStarted = true;
        }

        private void wSocket_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            TelvaNia.JsonConverter msg = new TelvaNia.JsonConverter();
            msg.Text = e.Message;
            msg.DivideTransact_Message();
            this.Invoke(new MethodInvoker(delegate () {
                // Messages without an MsgID get a fresh GUID and so never match a stored
                // recording.
                string MsgID = Guid.NewGuid().ToString();
                if (msg.ContainsKey("MsgID"))
                {
                    MsgID = (string)msg["MsgID"];
                    // IDs become file names, and a colon is not allowed in a Windows file name.
                    if (MsgID.IndexOf(":") > 0) MsgID = MsgID.Replace(":", "_");
                }

                if ((string)msg["Method"] == "INPUT" && (string)msg["Mode"] == "FIX" && (string)msg["Action"] == "START")
                {
                    // Replay needs all of these: a stored recording for this ID, a message sent by
                    // this user, and an active playback buffer.
                    if (StoredID.Contains(MsgID) && (string)msg["SenderID"] == MyUserID && wavProvider != null)
                    {
                        if (NowPlayID != MsgID)
                        {
                            isReplay = true;
                            NowPlayID = MsgID;
                            wavProvider.ClearBuffer();//念のため再生バッファーをクリア。
                            // With overflow discarding on, audio past the buffer's capacity is
                            // dropped instead of raising an exception.
                            wavProvider.DiscardOnBufferOverflow = true;
                            int CurrentID = StoredID.IndexOf(MsgID);
                            int StartID = CurrentID - OFfsetIDCount.SelectedIndex;
                            if (StartID < 0) StartID = 0;
                            // Example with offset 1, five stored IDs and MsgID at index 3: StartID
                            // is 2 and i runs 2 to 5, but it breaks at 5, so indices 2, 3 and 4
                            // are queued back to back.
                            for (int i = StartID; i <= CurrentID + OFfsetIDCount.SelectedIndex + 1; i++)
                            {
                                if (i >= StoredID.Count) break;
                                string PlayID = StoredID[i];
                                try
                                {
                                    StatusText.Text = "再生開始→" + MsgID;
                                    // WaveFileReader.Length is the data chunk size in bytes, so
                                    // the whole recording is read in one call and appended to the
                                    // playback buffer.
                                    NAudio.Wave.WaveFileReader WaveIn = new WaveFileReader(GetWavePath(PlayID));
                                    byte[] resampledBuffer = new byte[WaveIn.Length];
                                    int resampledBytesRead = WaveIn.Read(resampledBuffer, 0, (int)WaveIn.Length);
                                    wavProvider.AddSamples(resampledBuffer, 0, resampledBytesRead);
                                    WaveIn.Close();
                                }
                                catch (Exception ex)
                                {
                                    StatusText.Text = "エラーb：" + ex.Message;
                                }
                            }
                        }
                    }
                }

                if ((string)msg["Method"] == "INPUT" && (string)msg["Mode"] == "DATA" && (string)msg["Action"] == "SET")
                {
                    // The first SET for an unseen ID opens a writer. If monitoring is off, waveIn
                    // is null, so creating the writer throws, the error shows as "c", and the ID
                    // is not stored.
                    if (!StoredID.Contains(MsgID) && !cbNoRec.Checked)
                    {
                        StatusText.Text = "録音開始→" + MsgID;
                        try
                        {
                            WaveFileWriter output = new WaveFileWriter(GetWavePath(MsgID), WaveFormat.CreateALawFormat(waveIn.WaveFormat.SampleRate, waveIn.WaveFormat.Channels));
                            lock (FileList)
                            {
                                FileList[MsgID] = output;
                            }
                            StoredID.Add(MsgID);
                        }
                        catch (Exception ex)
                        {
                            StatusText.Text = "エラーc：" + ex.Message;
                        }
                    }
                    else
                    {
                        // A later SET for an ID whose file is already closed (it has no open
                        // writer) replays the same window as the START branch.
                        if (FileList.ContainsKey(MsgID) == false && (string)msg["SenderID"] == MyUserID && StoredID.Contains(MsgID) && wavProvider != null)
                        {
                            if (NowPlayID != MsgID)
                            {
                                isReplay = true;
                                NowPlayID = MsgID;
                                wavProvider.ClearBuffer();//念のため再生バッファーをクリア。
                                wavProvider.DiscardOnBufferOverflow = true;
                                int CurrentID = StoredID.IndexOf(MsgID);
                                int StartID = CurrentID - OFfsetIDCount.SelectedIndex;
                                if (StartID < 0) StartID = 0;
                                for (int i = StartID; i <= CurrentID + OFfsetIDCount.SelectedIndex + 1; i++)
                                {
                                    if (i >= StoredID.Count) break;
                                    string PlayID = StoredID[i];
                                    try
                                    {
                                        StatusText.Text = "再生開始→" + MsgID;
                                        NAudio.Wave.WaveFileReader WaveIn = new WaveFileReader(GetWavePath(PlayID));
                                        byte[] resampledBuffer = new byte[WaveIn.Length];
                                        int resampledBytesRead = WaveIn.Read(resampledBuffer, 0, (int)WaveIn.Length);
                                        wavProvider.AddSamples(resampledBuffer, 0, resampledBytesRead);
                                        WaveIn.Close();
                                    }
                                    catch (Exception ex)
                                    {
                                        StatusText.Text = "エラーa：" + ex.Message;
                                    }
                                }
                            }
                        }
                    }
                }

                if ((string)msg["Method"] == "INPUT" && (string)msg["Mode"] == "DATA")
                {
                    if ((string)msg["Action"] == "FIN" || (string)msg["Action"] == "CANCEL")
                    {
                        // FIN or CANCEL stores the ID even when nothing was recorded. This keeps
                        // its place in the replay order, but replaying it later fails at the
                        // missing file and reports the error.
                        if (!StoredID.Contains(MsgID)) StoredID.Add(MsgID);
                        // Only marks the writer; WaveWrite_Task closes it on its next pass, which
                        // happens after the next captured chunk arrives.
                        if (FileList.ContainsKey(MsgID)) EndStore.Add(MsgID);
                        if ((string)msg["SenderID"] == MyUserID)
                        {
                            StatusText.Text = "再生終了指示受信";
                            // Ending a replay empties the playback buffer and lets live microphone
                            // audio through again.
                            if (isReplay)
                            {
                                isReplay = false;
                                wavProvider.ClearBuffer();//念のため再生バッファーをクリア。
                                wavProvider.DiscardOnBufferOverflow = true;
                            }
                        }
                    }
                }

                if ((string)msg["Method"] == "REGIST" && (string)msg["Mode"] == "CONNECT" && (string)msg["Target"] == "API")
                {
                    MyUserID = (string)msg["SenderID"];
                    StatusText.Text = "まあちゃんと通信確認完了：ID=" + MyUserID;
                    return;
                }
            }));
        }

        private void wSocket_DataReceived(object sender, WebSocket4Net.DataReceivedEventArgs e)
        {
        }

        private string GetWavePath(string id)
        {
            // The trailing separator on the base folder stops a sibling folder that starts with
            // the same name from passing the prefix check.
            string baseDir = Path.GetFullPath(WaveTemplate_Path + "\\");
            string fullPath = Path.GetFullPath(WaveTemplate_Path + "\\" + id + ".wav");
            // An ID containing such as "..\x" resolves outside the folder and is rejected. The
            // callers catch the IOException and show it in the status bar.
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("音声保存フォルダ外のパスです：" + id);
            }
            return fullPath;
        }

        private void btnMon_Click(object sender, EventArgs e)
        {
            if (!isStarted) ConnectBtn_Click(sender, e);
            // The button's back colour doubles as the monitoring state: the default control colour
            // means stopped.
            if (btnMon.BackColor == SystemColors.Control)
            {
                btnMon.BackColor = Color.Orange;
                btnMon.Text = "モニター中";

                waveIn = new WaveInEvent();
                waveIn.DataAvailable += (_sender, _e) =>
                  {
                      try
                      {
                          // While replaying, or when recording is left to the peer, microphone
                          // audio is not passed through, but it is still queued for the open
                          // writers.
                          if (!isReplay && !cbNoRec.Checked) wavProvider.AddSamples(_e.Buffer, 0, _e.BytesRecorded);
                          // Each chunk is copied into its own array, so the queued data does not
                          // share the event's buffer.
                          byte[] temp = new byte[_e.BytesRecorded];
                          Buffer.BlockCopy(_e.Buffer, 0, temp, 0, _e.BytesRecorded);
                          VoiceByteList.Add(temp);
                          sendDataEvent.Set();
                      }
                      catch (Exception ex)
                      {
                      }
                  };
                waveIn.DeviceNumber = RecList.SelectedIndex;
                // 22050 Hz mono 16-bit. The playback buffer uses the same format, so captured
                // bytes can be added directly. At this format 1024000 bytes holds about 23 seconds
                // of audio.
                waveIn.WaveFormat = new WaveFormat(22050, 1);

                try
                {
                    var enumerator = new MMDeviceEnumerator();
                    var device = enumerator.GetDevice(WaveClassList[PlayList.SelectedIndex]);
                    // Shared-mode WASAPI output with 100 ms latency, polled rather than
                    // event-driven.
                    waveOut = new NAudio.Wave.WasapiOut(device, AudioClientShareMode.Shared, false, 100);
                    wavProvider = new BufferedWaveProvider(waveIn.WaveFormat);
                    waveOut.Init(new VolumeWaveProvider16(wavProvider));
                    waveOut.Play();
                    wavProvider.BufferLength = 1024000;//余裕を取っておき、バッファーオーバーフローを防ぐ
                    waveIn.StartRecording();

                    PlayList.Enabled = false;
                    RecList.Enabled = false;
                    abortSendDataThread = false;
                    sendDataTask = new System.Threading.Thread(WaveWrite_Task);
                    sendDataTask.Start();
                    // Returning skips the stop sequence below. On a device failure, execution
                    // falls through to it instead, which resets the state and restarts the
                    // application.
                    return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "デバイス初期化失敗。\r\nサウンドデバイスの接続状態を確認してください。\r\n", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            btnMon.BackColor = SystemColors.Control;
            btnMon.Text = "モニター開始";
            // The flag is set before signalling, so the writer thread sees it as soon as WaitOne
            // returns and exits without another pass.
            abortSendDataThread = true;
            sendDataEvent.Set();
            try
            {
                if (waveIn != null) waveIn.StopRecording();
                waveIn.DataAvailable += (_sender, _e) =>
                {
                };
                if (waveIn != null) waveIn.Dispose();

            }
            catch (Exception ex)
            {
            }
            try
            {
                if (waveOut != null) waveOut.Stop();
                if (waveOut != null) waveOut.Dispose();
            }
            catch (Exception ex)
            {
            }
            waveIn = null;
            waveOut = null;
            wavProvider = null;
            PlayList.Enabled = true;
            RecList.Enabled = true;
            // Stopping restarts the whole application unless the window is closing, so the devices
            // and all in-memory state start fresh.
            if (!isClosing) Application.Restart();
        }

        private void ControlMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (btnMon.BackColor != SystemColors.Control)
            {
                // Marks the shutdown so the stop sequence does not restart the application while
                // the window is closing.
                isClosing = true;
                btnMon_Click(sender, e);
            }
        }

        //UIスレッドから書き込みを行う
        public void WaveWrite_Task()
        {
            while (!abortSendDataThread)
            {
                // Reset is called before the queue is drained. A chunk signalled during the drain
                // leaves the event set, so another pass follows.
                sendDataEvent.WaitOne();
                if (abortSendDataThread) break;
                sendDataEvent.Reset();
                try
                {
                    // Invoke blocks this thread until the UI thread has finished both loops.
                    threadid.Invoke(new Action(() =>
                    {
                        while (VoiceByteList.Count > 0)
                        {
                            Array WriteData = VoiceByteList[0];
                            VoiceByteList.Remove(WriteData);
                            lock (FileList)
                            {
                                foreach (string FID in (new List<string>(FileList.Keys)))
                                {
                                    FileList[FID].Write((byte[])WriteData, 0, WriteData.Length);
                                }
                            }
                        }
                        // Closing a writer completes its WAV file. The key list is copied first
                        // because entries are removed during the loop.
                        lock (FileList)
                        {
                            foreach (string FID in (new List<string>(FileList.Keys)))
                            {
                                WaveFileWriter tr = FileList[FID];
                                if (EndStore.Contains(FID))
                                {
                                    tr.Close();
                                    FileList.Remove(FID);
                                    EndStore.Remove(FID);
                                }
                            }
                        }
                    }));
                }
                catch (Exception ex)
                {
                }
            }
        }
    }
}
