/*
 * Hosts a browser-based text-mining display that counts words in chat messages arriving over a
 * local WebSocket. The constructor prepares an NMeCab tagger and loads an HTML template into
 * webBrowser1, exposing this form to page script. Once connected, each incoming message is handled
 * on the UI thread. Input text is split into morphemes by MakeMecabMorph, selected parts of speech
 * are tallied in AggregateList, and consecutive selected words within a sentence become counted
 * edges in CooccurrenceNet. Every message is then forwarded to the page, which pulls the tallies
 * back through the COM-visible Get methods and can send JSON out through the socket.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WebSocket4Net;
using TelvaNia;
using System.Reflection;
using System.IO;
using NMeCab;

namespace DalnoRo
{
    /// <summary>
    /// COM visibility is needed because DisplayLoad sets this form as
    /// webBrowser1.ObjectForScripting, through which page script calls the public methods below.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ControlMain : Form
    {
        /// <summary>
        /// Null until ConnectBtn_Click runs and set back to null by the Closed handler, so whether
        /// it is null tells whether a connection object exists.
        /// </summary>
        public WebSocket wSocket;
        /// <summary>
        /// Created in the constructor and stays null if neither dictionary setup works, so
        /// MakeMecabMorph must not be reached in that state.
        /// </summary>
        public MeCabTagger Mecab_t;
        public MeCabParam MecabUnit;

        /// <summary>
        /// Largest count held by any single edge in CooccurrenceNet; GetCooccurrenceNetItem divides
        /// every edge count by it so weights fall in (0, 1].
        /// </summary>
        private int CooccurrenceMaxCount;
        /// <summary>
        /// Guards tagger creation and the processing of tagger output lines in MakeMecabMorph.
        /// </summary>
        public object LockMecab = new Object();
        /// <summary>
        /// Reading overrides keyed as ＠surface＝reading; a hit replaces the reading MakeMecabMorph
        /// derives for that morpheme.
        /// </summary>
        private Dictionary<string, string> FixMecabDix = new Dictionary<string, string>();
        /// <summary>
        /// Last text seen for each MsgID, kept so a later FIN or DIRECT for the same id can first
        /// take back the counts of the earlier text.
        /// </summary>
        private Dictionary<string, string> DataList = new Dictionary<string, string>();
        /// <summary>
        /// Occurrence count per written form of selected words; also the lock object shared by the
        /// message handler and the script-facing getters.
        /// </summary>
        private Dictionary<string, int> AggregateList = new Dictionary<string, int>();
        /// <summary>
        /// Only the add path appends here; take-backs and zero counts leave entries in place, and
        /// only mnu_Init_Click empties it.
        /// </summary>
        private SynchronizedCollection<string> DataNumber = new SynchronizedCollection<string>();
        /// <summary>
        /// Directed co-occurrence counts: the outer key is the earlier selected word, the inner key
        /// the next selected word in the same sentence, and the value how often that pair was seen.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> CooccurrenceNet = new Dictionary<string, Dictionary<string, int>>();
        /// <summary>
        /// Folder of the HTML templates, ending in a backslash; set in DisplayLoad and reused by
        /// the view menu handlers.
        /// </summary>
        private string DispTemplate_Path;
        /// <summary>
        /// SenderID learned from the server's REGIST/CONNECT/API message; stamped on outbound
        /// messages and empty until that message arrives.
        /// </summary>
        private string MyUserID = "";

        private IContainer components;
        private WebBrowser webBrowser1;
        private Timer DisplayReload;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem 通信CToolStripMenuItem;
        private ToolStripMenuItem ConnectBtn;
        private ToolStripMenuItem 設定SToolStripMenuItem;
        private ToolStripMenuItem mnu_Keiyoushi;
        private ToolStripMenuItem mnu_Doushi;
        private ToolStripMenuItem mnu_Meishi;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnu_JoinMeishi;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem mnu_Init;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem mnu_Keyword;
        private ToolStripMenuItem mnu_CoNet;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem mnu_ReloadTimer;
        private ToolStripMenuItem mnu_Reload;
        private ToolStripMenuItem 動作モードMToolStripMenuItem;
        private ToolStripMenuItem 操作CToolStripMenuItem;
        private ToolStripMenuItem mnu_SendClipboard;
        private ToolStripMenuItem 検出下限ToolStripMenuItem;
        private ToolStripTextBox mnu_LimitLine;
        private ToolStripMenuItem mnu_UssrApp;
        private OpenFileDialog openFileDialog1;
        private ToolStripMenuItem mnu_Howto;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem mnu_EnabledDebug;

        /// <summary>
        /// Dictionary setup degrades in steps. It first tries with user.dic if present, then
        /// retries without any user dictionary after a warning. If both fail, it shows an error box
        /// and returns early, which skips DisplayLoad and leaves the browser blank.
        /// </summary>
        public ControlMain()
        {
            InitializeComponent();

            //共起ネットワーク関連モジュールの初期化
            string MeCabDic = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Dic\\ipadic";
            // The dictionary folder is resolved next to the running assembly, not the working
            // directory.
            MecabUnit = new MeCabParam();
            MecabUnit.DicDir = MeCabDic;

            //ユーザ辞書あり
            if (File.Exists(MecabUnit.DicDir + "\\user.dic"))
            {
                // A user dictionary is only requested when user.dic exists in the ipadic folder.
                String[] UserDics = new string[] { "user.dic" };
                MecabUnit.UserDic = UserDics;
            }

            lock (LockMecab)
            {
                try
                {
                    Mecab_t = MeCabTagger.Create(MecabUnit);
                }
                catch
                {
                    // Clearing UserDic lets the retry load only the system dictionary, so a
                    // user.dic that cannot be loaded does not stop the tool.
                    String[] NoUserDics = new string[] { };
                    MecabUnit.UserDic = NoUserDics;
                    try
                    {
                        Mecab_t = MeCabTagger.Create(MecabUnit);
                    }
                    catch
                    {
                        MessageBox.Show("辞書が初期化できませんでした。再インストールしてください。","初期状態エラー",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Reached only when the retry without the user dictionary succeeded.
                    MessageBox.Show("ルビ修正辞書を読み込めません。\r\n使用不可文字などがあるかもしれません。\r\n\r\n再登録してください。", "辞書エラー",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            DisplayLoad();
        }

        // 接続ボタンを押した際のイベント
        private void ConnectBtn_Click(object sender, EventArgs e)
        {
            // The same menu item connects and disconnects. With a live socket it only closes it,
            // and the Closed handler resets wSocket and the caption so the next click reconnects.
            if (wSocket != null)
            {
                wSocket.Close();
                return;
            }
            // WebSocketのインスタンスを生成し、
            // サーバへの接続の確立を開始する。
            wSocket = new WebSocket("ws://127.0.0.1:50000/");
            // Connects to a fixed local server with Nagle disabled, an 81920-byte receive buffer
            // and automatic pings.
            wSocket.NoDelay = true;
            wSocket.ReceiveBufferSize = 81920;
            wSocket.AutoSendPingInterval = 10;

            // Both handlers are attached before Open is called below.
            wSocket.MessageReceived += wSocket_MessageReceived;
            wSocket.DataReceived += wSocket_DataReceived;

            // WebSocketの接続が確立した際のイベント
            wSocket.Opened += (s, es) =>
            {
                // Opened and Closed are raised off the UI thread, so control changes are
                // marshalled with Invoke.
                this.Invoke(new Action(()=> {
                    ConnectBtn.Text = "接続しました";
                    webBrowser1.Refresh();
                }));
            };
            // WebSocketの接続が閉じた際のイベント
            wSocket.Closed += (s, es) =>
            {
                this.Invoke(new Action(()=> {
                    // Nulling wSocket here, on the UI thread, is what lets ConnectBtn_Click create
                    // a fresh socket on the next click.
                    wSocket = null;
                    ConnectBtn.Text = "通信[切断] 再接続してください";
                }));
            };
            
            // WebSocketの接続を開始する。
            wSocket.Open();
        }

        #region OpLand通信モジュール
        private void wSocket_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // The JSON is parsed on the socket thread; the Method, Mode, Action, MsgID, MsgTxt,
            // Target and SenderID values are then read from msg.Item.
            JsonConverter msg = new JsonConverter();
            msg.Text = e.Message;
            msg.DivideTransact_Message();
            // Holds the previous selected word of the current sentence; an empty string means
            // there is no predecessor yet.
            string BeforeText = "";
            // Collects one word,part-of-speech line per morpheme, split into a take-back section
            // and an add section.
            string SendMsg = "";

            //仮登録
            this.Invoke(new Action(()=> {
                // All shared tallies change on the UI thread under the AggregateList lock. Invoke
                // blocks the socket thread until this finishes, so one message's updates are
                // complete before the handler returns.
                lock (AggregateList)
                {
                    if ((string)msg.Item["Method"] == "INPUT" && (string)msg.Item["Mode"] == "DATA")
                    {
                        //形態素
                        if ((string)msg.Item["Action"] == "FIN" || (string)msg.Item["Action"] == "DIRECT")
                        {
                            //前回の編集を差し戻し
                            if (DataList.ContainsKey((string)msg.Item["MsgID"]))
                            {
                                // Take-back: the stored earlier text is analysed again with the
                                // current menu settings, and each selected word is decremented. A
                                // word missing from AggregateList is entered at 0. Co-occurrence
                                // edges and DataNumber are not touched here. The take-back matches
                                // the earlier count only while the menu selections are unchanged.
                                MorphResult mr = MakeMecabMorph(DataList[(string)msg.Item["MsgID"]], true, true);
                                SendMsg += "削除,制御コマンド\r\n";
                                foreach (Dictionary<string, string> Morph in mr.MorphList)
                                {
                                    if ((Morph["hinsi"] == "形容詞" && mnu_Keiyoushi.Checked) ||
                                        (Morph["hinsi"] == "名詞" && Morph["hinsi2"] != "数" && mnu_Meishi.Checked) ||
                                        (Morph["hinsi"] == "動詞" && mnu_Doushi.Checked))
                                    {
                                        //リストに加える
                                        if (!AggregateList.ContainsKey(Morph["writtenForm"]))
                                        {
                                            AggregateList[Morph["writtenForm"]] = 0;
                                        }
                                        else
                                        {
                                            AggregateList[Morph["writtenForm"]] -= 1;
                                        }
                                    }
                                    SendMsg += Morph["writtenForm"] + "," + Morph["hinsi"] + "\r\n";
                                }
                            }

                            //今回分を加算
                            MorphResult mr_AddToMe = MakeMecabMorph((string)msg.Item["MsgTxt"], true, true);
                            // Add: each selected word is counted, recorded in DataNumber and
                            // linked from BeforeText.
                            SendMsg += "追加,制御コマンド\r\n";
                            foreach (Dictionary<string, string> Morph in mr_AddToMe.MorphList)
                            {
                                // Nouns are selected only when their subtype is neither 数 nor 非自立;
                                // adjectives and verbs need only their menu check.
                                if (((Morph["hinsi"] == "形容詞" && mnu_Keiyoushi.Checked) ||
                                        (Morph["hinsi"] == "名詞" && 
                                        Morph["hinsi2"] != "数" && Morph["hinsi2"] != "非自立"&& mnu_Meishi.Checked) ||
                                        (Morph["hinsi"] == "動詞" && mnu_Doushi.Checked)))
                                {
                                    // DataNumber keeps first-seen order. A word's position in it
                                    // sets the order of node ids sent to the page, so entries are
                                    // appended and never reordered.
                                    if (!DataNumber.Contains(Morph["writtenForm"]))
                                    {
                                        DataNumber.Add(Morph["writtenForm"]);
                                    }
                                    //リストに加える
                                    if (!AggregateList.ContainsKey(Morph["writtenForm"]))
                                    {
                                        AggregateList[Morph["writtenForm"]] = 1;
                                    }
                                    else
                                    {
                                        AggregateList[Morph["writtenForm"]] += 1;
                                    }
                                    //ネットワーク作成
                                    if (BeforeText != "")
                                    {
                                        // Example: with selected words A, B, A, B in one sentence,
                                        // the result is edges A→B with count 2 and B→A with count
                                        // 1, and CooccurrenceMaxCount becomes at least 2.
                                        if (!CooccurrenceNet.ContainsKey(BeforeText))
                                        {
                                            CooccurrenceNet[BeforeText] = new Dictionary<string, int>();
                                            CooccurrenceNet[BeforeText][Morph["writtenForm"]] = 1;
                                            if (CooccurrenceMaxCount < 1) { CooccurrenceMaxCount = 1; }
                                        }
                                        else
                                        {
                                            if (CooccurrenceNet[BeforeText].ContainsKey(Morph["writtenForm"]))
                                            {
                                                CooccurrenceNet[BeforeText][Morph["writtenForm"]] += 1;
                                                if (CooccurrenceMaxCount < CooccurrenceNet[BeforeText][Morph["writtenForm"]])
                                                {
                                                    CooccurrenceMaxCount = CooccurrenceNet[BeforeText][Morph["writtenForm"]];
                                                }
                                            }
                                            else
                                            {
                                                CooccurrenceNet[BeforeText][Morph["writtenForm"]] = 1;
                                                if (CooccurrenceMaxCount < 1) { CooccurrenceMaxCount = 1; }
                                            }
                                        }
                                    }
                                    // BeforeText only advances on selected words, so unselected
                                    // tokens such as particles between two nouns do not break the
                                    // link.
                                    BeforeText = Morph["writtenForm"];
                                }
                                else
                                {
                                    // A full stop or either question mark ends the sentence, so
                                    // the next selected word starts without a predecessor.
                                    if (Morph["writtenForm"] == "。" || Morph["writtenForm"] == "?" || Morph["writtenForm"] == "？")
                                    {
                                        BeforeText = "";
                                    }
                                }
                                SendMsg += Morph["writtenForm"] + "," + Morph["hinsi"] + "\r\n";
                            }
                            // Storing the text after counting means a repeat of this MsgID will
                            // take these counts back first.
                            DataList[(string)msg.Item["MsgID"]] = (string)msg.Item["MsgTxt"];
                            // Clipboard.SetText runs inside the Invoke above, on the form's
                            // thread.
                            if (mnu_SendClipboard.Checked)
                            {
                                Clipboard.SetText(SendMsg);
                            }
                        }
                    }
                    //MyAPIの発見
                    if ((string)msg.Item["Method"] == "REGIST" && (string)msg.Item["Mode"] == "CONNECT" && (string)msg.Item["Target"] == "API")
                    {
                        // Only a REGIST/CONNECT message targeting API sets MyUserID, and a later
                        // one overwrites it. Every message, whatever its kind, is then forwarded
                        // to the page.
                        MyUserID = (string)msg.Item["SenderID"];
                    }
                    //通常転送
                    SendMessageRaw(msg);
                }
            }));
        }

        /// <summary>
        /// Binary frames are accepted but ignored; only text messages reach the tallies.
        /// </summary>
        private void wSocket_DataReceived(Object sender, DataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Result of MakeMecabMorph. MorphList holds each listed morpheme with kana affixes shared
        /// by surface and reading moved out, and MorphList_Original holds the whole words
        /// (line-break entries appear only in MorphList). KanaData joins the readings, MorphData is
        /// the text of a JsonListConverter holding the MorphList entries, and ResultNode keeps the
        /// raw tagger lines.
        /// </summary>
        public class MorphResult
        {
            public string MorphData, KanaData;
            public List<Dictionary<string, string>> MorphList;
            public List<Dictionary<string, string>> MorphList_Original;
            public List<string> ResultNode;
        }

        /// <summary>
        /// CRmode adds entries for line breaks. AllListed adds morphemes whose converted surface
        /// already equals the converted reading; without it such words are left out of both lists.
        /// </summary>
        public MorphResult MakeMecabMorph(string MessageText,Boolean CRmode = false,Boolean AllListed = false) { 
            // Each tagger output line is one morpheme: the surface, a tab, then comma-separated
            // features. Parsing happens before the lock is taken; only the line processing below
            // is guarded.
            List<string> Result = new List<string>(Mecab_t.Parse(MessageText).Split('\n'));

            JsonListConverter vResult = new JsonListConverter();
            string resultKana = "";
            MorphResult Data = new MorphResult();

            lock (LockMecab)
            {

                Data.KanaData = "";
                Data.MorphData = "";
                Data.MorphList = new List<Dictionary<string, string>>();
                Data.MorphList_Original = new List<Dictionary<string, string>>();

                //MECABの結果に形態素が登録されていない場合、生成しません。
                for (int i = 0; i < Result.Count; i++)
                {
                    // Turning the tab into a comma puts the surface at index 0, the part of speech
                    // at 1 and its subtype at 2; the second-to-last field is taken as the reading.
                    string[] MecabString = (Result[i].Replace("\t", ",")).Split(',');

                    //****************
                    //名詞接続の場合、前方の名詞に繋げる処理を加えます。
                    //****************
                    if (mnu_JoinMeishi.Checked && MecabString.Length > 2 && MecabString[1] == "名詞")
                    {
                        // While the next line is also a noun, its surface and reading are appended
                        // to this one and i advances past it. Because j and i rise together,
                        // Result[i + 1] is always Result[j]. Example: consecutive nouns 東京 and 大学
                        // become one morpheme 東京大学 with both readings joined.
                        for (int j = i + 1; j < Result.Count; j++)
                        {
                            string[] cRes = (Result[i + 1].Replace("\t", ",")).Split(',');
                            if (cRes.Length < 3 || cRes[1] != "名詞")
                            {
                                break;
                            }
                            else
                            {
                                MecabString[0] += cRes[0];
                                MecabString[MecabString.Length - 2] += cRes[cRes.Length - 2];
                                i++;
                            }
                        }
                    }

                    // Lines with fewer than three fields, such as EOS or the empty piece after the
                    // final newline, produce no entry.
                    if (MecabString.Length > 2)
                    {
                        string resultLine = MecabString[MecabString.Length - 2].TrimEnd();

                        // A surface that is a lone carriage return marks a line break. KanaData
                        // always gets a newline for it, and gets a second newline plus a list
                        // entry only in CRmode.
                        if (MecabString[0] == "\r")
                        {
                            resultKana += "\r\n";
                            if (CRmode)
                            {
                                Dictionary<string, string> TempMorph =
                                    new Dictionary<string, string>()
                                    {
                                        //キー,表記形,修正読み形,品詞
                                        { "writtenForm", "\r\n" },
                                        { "spokenForm", "\r\n" },
                                        { "hinsi", MecabString[1] },
                                        { "hinsi2", MecabString[2] }
                                    };

                                vResult.Item.Add(TempMorph);
                                resultKana += "\r\n";
                                Data.MorphList.Add(TempMorph);
                            }
                        }
                        else if (resultLine.Trim() != "*")
                        {
                            //MPの読みに置き換える
                            string tResult = Minovel_Components.Han2ZenHira(resultLine);
                            // The override key is built from the trimmed surface and the converted
                            // reading.
                            string tkey = "＠" + MecabString[0].Trim() + "＝" + tResult.Trim();

                            resultLine = tResult.Trim();
                            lock (FixMecabDix)
                            {
                                if (FixMecabDix.ContainsKey(tkey))
                                {
                                    resultLine = FixMecabDix[tkey];
                                }
                            }

                            // Affix trimming runs when surface and reading differ after
                            // conversion; readings that are empty, '*' or start with '_' are left
                            // whole. Characters matching at the end, then at the start, move into
                            // CopyBackpart and CopyForepart. Example: for surface 食べる with
                            // converted reading たべる, る and then べ match at the end and 食 against た
                            // stops the scan. That leaves modifiedResult 食, resultLine た and
                            // CopyBackpart べる.
                            string TempOrig = tResult;
                            string CopyBackpart = "";
                            string CopyForepart = "";
                            string modifiedResult = MecabString[0];

                            //余分に削除してしまった際の判定
                            if (Minovel_Components.Han2ZenHira(MecabString[0]).Trim()
                                != Minovel_Components.Han2ZenHira(tResult).Trim()
                                && TempOrig.Length > 0
                                && TempOrig.Trim() != "*"
                                && TempOrig.Substring(0, 1) != "_")
                            {
                                //末尾
                                int Cpoint = modifiedResult.Length - 1;

                                // Cpoint walks the surface backwards in step with j over the
                                // reading; both strings lose each matched character, and the first
                                // mismatch ends the scan.
                                for (int j = resultLine.Length - 1; j >= 0; j--)
                                {
                                    if ((Cpoint < 0)
                                        || (resultLine.Length == 0)
                                        || (modifiedResult.Length == 0))
                                    {
                                        break;
                                    }

                                    if (resultLine.Substring(j, 1) == Minovel_Components.Han2ZenHira(modifiedResult.Substring(Cpoint, 1)).Trim())
                                    {
                                        CopyBackpart = resultLine.Substring(j, 1) + CopyBackpart;
                                        resultLine = resultLine.Remove(j, 1);
                                        modifiedResult = modifiedResult.Remove(Cpoint, 1);
                                        Cpoint--;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }

                                //前方
                                Cpoint = 0;
                                // The front scan compares first characters, removing matches until
                                // either string is empty or they differ.
                                while (true)
                                {
                                    if ((resultLine.Length == 0)
                                        || (modifiedResult.Length == 0))
                                    {
                                        break;
                                    }

                                    if (resultLine.Substring(0, 1) == Minovel_Components.Han2ZenHira(modifiedResult.Substring(0, 1)).Trim())
                                    {
                                        CopyForepart += resultLine.Substring(0, 1);
                                        resultLine = resultLine.Remove(0, 1);
                                        modifiedResult = modifiedResult.Remove(0, 1);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                            // KanaData gets the full reading, with the moved affixes put back
                            // around the trimmed core.
                            resultKana += CopyForepart + resultLine.Trim() + CopyBackpart;

                            //リストに書き込み
                            if (Minovel_Components.Han2ZenHira(MecabString[0]).Trim() != Minovel_Components.Han2ZenHira(tResult).Trim())
                            {

                                // MorphList gets only the core (written 食, spoken た in the example
                                // above), so the message handler counts cores rather than whole
                                // words; MorphList_Original gets the whole word.
                                Dictionary<string, string> TempMorph =
                                    new Dictionary<string, string>()
                                    {
                                        //キー,表記形,修正読み形,品詞
                                        { "writtenForm", modifiedResult },
                                        { "spokenForm", resultLine.Trim() },
                                        { "hinsi", MecabString[1] },
                                        { "hinsi2", MecabString[2] }
                                    };
                                vResult.Item.Add(TempMorph);
                                Data.MorphList.Add(TempMorph);

                                Dictionary<string, string> TempMorph2 =
                                    new Dictionary<string, string>()
                                    {
                                        { "writtenForm", CopyForepart + modifiedResult + CopyBackpart },
                                        { "spokenForm", CopyForepart + resultLine.Trim() + CopyBackpart },
                                        { "hinsi", MecabString[1] },
                                        { "hinsi2", MecabString[2] }
                                    };
                                Data.MorphList_Original.Add(TempMorph2);
                            }
                            else if (AllListed)
                            {
                                // Surface and reading agree, so the surface serves as both forms
                                // and the same dictionary goes into both lists.
                                Dictionary<string, string> TempMorph =
                                    new Dictionary<string, string>()
                                    {
                                        { "writtenForm", MecabString[0] },
                                        { "spokenForm", MecabString[0].Trim() },
                                        { "hinsi", MecabString[1] },
                                        { "hinsi2", MecabString[2] }
                                    };
                                vResult.Item.Add(TempMorph);
                                Data.MorphList.Add(TempMorph);
                                Data.MorphList_Original.Add(TempMorph);
                            }
                        }
                        else
                        {
                            // A reading of '*' means none is known. The entry keeps the surface,
                            // marks spokenForm as '*', and is listed regardless of AllListed.
                            Dictionary<string, string> TempMorph =
                                new Dictionary<string, string>()
                                {
                                    { "writtenForm", MecabString[0] },
                                    { "spokenForm", "*" },
                                    { "hinsi", MecabString[1] },
                                    { "hinsi2", MecabString[2] }
                                };
                            vResult.Item.Add(TempMorph);
                            Data.MorphList.Add(TempMorph);
                            Data.MorphList_Original.Add(TempMorph);

                            resultKana += MecabString[0].Trim();
                        }
                    }
                }
                Data.KanaData = resultKana;
                Data.MorphData = vResult.Text;
                // ResultNode keeps the unjoined tagger lines even when nouns were joined above.
                Data.ResultNode = Result;

            }

            return Data;
        }

        #endregion
        #region ビジュアライズ
        /// <summary>
        /// Besides loading the page, this wires the browser so page script can call this form's
        /// COM-visible methods, and switches off drag-drop, the context menu and shortcuts.
        /// </summary>
        public void DisplayLoad()
        {
            DispTemplate_Path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Template\\http\\";
            //コンポーネント初期化
            webBrowser1.AllowWebBrowserDrop = false;
            webBrowser1.IsWebBrowserContextMenuEnabled = false;
            webBrowser1.WebBrowserShortcutsEnabled = false;
            webBrowser1.ObjectForScripting = this;
            webBrowser1.ScriptErrorsSuppressed = true;
            webBrowser1.DocumentCompleted += WebBrowser1_DocumentComp;

            // Without mining.html, a built-in error page naming the expected folder is shown
            // instead.
            if (!File.Exists(DispTemplate_Path + "mining.html"))
            {
                webBrowser1.DocumentText = "<html>"
                                         + "<font size=+2>"
                                         + "■ディスプレイテンプレートが読めません■<br>"
                                         + "インストールが正しくありません。<br>"
                                         + "このままでは動きません。<br>" 
                                         + DispTemplate_Path
                                         + "</font></html>";
            }
            else
            {
                //ディスプレイロード
                string tPath = DispTemplate_Path;
                tPath = tPath.Replace("\\", "/");
                webBrowser1.Navigate("file://" + tPath + "mining.html");
            }
        }

        //表示処理
        public void SendMessage(JsonConverter Opland)
        {
            // The message is passed as a string. Each script call has its own empty catch, so a
            // page lacking one function still receives the other call.
            var args = new object[] { Opland.ToString() };

            //履歴および表示用転送
            try
            {
                webBrowser1.Document.InvokeScript("DrawDisplay", args);
            }
            catch (Exception) { }
            try
            {
                webBrowser1.Document.InvokeScript("MessageFwdTransact", args);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same pattern as SendMessage but calls RawdataReceive; the message handler sends every
        /// incoming message through here.
        /// </summary>
        public void SendMessageRaw(JsonConverter Opland)
        {
            var args = new object[] { Opland.ToString() };

            //履歴および表示用転送
            try
            {
                webBrowser1.Document.InvokeScript("RawdataReceive", args);
            }
            catch (Exception) { }

            try
            {
                webBrowser1.Document.InvokeScript("MessageFwdTransact", args);
            }
            catch (Exception) { }
        }

        //ディスプレイ強制再読み込み
        private void DisplayReload_Tick(object sender, EventArgs e)
        {
            // Reloads the current page; both the reload timer (every 10 seconds while
            // mnu_ReloadTimer is checked) and F6 land here.
            webBrowser1.Refresh();
        }
        #endregion

        #region 関連図出力
        /// <summary>
        /// Clears the tallies but keeps DataList, so a later repeat of an old MsgID still takes
        /// back its earlier words, entering absent ones at 0.
        /// </summary>
        private void mnu_Init_Click(object sender, EventArgs e)
        {
            AggregateList.Clear();
            CooccurrenceNet.Clear();
            DataNumber.Clear();
        }
        #endregion

        #region WebDisp処理
        private void WebBrowser1_DocumentComp(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }

        //HTML上のスクリプト操作用
        [System.Runtime.InteropServices.ComVisible(true)]
        public object GetMorphemeCountItem()
        {
            // Returns the JsonConverter itself rather than a string, shaped as name Minovel with
            // children of group, name and value, one child per word counted at least the
            // threshold.
            JsonConverter jOP = new JsonConverter();

            List<Dictionary<string, object>> OutputItems = new List<Dictionary<string, object>>();
            lock (AggregateList)
            {
                // A threshold that does not parse leaves s at 0, so every word with a non-negative
                // count is included; words pushed below zero by take-backs are left out.
                int s;
                int.TryParse(mnu_LimitLine.Text, out s);

                foreach (KeyValuePair<string, int> MorphItem in AggregateList)
                {
                    if (MorphItem.Value >= s)
                    {
                        Dictionary<string, object> OutputNode =
                            new Dictionary<string, object>();
                        OutputNode["group"] = "cluster";
                        OutputNode["name"] = MorphItem.Key;
                        OutputNode["value"] = MorphItem.Value;
                        OutputItems.Add(OutputNode);
                    }
                }
            }

            jOP.Item["name"] = "Minovel";
            jOP.Item["children"] = OutputItems;

            return jOP;
        }
        [System.Runtime.InteropServices.ComVisible(true)]
        public object GetCooccurrenceNetItem()
        {
            // Builds the network view: nodes in first-seen order that pass the threshold, then
            // links whose two ends both passed.
            JsonConverter jOP = new JsonConverter();

            System.Collections.Generic.SynchronizedCollection<Dictionary<string, object>> OutputItems = 
                new System.Collections.Generic.SynchronizedCollection<Dictionary<string, object>>();
            List<Dictionary<string, object>> Cooccurrences = new List<Dictionary<string, object>>();

            System.Collections.Generic.SynchronizedCollection<string> NumberList =
                new System.Collections.Generic.SynchronizedCollection<string>();

            // Same threshold rule as GetMorphemeCountItem: unparsable text gives 0.
            int s;
            int.TryParse(mnu_LimitLine.Text, out s);

            lock (AggregateList)
            {
                foreach (string MorphItem in DataNumber)
                {
                    if (AggregateList.ContainsKey(MorphItem) && AggregateList[MorphItem] >= s)
                    {
                        Dictionary<string, object> OutputNode =
                            new Dictionary<string, object>();
                        // The id is the word's index in NumberList, the same index the links use.
                        OutputNode["id"] = NumberList.Count;
                        OutputNode["name"] = MorphItem;
                        OutputNode["color"] = "#cccccc";
                        OutputNode["cnt"] = AggregateList[MorphItem];
                        OutputItems.Add(OutputNode);
                        NumberList.Add(MorphItem);
                    }
                }
            }

            lock (CooccurrenceNet)
            {
                // Setting it to 1 keeps the weight division below from dividing by zero.
                if (CooccurrenceMaxCount == 0)
                {
                    CooccurrenceMaxCount = 1;
                }

                foreach (KeyValuePair<string, Dictionary<string, int>> SourceList in CooccurrenceNet)
                {
                    // IndexOf returns -1 for words that were filtered out, and their edges are
                    // skipped. Example: DataNumber [A, B, C] with B below the threshold gives A id
                    // 0 and C id 1. Edge A→C becomes source 0 and target 1, while A→B is dropped.
                    int SourceIndex = NumberList.IndexOf(SourceList.Key);

                    foreach (KeyValuePair<string, int> ToNode in SourceList.Value)
                    {
                        int TargetIndex = NumberList.IndexOf(ToNode.Key);

                        if (TargetIndex >= 0 && SourceIndex >= 0)
                        {
                            Dictionary<string, object> OutputItem =
                                new Dictionary<string, object>();
                            OutputItem["source"] = SourceIndex;
                            OutputItem["target"] = TargetIndex;
                            // Example: an edge seen 2 times with CooccurrenceMaxCount 4 gets
                            // weight 0.5.
                            OutputItem["weight"] = (double)(ToNode.Value) / (double)CooccurrenceMaxCount;

                            Cooccurrences.Add(OutputItem);
                        }
                    }
                }
            }

            jOP.Item["name"] = "Minovel";
            jOP.Item["nodes"] = OutputItems;
            jOP.Item["links"] = Cooccurrences;
            return jOP;
        }

        /// <summary>
        /// Analyses arbitrary text for the page with CRmode and AllListed on, without changing any
        /// tallies, and returns JSON text rather than a JsonConverter.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public object GetMorphemeItem(string Text)
        {
            JsonConverter jOP = new JsonConverter();

            MorphResult mResult = MakeMecabMorph(Text, true, true);


            //部分的ロック
            List<Dictionary<string, string>> OutputList = new List<Dictionary<string, string>>();
            lock (AggregateList)
            {
                foreach (Dictionary<string, string> MorphItem in mResult.MorphList)
                {
                    OutputList.Add(MorphItem);
                }
            }

            jOP.Item["name"] = "Minovel";
            jOP.Item["children"] = OutputList;

            return jOP.ToString();
        }

        /// <summary>
        /// Page script hands over a JSON string. It is reparsed so SenderID and DisableAPI can be
        /// set before sending. An open connection is needed, since wSocket is null before the first
        /// connect and after Closed.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void SendToMinovel(string JsonValue)
        {
            JsonConverter jOP = new JsonConverter();
            jOP.Text = JsonValue;
            jOP.DivideTransact_Message();
            jOP.Item["SenderID"] = MyUserID;
            jOP.Item["DisableAPI"] = true;
            wSocket.Send(jOP.Text);
        }

        /// <summary>
        /// Script-facing variant that takes a script object instead of a string; it needs an open
        /// connection just as SendToMinovel does.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void MessageRevTransact(object Opland)
        {
            JsonConverter jOP = new JsonConverter();
            // The script object is serialized back to JSON before the same stamping and sending as
            // SendToMinovel.
            jOP.Text = Codeplex.Data.DynamicJson.Serialize(Opland);
            jOP.DivideTransact_Message();
            jOP.Item["SenderID"] = MyUserID;
            jOP.Item["DisableAPI"] = true;
            wSocket.Send(jOP.Text);
        }
        #endregion

        /// <summary>
        /// The three view items act as a single choice; each handler sets all the check marks
        /// itself before navigating.
        /// </summary>
        private void mnu_Keyword_Click(object sender, EventArgs e)
        {
            mnu_CoNet.Checked = false;
            mnu_Keyword.Checked = true;
            mnu_UssrApp.Checked = false;
            string tPath = DispTemplate_Path;
            tPath = tPath.Replace("\\", "/");
            webBrowser1.Navigate("file://" + tPath + "mining.html");
        }

        private void mnu_CoNet_Click(object sender, EventArgs e)
        {
            mnu_CoNet.Checked = true;
            mnu_Keyword.Checked = false;
            mnu_UssrApp.Checked = false;
            string tPath = DispTemplate_Path ;
            tPath = tPath.Replace("\\", "/");
            webBrowser1.Navigate("file://" + tPath + "mining_CoNet.html");
        }

        /// <summary>
        /// Check marks change only when a file is chosen; cancelling leaves the current page in
        /// place.
        /// </summary>
        private void mnu_UssrApp_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                mnu_CoNet.Checked = false;
                mnu_Keyword.Checked = false;
                mnu_UssrApp.Checked = true;
                string tPath = openFileDialog1.FileName;
                tPath = tPath.Replace("\\", "/");
                webBrowser1.Navigate("file://" + tPath);
            }
        }

        /// <summary>
        /// Ties the reload timer to the menu check; mnu_Howto_Click depends on this when it
        /// unchecks the item.
        /// </summary>
        private void mnu_ReloadTimer_CheckedChanged(object sender, EventArgs e)
        {
            DisplayReload.Enabled = mnu_ReloadTimer.Checked;
        }

        private void mnu_Howto_Click(object sender, EventArgs e)
        {
            mnu_CoNet.Checked = false;
            mnu_Keyword.Checked = false;
            mnu_UssrApp.Checked = true;
            // Unchecking raises CheckedChanged, which disables the reload timer while the
            // documentation page is shown.
            mnu_ReloadTimer.Checked = false;
            
            string tPath = DispTemplate_Path;
            tPath = tPath.Replace("\\", "/");
            webBrowser1.Navigate("file://" + tPath + "mining_man.html");
        }

        /// <summary>
        /// Checking the debug item lets script errors show instead of being suppressed.
        /// </summary>
        private void mnu_EnabledDebug_CheckedChanged(object sender, EventArgs e)
        {
            webBrowser1.ScriptErrorsSuppressed = !mnu_EnabledDebug.Checked;
        }

        /// <summary>
        /// The components container owns the reload timer, so disposing it stops and releases the
        /// timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus and browser. The reload timer starts enabled at 10000 ms, nouns are
        /// selected by default while adjectives and verbs are not, the threshold text starts at 0,
        /// and F6 triggers a forced reload.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.webBrowser1 = new WebBrowser();
            this.DisplayReload = new Timer(this.components);
            this.menuStrip1 = new MenuStrip();
            this.通信CToolStripMenuItem = new ToolStripMenuItem();
            this.ConnectBtn = new ToolStripMenuItem();
            this.動作モードMToolStripMenuItem = new ToolStripMenuItem();
            this.mnu_Keyword = new ToolStripMenuItem();
            this.mnu_CoNet = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripSeparator();
            this.設定SToolStripMenuItem = new ToolStripMenuItem();
            this.mnu_Keiyoushi = new ToolStripMenuItem();
            this.mnu_Doushi = new ToolStripMenuItem();
            this.mnu_Meishi = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.mnu_JoinMeishi = new ToolStripMenuItem();
            this.検出下限ToolStripMenuItem = new ToolStripMenuItem();
            this.mnu_LimitLine = new ToolStripTextBox();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.mnu_Init = new ToolStripMenuItem();
            this.操作CToolStripMenuItem = new ToolStripMenuItem();
            this.mnu_ReloadTimer = new ToolStripMenuItem();
            this.mnu_Reload = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.mnu_SendClipboard = new ToolStripMenuItem();
            this.mnu_UssrApp = new ToolStripMenuItem();
            this.openFileDialog1 = new OpenFileDialog();
            this.mnu_Howto = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripSeparator();
            this.mnu_EnabledDebug = new ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new Point(0, 24);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(803, 292);
            this.webBrowser1.TabIndex = 2;
            this.webBrowser1.WebBrowserShortcutsEnabled = false;
            // 
            // DisplayReload
            // 
            this.DisplayReload.Enabled = true;
            this.DisplayReload.Interval = 10000;
            this.DisplayReload.Tick += new EventHandler(this.DisplayReload_Tick);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.通信CToolStripMenuItem,
                this.動作モードMToolStripMenuItem,
                this.設定SToolStripMenuItem,
                this.操作CToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(803, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 通信CToolStripMenuItem
            // 
            this.通信CToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.ConnectBtn});
            this.通信CToolStripMenuItem.Name = "通信CToolStripMenuItem";
            this.通信CToolStripMenuItem.Size = new Size(58, 20);
            this.通信CToolStripMenuItem.Text = "通信(&C)";
            // 
            // ConnectBtn
            // 
            this.ConnectBtn.Name = "ConnectBtn";
            this.ConnectBtn.Size = new Size(180, 22);
            this.ConnectBtn.Text = "接続";
            this.ConnectBtn.Click += new EventHandler(this.ConnectBtn_Click);
            // 
            // 動作モードMToolStripMenuItem
            // 
            this.動作モードMToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_Keyword,
                this.mnu_CoNet,
                this.toolStripMenuItem4,
                this.mnu_UssrApp,
                this.mnu_Howto});
            this.動作モードMToolStripMenuItem.Name = "動作モードMToolStripMenuItem";
            this.動作モードMToolStripMenuItem.Size = new Size(82, 20);
            this.動作モードMToolStripMenuItem.Text = "表示内容(&V)";
            // 
            // mnu_Keyword
            // 
            this.mnu_Keyword.Checked = true;
            this.mnu_Keyword.CheckState = CheckState.Checked;
            this.mnu_Keyword.Name = "mnu_Keyword";
            this.mnu_Keyword.Size = new Size(180, 22);
            this.mnu_Keyword.Text = "キーワード出現率";
            this.mnu_Keyword.Click += new EventHandler(this.mnu_Keyword_Click);
            // 
            // mnu_CoNet
            // 
            this.mnu_CoNet.Name = "mnu_CoNet";
            this.mnu_CoNet.Size = new Size(180, 22);
            this.mnu_CoNet.Text = "共起ネットワーク";
            this.mnu_CoNet.Click += new EventHandler(this.mnu_CoNet_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new Size(177, 6);
            // 
            // 設定SToolStripMenuItem
            // 
            this.設定SToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_Keiyoushi,
                this.mnu_Doushi,
                this.mnu_Meishi,
                this.toolStripMenuItem1,
                this.mnu_JoinMeishi,
                this.検出下限ToolStripMenuItem,
                this.toolStripMenuItem2,
                this.mnu_Init});
            this.設定SToolStripMenuItem.Name = "設定SToolStripMenuItem";
            this.設定SToolStripMenuItem.Size = new Size(57, 20);
            this.設定SToolStripMenuItem.Text = "設定(&S)";
            // 
            // mnu_Keiyoushi
            // 
            this.mnu_Keiyoushi.CheckOnClick = true;
            this.mnu_Keiyoushi.Name = "mnu_Keiyoushi";
            this.mnu_Keiyoushi.Size = new Size(180, 22);
            this.mnu_Keiyoushi.Text = "形容詞を含む";
            // 
            // mnu_Doushi
            // 
            this.mnu_Doushi.CheckOnClick = true;
            this.mnu_Doushi.Name = "mnu_Doushi";
            this.mnu_Doushi.Size = new Size(180, 22);
            this.mnu_Doushi.Text = "動詞を含む";
            // 
            // mnu_Meishi
            // 
            this.mnu_Meishi.Checked = true;
            this.mnu_Meishi.CheckOnClick = true;
            this.mnu_Meishi.CheckState = CheckState.Checked;
            this.mnu_Meishi.Name = "mnu_Meishi";
            this.mnu_Meishi.Size = new Size(180, 22);
            this.mnu_Meishi.Text = "名詞(数を除く)を含む";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(177, 6);
            // 
            // mnu_JoinMeishi
            // 
            this.mnu_JoinMeishi.CheckOnClick = true;
            this.mnu_JoinMeishi.Name = "mnu_JoinMeishi";
            this.mnu_JoinMeishi.Size = new Size(180, 22);
            this.mnu_JoinMeishi.Text = "名詞が続いたら結合";
            // 
            // 検出下限ToolStripMenuItem
            // 
            this.検出下限ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_LimitLine});
            this.検出下限ToolStripMenuItem.Name = "検出下限ToolStripMenuItem";
            this.検出下限ToolStripMenuItem.Size = new Size(180, 22);
            this.検出下限ToolStripMenuItem.Text = "検出下限";
            // 
            // mnu_LimitLine
            // 
            this.mnu_LimitLine.Name = "mnu_LimitLine";
            this.mnu_LimitLine.Size = new Size(100, 23);
            this.mnu_LimitLine.Text = "0";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(177, 6);
            // 
            // mnu_Init
            // 
            this.mnu_Init.Name = "mnu_Init";
            this.mnu_Init.Size = new Size(180, 22);
            this.mnu_Init.Text = "データ初期化";
            this.mnu_Init.Click += new EventHandler(this.mnu_Init_Click);
            // 
            // 操作CToolStripMenuItem
            // 
            this.操作CToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_ReloadTimer,
                this.mnu_Reload,
                this.toolStripMenuItem3,
                this.mnu_SendClipboard,
                this.toolStripMenuItem5,
                this.mnu_EnabledDebug});
            this.操作CToolStripMenuItem.Name = "操作CToolStripMenuItem";
            this.操作CToolStripMenuItem.Size = new Size(58, 20);
            this.操作CToolStripMenuItem.Text = "操作(&C)";
            // 
            // mnu_ReloadTimer
            // 
            this.mnu_ReloadTimer.Checked = true;
            this.mnu_ReloadTimer.CheckOnClick = true;
            this.mnu_ReloadTimer.CheckState = CheckState.Checked;
            this.mnu_ReloadTimer.Name = "mnu_ReloadTimer";
            this.mnu_ReloadTimer.Size = new Size(251, 22);
            this.mnu_ReloadTimer.Text = "定期的に再読み込み";
            this.mnu_ReloadTimer.CheckedChanged += new EventHandler(this.mnu_ReloadTimer_CheckedChanged);
            // 
            // mnu_Reload
            // 
            this.mnu_Reload.Name = "mnu_Reload";
            this.mnu_Reload.ShortcutKeys = Keys.F6;
            this.mnu_Reload.Size = new Size(251, 22);
            this.mnu_Reload.Text = "強制再読み込み";
            this.mnu_Reload.Click += new EventHandler(this.DisplayReload_Tick);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(248, 6);
            // 
            // mnu_SendClipboard
            // 
            this.mnu_SendClipboard.CheckOnClick = true;
            this.mnu_SendClipboard.Name = "mnu_SendClipboard";
            this.mnu_SendClipboard.Size = new Size(251, 22);
            this.mnu_SendClipboard.Text = "形態素分解結果をクリップボード送信";
            // 
            // mnu_UssrApp
            // 
            this.mnu_UssrApp.Name = "mnu_UssrApp";
            this.mnu_UssrApp.Size = new Size(180, 22);
            this.mnu_UssrApp.Text = "ユーザ指定アプリ";
            this.mnu_UssrApp.Click += new EventHandler(this.mnu_UssrApp_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "html";
            this.openFileDialog1.FileName = "index.html";
            this.openFileDialog1.Filter = "Webアプリ(*.html)|*.html";
            this.openFileDialog1.Title = "HTMLファイルを指定してください";
            // 
            // mnu_Howto
            // 
            this.mnu_Howto.Name = "mnu_Howto";
            this.mnu_Howto.Size = new Size(180, 22);
            this.mnu_Howto.Text = "┗ドキュメント";
            this.mnu_Howto.Click += new EventHandler(this.mnu_Howto_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new Size(248, 6);
            // 
            // mnu_EnabledDebug
            // 
            this.mnu_EnabledDebug.CheckOnClick = true;
            this.mnu_EnabledDebug.Name = "mnu_EnabledDebug";
            this.mnu_EnabledDebug.Size = new Size(251, 22);
            this.mnu_EnabledDebug.Text = "スクリプトデバッグを有効化";
            this.mnu_EnabledDebug.CheckedChanged += new EventHandler(this.mnu_EnabledDebug_CheckedChanged);
            // 
            // ControlMain
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(803, 316);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new Padding(2);
            this.Name = "ControlMain";
            this.Text = "データマイニング";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
