/*
 * Runs a loopback WebSocket server through which external tools exchange JSON commands with the
 * main window. It also adds menu handlers that launch helper programs, apply a preset, export the
 * conversation log to a protected PDF or to Microsoft Word with ruby readings, send heartbeats and
 * toggle pausing. WebSocket_Start registers three handlers. A connecting tool gets a GUID in the
 * shared wsSession map and a REGIST handshake. Inbound text is parsed, tagged with that GUID and
 * passed to CommandRequest. Server_SendMsg pushes outgoing JSON to every tool except the one whose
 * GUID the message carries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using SuperWebSocket;
using SuperSocket.SocketBase.Protocol;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Config;
using TelvaNia;
using static TelvaNia.Minovel_Components;
using System.Xml.Linq;
using System.Reflection;
using Microsoft.Office.Interop.Word;
using System.Runtime.Remoting.Messaging;

namespace Minovel
{
    public partial class Machan_MainWindow : Form
    {
        /// <summary>
        /// PeerConnect 起動ボタン click
        /// PeerConnectはプロセスとして起動する。
        /// </summary>
        private void mnu_PeerConnect_Click(object sender, EventArgs e)
        {
            // PeerConnect.exe is looked up in the folder of the running assembly, not the working
            // directory, so the helper has to be deployed beside it. Unlike the other launchers
            // here, this one does not touch the input exam mode afterwards.
            System.Diagnostics.ProcessStartInfo StartInfo = new System.Diagnostics.ProcessStartInfo();

            //起動するファイルのパスを取得する
            string strAppCommandLocation = System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                @"PeerConnect.exe");

            //起動するファイルを指定する
            StartInfo.FileName = strAppCommandLocation;
            // A missing file or a refused start throws from Process.Start; the error is only
            // logged, so the user sees no popup.
            try
            {
                // プロセスの起動
                System.Diagnostics.Process.Start(StartInfo);
            }
            catch (Exception exp)
            {
                cls_Function.LogRecoder("mnu_TransJulius_Click", "ERROR", "起動時にエラー発生", "Open", exp);
            }

        }

        /// ******************** 通信関連のsub関数 Start ********************
        /// <summary>
        /// WebSocketサーバを停止する
        /// </summary>
        private void WebSocket_Stop()
        {
            // Disposing stops the listener. The field keeps the disposed instance, so the non-null
            // check in WebSocket_Start still passes and calls this again before a new server
            // replaces it.
            if (APIWsServer != null)
            {
                APIWsServer.Dispose();
            }
        }

        /// <summary>
        /// 自身のプロセス開始時に開始する
        /// </summary>
        private void WebSocket_Start()
        {
            try
            {
                // Any existing server is torn down first so the old listener lets go of the port
                // before the new one binds it.
                if (APIWsServer != null) WebSocket_Stop();

                //SuperWebSocket 初期化
                APIWsServer = new WebSocketServer();
                // Default root settings; every value specific to this server comes from
                // serverConfig below.
                RootConfig rootConfig = new RootConfig();//メインリスナーの設定

                ServerConfig serverConfig = new ServerConfig
                {
                    Port = 50000,//WebSocketのポート番号
                    Ip = "127.0.0.1",//IP
                    MaxConnectionNumber = 50,//最大接続数
                    Mode = SocketMode.Tcp,//TCPで通信
                    Name = "Minovel API",//名前
                };
                // Setup has to come before the handlers are attached and before Start; attaching
                // them before Start means no session can connect without being recorded in
                // wsSession.
                APIWsServer.Setup(rootConfig, serverConfig);//WebSocketのメインリスナーの設定
                APIWsServer.NewSessionConnected += new SessionHandler<WebSocketSession>(Server_NewSessionConnected);
                APIWsServer.SessionClosed += new SessionHandler<WebSocketSession, SuperSocket.SocketBase.CloseReason>(Server_SessionClosed);
                // These handlers are raised on SuperSocket's worker threads, not the UI thread, so
                // code added to them must marshal any control access through Invoke.
                APIWsServer.NewMessageReceived += new SessionHandler<WebSocketSession, string>(server_NewMessageReceived);

                APIWsServer.Start();//スタート
            }
            catch (Exception e)
            {
                // Failures are only logged; the window keeps running and tools simply cannot
                // connect.
                cls_Function.LogRecoder("WebSocket_Start", "ERROR", "起動時にエラー発生", "Open", e);
            }
        }

        /// <summary>
        /// WebSocketクライアント切断イベントの場所
        /// </summary>
        private void Server_SessionClosed(WebSocketSession session, SuperSocket.SocketBase.CloseReason value)
        {
            // A null map or a session unknown to wsSession is ignored. The GUID is read for the
            // log before the entry is removed, because it is gone afterwards.
            if (wsSession != null)
            {
                if (wsSession.ContainsKey(session))
                {
                    cls_Function.LogRecoder("server_NewSessionConnected", "INFO", "ツール切断を確認しました。ID=" + wsSession[session], wsSession[session], null);
                    wsSession.Remove(session);
                }
            }
        }

        /// <summary>
        /// WebSocketクライアント接続時イベントの場所
        /// </summary>
        private void Server_NewSessionConnected(WebSocketSession session)
        {
            // With a null wsSession the tool stays connected but gets no ID and no handshake.
            if (wsSession != null)
            {
                // Each connection gets a fresh GUID string. Server_SendMsg later uses this ID to
                // keep the tool from receiving its own messages back.
                wsSession.Add(session, Guid.NewGuid().ToString());

                JsonConverter msg = new JsonConverter();
                // The REGIST/API/CONNECT handshake tells the tool its ExternalSID and this
                // window's MyUserID, so it can put that ID in SenderID and be accepted by
                // server_NewMessageReceived.
                msg.Item["Method"] = "REGIST";
                msg.Item["Target"] = "API";
                msg.Item["Mode"] = "CONNECT";
                msg.Item["ExternalSID"] = wsSession[session];
                msg.Item["SenderID"] = MyUserID;
                msg.Item["ChainNG"] = "YES";// Chain禁止
                // UDtalkServiceLogined is read once, at connect time; a later login change is not
                // sent to tools that are already connected.
                msg.Item["UDtalkAPI"] = UDtalkServiceLogined ? "YES" : "NO";// UDtalk専用API利用の可否
                session.Send(msg.Text);

                cls_Function.LogRecoder("server_NewSessionConnected", "INFO", "ツール接続を確認しました。ID=" + wsSession[session], wsSession[session], null);
            }
        }

        /// <summary>
        /// WebSocketクライアントからのメッセージ受信時イベントの場所
        /// </summary>
        private void server_NewMessageReceived(WebSocketSession session, string value)
        {
            // Parsing and dispatch sit in two separate try blocks, so a malformed JSON string and
            // a failed command are logged as different errors.
            JsonConverter MinovelCmd = new JsonConverter();
            try
            {
                MinovelCmd.Text = value;
                // DivideTransact_Message fills Item from Text, so it has to run before any Item
                // lookup below.
                MinovelCmd.DivideTransact_Message();

                // コマンドがどこから発生したかを明示する情報を管理
                if (wsSession.ContainsKey(session)) MinovelCmd.Item["ExternalSID"] = wsSession[session];
            }
            catch (Exception exp)// JSON文字列を解釈できない場合
            {
                // 念のためエラーを拾う catchをすることで、呼び元のスレッドが実行され続ける
                cls_Function.LogRecoder("server_NewMessageReceived", "ERROR", "JSON処理に失敗", exp.Message, exp);
                // Unparsable input is dropped here and nothing is dispatched.
                return;
            }

            // Messages are accepted on one of two paths, depending on whether the UDtalk service
            // is logged in.
            try
            {
                // 先方からのメッセージは自分のID(MyUserID)で受ける
                // SenderIDの指定がない場合は有効とする
                if (UDtalkServiceLogined)
                {
                    // UDTalkは常時リクエストを受け付ける
                    MinovelCmd.Item["ExternalSID"] = wsSession[session];
                    // DataRoute INNER marks the command as having come in through this local port
                    // before CommandRequest handles it.
                    MinovelCmd.Item["DataRoute"] = "INNER";
                    CommandRequest(MinovelCmd, 1);// 高速ローカルWebAPIを利用（このプロトコルでURI依存しているプロセスは送出できない）
                }
                else if (MinovelCmd.ContainsKey("SenderID") && ((string)MinovelCmd.Item["SenderID"]) == MyUserID || !MinovelCmd.ContainsKey("SenderID"))
                {
                    // Reaching this branch means SenderID equals MyUserID or is absent, because &&
                    // binds tighter than || in the condition above. A command carrying any other
                    // SenderID falls through to the rejection log.
                    MinovelCmd.Item["DataRoute"] = "INNER";
                    CommandRequest(MinovelCmd, 1);// 高速ローカルWebAPIを利用（このプロトコルでURI依存しているプロセスは送出できない）
                }
                else
                {
                    // Rejected commands are only logged; the sending tool gets no reply.
                    cls_Function.LogRecoder("server_NewMessageReceived", "ERROR", "APIはコマンドの受付を拒否：ユーザIDが違うか、指定がない", "", null);
                }
            }
            catch (Exception exp)
            {
                // 実行に失敗したら、警告 catchをすることで、呼び元のスレッドが実行され続ける
                cls_Function.LogRecoder("server_NewMessageReceived", "ERROR", "APIから送った文字列の実行に失敗", exp.Message, exp);
            }
        }

        /// <summary>
        /// WebSocket送信
        /// </summary>
        /// <param name="value"></param>
        private void Server_SendMsg(string value)
        {
            // With a null wsSession nothing is parsed or sent.
            if (wsSession != null)
            {
                JsonConverter msg = new JsonConverter();
                try
                {
                    msg.Text = value;
                    // If the JSON cannot be parsed, control jumps to the catch and no tool
                    // receives anything.
                    msg.DivideTransact_Message();//msgの状態にjsonのデータを入れる

                    // 発話者が自分でないテキストログを更新する場合。読み仮名と形態素情報を同時に生成する
                    if (msg.ContainsKey("Action"))
                    {
                        // Readings and morphemes are prepared only for FIN and DIRECT actions
                        // whose SenderID differs from MyUserID. Any other action skips straight to
                        // the broadcast.
                        if (((string)msg.Item["Action"]) == "FIN" ||
                            ((string)msg.Item["Action"]) == "DIRECT")
                        {
                            if ((string)msg.Item["SenderID"] != MyUserID)
                            {
                                // "Morpheme"値が既にある場合は形態素情報を作り直さない
                                if (!msg.ContainsKey("Morpheme"))
                                {
                                    // 独自演算
                                    if (((string)msg.Item["MsgTxt"]).IndexOf("◤") >= 0)
                                    {
                                        // 独自形態素法が利用されている
                                        msg.Item["Morpheme"] = cls_Function.Convert_DispayString_Morph((string)msg.Item["MsgTxt"]);
                                        // With the ◤ markers, Convert_DispayString_Morph takes the
                                        // morpheme split from the text itself. MeCab only supplies
                                        // the Kana, and it runs on the marker-free text from
                                        // Convert_DispayString_NormalText.
                                        MorphResult RubiMorph = MakeMecabMorph(cls_Function.Convert_DispayString_NormalText((string)msg.Item["MsgTxt"], true), false, false, false);
                                        msg.Item["Kana"] = RubiMorph.KanaData;
                                    }
                                    else
                                    {
                                        // Mecab処理を行う
                                        MorphResult RubiMorph = MakeMecabMorph((string)msg.Item["MsgTxt"], false, false, false);
                                        // For plain text, MeCab provides both the morpheme data
                                        // and the kana reading.
                                        msg.Item["Morpheme"] = RubiMorph.MorphData;
                                        msg.Item["Kana"] = RubiMorph.KanaData;
                                    }
                                }
                                else
                                {
                                    // Mecab処理を行う
                                    MorphResult RubiMorph = MakeMecabMorph((string)msg.Item["MsgTxt"], false, false, false);
                                    // A Morpheme already present is kept as it is; only Kana is
                                    // regenerated from MsgTxt.
                                    msg.Item["Kana"] = RubiMorph.KanaData;
                                }
                            }
                        }
                    }

                    // A DisableAPI value of true suppresses the broadcast. The cast expects a
                    // boolean, so a value of any other type throws into the catch below, and that
                    // also skips sending.
                    if (!msg.ContainsKey("DisableAPI") || (bool)msg.Item["DisableAPI"] == false)
                    {
                        // Sends run concurrently, one per session. The ContainsKey check skips a
                        // session that was closed and removed while the loop runs.
                        Parallel.ForEach(wsSession, p =>
                        {
                            if (wsSession.ContainsKey(p.Key))
                            {
                                // A message whose ExternalSID matches this session's GUID came
                                // from that same tool, because server_NewMessageReceived stamps
                                // it, so it is not echoed back. A message without ExternalSID goes
                                // to every tool.
                                if (!msg.ContainsKey("ExternalSID") || (string)msg.Item["ExternalSID"] != wsSession[p.Key])
                                    p.Key.Send(value);
                            }
                        });
                    }
                }
                catch (Exception exp)
                {
                    // One log entry covers the whole message; sessions reached before the
                    // exception may already have received it.
                    cls_Function.LogRecoder("server_SendMsg", "ERROR", "websocket送信に失敗", exp.Message, exp);
                }
            }
        }

        /// ******************** 通信関連のsub関数 End ********************

        /// ******************** 右クリックプリセットで利用する Start ********************
        /// <summary>
        /// UDtalk用のプリセット
        /// </summary>
        private void mnu_Preset_UDtalkConfig_Click(object sender, EventArgs e)
        {
            // Puts the window into the UDtalk working setup in one step. The UDtalk line is
            // selected by calling the menu handler directly with mnu_UDtalk as sender.
            mnu_AutoScroll.Checked = true;
            mnu_CommLineSelect_Click(mnu_UDtalk, e);
            // Invoke runs the assignment on frm_Config's UI thread and waits for it; it throws if
            // that form has no window handle yet.
            frm_Config.Invoke((MethodInvoker)(() => frm_Config.AuthorName.Text = Environment.UserName));

            // mnu_KakuteiSend is checked before mnu_SendingEditingText because
            // mnu_KakuteiSend_CheckedChanged keeps the latter unchecked and disabled while the
            // former is off.
            mnu_KakuteiSend.Checked = true;
            mnu_SendingEditingText.Checked = true;
            // All input window options are set in one Invoke on that form's thread: respeak mode
            // on, cursor at the bottom only, braille assist off, Fixmode_Cur on.
            frm_InputWnd.Invoke((MethodInvoker)(() =>
            {
                frm_InputWnd.mnu_RespeakInputMode.Checked = true;
                frm_InputWnd.mnu_Cursor_Top.Checked = false;
                frm_InputWnd.mnu_Cursor_Flex.Checked = false;
                frm_InputWnd.mnu_Cursor_Bottom.Checked = true;
                frm_InputWnd.mnu_BraillAssist.Checked = false;
                frm_InputWnd.mnu_Fixmode_Cur.Checked = true;
            }));
        }
        /// ******************** 右クリックプリセット ********************

        /// <summary>
        /// PDF保存
        /// </summary>
        private void mnu_SavePDF_Click(object sender, EventArgs e)
        {
            // AllowSaveCheck can cancel the export before the file dialog opens.
            if (!AllowSaveCheck()) { return; }

            if (savePDF.ShowDialog() == DialogResult.OK)
            {
                // Fallback header. The "</font></body></html>" appended at generation closes a
                // font tag, so a replacement header must open one too.
                string htmlHeader = "<!DOCTYPE html><html><head><meta charset='UTF-8'><title>ログファイル (Minovel)</title></head><body><font size=\"+3\">\n";
                string htmlData = "";

                try
                {
                    // A readable pdf_titie.txt in ConfigRoot_Path replaces the whole header. A
                    // missing or unreadable file is ignored and the fallback stays.
                    using (StreamReader sr = new StreamReader(ConfigRoot_Path + "\\pdf_titie.txt"))
                    {
                        htmlHeader = sr.ReadToEnd();
                    }
                }
                catch { }

                try
                {
                    // ListDatabase_wDel sets the order of the entries. Labels that DataSearch_View
                    // returns null for are skipped, and types other than TEXT and PICT add
                    // nothing.
                    foreach (string btnLabel in MachanData.ListDatabase_wDel)
                    {
                        ViewDataClass viewData = cls_DS.DataSearch_View(MachanData, btnLabel);
                        if (viewData != null)
                        {
                            if (viewData.MsgType == "TEXT")
                            {
                                // Each text entry becomes one HTML paragraph.
                                htmlData += "<p>" + viewData.MsgData + "</p>\n";
                            }
                            if (viewData.MsgType == "PICT")
                            {
                                // 画像はローカルの画像サーバ経由でHTMLの<img>で取り込ませる
                                // http://127.0.0.1:58080/PICT/filename.jpg になるように調整すること
                                PictTemplate_Path.Replace("\\", "/");
                                htmlData += "<p><img src=\"http://127.0.0.1:58080/PICT/" + viewData.FileName + "\"></p>\n";
                            }
                        }
                    }
                }
                catch (Exception exp)
                {
                    // Only failures while collecting entries land here. The user is told through a
                    // POPUP command, and no file is written.
                    cls_Function.LogRecoder("mnu_SavePDF_Click", "ERROR", "PDF処理に失敗", exp.Message, exp);
                    JsonConverter msg = new JsonConverter();
                    msg.Item["Method"] = "POPUP";
                    msg.Item["MsgTxt"] = "PDF保存に失敗しました。\r\n\r\n・ファイルを既に開いてないか確認してください。\r\n・アクセス権や容量を確認してください。";
                    msg.Item["ChainNG"] = "YES";//Chain禁止
                    CommandRequest(msg, 1);
                    return;
                }

                try
                {
                    // Export runs in two stages: NReco renders the HTML to a temporary PDF, then
                    // iTextSharp copies its pages into the chosen file with encryption.
                    var htmlToPdf = new NReco.PdfGenerator.HtmlToPdfConverter();
                    var pdfBytes = htmlToPdf.GeneratePdf(htmlHeader + htmlData + "</font></body></html>");
                    var tempPdfFile = System.IO.Path.GetTempFileName();

                    // GetTempFileName has already created an empty file. The rendered bytes
                    // overwrite it so PdfReader can open it by path.
                    System.IO.File.WriteAllBytes(tempPdfFile, pdfBytes);

                    iTextSharp.text.pdf.PdfReader pdf_rd = null;
                    iTextSharp.text.Document doc = null;
                    iTextSharp.text.pdf.PdfWriter wr = null;

                    pdf_rd = new iTextSharp.text.pdf.PdfReader(tempPdfFile);
                    // Every output page takes the size of page 1 of the rendered PDF.
                    doc = new iTextSharp.text.Document(pdf_rd.GetPageSize(1));
                    // FileMode.Create overwrites an existing file. If that file is held open
                    // elsewhere, the stream cannot be created and the catch shows the popup.
                    wr = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, new System.IO.FileStream(savePDF.FileName, FileMode.Create));

                    wr.Open();
                    // Encryption has to be set before doc.Open writes the file header. The owner
                    // password is a fresh GUID that is kept nowhere, so it cannot be supplied
                    // later.
                    wr.SetEncryption(true, "", Guid.NewGuid().ToString(), 2068);

                    doc.Open();

                    var ransaction = wr.DirectContent;
                    // PdfReader pages are 1-based. Each page is imported and drawn at origin 0,0
                    // on a new page of the output.
                    for (var inc = 1; inc <= pdf_rd.NumberOfPages; inc++)
                    {
                        doc.NewPage();
                        var page = wr.GetImportedPage(pdf_rd, inc);
                        ransaction.AddTemplate(page, 0, 0);
                    }

                    // The rendered PDF's document info entries are carried over to the protected
                    // file.
                    doc.AddKeywords((string)pdf_rd.Info["Keywords"]);
                    doc.AddAuthor  ((string)pdf_rd.Info["Author"]);
                    doc.AddTitle   ((string)pdf_rd.Info["Title"]);
                    doc.AddCreator((string)pdf_rd.Info["Creator"]);
                    doc.AddSubject((string)pdf_rd.Info["Subject"]);

                    // Closing the document flushes the pages and closes the writer and its file
                    // stream.
                    doc.Close();

                    // The temporary file is removed only when every step above has succeeded.
                    System.IO.File.Delete(tempPdfFile);
                }
                catch (Exception exp)
                {
                    // Failures while rendering, encrypting or writing land here and show the same
                    // popup as the collection stage.
                    cls_Function.LogRecoder("mnu_SavePDF_Click", "ERROR", "PDF保護処理～書き出しに失敗", exp.Message, exp);
                    JsonConverter msg = new JsonConverter();
                    msg.Item["Method"] = "POPUP";
                    msg.Item["MsgTxt"] = "PDF保存に失敗しました。\r\n\r\n・ファイルを既に開いてないか確認してください。\r\n・アクセス権や容量を確認してください。";
                    msg.Item["ChainNG"] = "YES";//Chain禁止
                    CommandRequest(msg, 1);
                }
            }
        }


        /// <summary>
        /// Chatwork転送起動
        /// </summary>
        private void mnu_TransChatwork_Click(object sender, EventArgs e)
        {
            // Follows the PeerConnect launcher, for Machan_TransportChatwork.exe beside the
            // running assembly.
            System.Diagnostics.ProcessStartInfo StartInfo = new System.Diagnostics.ProcessStartInfo();

            //起動するファイルのパスを取得する
            string strAppCommandLocation = System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                @"Machan_TransportChatwork.exe");

            //起動するファイルを指定する
            StartInfo.FileName = strAppCommandLocation;
            try
            {
                // プロセスの起動
                System.Diagnostics.Process.Start(StartInfo);
            }
            catch (Exception exp)
            {
                cls_Function.LogRecoder("mnu_TransChatwork_Click", "ERROR", "起動時にエラー発生", "Open", exp);
            }

            // Whether or not the launch worked, mnu_ExamInput_Click runs with the same sender and
            // event args when mnu_ExamInput is unchecked; when it is already checked, nothing
            // changes.
            if (mnu_ExamInput.Checked == false)
            {
                mnu_ExamInput.Checked = false;
                mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// Google翻訳転送起動
        /// </summary>
        private void mnu_TransGoogleTranslate_Click(object sender, EventArgs e)
        {
            // Same launch pattern, for Minovel_TransportGoogleTranslate.exe beside the running
            // assembly.
            System.Diagnostics.ProcessStartInfo StartInfo = new System.Diagnostics.ProcessStartInfo();

            //起動するファイルのパスを取得する
            string strAppCommandLocation = System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                @"Minovel_TransportGoogleTranslate.exe");

            //起動するファイルを指定する
            StartInfo.FileName = strAppCommandLocation;
            try
            {
                // プロセスの起動
                System.Diagnostics.Process.Start(StartInfo);
            }
            catch (Exception exp)
            {
                cls_Function.LogRecoder("mnu_TransGoogleTranslate_Click", "ERROR", "起動時にエラー発生", "Open", exp);
            }

            // As in the Chatwork launcher, mnu_ExamInput_Click runs only while mnu_ExamInput is
            // unchecked.
            if (mnu_ExamInput.Checked == false)
            {
                mnu_ExamInput.Checked = false;
                mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// サウンドプレイヤー
        /// </summary>
        private void mnu_SoundPlayer_Click(object sender, EventArgs e)
        {
            // Same launch pattern, for IPCap_Sound.exe.
            System.Diagnostics.ProcessStartInfo StartInfo = new System.Diagnostics.ProcessStartInfo();

            //起動するファイルのパスを取得する
            string strAppCommandLocation = System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                @"IPCap_Sound.exe");

            //起動するファイルを指定する
            StartInfo.FileName = strAppCommandLocation;
            try
            {
                // プロセスの起動
                System.Diagnostics.Process.Start(StartInfo);
            }
            catch (Exception exp)
            {
                cls_Function.LogRecoder("mnu_SoundPlayer_Click", "ERROR", "起動時にエラー発生", "Open", exp);
            }

            // mnu_ExamInput_Click runs afterwards only while mnu_ExamInput is unchecked.
            if (mnu_ExamInput.Checked == false)
            {
                mnu_ExamInput.Checked = false;
                mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// UDPインターフェース起動クリック用のコード
        /// </summary>
        private void mnu_UDPif_Click(object sender, EventArgs e)
        {
            // Same launch pattern, for Machan_UDPPortIF.exe.
            System.Diagnostics.ProcessStartInfo StartInfo = new System.Diagnostics.ProcessStartInfo();

            //起動するファイルのパスを取得する
            string strAppCommandLocation = System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                @"Machan_UDPPortIF.exe");

            //起動するファイルを指定する
            StartInfo.FileName = strAppCommandLocation;
            try
            {
                // プロセスの起動
                System.Diagnostics.Process.Start(StartInfo);
            }
            catch (Exception exp)
            {
                cls_Function.LogRecoder("mnu_UDPif_Click", "ERROR", "起動時にエラー発生", "Open", exp);
            }

            // mnu_ExamInput_Click runs afterwards only while mnu_ExamInput is unchecked.
            if (mnu_ExamInput.Checked == false)
            {
                mnu_ExamInput.Checked = false;
                mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// Telnetインターフェース起動
        /// </summary>
        private void mnu_TelnetIF_Click(object sender, EventArgs e)
        {
            // Same launch pattern, for Minovel_TelnetIF.exe.
            System.Diagnostics.ProcessStartInfo StartInfo = new System.Diagnostics.ProcessStartInfo();

            //起動するファイルのパスを取得する
            string strAppCommandLocation = System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                @"Minovel_TelnetIF.exe");

            //起動するファイルを指定する
            StartInfo.FileName = strAppCommandLocation;
            try
            {
                // プロセスの起動
                System.Diagnostics.Process.Start(StartInfo);
            }
            catch (Exception exp)
            {
                cls_Function.LogRecoder("mnu_TelnetIF_Click", "ERROR", "起動時にエラー発生", "Open", exp);
            }

            // mnu_ExamInput_Click runs afterwards only while mnu_ExamInput is unchecked.
            if (mnu_ExamInput.Checked == false)
            {
                mnu_ExamInput.Checked = false;
                mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// 心拍確認タイマー
        /// </summary>
        private void HeartbeatUpdate_Tick(object sender, EventArgs e)
        {
            try
            {
                // While the playback timer runs, no heartbeat is sent and SendCounter stays where
                // it is.
                if (!frm_Playback.TimeUpdate.Enabled)
                {
                    // 発言再生モード以外である
                    if (SendCounter % 5 == 0)
                    {
                        // 心拍番号
                        string HeartbeatID = System.Guid.NewGuid().ToString();
                        // A heartbeat is a HEARTBEAT/PING/UPDATE command with a new GUID as MsgID,
                        // so each ping is distinct. AuthorID and SenderID are both MyUserID.
                        JsonConverter MinovelCmd = new JsonConverter();
                        MinovelCmd.Item["Method"] = "HEARTBEAT";
                        MinovelCmd.Item["Mode"] = "PING";
                        MinovelCmd.Item["Action"] = "UPDATE";
                        MinovelCmd.Item["AuthorID"] = MyUserID;// 発生源（発言者・イベント発生者）を常設しておく
                        MinovelCmd.Item["SenderID"] = MyUserID;// テキストログ作者は私です
                        MinovelCmd.Item["Name"] = frm_Config.AuthorName.Text;
                        MinovelCmd.Item["MsgID"] = HeartbeatID;// 発言番号

                        CommandRequest(MinovelCmd, 1);// 高速ローカルWebAPIを利用（このプロトコルでURI依存しているプロセスは送出できない）
                    }
                    // SendCounter cycles 0,1,2,3,4,0, and a ping goes out above only on 0, so one
                    // tick in five sends. From 4, ++ gives 5 and % 5 brings it back to 0.
                    SendCounter = ++SendCounter % 5; // +1してループ
                }
            }
            catch { }
        }

        /// <summary>
        /// ポーズの切り替え（選択）
        /// </summary>
        private void mnu_LogPause_Click(object sender, EventArgs e)
        {
            // The current state is read from the menu check mark, and both flags and the check
            // mark are flipped together here.
            if (!mnu_LogPause.Checked)
            {
                // LogPause and WindowPause are static on cls_Function, so they affect all code
                // that reads them, not just this window.
                cls_Function.LogPause = true;
                cls_Function.WindowPause = true;    // 一時ウィンドウ更新停止
                mnu_LogPause.Checked = true;
            }
            else
            {
                cls_Function.LogPause = false;
                cls_Function.WindowPause = false;   // 一時ウィンドウ更新解除
                mnu_LogPause.Checked = false;
            }
        }

        /// <summary>
        /// 確定文情報の送信設定の切り替え
        /// ●mnu_KakuteiSend        確定文を送る
        /// ●mnu_SendingEditingText 未確定文を送る（確定文を送らない場合は無効）
        /// </summary>
        private void mnu_KakuteiSend_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking mnu_KakuteiSend also clears mnu_SendingEditingText. Checking it again
            // only re-enables that item and leaves it unchecked.
            if (mnu_KakuteiSend.Checked == false)
            {
                mnu_SendingEditingText.Checked = mnu_KakuteiSend.Checked;//未確定文を送る指定は、確定文を送るを指定しない場合は先方に送る必要の無い文
            }
            mnu_SendingEditingText.Enabled = mnu_KakuteiSend.Checked;// 確定文を送らない設定の場合は、未確定文章の送信も抑制する
        }

        /// <summary>
        /// 自動要約ユーティリティ起動
        /// </summary>
        private void mnu_AutoSumamry_Click(object sender, EventArgs e)
        {
            System.Diagnostics.ProcessStartInfo StartInfo = new System.Diagnostics.ProcessStartInfo();

            //起動するファイルのパスを取得する
            string strAppCommandLocation = System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                @"ZalmeTia.exe");

            //起動するファイルを指定する
            StartInfo.FileName = strAppCommandLocation;
            try
            {
                // プロセスの起動
                System.Diagnostics.Process.Start(StartInfo);
            }
            catch (Exception exp)
            {
                cls_Function.LogRecoder("mnu_AutoSumamry_Click", "ERROR", "起動時にエラー発生", "Open", exp);
            }

            if (mnu_ExamInput.Checked == false)
            {
                mnu_ExamInput.Checked = false;
                mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// シリアルポート起動
        /// </summary>
        private void mnu_SerialCom_Click(object sender, EventArgs e)
        {
            System.Diagnostics.ProcessStartInfo StartInfo = new System.Diagnostics.ProcessStartInfo();

            //起動するファイルのパスを取得する
            string strAppCommandLocation = System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                @"Minovel_SerialDriver.exe");

            //起動するファイルを指定する
            StartInfo.FileName = strAppCommandLocation;
            try
            {
                // プロセスの起動
                System.Diagnostics.Process.Start(StartInfo);
            }
            catch (Exception exp)
            {
                cls_Function.LogRecoder("mnu_SerialCom_Click", "ERROR", "起動時にエラー発生", "Open", exp);
            }

            if (mnu_ExamInput.Checked == false)
            {
                mnu_ExamInput.Checked = false;
                mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// ITBC起動
        /// </summary>
        private void mnu_MITAVIAPort_Click(object sender, EventArgs e)
        {
            System.Diagnostics.ProcessStartInfo StartInfo = new System.Diagnostics.ProcessStartInfo();

            //起動するファイルのパスを取得する
            string strAppCommandLocation = System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                @"Machan_MITAVIAPort.exe");

            //起動するファイルを指定する
            StartInfo.FileName = strAppCommandLocation;
            try
            {
                // プロセスの起動
                System.Diagnostics.Process.Start(StartInfo);
            }
            catch (Exception exp)
            {
                cls_Function.LogRecoder("mnu_MITAVIAPort_Click", "ERROR", "起動時にエラー発生", "Open", exp);
            }

            if (mnu_ExamInput.Checked == false)
            {
                mnu_ExamInput.Checked = false;
                mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// Wordデータ
        /// </summary>
        private void mnu_SaveWord_Click(object sender, EventArgs e)
        {
            // The popup is requested before the transfer because the COM calls below hold this
            // handler until the whole log has been written.
            if (!AllowSaveCheck()) { return; }
            JsonConverter msg = new JsonConverter();
            msg.Item["Method"] = "POPUP";
            msg.Item["MsgTxt"] = "今からMicrosoft Wordへ転送します。\r\nやりとりに時間がかかります。\r\n\r\nフリーズしたように見えますが、\r\nしばらくお待ちください。";
            msg.Item["ChainNG"] = "YES";//Chain禁止
            CommandRequest(msg, 1);

            try
            {
                Microsoft.Office.Interop.Word.Application WordApp;

                // アプリ起動
                if (mnu_ShowMSWord.Checked)
                {
                    // Creating Application starts Word over COM. mnu_ShowMSWord only decides
                    // whether Word is visible while the text is written.
                    WordApp = new Microsoft.Office.Interop.Word.Application();// Wordを起動
                    WordApp.Visible = true;
                }
                else
                {
                    WordApp = new Microsoft.Office.Interop.Word.Application();// Wordを起動
                    WordApp.Visible = false;
                }

                //各種設定 
                Microsoft.Office.Interop.Word.Documents objDocuments = WordApp.Documents;
               Microsoft.Office.Interop.Word.Document dcNew;
                object objTemplate, objNewTemplate, objDocumentType, objMissing;
                objTemplate = System.Type.Missing;
                objNewTemplate = System.Type.Missing;
                objDocumentType = System.Type.Missing;
                objMissing = System.Type.Missing;

                // Type.Missing for every optional argument lets Word apply its defaults to the new
                // document.
                dcNew = objDocuments.Add(ref objTemplate, ref objNewTemplate, ref objDocumentType, ref objMissing);// ドキュメント新規作成

                Microsoft.Office.Interop.Word.Paragraphs objParas = dcNew.Content.Paragraphs;// ドキュメントの内容,パラグラフ
                objMissing = System.Type.Missing;
                // An empty paragraph is added to the new document before any text.
                objParas.Add(ref objMissing);
                
                try
                {
                    foreach (string btnLabel in MachanData.ListDatabase_wDel)
                    {
                        ViewDataClass viewData = cls_DS.DataSearch_View(MachanData, btnLabel);
                        if (viewData != null)
                        {
                            if (viewData.MsgType == "TEXT")
                            {
                                // ここに発言を入れる
                                String Msg = viewData.MsgData;

                                // MeCab runs once on the whole message with the markers stripped.
                                // Its MorphList is then matched against the raw Msg, so a written
                                // form that does not appear in Msg is never chosen.
                                MorphResult MinovelTalk = MakeMecabMorph(cls_Function.Convert_DispayString_NormalText(Msg, true), false, false, false);

                                // 未処理文の先頭に最も近く、最も長い単語を取り出してRubiを付与する
                                while (Msg != "")
                                {
                                    string TalkElement_Protect1 = "";
                                    string TalkElement_Protect2 = "";
                                    int    TalkElement = -1;

                                    // A morpheme replaces the current pick only if it starts
                                    // earlier and is also longer, so the result depends on
                                    // MorphList order. With Msg "ABCD", if "CD" at 2 is seen
                                    // before "A" at 0, "CD" stays because "A" is not longer; "AB"
                                    // is then written plain and "CD" follows.
                                    foreach (Dictionary<string, string> var in MinovelTalk.MorphList)
                                    {
                                        int p = Msg.IndexOf(var["writtenForm"]);
                                        if (p >= 0)
                                        {
                                            // 指定した文字列が最初に登場位置が入っているかを判定する（発言の未処理文の最も先頭に近い漢字等を探す
                                            if (TalkElement == -1 || TalkElement > p)
                                            {
                                                // 表記文の方が長いことが判明したので差し替える
                                                if (TalkElement_Protect1.Length < var["writtenForm"].Length)
                                                {
                                                    TalkElement_Protect1 = var["writtenForm"];
                                                    TalkElement_Protect2 = var["spokenForm"];
                                                    TalkElement = p;
                                                }
                                            }
                                        }
                                    }

                                    // Ruby表記を抑制する（主にクリップボードに丸投げするとき）
                                    if (mnu_MSWord_NoRubi.Checked)
                                    {
                                        // With ruby suppressed, the whole remaining message is
                                        // written as plain text in one piece.
                                        TalkElement = -1;
                                    }

                                    // 表記ゆれ防止
                                    if (mnu_MSWord_Plastic.Checked)
                                    {
                                        // 何故か <CR><LF>が動作しないのでword流儀に合わせる
                                        TalkElement_Protect1 = TalkElement_Protect1.Replace("\r\n", "");
                                        Msg = Msg.Replace("\r\n", "");

                                        // Each 。 gets a line break of its own. Because line breaks
                                        // are stripped first, the loop's repeated passes do not
                                        // double them: "A。B" becomes "A。\r\nB", is stripped back
                                        // to "A。B", and becomes "A。\r\nB" again.
                                        TalkElement_Protect1 = TalkElement_Protect1.Replace("。", "。\r\n");
                                        Msg = Msg.Replace("。", "。\r\n");
                                    }

                                    // 後続処理（Rubi化処理、既存文,以降を出力して終了）
                                    if (TalkElement == -1)
                                    {
                                        // 付与処理が終了したら、残りを並べて終了
                                        addTextToWord(ref dcNew, WdColorIndex.wdAuto, Msg, "");
                                        // Clearing Msg and breaking both end the loop.
                                        Msg = "";
                                        break;
                                    }
                                    else
                                    {
                                        // 前段に文字列がまだ残っている（セリフ内でRubiありのケースが出てきた場合）
                                        if (TalkElement > 0)
                                        {
                                            // 最初の位置が0ではない場合は、0番～TalkElementまで出力して処理を進める
                                            addTextToWord(ref dcNew, WdColorIndex.wdAuto, Msg.Substring(0, TalkElement), "");
                                        }

                                        // 単語を出力する（読みが異なる場合はRubi付き）
                                        if ( TalkElement_Protect1 != TalkElement_Protect2 && TalkElement_Protect2 != "*")
                                        {
                                            // Ruby is attached only when the reading differs from
                                            // the written form and is not "*"; otherwise the word
                                            // is written plain.
                                            addTextToWord(ref dcNew, WdColorIndex.wdAuto, TalkElement_Protect1, TalkElement_Protect2);
                                        }
                                        else
                                        {
                                            // After the word is written, Msg is cut past it. For
                                            // example, with TalkElement 2 and a two-character
                                            // word, Substring(4) continues from the fifth
                                            // character.
                                            addTextToWord(ref dcNew, WdColorIndex.wdAuto, TalkElement_Protect1, "");
                                        }

                                        // 変数を少し再定義する
                                        Msg = Msg.Substring(TalkElement + TalkElement_Protect1.Length);
                                    }
                                }

                                // Carrige Returnが立っている発言はCRを添える
                                if (!mnu_MSWord_Plastic.Checked && viewData.CarrigeReturn)
                                {
                                    // In the Plastic mode, line breaks come from the 。 rule
                                    // instead, so the entry's CarrigeReturn flag is not used.
                                    addTextToWord(ref dcNew, WdColorIndex.wdAuto, "\r\n", "");
                                }
                            }

                            if(viewData.MsgType == "PICT")
                            {
                                string PictureDir = PictTemplate_Path + Path.DirectorySeparatorChar; // GDI+ opens it natively: no backslash mapping under Mono
                                // Image.FromFile is outside the inner try, so a missing or
                                // unreadable picture aborts the whole transfer through the outer
                                // catch and its popup.
                                System.Drawing.Image Pict = System.Drawing.Image.FromFile(PictureDir + viewData.FileName);
                                // The image returned by MachanFunction.CreateNegativeImage is what
                                // gets inserted.
                                Pict = MachanFunction.CreateNegativeImage(Pict);
                                
                                try
                                {
                                    // PNGファイルを出力する
                                    Pict.Save(PictureDir + "@@tmp.png", System.Drawing.Imaging.ImageFormat.Png);

                                    // The converted image is saved under the fixed name @@tmp.png
                                    // in the picture folder, inserted by path, then deleted. A
                                    // failure in these steps is swallowed and the picture is
                                    // skipped without a popup.
                                    addPictureToWord(ref dcNew, PictureDir + "@@tmp.png");
                                    // PNGファイルを消し込む
                                    File.Delete(PictureDir + "@@tmp.png");

                                    // A line break after each picture starts the next entry on a
                                    // new line.
                                    addTextToWord(ref dcNew, WdColorIndex.wdAuto, "\r\n", "");
                                }
                                catch { }
                            }
                        }
                    }
                }
                catch (Exception exp)
                {
                    // 実行に失敗したら、警告
                    cls_Function.LogRecoder("mnu_SaveWord_Click", "ERROR", "エラー発生", "Transfer", exp);
                    // This return skips the visibility step below, so Word can stay running with
                    // the partial document and stay hidden if it was started that way.
                    JsonConverter msg2 = new JsonConverter();
                    msg2.Item["Method"] = "POPUP";
                    msg2.Item["MsgTxt"] = "WORD転送に失敗しました。\r\n\r\n・一度Wordを終了させてみてください。\r\n・アクセス権や容量を確認してください。";
                    msg2.Item["ChainNG"] = "YES";//Chain禁止
                    CommandRequest(msg2, 1);
                    return;
                }

                // Word is always made visible once the transfer succeeds, and the document is left
                // open for the user to save; clearing these references does not close Word.
                WordApp.Visible = true;
                dcNew = null;
                WordApp = null;
            }
            catch (Exception exp)
            {
                // MSWORD処理に失敗したら、警告
                cls_Function.LogRecoder("mnu_SaveWord_Click", "ERROR", "エラー発生", "Transfer", exp);
                // Reached when Word cannot be started or the document cannot be created, which is
                // why the message asks whether Word is installed.
                JsonConverter msg2 = new JsonConverter();
                msg2.Item["Method"] = "POPUP";
                msg2.Item["MsgTxt"] = "WORD転送に失敗しました。\r\n\r\n・Wordがインストールされていますか？。";
                msg2.Item["ChainNG"] = "YES";//Chain禁止
                CommandRequest(msg2, 1);
            }
        }

        /// <summary>
        /// Word's Content range ends after the document's final paragraph mark, so End - 1 is the
        /// position just before it. For an empty document, whose Content spans 0 to 1, this returns
        /// 0.
        /// </summary>
        private static int getLastPositionOfWord(ref Microsoft.Office.Interop.Word.Document document)
        {
            return document.Content.End - 1;
        }

        }

}
