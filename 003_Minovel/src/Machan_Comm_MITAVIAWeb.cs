/*
 * Polls a caption server over HTTP every two seconds and passes each new or changed text line to
 * the main window as an INPUT command. Machan_Comm_Start asks the user for a server, registers
 * WebInputUser with a JOIN command, then starts CommandRequest_Task on a background thread.
 * Machan_Comm_Stop sends DISCONNECT and clears LoopRun so that thread leaves its loop. The poll
 * thread and the caller of Start and Stop share LoopRun, BaseLoopIndex and SequenceID. Line
 * batches and log entries reach MainWindow.CommandRequest through the MainCommand_Invoke
 * overloads, while popups and the JOIN and DISCONNECT commands call it directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Threading;
using System.Windows;
using System.Media;
using System.Threading.Tasks;
using TelvaNia;

namespace Minovel
{
    public class Machan_Comm_MITAVIAWeb
    {
        /// <summary>
        /// Windowコンポーネントのポインタ
        /// </summary>
        public Machan_MainWindow MainWindow;
        public Machan_Config_Wnd ConfigWindow;
        public Machan_InputWnd InputWindow;

        /// <summary>
        /// ループタスクを扱うスレッド
        /// </summary>
        private Thread CommandRequest_TaskHandle;

        /// <summary>
        /// Goes into the fourth group of every MSGID. It is raised when the server's line numbering
        /// starts over, so a reused line number gets a new ID and is not matched to old text.
        /// </summary>
        private int BaseLoopIndex=0;

        /// <summary>
        /// Detects a numbering restart: 0 before the first high-numbered line, 1 once a restart may
        /// come, 2 just after BaseLoopIndex was raised.
        /// </summary>
        private int SequenceID = 0;

        Queue<JsonConverter> TransferMsg = new Queue<JsonConverter>();

        private string BaseWebPoint = "";

        /// <summary>
        /// A new GUID per instance, used as AuthorID and SenderID on every message, so it stays the
        /// same across Start and Stop cycles of one instance.
        /// </summary>
        private string WebInputUser = Guid.NewGuid().ToString();

        /// <summary>
        /// The poll loop checks this only at the top of each pass, so clearing it ends polling
        /// after the current request and its sleeps.
        /// </summary>
        private bool LoopRun = true;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Machan_Comm_MITAVIAWeb(
            Machan_MainWindow tMainWindow
            , Machan_Config_Wnd tConfig
            , Machan_InputWnd tInput
            )
        {
            MainWindow = tMainWindow;
            ConfigWindow = tConfig;
            InputWindow = tInput;
            return;
        }

        /// <summary>
        /// コミュニケーション開始
        /// </summary>
        public void Machan_Comm_Start()
        {
            // Resets the counters so MSGIDs of a new session start again from loop index 0 and
            // state 0.
            TransferMsg.Clear();
            LoopRun = false;
            BaseLoopIndex = 0;
            SequenceID = 0;

            Machan_MITAVIAWeb_Selector ServerSelector = new Machan_MITAVIAWeb_Selector();
            ServerSelector.ShowDialog();

            BaseWebPoint = ServerSelector.ServerSelected;

            // Cancel or an empty choice returns the main window to standalone mode, and no join is
            // sent; the switch waits until the running selection has finished.
            if (ServerSelector.DialogResult == System.Windows.Forms.DialogResult.Cancel || BaseWebPoint == "")
            {
                MainWindow.BeginInvoke(new Action(() => MainWindow.mnu_CommLineSelect_Click(MainWindow.mnu_Standalone, EventArgs.Empty)));

                return;
            }

            JsonConverter ChainNGMsg = new JsonConverter();
            ChainNGMsg.Item["Method"] = "REGIST";
            ChainNGMsg.Item["Target"] = "USER";
            ChainNGMsg.Item["Mode"] = "JOIN";
            ChainNGMsg.Item["AuthorID"] = WebInputUser;
            ChainNGMsg.Item["SenderID"] = WebInputUser;
            ChainNGMsg.Item["AuthorName"] = "web";
            ChainNGMsg.Item["VoiceSource"] = "0";
            ChainNGMsg.Item["VoiceStatus"] = "OFF";
            ChainNGMsg.Item["ChainNG"] = "YES";

            // The JOIN is registered before the poll thread starts, so INPUT commands from that
            // thread carry an author the main window already knows.
            MainWindow.CommandRequest(ChainNGMsg, 2);

            LoopRun = true;
            // A background thread does not keep the process alive if the window closes while a
            // request is pending.
            CommandRequest_TaskHandle = new Thread(CommandRequest_Task);
            CommandRequest_TaskHandle.IsBackground = true;
            CommandRequest_TaskHandle.Start();
            return;
        }

        /// <summary>
        /// コミュニケーション終了
        /// </summary>
        public void Machan_Comm_Stop()
        {
            TransferMsg.Clear();
            // The poll thread may still finish its current request, so one more batch can reach
            // the main window after the DISCONNECT below.
            LoopRun = false;

            JsonConverter ChainNGMsg1 = new JsonConverter();
            ChainNGMsg1.Item["Method"] = "REGIST";
            ChainNGMsg1.Item["Target"] = "USER";
            ChainNGMsg1.Item["Mode"] = "DISCONNECT";
            ChainNGMsg1.Item["AuthorID"] = WebInputUser;
            ChainNGMsg1.Item["SenderID"] = WebInputUser;
            ChainNGMsg1.Item["ChainNG"] = "YES";

            MainWindow.CommandRequest(ChainNGMsg1, 2);
            return;
        }

        /// <summary>
        /// 現在、保持している送信キューを全てクリアして終了
        /// </summary>
        public void Machan_Comm_Clear()
        {
            TransferMsg.Clear();
        }

        /// <summary>
        /// ①JsonConverterを受け取る
        /// </summary>
        /// <param name="Command"></param>
        public void Machan_Comm_Recv(JsonConverter Command)
        {
        }

        /// <summary>
        /// 受信コマンドを処理する
        /// </summary>
        /// <param name="SendMsg"></param>
        private void Recv(JsonConverter SendMsg)
        {
        }

        /// <summary>
        ///　通信のループタスク
        /// </summary>
        public void CommandRequest_Task()
        {
            // Counts failures in a row and is reset only by an OK response; passing 10 means the
            // 11th failure ends polling.
            int ErrorCount = 0;

            while (LoopRun)
            {
                try
                {
                    // Each pass builds a fresh GET request and reads the whole text again;
                    // unchanged lines are filtered out below.
                    HttpWebRequest RequestWeb = WebRequest.Create("http://" + BaseWebPoint + "/captext?serial=true") as HttpWebRequest;

                    RequestWeb.Method = "GET";
                    RequestWeb.ContentType = "text/plain";

                    using (HttpWebResponse RequestWeb_Response = RequestWeb.GetResponse() as HttpWebResponse)
                    {
                    if (RequestWeb_Response.StatusCode == HttpStatusCode.OK)
                    {
                        ErrorCount = 0;
                        string Data = "";
                        try
                        {
                            // If reading fails, Data stays empty, no lines are parsed and an empty
                            // batch is passed on.
                            StreamReader responseStream = new StreamReader(RequestWeb_Response.GetResponseStream(), System.Text.Encoding.UTF8);
                            Data = responseStream.ReadToEnd();
                            responseStream.Close();
                            responseStream.Dispose();
                        }
                        catch
                        {
                        }
                        string[] Lines= Data.Split('\n');
                        // Sorting by MSGID sends lines in ID order, comparing the loop index and
                        // line number as numbers: "9" comes before "10". A repeated line number in
                        // one response makes Add throw, which lands in the outer catch and counts
                        // as an error.
                        SortedDictionary<string, JsonConverter> LinesSorted = new SortedDictionary<string, JsonConverter>(new MsgIdComparer());
                        for(int cntr=0;cntr< Lines.Length; cntr++)
                        {
                            // Each line has the form "number:text". Lines without a colon are
                            // skipped, and RecvData keeps everything after the first colon,
                            // including any further colons.
                            string[] SplitFields = Lines[cntr].Split(':');
                            if (SplitFields.Length > 1)
                            {
                                string RecvData = Lines[cntr].Substring(SplitFields[0].Length+1, Lines[cntr].Length- SplitFields[0].Length-1);

                                TelvaNia.Minovel_Components.ViewDataClass ViewClass = new TelvaNia.Minovel_Components.ViewDataClass();
                                // With BaseLoopIndex 0 and the line "12:hello" this gives
                                // "00000000-0000-0000-0000-0000000012"; the line number is
                                // appended as sent, without padding.
                                string MSGID = "00000000-0000-0000-000" + BaseLoopIndex + "-00000000" + SplitFields[0];
                                ViewClass = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, MSGID);
                                // A line is sent only if the main window has no data for this ID
                                // or its text differs, so lines repeated in every poll are not
                                // sent again.
                                if (ViewClass == null || ViewClass.MsgData != RecvData)
                                {
                                    int Digit = 0;
                                    // A line number that does not parse leaves Digit at 0, which
                                    // counts as a restart below.
                                    Int32.TryParse(SplitFields[0], out Digit);
                                    // The three checks run in order on the same Digit, so a state
                                    // set by one is seen by the next. For example, in state 2 a
                                    // line numbered 1 moves to state 1 and then straight on to
                                    // another increment.
                                    if (Digit > 0 && Digit < 2400 && SequenceID == 2)
                                    {
                                        SequenceID = 1;
                                    }
                                    if (Digit > 2400 && Digit < 2405 && SequenceID == 0)
                                    {
                                        SequenceID = 1;
                                    }
                                    if (SequenceID == 1 && Digit <= 1)
                                    {
                                        // The new index only affects MSGIDs built for later lines;
                                        // the current line keeps the ID already computed.
                                        BaseLoopIndex++;
                                        SequenceID = 2;
                                    }

                                    JsonConverter ChainNGMsg1 = new JsonConverter();


                                    ChainNGMsg1.Item["Method"] = "INPUT";
                                    ChainNGMsg1.Item["AuthorID"] = WebInputUser;
                                    ChainNGMsg1.Item["SenderID"] = WebInputUser;
                                    ChainNGMsg1.Item["Action"] = "FIN";
                                    ChainNGMsg1.Item["Mode"] = "DATA";
                                    ChainNGMsg1.Item["MsgID"] = MSGID;
                                    ChainNGMsg1.Item["MsgTxt"] = RecvData;
                                    ChainNGMsg1.Item["CR"] = "RETURN";
                                    // X1 is the text length, so "hello" gives 5.
                                    ChainNGMsg1.Item["X1"] =  RecvData.Length;
                                    ChainNGMsg1.Item["X2"] = 0;
                                    ChainNGMsg1.Item["DataRoute"] = "OUTER";
                                    // Seconds since 1970-01-01 as a double, from the difference in
                                    // ticks divided by ticks per second.
                                    ChainNGMsg1.Item["TimeStamp"] = (System.DateTime.UtcNow.Ticks - new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks) / (double)System.TimeSpan.TicksPerSecond;

                                    LinesSorted.Add(MSGID, ChainNGMsg1);
                                }
                            }
                        }

                        lock (LinesSorted)
                        {
                            // Invoke waits until the UI thread has handled the whole batch, so the
                            // next poll starts only after that.
                            MainCommand_Invoke(LinesSorted);
                        }
                    }
                    else if (RequestWeb_Response.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        ErrorCount++;
                        // With a 2000 ms sleep here plus the one after the response, each failed
                        // pass waits about four seconds.
                        if (ErrorCount > 10)
                        {
                            JsonConverter ChainNGMsg1 = new JsonConverter();
                            ChainNGMsg1.Item["Method"] = "POPUP";
                            ChainNGMsg1.Item["MsgTxt"] = "サーバー側でデータ生成エラーが発生したため、受信を中止しました。";
                            ChainNGMsg1.Item["ChainNG"] = "YES";
                            ChainNGMsg1.Item["DataRoute"] = "INNER";

                            MainWindow.CommandRequest(ChainNGMsg1, 1);

                            LoopRun = false;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(2000);
                        }
                    }
                    else if (RequestWeb_Response.StatusCode == HttpStatusCode.NotFound)
                    {
                        // Unlike the other failures, this status stops polling at once without
                        // counting.
                        JsonConverter ChainNGMsg1 = new JsonConverter();
                        ChainNGMsg1.Item["Method"] = "POPUP";
                        ChainNGMsg1.Item["MsgTxt"] = "データ受信に失敗しました。相手がITBCサーバーではない可能性、あるいはアドレスに誤りがあります。";
                        ChainNGMsg1.Item["ChainNG"] = "YES";
                        ChainNGMsg1.Item["DataRoute"] = "INNER";

                        MainWindow.CommandRequest(ChainNGMsg1, 1);

                        LoopRun = false;
                    }
                    else
                    {
                        JsonConverter LogMsg = new JsonConverter();
                        LogMsg.Item["Method"] = "LOG";
                        LogMsg.Item["AuthorID"] = WebInputUser;
                        LogMsg.Item["SenderID"] = WebInputUser;
                        LogMsg.Item["MsgTxt"] = "MachanWeb(1)>" + RequestWeb_Response.StatusCode.ToString();
                        LogMsg.Item["DataRoute"] = "INNER";
                        LogMsg.Item["TimeStamp"] = (System.DateTime.UtcNow.Ticks - new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks) / (double)System.TimeSpan.TicksPerSecond;

                        // Handed off without waiting, so this log entry may reach the main window
                        // after later commands.
                        MainCommand_Invoke(LogMsg);

                        ErrorCount++;
                        if (ErrorCount > 10)
                        {
                            JsonConverter ChainNGMsg1 = new JsonConverter();
                            ChainNGMsg1.Item["Method"] = "POPUP";
                            ChainNGMsg1.Item["MsgTxt"] = "データ受信に失敗しました。サーバーダウン、あるいはアドレスに誤りがあります。";
                            ChainNGMsg1.Item["ChainNG"] = "YES";
                            ChainNGMsg1.Item["DataRoute"] = "INNER";
                            ChainNGMsg1.Item["TimeStamp"] = (System.DateTime.UtcNow.Ticks - new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks) / (double)System.TimeSpan.TicksPerSecond;

                            MainWindow.CommandRequest(ChainNGMsg1, 1);

                            LoopRun = false;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(2000);
                        }
                    }
                    }

                    // The pause between successful polls; failure branches add their own sleep
                    // before this one.
                    Thread.Sleep(2000);
                }
                catch (Exception ErrorM)
                {
                    // Closes the error response, if there is one, before the next request.
                    WebException WebError = ErrorM as WebException;
                    if (WebError != null && WebError.Response != null)
                    {
                        WebError.Response.Close();
                    }
                    JsonConverter LogMsg = new JsonConverter();
                    LogMsg.Item["Method"] = "LOG";
                    LogMsg.Item["AuthorID"] = WebInputUser;
                    LogMsg.Item["SenderID"] = WebInputUser;
                    LogMsg.Item["MsgTxt"] = "MachanWeb(2)>" + ErrorM.Message;
                    LogMsg.Item["DataRoute"] = "INNER";
                    LogMsg.Item["TimeStamp"] = (System.DateTime.UtcNow.Ticks - new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks) / (double)System.TimeSpan.TicksPerSecond;

                    MainCommand_Invoke(LogMsg);

                    // Shares ErrorCount with the status branches, so exceptions and bad statuses
                    // add up toward the same limit of 10.
                    ErrorCount++;
                    if (ErrorCount > 10)
                    {
                        JsonConverter ChainNGMsg1 = new JsonConverter();
                        ChainNGMsg1.Item["Method"] = "POPUP";
                        ChainNGMsg1.Item["MsgTxt"] = "データ受信に失敗しました。サーバーダウン、あるいはアドレスに誤りがあります。";
                        ChainNGMsg1.Item["ChainNG"] = "YES";

                        MainWindow.CommandRequest(ChainNGMsg1, 1);

                        LoopRun = false;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(2000);
                    }
                }
            }
            return;
        }

        /// <summary>
        /// An async void method returns to its caller at the first await, so the poll thread does
        /// not wait for the UI thread here. Called on the UI thread, it runs the command directly.
        /// </summary>
        private async void MainCommand_Invoke(JsonConverter Command)
        {
             if (MainWindow.InvokeRequired)
             {
                 await Task.Run(() =>
                 {
                     MainWindow.Invoke(new MethodInvoker(delegate
                     {
                         MainWindow.CommandRequest(Command, 1);
                     }));
                 }).ConfigureAwait(false);
             }
             else
             {
                 MainWindow.CommandRequest(Command, 1);
             }
        }

        private void MainCommand_Invoke(SortedDictionary<string, JsonConverter> SendList)
        {
            lock
           (SendList)
            {
                // Lines are handed over in the dictionary's sorted order, with DoEvents between
                // commands so the window can process pending messages while a large batch is
                // added.
                MainWindow.Invoke(new MethodInvoker(delegate
                {
                    foreach (KeyValuePair<string, JsonConverter> pair in SendList)
                    {
                        MainWindow.CommandRequest(pair.Value, 1);
                        Application.DoEvents();
                    }
                }));

            }
        }

        /// <summary>
        /// Orders MSGIDs group by group as numbers: each group loses its leading zeros, a shorter
        /// group sorts first, and groups of equal length compare by character code. For example,
        /// "0000000009" trims to "9" and "0000000010" to "10", so 9 sorts first because it is
        /// shorter.
        /// </summary>
        private class MsgIdComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                // The limit of 5 keeps any extra hyphens inside the fifth group instead of
                // splitting further.
                string[] XParts = x.Split(new char[] { '-' }, 5);
                string[] YParts = y.Split(new char[] { '-' }, 5);
                for (int cntr = 0; cntr < Math.Min(XParts.Length, YParts.Length); cntr++)
                {
                    string XPart = XParts[cntr].TrimStart('0');
                    string YPart = YParts[cntr].TrimStart('0');
                    int Result = XPart.Length != YPart.Length ? XPart.Length.CompareTo(YPart.Length) : string.CompareOrdinal(XPart, YPart);
                    if (Result != 0) return Result;
                }
                // If all groups match after trimming, such as "01" and "001", the full strings are
                // compared so that different keys never count as equal in the SortedDictionary.
                return string.CompareOrdinal(x, y);
            }
        }
    }

   
}
