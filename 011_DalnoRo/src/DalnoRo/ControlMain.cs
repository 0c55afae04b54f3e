/*
 * Connects three channels and relays recognized speech text to the wSocket_Yukarinette socket. The
 * constructor finds that socket's port from the command line, and from a local HTTP page when one
 * answers, and opens it. It also starts cls_UDtalk and gives this instance a new MyUserID.
 * ConnectBtn_Click opens a second socket, wSocket, to a fixed local address, and CommandRequest
 * handles JSON commands passed in by its caller. The rb_MinovelDirect button picks the one active
 * source: wSocket messages are used only when it is checked, and CommandRequest acts only when it
 * is not. Accepted text appears in ResultText and is sent as "0:" plus the text, after the
 * wSocket_Yukarinette handlers and window handle exist.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TelvaNia;
using static TelvaNia.Minovel_Components;
using CalraNex;
using UDTalk;
using WebSocket4Net;

namespace DalnoRo
{
    /// <summary>
    /// 外部ツール連携のメイン画面です。
    /// </summary>
    public partial class ControlMain : Form
    {

     

        /// <summary>
        ///UDtalk　API を直接利用したクラスのインスタンス化
        /// </summary>
        public RoomTalkOperator roomTalkOperator;

    

        /// <summary>
        /// 振り分けを行う
        /// </summary>
        public RoomTalkDetector roomTalkDetector;

  
        /// <summary>
        /// UD連携を行うためのクラス
        /// </summary>
        Yukari_Comm_UDtalk cls_UDtalk;

        /// <summary>
        /// ログ等の共通機能クラス
        /// </summary>
        public YukariFunction cls_Function;

        /// <summary>
        /// まあちゃん[WebSocketクライアント]通信用クラス
        /// </summary>
        public WebSocket wSocket;

        /// <summary>
        /// ゆかりねっと[WebSocketクライアント]通信用クラス
        /// </summary>
        public WebSocket wSocket_Yukarinette;

        /// <summary>
        /// データ構造のための制御を行うクラスです。
        /// </summary>
        public DataProcedure cls_DS = new DataProcedure();

        /// <summary>
        /// 自分のユーザーID
        /// </summary>
        public string MyUserID = "";

        /// <summary>
        /// 入力データの発言者ID
        /// </summary>
        public string InputDataAuthorID = "";

        /// <summary>
        /// ルートパス
        /// </summary>
        public string OxkRoot_Path = "";

        /// <summary>
        /// ルーム名
        /// </summary>
        public string RoomName = "";

        /// <summary>
        /// 発言者の名前
        /// </summary>
        public string AuthorName = "ゆかりねっと";

        /// <summary>
        /// 排他処理に使用します
        /// </summary>
        public Dictionary<string, string> LockedID = new Dictionary<string, string>();

        /// <summary>
        /// 管理するデータ
        /// </summary>
        public MinovelDataStorage MinovelData = new MinovelDataStorage();

        /// <summary>
        /// ログの保存先
        /// </summary>
        public string Log_Path = "";

        public ControlMain()
        {
            // This must run first, because later steps use designer fields such as gp_Teregram and
            // YukariStatus.
            InitializeComponent();

            // The arguments, including the executable path, are joined with no separator, so "1:"
            // is found anywhere in the line; for example "app.exe" and "1:50123" become
            // "app.exe1:50123".
            string myCommandLine = string.Join("", Environment.GetCommandLineArgs());

            // Without the "1:" marker no wSocket_Yukarinette socket is built, but logging and
            // cls_UDtalk setup below still run.
            if ( myCommandLine.IndexOf("1:")<0 )
            {
                MessageBox.Show("このプログラムは、ゆかりねっとから起動してください。");
            }
            else
            {
                // Exactly five characters after "1:" are taken as the port text, so
                // "app.exe1:50123" gives "50123".
                string myCommandPortNumber  = myCommandLine.Substring(myCommandLine.IndexOf("1:") + 2, 5);


                // Any failure in this request only shows its message, and the port from the
                // command line stays in use for the WebSocket.
                try
                {
                    //----------------------------------------------------------------
                    // StreamReaderでWebレスポンスを受け取る
                    //----------------------------------------------------------------
                    System.Net.WebRequest req = System.Net.WebRequest.Create("http://127.0.0.1:" + myCommandPortNumber + "/");//URLを取得

                    var encoding = System.Text.Encoding.UTF8;

                    // リクエストの作成
                    req.Method = "GET";

                    // レスポンスの作成
                    HttpWebResponse res = req.GetResponse() as HttpWebResponse;
                    // Only a 200 response can replace the port; any other status keeps the
                    // command-line value.
                    if (res.StatusCode == HttpStatusCode.OK)
                    {
                        string html = "";
                        // If reading the body fails, html stays empty and the Substring below
                        // throws into the outer catch, which keeps the old port.
                        try
                        {
                            // レスポンスデータの分析
                            var stream = new System.IO.StreamReader(res.GetResponseStream(), encoding);
                            html = stream.ReadToEnd();
                            stream.Close();
                            stream.Dispose();
                        }
                        catch (Exception)
                        { }
                        myCommandPortNumber = html.Substring(html.IndexOf("localhost:") + 10, 5);

                    }

                }
                catch (Exception e)

                {
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
              
                string strMyURI = "ws://localhost:"+ myCommandPortNumber + "/";
                // The socket is only set up here; it is opened at the end of the constructor,
                // after its Opened and Closed handlers are attached.
                wSocket_Yukarinette = new WebSocket(strMyURI, "", null, null, "", "", (WebSocketVersion)(-1), null);
                wSocket_Yukarinette.NoDelay = true;
                // The same buffer size and ping settings are used for wSocket in ConnectBtn_Click.
                wSocket_Yukarinette.ReceiveBufferSize = 81920;
                wSocket_Yukarinette.AutoSendPingInterval = 10;

            }

            //共通機能クラスのインスタンス化
            cls_Function = new YukariFunction();

            //ログファイルの設定
            Log_Path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Minovel";
            // LogDir and LogFilename are set before any LogRecoder call, including the one in the
            // catch below.
            cls_Function.LogDir = Log_Path;
            cls_Function.LogFilename = DateTime.Now.ToString("yyyyMMddmm_pid", null).ToString() + ".log";

            //ログ保存先フォルダの存在確認
            if (System.IO.Directory.Exists(Log_Path) == false)
            {
                try
                {
                    // If the folder cannot be created, the error goes through LogRecoder and
                    // startup goes on.
                    System.IO.Directory.CreateDirectory(Log_Path);

                }
                catch (Exception e)
                {
                    cls_Function.LogRecoder("SystemStartup", "FATAL", "Dir", e.ToString(), null);
                }
            }

            //UDtalk連携クラスのインスタンス化
            try
            {
                // If this constructor throws, cls_UDtalk stays null, so the Machan_Comm_Start call
                // below is skipped through the null-conditional.
                cls_UDtalk = new Yukari_Comm_UDtalk(this, "");
            }
            catch
            {
                MessageBox.Show("UDtalk API初期化に失敗。通信ポートが使用済みの可能性があります。", "起動準備エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Disabling gp_Teregram locks the connection-method radio buttons and ConnectBtn,
                // so wSocket can never be opened in this run.
                gp_Teregram.Enabled = false;

            }

            //ユーザーIDの決定
            if (MyUserID == "")
            {
                // MyUserID always starts empty, so each start gets a new GUID; it marks this
                // instance in LockedID checks and in every DataAdd call in CommandRequest.
                MyUserID = Guid.NewGuid().ToString();
                InputDataAuthorID = MyUserID;
            }

            //UDtalk連携開始
            cls_UDtalk?.Machan_Comm_Start(Yukari_Comm_UDtalk.ModeFlag.Mode_UDtalk);

            // ゆかりねっと用
        
                if (wSocket_Yukarinette != null)
                {
                    // Socket events arrive off the UI thread, so the label is changed through
                    // BeginInvoke, which needs a window handle.
                    wSocket_Yukarinette.Opened  += (s, es) =>
                    {
                        this.BeginInvoke(new MethodInvoker(() => { YukariStatus.Text = "ゆかりねっと　接続完了"; }));
                    };

                    wSocket_Yukarinette.Closed  += (s, es) =>
                    {
                        this.BeginInvoke(new MethodInvoker(() => { YukariStatus.Text = "ゆかりねっと　未接続"; }));
                    };

                    // The form is not shown yet while the constructor runs, so the handle is made
                    // now; otherwise BeginInvoke in Opened or Closed could fail if the socket
                    // opens before Application.Run shows the form.
                    if (!IsHandleCreated) CreateHandle();
                    wSocket_Yukarinette?.Open();
                }
            
        }

        /// <summary>
        /// ルーム一覧メニューのクリック時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void mnu_RoomList_Click(object sender, EventArgs e)
        {
            //クリックされたメニューのタグより
            ToolStripMenuItem clicked_mnu = (ToolStripMenuItem)sender;

            //現在のルームを退室する
            cls_UDtalk.Machan_Comm_Logout();

            // Logout always happens first, and a join only follows when the clicked item is not
            // checked, so clicking the checked room just leaves it.
            if (!clicked_mnu.Checked)
            {
                // The item's Tag must hold a ConnectionInfo, or this cast throws.
                Yukari_Comm_UDtalk.ConnectionInfo ConnectInfo = (Yukari_Comm_UDtalk.ConnectionInfo)clicked_mnu.Tag;

                cls_UDtalk.GoJoinRoom(ConnectInfo);
            }
        }


        /// <summary>
        /// Every click builds a new wSocket in place of the old one, instead of reopening it.
        /// </summary>
        private void ConnectBtn_Click(object sender, EventArgs e)
        {

           
            // The address is fixed to local port 50000 and is not read from any setting.
            string myURL = "ws://127.0.0.1:50000/";

            // The old socket's message handlers are removed before Close, so late frames from it
            // no longer reach wSocket_MessageReceived.
            if (wSocket != null)
            {
                wSocket.MessageReceived -= wSocket_MessageReceived;
                wSocket.DataReceived -= wSocket_DataReceived;
                wSocket.Close();
            }
            wSocket = new WebSocket(myURL, "", null, null, "", "", (WebSocketVersion)(-1), null);
            wSocket.NoDelay = true;
            wSocket.ReceiveBufferSize = 81920;
            wSocket.AutoSendPingInterval = 10;
            wSocket.MessageReceived += new EventHandler<MessageReceivedEventArgs>(wSocket_MessageReceived);
            wSocket.DataReceived += new EventHandler<DataReceivedEventArgs>(wSocket_DataReceived);
            wSocket.Opened += (s, es) =>
            {
                // The old socket's Opened and Closed lambdas stay attached, so checking s against
                // the current wSocket stops a replaced socket from changing the button text.
                this.BeginInvoke(new MethodInvoker(() => { if (s == wSocket) ConnectBtn.Text = "まあちゃん　と　接続しました"; }));
            };

            wSocket.Closed += (s, es) =>
            {
                this.BeginInvoke(new MethodInvoker(() => { if (s == wSocket) ConnectBtn.Text = "まあちゃんと接続する"; }));
            };


            // Text from this socket is used only while rb_MinovelDirect is checked; see
            // wSocket_MessageReceived.
            wSocket.Open();
        }

        /// <summary>
        /// The message is parsed on the socket thread, and only the checks and UI updates run on
        /// the UI thread through the blocking Invoke.
        /// </summary>
        private void wSocket_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            //正常に受け取れたメッセージをJSON形式に変換
            JsonConverter RecievedCommand = new JsonConverter();
            RecievedCommand.Text = e.Message;
            RecievedCommand.DivideTransact_Message();

            //UI処理はUIスレッドで行う
            this.Invoke(new MethodInvoker(() => {

                //処理コマンドリクエスト送信結果の受け取り
                if (rb_MinovelDirect.Checked  == true)
                {
                    // A finished message (INPUT, DATA, FIN) is shown and sent on only when
                    // rb_OrignText is chosen; for example MsgTxt "hello" goes out as "0:hello".
                    if ((string)RecievedCommand.Item["Method"] == "INPUT"  && (string)RecievedCommand.Item["Mode"] == "DATA" && (string)RecievedCommand.Item["Action"] == "FIN" && rb_OrignText.Checked == true)
                    {

                        ResultText.Text = (string)RecievedCommand.Item["MsgTxt"];

                        wSocket_Yukarinette.Send( "0:" + (string)RecievedCommand.Item["MsgTxt"]);
                    }

                    // TRANSLATE results go through the same path only when rb_TransrateText is
                    // chosen; both radio buttons share groupBox2, so at most one of these two
                    // branches acts on a message.
                    if ((string)RecievedCommand.Item["Method"] == "INPUT" && (string)RecievedCommand.Item["Mode"] == "DATA" && (string)RecievedCommand.Item["Action"] == "TRANSLATE" && rb_TransrateText.Checked == true)
                    {

                        ResultText.Text = (string)RecievedCommand.Item["MsgTxt"];
                        wSocket_Yukarinette.Send("0:" + (string)RecievedCommand.Item["MsgTxt"]);
                    }
                 
                }
            }));
        }

        /// <summary>
        /// Binary frames are received but not acted on.
        /// </summary>
        private void wSocket_DataReceived(object sender, DataReceivedEventArgs e)
        {


        }


        //定数定義
        public enum FunctionResult
        {
            /// <summary>
            /// CommandRequest returns OK or NG from this set.
            /// </summary>
            OK = 1,
            NO = 0,
            NG = -1

        }

        /// <summary>
        /// UDトークからのコマンド処理
        /// </summary>
        /// <param name="Command"></param>
        /// <param name="Priority"></param>
        /// <returns></returns>
        public FunctionResult CommandRequest(JsonConverter Command, int Priority)
        {
            // NG is the default; only the rb_MinovelDirect early exit, PRESS with a known view and
            // PRE make it OK, so FIN, DIRECT and TRANSLATE forwarding still return NG.
            FunctionResult ReturnValue = FunctionResult.NG;

            // While rb_MinovelDirect is checked, commands are accepted unprocessed, because text
            // then comes through wSocket instead.
            if (rb_MinovelDirect.Checked == true)
            {
                return FunctionResult.OK;
            }

            // Any exception in the dispatch is caught, and the value set so far is returned.
            try
            {

                switch ((string)Command.Item["Method"])
                {
                    // Invitation modes match but do nothing, so CONFIG returns NG.
                    case "CONFIG":
                        if ((string)Command.Item["Mode"] == "SHOW_INVITATE" || (string)Command.Item["Mode"] == "ADD_INVITATE")
                        {


                        }
                        break;
                    case "INPUT":
                        if ((string)Command.Item["Mode"] == "DATA")
                        {
                            //符号付きのアカウントが登録されていなければ、登録しておく
                            AuthorClass Author = cls_DS.DataSearch_Author(MinovelData, (string)Command.Item["SenderID"]);
                            // Both IDs are looked up before either is added, so when SenderID
                            // equals AuthorID and is unknown, DataAdd gets two AuthorClass entries
                            // with that ID.
                            AuthorClass EditionAuthor = cls_DS.DataSearch_Author(MinovelData, (string)Command.Item["AuthorID"]);
                            InputDataClass InputData;

                            //まあちゃんに応答する人を登録する
                            if (Author is null == true)
                            {
                                AuthorClass SentAuthor = new AuthorClass()
                                {
                                    ID = (string)Command.Item["SenderID"],
                                };

                                // The IP is copied only when the key is present and not empty.
                                if (Command.ContainsKey("IP") && (string)Command.Item["IP"] != "")
                                {
                                    SentAuthor.IP = (string)Command.Item["IP"];
                                }

                                // If a Name key is present but empty, the AuthorClass default name
                                // stays; if the key is absent and the default name is empty, it
                                // becomes "unknow:3".
                                if (Command.ContainsKey("Name") == true)
                                {
                                    if ((string)Command.Item["Name"] != "")
                                    {
                                        SentAuthor.Name = (string)Command.Item["Name"];
                                    }
                                }
                                else
                                {
                                    if (SentAuthor.Name == "")
                                    {
                                        SentAuthor.Name = "unknow:3";
                                    }
                                }
                                SentAuthor.ToolName = "Minovel";
                                cls_DS.DataAdd(MinovelData, SentAuthor, MyUserID);

                                // Author is now non-null, which the InputData setup and the PRE
                                // branch depend on.
                                Author = SentAuthor;
                            }

                            //UDトーク本体に応答する人を登録する
                            if (EditionAuthor is null == true)
                            {

                                // This entry never takes a name from the command; only an empty
                                // default becomes "unknow:4".
                                AuthorClass SentAuthor = new AuthorClass()
                                {
                                    ID = (string)Command.Item["AuthorID"],
                                };

                                if (SentAuthor.Name == "")
                                {
                                    SentAuthor.Name = "unknow:4";
                                }
                                SentAuthor.ToolName = "Minovel";
                                cls_DS.DataAdd(MinovelData, SentAuthor, MyUserID);
                            }

                            //発言者の認識取得
                            InputData = cls_DS.DataSearch_Input(MinovelData, (string)Command.Item["SenderID"]);
                            // There is one InputDataClass per SenderID; the first DATA command
                            // from a sender creates it with Author.Name.
                            if (InputData is null == true)
                            {

                                InputDataClass SentInputData = new InputDataClass()
                                {
                                    AuthorID = (string)Command.Item["SenderID"],
                                    InputName = Author.Name

                                };

                                cls_DS.DataAdd(MinovelData, SentInputData, this.MyUserID, false);
                                InputData = SentInputData;
                            }
                        

                            // Locked is true only when this MsgID is held under this instance's
                            // MyUserID; a lock held by another ID, or no entry, gives false.
                            if(LockedID.ContainsKey((string)Command.Item["MsgID"]))
                            {
                                if (LockedID[(string)Command.Item["MsgID"]] == MyUserID)
                                {
                                    Command.Item["Locked"] = true;

                                }
                                else
                                {
                                    Command.Item["Locked"] = false;
                                }
                            }
                            else
                            {
                                Command.Item["Locked"] = false;
                            }


                            // AlreadyFinalized is reset to false on every DATA command, whatever
                            // its action.
                            Command.Item["AlreadyFinalized"] = false;

                            //リクエストの種類で分岐
                            switch ((string)Command.Item["Action"])
                            {

                     
                                //付箋が直接叩かれた場合
                                case "PRESS":
                                    // PRESS only reports whether a view with this MsgID exists;
                                    // nothing is changed or sent.
                                    ViewDataClass Data = cls_DS.DataSearch_View(MinovelData, (string)Command.Item["MsgID"]);
                                    if (Data is null == false)
                                    {
                                        ReturnValue = FunctionResult.OK;
                                    }

                                    break;

                                //音声認識が中途経過で出力してくれた場合の処理
                                case "PRE":

                                    // PRE overwrites the sender's single InputData with the
                                    // partial text and MsgID and stores it again; nothing goes to
                                    // wSocket_Yukarinette.
                                    InputData.InputText = (string)Command.Item["MsgTxt"];
                                    InputData.InputID = (string)Command.Item["MsgID"];
                                    InputData.AuthorID = (string)Command.Item["SenderID"];
                                    InputData.InputName = Author.Name;
                                    cls_DS.DataAdd(MinovelData, InputData, this.MyUserID, false);

                                    ReturnValue = FunctionResult.OK;
                                    break;

                                case "SENDNAME":
                                    // SENDNAME becomes a DIRECT message carrying AuthorName plus
                                    // "/", so with the default name and rb_OrignText checked it is
                                    // sent as "0:ゆかりねっと/".
                                    Command.Item["MsgTxt"] = AuthorName + "/";
                                    Command.Item["Action"] = "DIRECT";
                                    goto case "SET";
                                case "CANCEL":

                                    // CANCEL needs a MsgID and a stored view; if either is missing
                                    // it breaks out with NG and nothing is sent.
                                    if ((string)Command.Item["MsgID"] != null)
                                    {
                                        ViewDataClass myView = cls_DS.DataSearch_View(MinovelData, (string)Command.Item["MsgID"]);
                                        if (myView != null)
                                        {
                                            // The view's final text is restored as a FIN with
                                            // UnlockRequest set, so the SET block sends it like
                                            // any other finished message.
                                            Command.Item["MsgTxt"] = myView.MsgData_FIN;
                                            if (myView.MsgSubData_FIN != null)
                                            {
                                                // When the view has sub-data, MsgTxt_Ex is set here,
                                                // which skips the tag stripping below.
                                                Command.Item["MsgTxt_Ex"] = myView.MsgSubData_FIN;
                                            }
                                            Command.Item["AuthorID"] = myView.AuthorID;
                                            Command.Item["Action"] = "FIN";
                                            Command.Item["Modified"] = false;
                                            Command.Item["UnlockRequest"] = true;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                    goto case "SET";


                                case "TRANSLATE":
                                    // TRANSLATE text is sent raw, with no tag stripping, and only
                                    // when rb_TransrateText is chosen.
                                    if(rb_TransrateText.Checked == false )
                                    {
                                        break;
                                    }
                                    string BackData2 = (string)Command.Item["MsgTxt"];
                                    ResultText.Text = BackData2;
                                    wSocket_Yukarinette.Send("0:" + BackData2);
                                    break;

                               
                                    
                                // A command whose Action is still "SET" passes the check below
                                // untouched; only FIN and DIRECT, including those reached by goto,
                                // are processed.
                                case "SET":
                                case "FIN":
                                case "DIRECT":

                                    //FIN もしくは DIRECT の場合
                                    if ((string)Command.Item["Action"] == "FIN" || (string)Command.Item["Action"] == "DIRECT")
                                    {

                                        // UnlockRequest is set only when this instance holds the
                                        // lock on this MsgID.
                                        if (LockedID.ContainsKey((string)Command.Item["MsgID"]) == true && LockedID[(string)Command.Item["MsgID"]] == MyUserID)
                                        {
                                            Command.Item["UnlockRequest"] = true;

                                        }

                                        if (Command.Item["MsgTxt"] != null)
                                        {
                                            // Text holding "◤" is copied into MsgTxt_Ex, which
                                            // then skips the tag stripping below.
                                            if (((string)Command.Item["MsgTxt"]).IndexOf("◤") >= 0)
                                            {
                                                Command.Item["MsgTxt_Ex"] = (string)Command.Item["MsgTxt"];
                                            }

                                            if (Command.ContainsKey("MsgTxt_Ex") == false)
                                            {
                                                // Removes angle-bracket tags non-greedily, so
                                                // "a<b>c<d>e" becomes "ace". When anything was
                                                // removed, the tagged original is kept in MsgTxt_Ex
                                                // and MsgTxt takes the stripped text.
                                                // This only runs when nothing earlier, such as
                                                // CANCEL or the "◤" check, has set MsgTxt_Ex.
                                                string MsgTxt = Regex.Replace((string)Command.Item["MsgTxt"], @"<.*?>", "");
                                                //括弧ありで要求が来た場合、括弧付き情報を付属情報に統合
                                                if ((string)Command.Item["MsgTxt"] != MsgTxt)
                                                {
                                                    Command.Item["MsgTxt_Ex"] = Command.Item["MsgTxt"];
                                                    Command.Item["MsgTxt"] = MsgTxt;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A null MsgTxt becomes empty, so the message sent is
                                            // just "0:".
                                            Command.Item["MsgTxt"] = "";
                                        }


                                        // With translation chosen instead, FIN and DIRECT text is
                                        // still cleaned here but not shown or sent.
                                        if (rb_OrignText.Checked == true)
                                        {
                                            // This forwards MsgTxt as stored in the command, after
                                            // the tag removal above.
                                            string BackData = (string)Command.Item["MsgTxt"];
                                            
                                            ResultText.Text = BackData;
                                            wSocket_Yukarinette.Send( "0:" +BackData);
                                        }

                                    }
                                    break;
                                // DEL does nothing and returns NG.
                                case "DEL":
                                    break;

                                //ユーザーを外すの要求
                                case "NEXT":
                                    // NEXT is accepted with no action and returns NG.
                                    break;




                            }
                        }

                        break;

                    case "POPUP":
                        // The box is modal and owned by this form, so this call waits until it is
                        // closed, then returns NG.
                        MessageBox.Show(this, (string)Command.Item["MsgTxt"], "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;


                    case "END_APPLICATION":
                        // Exit asks the message loop to stop and close the forms; CommandRequest
                        // still returns NG to its caller.
                        System.Windows.Forms.Application.Exit();
                        break;

                }

            }
            catch (Exception ex)
            { }

            // This reaches the caller after every branch, including the caught-exception path.
            return ReturnValue;
        }
    }
}
