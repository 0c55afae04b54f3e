/*
 * Uploads the main window's Caption.xml to a configured relay URL as a multipart POST, roughly
 * every three seconds, on a background thread. Machan_Comm_Start launches CommandRequest_Task,
 * whose loop keeps running only while CommandRequest_TaskHandle still points to its own thread;
 * Machan_Comm_Stop ends it by clearing that handle, and a new Start replaces it. Each cycle asks
 * the window's thread to rewrite Caption.xml, waits for that to finish, then reads the file and
 * posts it with the configured ID and key. Machan_Comm_Recv sends nothing itself: it just reflects
 * INPUT/DATA commands back to the main window so they end up in the next upload.
 */
using TelvaNia;
using static TelvaNia.Minovel_Components;
using System.Security;
using System.Net;
using System;
using System.Threading;
using System.IO;
using System.Text;

namespace Minovel
{
    public class Machan_Comm_MachanWeb
    {
        #region 変数
        /// <summary>
        /// MachanWeb送信用のスレッド
        /// </summary>
        private Thread CommandRequest_TaskHandle = null;

        /// <summary>
        /// 親画面へのポインタ
        /// </summary>
        public Machan_MainWindow MainWindow = null;


        /// <summary>
        /// 設定用画面へのポインタ
        /// </summary>
        public Machan_Config_Wnd ConfigWindow = null;

        /// <summary>
        /// 入力窓へのポインタ
        /// </summary>
        public Machan_InputWnd InputWindow = null;

        /// <summary>
        /// 送信コマンドキュー
        /// </summary>
        private System.Collections.Generic.Queue<JsonConverter> TransferMsg = new System.Collections.Generic.Queue<JsonConverter>();
        #endregion

        #region 初期化処理
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="tMainWindow"></param>
        public Machan_Comm_MachanWeb(Machan_MainWindow tMainWindow,Machan_Config_Wnd tConfig,Machan_InputWnd tInput)
        {
            MainWindow = tMainWindow;
            ConfigWindow = tConfig;
            InputWindow = tInput;
        }
        #endregion

        #region 外部アクセス用処理
        /// <summary>
        /// 通信開始処理
        /// </summary>
        public void Machan_Comm_Start()
        {
            TransferMsg.Clear();

            // A background thread does not keep the process alive when the application exits.
            CommandRequest_TaskHandle = new Thread(CommandRequest_Task);
            CommandRequest_TaskHandle.IsBackground = true;
            CommandRequest_TaskHandle.Start();
        }

        /// <summary>
        /// 通信停止処理
        /// </summary>
        public void Machan_Comm_Stop()
        {
            // Clearing the handle makes the loop's identity check fail on its next pass, so the
            // thread finishes its current upload and 3-second sleep before it exits; Stop does not
            // wait for it.
            TransferMsg.Clear();
            CommandRequest_TaskHandle = null;

            var cmd = new JsonConverter();
            cmd.Item["Method"] = "REGIST";
            cmd.Item["Target"] = "USER";
            cmd.Item["Mode"] = "DISCONNECT";
            cmd.Item["AuthorID"] = MainWindow.MyUserID;
            cmd.Item["SenderID"] = MainWindow.MyUserID;
            cmd.Item["ChainNG"] = "YES";
            MainWindow.CommandRequest(cmd, 2);
        }

        /// <summary>
        /// 停止処理
        /// </summary>
        public void Machan_Comm_Clear()
        {
            //特に何もしないので空っぽ
        }
        #endregion

        #region 送信処理
        /// <summary>
        /// 受信処理
        /// </summary>
        /// <param name="Command"></param>
        public void Machan_Comm_Recv(JsonConverter Command)
        {
            //MACHAN WEB側とはキューを介して送信しても意味が無い（Caption.xmlを丸ごと送る）ので送らない
            //入力データは外部経路として戻し、保存させてCaption.xmlに載せる
            if ((string)Command.Item["Method"] == "INPUT" && (string)Command.Item["Mode"] == "DATA")
            {
                // Other commands are dropped. Input data is returned as OUTER so that it is stored
                // and shows up in the Caption.xml that is uploaded next.
                Command.Item["DataRoute"] = "OUTER";
                Command.Item["ChainNG"] = "YES";
                MainWindow.CommandRequest(Command, 2);
            }
        }

        /// <summary>
        /// 受信処理（何もしない）
        /// </summary>
        /// <param name="SendMsg"></param>
        private void Recv(JsonConverter SendMsg)
        {
        }

        /// <summary>
        /// MACHAN WEBへの送信用スレッド
        /// </summary>
        public void CommandRequest_Task()
        {
            // A later Start assigns a new thread to the handle, so the old loop exits and only one
            // thread uploads.
            while (CommandRequest_TaskHandle == Thread.CurrentThread)
            {
                try
                {
                    // リクエストの作成  
                    System.Net.WebRequest oReq = System.Net.WebRequest.Create(Properties.Settings.Default.MachanWeb_RelayURL);
                    // The boundary is the millisecond TickCount as text, for example "123456", so
                    // it changes on every cycle.
                    var bondary = Environment.TickCount.ToString();

                    Encoding enc = Encoding.UTF8;

                    oReq.Method = "POST";
                    oReq.ContentType = "multipart/form-data; boundary=" + bondary;

                    // The key is copied into a new SecureString on every cycle and disposed at the
                    // end of that cycle.
                    SecureString passwd = new SecureString();
                    string text = ConfigWindow.MachanWebConnectKey.Text;
                    for (int i = 0; i < text.Length; i++)
                    {
                        char c = text[i];
                        passwd.AppendChar(c);
                    }

                    oReq.Credentials = new System.Net.NetworkCredential(ConfigWindow.MachanWebConnectID.Text, passwd);

                    string FormItem;
                    FormItem = "";
                    // The part header declares the form field "file" with the filename
                    // Caption.xml; the empty line at the end separates it from the file bytes.
                    FormItem = "--" + bondary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"Caption.xml\"\r\nContent-Type: application/octet-stream\r\nContent-Transfer-Encoding: binary\r\n\r\n";

                    try
                    {
                        string file_path = MainWindow.PictTemplate_Path + "\\Caption.xml";

                        //Invokeで呼び出さないとファイルの出力が完了していない状態のままファイルを読み込んでしまう状態が発生している
                        IAsyncResult a = MainWindow.BeginInvoke(new System.Windows.Forms.MethodInvoker(delegate
                       {
                           // Runs on the window's thread through BeginInvoke and overwrites the
                           // file as UTF-8.
                           var stream = new System.IO.StreamWriter(file_path, false, Encoding.UTF8);
                           MainWindow.MakeXmlFile(stream, 0.0, false, false, false, false);
                           stream.Flush();
                           stream.Close();
                           stream = null;
                       }));

                        // Waits at most 50 × 200 ms = 10 s for the rewrite, then reads whatever
                        // the file holds.
                        for (int i = 0; !a.IsCompleted && i < 50; i++)
                        {
                            a.AsyncWaitHandle.WaitOne(200);
                        }

                        System.IO.StreamReader inputStream = new System.IO.StreamReader(file_path);

                        // 送信するメッセージ  
                        byte[] headerbytes = enc.GetBytes(FormItem);
                        // The closing boundary starts with CRLF and ends with "--", which marks
                        // the last part.
                        FormItem = "\r\n--" + bondary + "--\r\n";
                        byte[] endbytes = enc.GetBytes(FormItem);

                        byte[] body = enc.GetBytes(inputStream.ReadToEnd());

                        try
                        {
                            //  Content-Length ヘッダの設定  
                            oReq.ContentLength = headerbytes.Length + endbytes.Length + body.Length;

                            //  コンテンツストリームを取得し、データを書き込む  
                            System.IO.Stream rs = oReq.GetRequestStream();
                            // Written in multipart order: part header, file body, closing
                            // boundary.
                            rs.Write(headerbytes, 0, headerbytes.Length);
                            rs.Write(body, 0, body.Length);
                            rs.Write(endbytes, 0, endbytes.Length);
                            rs.Close();
                        }
                        finally
                        {
                            // The file reader is closed even if writing the request fails.
                            inputStream.Close();
                            inputStream = null;
                        }

                        // レスポンスの取得  
                        HttpWebResponse oRes = oReq.GetResponse() as HttpWebResponse;

                        // GetResponse throws a WebException for error statuses, which the catch
                        // below logs; other statuses that return normally are logged as WARN.
                        if (oRes.StatusCode == HttpStatusCode.OK)
                        {
                            MainWindow.cls_Function.LogRecoder("MachanWeb", "INFO", "Sending OK");
                        }
                        else
                        {
                            MainWindow.cls_Function.LogRecoder("MachanWeb", "WARN", "Sending NG:" + oRes.StatusCode.ToString());
                        }
                        oRes.Close();
                    }
                    catch (Exception ex)
                    {
                        (ex as WebException)?.Response?.Close();
                        MainWindow.cls_Function.LogRecoder("MachanWeb", "ERROR", "sending", ex.Message);
                    }

                    // The pause between uploads, which also applies after a failed upload; one
                    // cycle lasts the upload time plus any wait plus 3 s.
                    Thread.Sleep(3000);

                    oReq = null;
                    passwd.Dispose();
                }
                catch (Exception e2)
                {
                    // Failures before the inner try, such as creating the request, skip the sleep,
                    // so the loop moves on to its next pass at once.
                    MainWindow.cls_Function.LogRecoder("MachanWeb", "ERROR", "sending", e2.Message);
                }
            }
        }
        #endregion
    }
}
