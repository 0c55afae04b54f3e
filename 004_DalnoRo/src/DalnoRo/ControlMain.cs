/*
 * Filters chat text passing through a local WebSocket: each finished input message is split into
 * words by NMeCab, run through the enabled rows of the rule grid, and sent back with the filtered
 * text. Rules run in two passes, first per word for rows whose target is not "全体", then over the
 * rebuilt whole text for rows whose target is. PrePropList remembers across messages which rule
 * rows have already changed text, which lets "2回目以降" rules hold back their first change. The grid
 * is bound to dataSet1, which the File menu loads from and saves to XML.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WebSocket4Net;
using TelvaNia;
using System.Reflection;


namespace DalnoRo
{
    public partial class ControlMain : Form
    {
        /// <summary>
        /// Rule rows that have changed text at least once, compared by reference; the list lives
        /// across messages and is emptied only when a filter file is opened.
        /// </summary>
        List<DataGridViewRow> PrePropList = new List<DataGridViewRow>();

        /// <summary>
        /// Our own ID, taken from the REGIST/CONNECT/API message and stamped as SenderID on
        /// filtered replies; it stays empty until that message arrives.
        /// </summary>
        string MyUserID = "";
        public WebSocket wSocket;

        /// <summary>
        /// Dictionary settings built once in the constructor; a new tagger is created from them on
        /// every call to the filter.
        /// </summary>
        private NMeCab.MeCabParam MecabUnit;
        private NMeCab.MeCabTagger Mecab_t;

        public ControlMain()
        {
            InitializeComponent();
            MecabUnit = new NMeCab.MeCabParam();
            // The ipadic dictionary is looked for in a Dic folder beside the running executable,
            // not in the working directory.
            MecabUnit.DicDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Dic\ipadic";
            // A user dictionary is added only when user.dic exists in that folder, and it is named
            // relative to DicDir.
            if (File.Exists(MecabUnit.DicDir + @"\user.dic"))
            {
                MecabUnit.UserDic = new string[] { @"user.dic" };
            }
        }

        private void ConnectBtn_Click(object sender, EventArgs e)
        {
            // This is a fixed local endpoint, and each click builds a new socket with its own
            // handlers, closing the previous one.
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
            wSocket.MessageReceived += wSocket_MessageReceived;
            wSocket.DataReceived += wSocket_DataReceived;
            // Opened and Closed are raised off the UI thread, so the button text is set through
            // Invoke; the s == wSocket check keeps a socket replaced by a later click from
            // overwriting the text.
            wSocket.Opened += (s, es) =>
                {
                    ConnectBtn.Invoke(new Action(() =>
                    {
                        if (s == wSocket) ConnectBtn.Text = "接続を完了しました";
                    }));
                };
            wSocket.Closed += (s, es) =>
            {
                ConnectBtn.Invoke(new Action(() =>
                {
                    if (s == wSocket) ConnectBtn.Text = "切断しました。再開するにはここを押す";
                }));
            };
            wSocket.Open();
        }

        private void wSocket_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Each text frame is parsed into msg.Item, the key/value map read by the checks below.
            JsonConverter msg = new JsonConverter();
            msg.Text = e.Message;
            msg.DivideTransact_Message();

            // The filter reads RuleList rows, so the work is run on the UI thread; Invoke waits
            // until it has finished.
            this.Invoke((MethodInvoker)(() =>
            {
                // Only finished input messages are filtered, and only while the filter item in the
                // mode menu is checked; other messages are not answered here.
                if ((string)msg.Item["Method"] == "INPUT" && (string)msg.Item["Mode"] == "DATA" && (string)msg.Item["Action"] == "FIN")
                {
                    if (ReplaceExecute.Checked == true)
                    {
                        string MsgBase = (string)msg.Item["MsgTxt"];
                        string MsgFiltered = DataaReplaceProcedure(MsgBase);
                        // The reply copies the author, message ID and CR of the original, but
                        // carries the filtered text, our SenderID and DisableAPI set to true.
                        JsonConverter json = new JsonConverter();
                        json.Item["Method"] = "INPUT";
                        json.Item["Mode"] = "DATA";
                        json.Item["Action"] = "FIN";
                        json.Item["AuthorID"] = msg.Item["AuthorID"];
                        json.Item["SenderID"] = MyUserID;
                        json.Item["MsgID"] = (string)msg.Item["MsgID"];
                        json.Item["MsgTxt"] = MsgFiltered;
                        json.Item["CR"] = msg.Item["CR"];
                        json.Item["DisableAPI"] = true;
                        wSocket.Send(json.Text);
                    }
                }
            }));
            // This check runs on the socket's thread after the Invoke returns, so MyUserID set
            // here is used by later messages.
            if ((string)msg.Item["Method"] == "REGIST" && (string)msg.Item["Mode"] == "CONNECT" && (string)msg.Item["Target"] == "API")
            {
                MyUserID = (string)msg.Item["SenderID"];
            }
        }
        private void wSocket_DataReceived(object sender, WebSocket4Net.DataReceivedEventArgs e)
        {
        }
        /// <summary>
        /// Cell indexes follow the grid's column order: 0 enabled, 1 target, 2 condition, 3 part of
        /// speech, 4 method, 5 match text or pattern, 6 replacement. Words from NMeCab each go
        /// through the per-word rules, are joined back with their leading whitespace, and the
        /// result then goes through the whole-text rules.
        /// </summary>
        public string DataaReplaceProcedure(string BaseText)
        {
            string ReplacedData = "";
            int pos = 0;

            //まずはMecab...
            Mecab_t = NMeCab.MeCabTagger.Create(MecabUnit);
            // ParseToNode returns a linked list of nodes, walked through Next below.
            var node = Mecab_t.ParseToNode(BaseText);

            //ノードを分析して1件ずつのデータとして処理していく
            while (node != null)
            {
                string OutPut = "";
                // Nodes with CharType 0 skip the rules and add no surface text, though their
                // RLength still moves pos forward.
                if (node.CharType > 0)
                {
                    var cond = node.Feature.Split(',');
                    var stem = cond[6];
                    // 分かち書きされたそれぞれの「語」
                    OutPut = node.Surface;
                    // The first feature field is the part of speech, compared with the rule's 適用品詞
                    // cell; "全て" matches every word.
                    string _Tag = cond[0];

                    //文章全体で判定するフェイズと品詞ごとに判定するフェイズを分ける
                    try
                    {
                        // Rules run in grid order, each on the output of the one before, so their
                        // order decides the result; a cell that cannot be cast, such as the unset
                        // checkbox on the blank new row, throws and ends this word's loop, keeping
                        // the changes made so far.
                        for (int i = 0; i < RuleList.Rows.Count; i++)
                        {
                            if ((bool)RuleList.Rows[i].Cells[0].Value == true && (string)RuleList.Rows[i].Cells[1].Value != "全体")
                            {
                                //品詞ごとの場合
                                if ((string)RuleList.Rows[i].Cells[3].Value == "全て" || (string)RuleList.Rows[i].Cells[3].Value == _Tag)
                                {
                                    string LocalPreValue = OutPut;
                                    //置き換え処理
                                    if ((string)RuleList.Rows[i].Cells[4].Value == "置き換え")
                                    {
                                        // A match text of exactly "*" swaps the whole word for the
                                        // replacement instead of looking for an asterisk.
                                        if ((string)RuleList.Rows[i].Cells[5].Value == "*")
                                        {
                                            //文字置き換えが全置換の場合
                                            OutPut = (string)RuleList.Rows[i].Cells[6].Value;
                                        }
                                        else
                                        {
                                            //置き換え対象がアスタリスクでない場合、条件文字を置き換える
                                            OutPut = OutPut.Replace((string)RuleList.Rows[i].Cells[5].Value, (string)RuleList.Rows[i].Cells[6].Value);
                                        }
                                    }
                                    //パターン・マッチング（正規表現）
                                    else
                                    {
                                        // Any method other than "置き換え" is treated as a regular
                                        // expression, so cell 6 uses Regex replacement syntax.
                                        OutPut = System.Text.RegularExpressions.Regex.Replace(OutPut, (string)RuleList.Rows[i].Cells[5].Value, (string)RuleList.Rows[i].Cells[6].Value);
                                    }
                                    // Example: the first time a "2回目以降" rule changes a word, the
                                    // change is undone and the row is recorded in PrePropList; in
                                    // later words or messages its changes are kept. Rows with
                                    // other conditions are recorded too but keep every change.
                                    if (OutPut != LocalPreValue)
                                    {
                                        if ((PrePropList.Contains(RuleList.Rows[i]) == false))
                                        {
                                            if ((string)RuleList.Rows[i].Cells[2].Value == "2回目以降")
                                            {
                                                if (PrePropList.Contains(RuleList.Rows[i]) == false)
                                                {
                                                    //置き換え実行は行わず、書き出し対象リストに格納するのみ
                                                    OutPut = LocalPreValue;
                                                }
                                            }
                                        }
                                        //書き出し対象として格納
                                        if (PrePropList.Contains(RuleList.Rows[i]) == false)
                                        {
                                            PrePropList.Add(RuleList.Rows[i]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        //何かエラーが起こったら書き出し対象外とする
                    }
                }
                // Words are joined with the whitespace that preceded them in the original text,
                // rebuilding the text from their surfaces.
                if (node.RLength > node.Length)
                {
                    // Example: for BaseText "猫 犬", pos is 1 after "猫"; "犬" has Length 1 and
                    // RLength 2, so the one space at index 1 is copied before "犬" and pos moves to
                    // 3.
                    ReplacedData += BaseText.Substring(pos, node.RLength - node.Length);
                }
                pos += node.RLength;
                ReplacedData += OutPut;
                node = node.Next;
            }

            //文章全体で判定
            try
            {
                // The whole-text pass sees the text after every per-word rule has run; "*", regex
                // and "2回目以降" handling work the same way on the full string, and an exception ends
                // this loop too.
                for (int i = 0; i < RuleList.Rows.Count; i++)
                {
                    if ((bool)RuleList.Rows[i].Cells[0].Value == true && (string)RuleList.Rows[i].Cells[1].Value == "全体")
                    {
                        string LocalPreValue = ReplacedData;
                        //置き換え処理
                        if ((string)RuleList.Rows[i].Cells[4].Value == "置き換え")
                        {
                            if ((string)RuleList.Rows[i].Cells[5].Value == "*")
                            {
                                //文字置き換えが全置換の場合
                                ReplacedData = (string)RuleList.Rows[i].Cells[6].Value;
                            }
                            else
                            {
                                //置き換え対象がアスタリスクでない場合、条件文字を置き換える
                                ReplacedData = ReplacedData.Replace((string)RuleList.Rows[i].Cells[5].Value, (string)RuleList.Rows[i].Cells[6].Value);
                            }
                        }
                        //パターン・マッチング
                        else
                        {
                            ReplacedData = System.Text.RegularExpressions.Regex.Replace(ReplacedData, (string)RuleList.Rows[i].Cells[5].Value, (string)RuleList.Rows[i].Cells[6].Value);
                        }

                        //置き換えが行われた文字列に変更があったら
                        if (ReplacedData != LocalPreValue)
                        {
                            if ((PrePropList.Contains(RuleList.Rows[i]) == false))
                            {
                                if ((string)RuleList.Rows[i].Cells[2].Value == "2回目以降")
                                {
                                    if (PrePropList.Contains(RuleList.Rows[i]) == false)
                                    {
                                        //置き換え実行は行わず、書き出し対象リストに格納するのみ
                                        ReplacedData = LocalPreValue;
                                    }
                                }
                            }
                            //書き出し対象として格納
                            if (PrePropList.Contains(RuleList.Rows[i]) == false)
                            {
                                PrePropList.Add(RuleList.Rows[i]);
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                //何かエラーが起こったら書き出し対象外とする
            }

            // The text is returned even when a rule threw, with the changes made before the throw.
            return ReplacedData;
        }

        private void OpenFilter_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Opening a new rule set resets which rows count as having already changed text.
                PrePropList.Clear();
                // Mono's grid drops rows loaded while its new-row line stands, so it is taken away meanwhile.
                RuleList.AllowUserToAddRows = false;
                // Clear removes rows but keeps the designer's columns; with IgnoreSchema, data is
                // read into those columns and the file's schema is not used.
                dataSet1.Clear();
                dataSet1.ReadXml(openFileDialog1.FileName, System.Data.XmlReadMode.IgnoreSchema);
                RuleList.AllowUserToAddRows = true;
            }
        }

        private void SaveFilter_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                dataSet1.RemotingFormat = System.Data.SerializationFormat.Xml;
                // The schema is written into the file, though opening a file ignores it.
                dataSet1.WriteXml(saveFileDialog1.FileName, System.Data.XmlWriteMode.WriteSchema);
            }
        }

        private void ファイルFToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
    }
}
