/*
 * Turns incoming chat commands about message locks, fixes and data edits into outgoing command
 * requests sent through the main window. Machan_Comm_Recv filters commands by Method and Mode. It
 * records or drops the original text of a message in FixedTextList, keyed by MsgID, and builds
 * INPUT/LOCK notices. Those notices are not sent at once: each one goes into LockQueue and
 * restarts a short timer, so a burst of notices is sent together by Lock_Tick once the burst
 * pauses. DATA commands are also marked as outer, non-chaining data and passed straight on, while
 * Machan_Comm_Stop sends a user DISCONNECT registration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using static TelvaNia.Minovel_Components;
using System.Windows;
using System.Net;
using System.ServiceModel;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;

namespace Minovel
{
    class Machan_Comm_NoComm
    {
        /// <summary>
        /// Source of the local user ID, the message search over MachanData and the CommandRequest
        /// output path used by every send in this class.
        /// </summary>
        public Machan_MainWindow MainWindow;

        /// <summary>
        /// Delay timer for lock notices; every enqueue stops and restarts it, so the flush happens
        /// only after the last notice in a burst.
        /// </summary>
        private UiTimer _lockTimer = new UiTimer();
        /// <summary>
        /// Outgoing lock notices waiting for Lock_Tick. Every enqueue and the drain take this
        /// queue's own monitor.
        /// </summary>
        private Queue<TelvaNia.JsonConverter> LockQueue = new Queue<TelvaNia.JsonConverter>();

        //識別コードと元の点字配列
        private Dictionary<string, string> FixedTextList = new Dictionary<string, string>();

        //----------------------------------------
        // メインウインドウ
        //----------------------------------------
        public Machan_Comm_NoComm(Machan_MainWindow tMainWindow)
        {
            // The lock notice timer keeps one Tick handler; each notice only restarts it.
            _lockTimer.Tick += Lock_Tick;
            this.MainWindow = tMainWindow;
        }

        private void mnu_Machan2014_Comm_Start_Click(object sender, EventArgs e)
        {
            //会話運用開始
            this.Machan_Comm_Stop();
            // Machan_Comm_Stop runs first, so the DISCONNECT request is issued before
            // Machan_Comm_Start.
            this.Machan_Comm_Start();
        }

        private void mnu_Machan2014_Comm_End_Click(object sender, EventArgs e)
        {
            //会話運用終了
            this.Machan_Comm_Stop();
        }

        public void Machan_Comm_Start()
        {

        }

        public void Machan_Comm_Stop()
        {
            // Builds a REGIST/USER/DISCONNECT request in which the local user is both author and
            // sender.
            TelvaNia.JsonConverter sendMsg = new TelvaNia.JsonConverter();
            sendMsg.Item["Method"] = "REGIST";
            sendMsg.Item["Target"] = "USER";
            sendMsg.Item["Mode"] = "DISCONNECT";
            sendMsg.Item["AuthorID"] = this.MainWindow.MyUserID;
            sendMsg.Item["SenderID"] = this.MainWindow.MyUserID;
            // Seconds since 1970-01-01 as a double: ticks are 100 ns, so a difference of
            // 15,000,000 ticks becomes 1.5.
            sendMsg.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;
            sendMsg.Item["ChainNG"] = "YES";
            this.MainWindow.CommandRequest(sendMsg, 2);
        }

        public void Machan_Comm_Recv(TelvaNia.JsonConverter Command)
        {
            //ChatTalkからコマンドを受信した
            string Method = (string)Command.Item["Method"];
            // Only these three Methods are handled, and any Mode of BRAILLE is ignored; every
            // other command does nothing here.
            if (Method == "INPUT" || Method == "HANDWRITE" || Method == "ALERT")
            {
                if ((string)Command.Item["Mode"] != "BRAILLE")
                {
                    if ((string)Command.Item["Mode"] == "LOCK")
                    {
                        //文章フィックスのロック処理
                        if ((string)Command.Item["Action"] == "ON")
                        {
                            //フィックスの場合加工前の文章保存
                            TelvaNia.Minovel_Components.ViewDataClass tData = new TelvaNia.Minovel_Components.ViewDataClass();
                            // When no view entry matches the MsgID, nothing is stored, but the
                            // LOCK notice below is still queued.
                            tData = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, (string)Command.Item["MsgID"]);
                            if (tData != null)
                            {
                                FixedTextList[(string)Command.Item["MsgID"]] = tData.MsgData;
                            }
                        }
                        else
                        {
                            //フィックスの待ち行列から除去
                            if (FixedTextList.ContainsKey((string)Command.Item["MsgID"]))
                            {
                                FixedTextList.Remove((string)Command.Item["MsgID"]);
                            }
                        }
                        // Echoes the incoming Action, AuthorID, SenderID, MsgID and CR unchanged
                        // with an empty text, unlike the FIX and UNLOCK paths, which take the
                        // author from the stored message and the sender from the local user.
                        TelvaNia.JsonConverter sendMsg = new TelvaNia.JsonConverter();
                        sendMsg.Item["Method"] = "INPUT";
                        sendMsg.Item["Mode"] = "LOCK";
                        sendMsg.Item["Action"] = Command.Item["Action"];
                        sendMsg.Item["AuthorID"] = Command.Item["AuthorID"];
                        sendMsg.Item["SenderID"] = Command.Item["SenderID"];
                        sendMsg.Item["MsgID"] = Command.Item["MsgID"];
                        sendMsg.Item["CR"] = Command.Item["CR"];
                        sendMsg.Item["MsgTxt"] = "";
                        sendMsg.Item["ChainNG"] = "YES";
                        sendMsg.Item["Result"] = "YES";
                        sendMsg.Item["Token"] = "YES";
                        sendMsg.Item["DataRoute"] = "OUTER";
                        sendMsg.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;

                        Monitor.Enter(this.LockQueue);
                        this.LockQueue.Enqueue(sendMsg);
                        Monitor.Exit(this.LockQueue);

                        // Stopping before setting the interval restarts the full 50 ms wait, so
                        // further commands arriving within it push the flush back.
                        _lockTimer.Stop();
                        _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                        _lockTimer.Start();
                    }

                    // Checked separately from LOCK, but a Mode matches at most one of the LOCK,
                    // FIX and DATA blocks.
                    if ((string)Command.Item["Mode"] == "FIX")
                    {
                        if ((string)Command.Item["Action"] == "START" || (string)Command.Item["Action"] == "LOCK")
                        {
                            TelvaNia.Minovel_Components.ViewDataClass tData = new TelvaNia.Minovel_Components.ViewDataClass();
                            tData = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, (string)Command.Item["MsgID"]);
                            // A FIX for an unknown MsgID neither saves text nor queues a notice.
                            if (tData != null)
                            {
                                FixedTextList[(string)Command.Item["MsgID"]] = tData.MsgData;
                                TelvaNia.JsonConverter sendMsg = new TelvaNia.JsonConverter();
                                sendMsg.Item["Method"] = "INPUT";
                                sendMsg.Item["Mode"] = "LOCK";
                                sendMsg.Item["Action"] = "ON";
                                sendMsg.Item["AuthorID"] = tData.AuthorID;
                                sendMsg.Item["SenderID"] = MainWindow.MyUserID;
                                sendMsg.Item["MsgID"] = Command.Item["MsgID"];
                                // CR carries "RETURN" when the stored message ends with a carriage
                                // return, and an empty string otherwise.
                                sendMsg.Item["CR"] = tData.CarrigeReturn ? "RETURN" : "";
                                // Unlike the other notices, this one carries the message's current
                                // text.
                                sendMsg.Item["MsgTxt"] = tData.MsgData;
                                sendMsg.Item["Result"] = "YES";
                                sendMsg.Item["Token"] = "YES";
                                sendMsg.Item["ChainNG"] = "YES";
                                sendMsg.Item["DataRoute"] = "OUTER";
                                sendMsg.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;

                                lock (this.LockQueue)
                                {
                                    this.LockQueue.Enqueue(sendMsg);
                                }

                                _lockTimer.Stop();
                                _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                                _lockTimer.Start();
                            }
                        }
                    }

                    // Tested on Action alone, whatever the Mode. A LOCK command whose Action is
                    // UNLOCK therefore passes both the LOCK block and this one and queues two
                    // notices, the first echoing UNLOCK and the second saying OFF.
                    if ((string)Command.Item["Action"] == "UNLOCK")
                    {
                        //修正ロック解除を受け取った
                        TelvaNia.Minovel_Components.ViewDataClass tData = new TelvaNia.Minovel_Components.ViewDataClass();
                        tData = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, (string)Command.Item["MsgID"]);
                        // Without a matching message the saved text is kept and no OFF notice is
                        // queued.
                        if (tData != null)
                        {
                            if (FixedTextList.ContainsKey((string)Command.Item["MsgID"]))
                            {
                                FixedTextList.Remove((string)Command.Item["MsgID"]);
                            }
                            TelvaNia.JsonConverter sendMsg = new TelvaNia.JsonConverter();
                            sendMsg.Item["Method"] = "INPUT";
                            sendMsg.Item["Mode"] = "LOCK";
                            sendMsg.Item["Action"] = "OFF";
                            sendMsg.Item["AuthorID"] = tData.AuthorID;
                            sendMsg.Item["SenderID"] = MainWindow.MyUserID;
                            sendMsg.Item["MsgID"] = Command.Item["MsgID"];
                            sendMsg.Item["CR"] = tData.CarrigeReturn ? "RETURN" : "";
                            sendMsg.Item["MsgTxt"] = "";
                            sendMsg.Item["Result"] = "YES";
                            sendMsg.Item["Token"] = "YES";
                            sendMsg.Item["ChainNG"] = "YES";
                            sendMsg.Item["DataRoute"] = "OUTER";
                            sendMsg.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;

                            lock (this.LockQueue)
                            {
                                this.LockQueue.Enqueue(sendMsg);
                            }

                            _lockTimer.Stop();
                            _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                            _lockTimer.Start();
                        }
                    }

                    if ((string)Command.Item["Mode"] == "DATA")
                    {
                        //MachanDataの修正が完了しました
                        if ((string)Command.Item["Action"] == "FIN")
                        {
                            //まだfixしている場合があるので、それもロック解除する
                            TelvaNia.Minovel_Components.ViewDataClass tData = new TelvaNia.Minovel_Components.ViewDataClass();
                            // Looked up before the UnlockRequest test; it is used only when an OFF
                            // notice is built.
                            tData = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, (string)Command.Item["MsgID"]);
                            // A missing UnlockRequest counts as true; only a present false value
                            // skips the OFF notice.
                            if (!Command.ContainsKey("UnlockRequest") || (bool)Command.Item["UnlockRequest"] == true)
                            {
                                if (tData != null)
                                {
                                    TelvaNia.JsonConverter sendMsg = new TelvaNia.JsonConverter();
                                    sendMsg.Item["Method"] = "INPUT";
                                    sendMsg.Item["Mode"] = "LOCK";
                                    sendMsg.Item["Action"] = "OFF";
                                    sendMsg.Item["AuthorID"] = tData.AuthorID;
                                    sendMsg.Item["SenderID"] = MainWindow.MyUserID;
                                    sendMsg.Item["MsgID"] = Command.Item["MsgID"];
                                    sendMsg.Item["CR"] = tData.CarrigeReturn ? "RETURN" : "";
                                    sendMsg.Item["MsgTxt"] = "";
                                    sendMsg.Item["ChainNG"] = "YES";
                                    sendMsg.Item["Token"] = "YES";
                                    sendMsg.Item["Result"] = "YES";
                                    sendMsg.Item["DataRoute"] = "OUTER";
                                    sendMsg.Item["TimeStamp"] = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000000.0;

                                    lock (this.LockQueue)
                                    {
                                        this.LockQueue.Enqueue(sendMsg);
                                    }

                                    _lockTimer.Stop();
                                    // Uses a 100 ms wait instead of 50 ms. A later notice can
                                    // still reset the interval back to 50 ms before the flush.
                                    _lockTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
                                    _lockTimer.Start();
                                }
                            }
                        }

                        //送信するデータに外部命令フラグと再処理防止フラグを入れて送信する
                        Command.Item["DataRoute"] = "OUTER";
                        Command.Item["ChainNG"] = "YES";
                        MainWindow.CommandRequest(Command, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Empties only the saved texts; queued notices and the timer are left as they are.
        /// </summary>
        public void Machan_Comm_Clear()
        {
            FixedTextList.Clear();
        }

        /// <summary>
        /// Stops the timer first so it fires once per burst, then sends every queued notice in
        /// arrival order.
        /// </summary>
        private void Lock_Tick(object sender, EventArgs e)
        {
            //ロックの制御はちょっとキビしいので、ワンクッションおきます
            _lockTimer.Stop();
            // The lock is held for the whole drain, so an enqueue from another thread waits until
            // all current notices are sent.
            lock (this.LockQueue)
            {
                while (this.LockQueue.Count > 0)
                {
                    this.DataInComming(this.LockQueue.Dequeue());
                }
            }
        }

        private void UDP_Recv(IPEndPoint groupEP, string data)
        {
        }

        /// <summary>
        /// Marked as a one-way service operation, so callers through a service contract expect no
        /// reply.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        public void DataInComming(TelvaNia.JsonConverter SendMsg)
        {
            // Sets ChainNG to YES on any message passed in, whether it comes from the queue or
            // from another caller.
            SendMsg.Item["ChainNG"] = "YES";
            MainWindow.CommandRequest(SendMsg, 2);
        }
    }
}
