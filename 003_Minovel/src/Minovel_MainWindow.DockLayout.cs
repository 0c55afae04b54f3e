/*
 * Serves the caption display over HTTP and saves and restores the docking window layout. OnRequest
 * handles each request in one of three ways: it serves static files from HttpDocRoot_Path, serves
 * images from PictTemplate_Path under "PICT/", or answers "caption.xml" by calling MakeXmlFile.
 * MakeXmlFile snapshots the keys of MachanData and MachanDataAlert under their locks and streams
 * one Message element per caption change, then a LASTDATE marker, then display settings read from
 * the config and display forms. SaveDockLayout and LoadDockLayout write and read dockPanel1 as
 * XML. During loading, GetDockContentFromPersistString maps each saved name back to the existing
 * form instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

using System.Security.Cryptography;

using System.Net.Mail;
using System.Net;
using System.Net.NetworkInformation;

using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Reflection;

using System.Data.SqlClient;

using Microsoft.Win32;

using WeifenLuo.WinFormsUI.Docking;
using TelvaNia;
using System.Web;
using Mono.Nat;
using static TelvaNia.Minovel_Components;




namespace Minovel
{
  public partial class Machan_MainWindow : Form
  {
    /// <summary>
    /// WEBサーバー用
    /// </summary>
    public void OnRequest(object sender, HttpServer.RequestEventArgs e)
    {
      // Handler for the HTTP listener, which the caption browser page polls; any exception inside
      // the outer try becomes a plain-text 500 body plus a log entry.
      HttpServer.HttpListener listener = (HttpServer.HttpListener)sender;
      HttpServer.IRequest request = e.Request;
      HttpServer.IResponse response = e.Response;

      string urlPath = request.Uri.AbsolutePath;

      try
      {
        // A path ending in "/" gets "index.html" appended, so "/" becomes "/index.html" before the
        // separators are stripped below.
        if (urlPath.Substring(urlPath.Length - 1) == "/")
          urlPath += "index.html";
        // Removes every "/", "../" and "..\" from the path, so "/docs/index.html" becomes
        // "docsindex.html" and "/a/../b.txt" becomes "ab.txt"; only names directly inside
        // HttpDocRoot_Path can be reached.
        urlPath = Regex.Replace(urlPath, @"(/|\.\./|\.\.\\)", "");

        string path;
        try
        {
          // Combining with the document root can throw on characters that are invalid in a path,
          // so that error gets its own 500 reply before any file access.
          path = Path.Combine(HttpDocRoot_Path, urlPath);
        }
        catch (Exception ex)
        {
          
          StreamWriter swServerError = new StreamWriter(response.Body);
          swServerError.AutoFlush = true;
          swServerError.Write("500 - Internal Error.");
          swServerError.Flush();
          cls_Function.LogRecoder("HTTPServer", "ERROR", "500:" + ex.Message, urlPath, ex);
          return;
        }

        // The file must exist and, once resolved, still lie below the document root; otherwise the
        // request falls through to the caption.xml, PICT and 404 checks.
        if (File.Exists(path) && IsUnderFolder(HttpDocRoot_Path, path))
        {
          FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
          // Copies the file to the response one byte at a time until the stream position reaches
          // its length.
          while (fs.Position < fs.Length)
          {
            response.Body.WriteByte((byte)fs.ReadByte());
          }

          // The content type is derived from the file extension, and it is set only after the body
          // has been written.
          response.ContentType = new HttpServer.Headers.ContentTypeHeader(
            HttpServer.ContentTypeHelper.GetType(Path.GetExtension(path)).ToString()
          );
          fs.Close();
        }
        else if (request.Uri.Segments.Length > 1 && request.Uri.Segments[1].ToLower() == "caption.xml")
        {
          response.ContentType.Value = "text/xml";
          StreamWriter sw = new StreamWriter(response.Body);
          sw.AutoFlush = true;
          char[] charsToTrim = { '\r', '\n', ' ' };
          // The date parameter has trailing CR, LF and spaces trimmed before it is parsed as the
          // client's last-seen time.
          String rdatestr = request.Parameters["date"]?.ToString().TrimEnd(charsToTrim);
          String rlang = request.Parameters["lang"]?.ToString();
          String rall = request.Parameters["all"]?.ToString();
          String rID = request.Parameters["id"]?.ToString();
          String rDataOnly= request.Parameters["DataOnly"]?.ToString().ToLower();
          String rMainDisp = request.Parameters["MainDisp"]?.ToString().ToLower();

          bool rlangB = false;
          bool rDataOnlyB = false;
          bool rMainDispB = false;
          // Any lang value other than "ja" requests translated output; an absent value keeps the
          // original text.
          if (rlang != null && rlang != "ja")
            rlangB = true;
          else
            rlangB = false;
          if (rDataOnly != null && rDataOnly.ToLower() == "true")
            rDataOnlyB = true;
          else
            rDataOnlyB = false;
          if (rMainDisp != null && rMainDisp.ToLower() == "true")
            rMainDispB = true;
          else
            rMainDispB = false;

          long rDate;
          // A missing or unparsable date leaves rDate at 0, which means no items are filtered out
          // by time.
          long.TryParse(rdatestr, out rDate);
          long rNow = 0;

          // With an id, the client's previous access time is read from LastAccess as seconds since
          // midnight, and the current time is then stored for the next request. A date of 0 or
          // less falls back to that previous time: 0 on the first visit, or for example 3600 for
          // an access at 01:00.
          if (rID != null)
          {
            if (LastAccess.ContainsKey(rID))
              rNow = (long)LastAccess[rID].TimeOfDay.TotalSeconds;

            LastAccess[rID] = DateTime.Now;

            if (rDate <= 0)
              rDate = rNow;
          }
          else
            rNow = rDate;

          // rall is compared with "", so an absent "all" parameter (null) also passes true.
          MakeXmlFile(sw, rDate, rall != "", rlangB, rDataOnlyB, rMainDispB);
          sw.Flush();
        }
        else if (request.Uri.Segments.Length > 2 && request.Uri.Segments[1] == "PICT/")
        {
          string Contentfile = Path.Combine(PictTemplate_Path, request.Uri.Segments[2]);
          // A missing or out-of-folder image writes nothing and returns an empty response rather
          // than a 404.
          if (File.Exists(Contentfile) && IsUnderFolder(PictTemplate_Path, Contentfile))
          {
            response.ContentType = new HttpServer.Headers.ContentTypeHeader(
              HttpServer.ContentTypeHelper.GetType(Path.GetExtension(Contentfile)).ToString()
            );
            FileStream fs2 = new FileStream(Contentfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            while (fs2.Position < fs2.Length)
            {
              response.Body.WriteByte((byte)fs2.ReadByte());
            }
            fs2.Close();
          }
        }
        else
        {
          // Every other path gets a plain-text 404 body and a log entry carrying the path after
          // stripping.
          StreamWriter swServerError = new StreamWriter(response.Body);
          swServerError.AutoFlush = true;
          swServerError.Write("404 - File/Service not found.");
          swServerError.Flush();
          cls_Function.LogRecoder("HTTPServer", "ERROR", "404:" + urlPath, urlPath, null );
        }
      }
      catch (Exception ex)
      {
        StreamWriter swServerError = new StreamWriter(response.Body);
        swServerError.AutoFlush = true;
        swServerError.Write("500 - Internal Error.");
        swServerError.Flush();
        cls_Function.LogRecoder("HTTPServer", "ERROR", "500" + ex.Message, urlPath, ex);
      }
    }

    /// <summary>
    /// 指定したパスがフォルダ内にあるかを判定する
    /// </summary>
    private static bool IsUnderFolder(string baseFolder, string path)
    {
      // The base folder is normalised to its full path with exactly one trailing separator, so a
      // sibling such as "C:\root2\x" does not match a base of "C:\root". An empty base means the
      // current directory.
      string root = Path.GetFullPath(String.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
        .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
      string full = Path.GetFullPath(path);
      // The comparison ignores case, following Windows file name rules.
      return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 字幕表示画面用のデータを送信する
    /// </summary>
    public void MakeXmlFile(TextWriter writer, double Pos, bool AllData = false, bool translated = false, bool NoConfig = false, bool MainDispMode = false)
    {
      // Writes a Caption/Item XML wrapper; each Message element holds the ToString text of one
      // JsonConverter. The order is: the DATASET control, one ADD or DEL per key, LASTDATE, then
      // the display settings unless NoConfig is set.
      writer.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n");
      writer.Write("<Caption>\n");

      writer.Write(" <Item>\n");
      JsonConverter DispMsg = new JsonConverter();
      DispMsg.Item["Method"] = "CONTROL";
      DispMsg.Item["Action"] = "DATASET";
      DispMsg.Item["MsgID"] = CaptionUnitID;

      writer.Write("    <Message>\n");
      writer.Write(DispMsg.ToString());
      writer.Write("    </Message>\n");

      //最終表示時間を求める
      double LastDate = Pos;

      try
      {
        int Count = 0;
        string senderID = "";

        // Regular captions are processed first, then alerts; senderID carries over from one
        // storage to the next.
        foreach (var MDS in new MachanDataStorage[] { MachanData, MachanDataAlert })
        {
          List<string> datalist = new List<string>();

          // The key list is copied while SyncRoot is locked, so the lookups below work on a stable
          // snapshot even if the storage changes meanwhile.
          lock (MDS.ListDatabase.SyncRoot)
          {
            var ListWork = MDS.ListDatabase.Where((p) =>
            {
              // Keys whose view entry is older than Pos are skipped; keys with no view entry are
              // always kept, which lets deleted items reach the DEL branch.
              if (MDS.Data_View.ContainsKey(p) && MDS.Data_View[p].LastDate < Pos)
                return false;
              else
                return true;
            } );

            datalist.AddRange(ListWork.ToList());
          }

          if (datalist.Count > 0)
          {
            foreach (String key in datalist)
            {
              // A non-null result produces an ADD message; a null result produces a DEL message,
              // so the client removes that MsgID.
              var Value = cls_DS.DataSearch_View(MDS, key, 0, true, false, false);
              if (Value != null)
              {
                JsonConverter DispMsg2 = new JsonConverter();

                //発話ID
                DispMsg2.Item["Action"] = "ADD";
                DispMsg2.Item["CR"] = Value.CarrigeReturn ? "RETURN" : "";
                DispMsg2.Item["Method"] = Value.MsgType;
                DispMsg2.Item["MsgID"] = Value.MsgID;
                DispMsg2.Item["AuthorID"] = Value.AuthorID;     //Ver1.8.9.56 メッセージIDからAuthorIDを分離
                DispMsg2.Item["ShowText"] = Value.Enabled;
                DispMsg2.Item["Mode"] = Value.LastStatus;
                if (Value.MsgSubData != null && Value.MsgSubData != "")
                  DispMsg2.Item["MsgTxt_Ex"] = Uri.EscapeDataString(cls_Function.Convert_DispayString(Value.MsgSubData));

                //確定反映
                if (!mnu_KakuteiSend.Checked)
                {
                  // Unless the always-fixed menu option is checked, an item counts as finished
                  // only when its status is FIN or DIRECT.
                  if (Value.LastStatus == "FIN" || Value.LastStatus == "DIRECT")     //DIRECTはここには来ない
                    DispMsg2.Item["FixEnd"] = true;
                  else
                    DispMsg2.Item["FixEnd"] = false;
                }
                else
                {
                  //Ver1.8 確定反送受信モード　常に確定状態モードとしたい場合
                  DispMsg2.Item["FixEnd"] = true;
                }

                //テキスト/アラート
                if (Value.MsgType == "TEXT" || Value.MsgType == "ALERT")
                {
                  // Replaces &nbsp; with a space and turns angle brackets into full-width
                  // characters so the text cannot form HTML tags. The translated text below gets
                  // only the &nbsp; replacement, and a null translation is stored back on Value as
                  // "".
                  string DispTxt = Value.MsgData.Replace("&nbsp;", " ");
                  //Ver1.8.3 HTMLタグ回避
                  DispTxt = DispTxt.Replace("<", "＜");
                  DispTxt = DispTxt.Replace(">", "＞");

                  DispMsg2.Item["MsgTxt"] = DispTxt;
                  if (Value.MsgTranslateData == null)
                    Value.MsgTranslateData = "";
                  DispTxt = Value.MsgTranslateData.Replace("&nbsp;", " ");

                  DispMsg2.Item["MsgTxt_Translate"] = DispTxt;
                }

                //GRA
                if (Value.MsgType == "PICT")
                {
                  // The main display receives the full local path; other clients receive the
                  // relative "PICT/" URL, which the PICT branch of OnRequest serves.
                  string Contentfile = Path.Combine(PictTemplate_Path, Value.FileName);
                  if (MainDispMode)       //メイン画面ではF;PATHつきtoそのまま
                    DispMsg2.Item["Filename"] = Contentfile;
                  else
                    DispMsg2.Item["Filename"] = "PICT/" + Value.FileName;
                }

                //改行/Carrage Return対応 Ver1.2.6.9
                String[] MsgSender = Value.MsgID.Split(':');
                // The final CR value depends only on the part of MsgID before ':'. With IDs "A:1",
                // "A:2", "B:1" the CR values are "RETURN", "", "RETURN", so each change of sender
                // starts a new line.
                if (senderID != MsgSender[0])
                  DispMsg2.Item["CR"] = "RETURN";
                else
                  DispMsg2.Item["CR"] = "";
                senderID = MsgSender[0];

                writer.Write("    <Message>\n");
                writer.Write(DispMsg2.ToString());
                writer.Write("    </Message>\n");

                if (LastDate < Value.LastDate)
                  LastDate = Value.LastDate;

                Count++;
              }
              else
              {
                //データなし
                JsonConverter DispMsg2 = new JsonConverter();
                DispMsg2.Item["Action"] = "DEL";
                DispMsg2.Item["CR"] = "";
                DispMsg2.Item["Method"] = "TEXT";
                DispMsg2.Item["MsgID"] = key;
                DispMsg2.Item["AuthorID"] = "";     //Ver1.8.9.56 メッセージIDからAuthorIDを分離
                DispMsg2.Item["ShowText"] = false;
                DispMsg2.Item["LastDate"] = "";
                DispMsg2.Item["Mode"] = "";
                DispMsg2.Item["FixEnd"] = true;

                writer.Write("    <Message>\n");
                writer.Write(DispMsg2.ToString());
                writer.Write("    </Message>\n");

                Count++;

              }
            }
          }
        }

        // LASTDATE goes out after all items so the client can store the newest time it has seen.
        JsonConverter DispMsg3 = new JsonConverter();
        DispMsg3.Item["Method"] = "CONTROL";
        DispMsg3.Item["Action"] = "LASTDATE";
        DispMsg3.Item["Time"] = LastDate;

        writer.Write("    <Message>\n");
        writer.Write(DispMsg3.ToString());
        writer.Write("    </Message>\n");
      }
      catch (KeyNotFoundException ex)
      {
        // A KeyNotFoundException still ends the item list with a LASTDATE marker, and the messages
        // already written stay in the output. Any other exception is only logged, and no LASTDATE
        // is sent.
        JsonConverter DispMsg2 = new JsonConverter();
        DispMsg2.Item["Method"] = "CONTROL";
        DispMsg2.Item["Action"] = "LASTDATE";
        DispMsg2.Item["Time"] = LastDate;

        writer.Write("    <Message>\n");
        writer.Write(DispMsg2.ToString());
        writer.Write("    </Message>\n");
        Console.WriteLine(ex.Message);
      }
      catch (Exception ex)
      {
        cls_Function.LogRecoder("MakeXML", "ERROR", "生成に失敗：" + ex.Message, "", ex);
      }

      //表示のタイプ・色・行間等の反映
      if (!NoConfig)
      {
        // In MainDispMode this message carries the scroll-bar setting from the display window;
        // otherwise the converter is written with no items set.
        DispMsg = new JsonConverter();
        //
        //各種表示パラメータ
        //
        if (MainDispMode)
        {
          //スクロールバーの有無
          DispMsg.Item["Method"] = "DISPLAY";
          DispMsg.Item["Action"] = "SCROLLBAR";
          DispMsg.Item["Mode"] = frm_DisplayWnd.mnu_ScrollBar.Checked ? "auto" : "hidden";
          DispMsg.Item["Time"] = frm_Config.mnu_WebScrollSpeed.Value;
        }

        writer.Write("    <Message>\n");
        writer.Write(DispMsg.ToString());
        writer.Write("    </Message>\n");

        //実行後手交換で影響の出る項目
        if (frm_Config.InvokeRequired)
          frm_Config.Invoke(new MethodInvoker(() => { 
            if (!MainDispMode)
            {
              //画面表示のタイプ設定(カット・スクロール)
              DispMsg.Clear();
              DispMsg.Item["Method"] = "DISPLAY";
              DispMsg.Item["Action"] = "SCROLLBAR";
              // A checked show-only option hides the scroll bar on the client; "Time" carries the
              // web scroll speed value.
              DispMsg.Item["Mode"] = frm_Config.chk_ShowOnlyMode.Checked ? "hidden" : "auto";
              DispMsg.Item["Time"] = frm_Config.mnu_WebScrollSpeed.Value;

              writer.Write("    <Message>\n");
              writer.Write(DispMsg.ToString());
              writer.Write("    </Message>\n");
            }

            //文字間・行間
            DispMsg.Clear();
            DispMsg.Item["Method"] = "DISPLAY";
            DispMsg.Item["Action"] = "SPACE";
            // X1/Y1 and X2/Y2 hold the word and line spacing from the two spacing controls of the
            // config form.
            DispMsg.Item["X1"] = frm_Config.DispWordSpaceS.Value;
            DispMsg.Item["Y1"] = frm_Config.DispLineSpaceS.Value;
            DispMsg.Item["X2"] = frm_Config.DispWordSpaceW.Value;
            DispMsg.Item["Y2"] = frm_Config.DispLineSpaceW.Value;

            writer.Write("    <Message>\n");
            writer.Write(DispMsg.ToString());
            writer.Write("    </Message>\n");

            //フォントサイズ
            DispMsg.Clear();
            DispMsg.Item["Method"] = "DISPLAY";
            DispMsg.Item["Action"] = "SIZE";
            DispMsg.Item["FontSize"] = frm_Config.WebFontSize.Text;

            writer.Write("    <Message>\n");
            writer.Write(DispMsg.ToString());
            writer.Write("    </Message>\n");

            //色（FC）
            DispMsg.Clear();
            DispMsg.Item["Method"] = "DISPLAY";
            DispMsg.Item["Action"] = "FC";
            // Colours are sent as text produced by ColorToHtml from each colour button's
            // BackColor.
            DispMsg.Item["ForeColor"] = ColorToHtml(frm_Config.WebForeColor.BackColor);

            writer.Write("    <Message>\n");
            writer.Write(DispMsg.ToString());
            writer.Write("    </Message>\n");

            //色（BG）
            DispMsg.Clear();
            DispMsg.Item["Method"] = "DISPLAY";
            DispMsg.Item["Action"] = "BC";
            DispMsg.Item["BackColor"] = ColorToHtml(frm_Config.WebBackColor.BackColor);

            writer.Write("    <Message>\n");
            writer.Write(DispMsg.ToString());
            writer.Write("    </Message>\n");

            //Ver1.9.1 校正途中
            DispMsg.Clear();
            DispMsg.Item["Method"] = "DISPLAY";
            DispMsg.Item["Action"] = "CC";
            DispMsg.Item["CorrectColor"] = ColorToHtml(frm_Config.WebCorrectColor.BackColor);

            writer.Write("    <Message>\n");
            writer.Write(DispMsg.ToString());
            writer.Write("    </Message>\n");

            //卓上、下げアンカー
            DispMsg.Clear();
            DispMsg.Item["Method"] = "DISPLAY";
            DispMsg.Item["Action"] = "ANKER";
            DispMsg.Item["Mode"] = frm_DisplayWnd.mnu_ShowCursor.Checked ? "ON" : "OFF";

            writer.Write("    <Message>\n");
            writer.Write(DispMsg.ToString());
            writer.Write("    </Message>\n");
          } ));
        else
        {
          // Same sequence as the Invoke branch, taken when the caller is already on the UI thread.
          if (!MainDispMode)
          {
            //画面表示のタイプ設定(カット・スクロール)
            DispMsg.Clear();
            DispMsg.Item["Method"] = "DISPLAY";
            DispMsg.Item["Action"] = "SCROLLBAR";
            DispMsg.Item["Mode"] = frm_Config.chk_ShowOnlyMode.Checked ? "hidden" : "auto";
            DispMsg.Item["Time"] = frm_Config.mnu_WebScrollSpeed.Value;

            writer.Write("    <Message>\n");
            writer.Write(DispMsg.ToString());
            writer.Write("    </Message>\n");
          }

          //文字間・行間
          DispMsg.Clear();
          DispMsg.Item["Method"] = "DISPLAY";
          DispMsg.Item["Action"] = "SPACE";
          DispMsg.Item["X1"] = frm_Config.DispWordSpaceS.Value;
          DispMsg.Item["Y1"] = frm_Config.DispLineSpaceS.Value;
          DispMsg.Item["X2"] = frm_Config.DispWordSpaceW.Value;
          DispMsg.Item["Y2"] = frm_Config.DispLineSpaceW.Value;

          writer.Write("    <Message>\n");
          writer.Write(DispMsg.ToString());
          writer.Write("    </Message>\n");

          //フォントサイズ
          DispMsg.Clear();
          DispMsg.Item["Method"] = "DISPLAY";
          DispMsg.Item["Action"] = "SIZE";
          DispMsg.Item["FontSize"] = frm_Config.WebFontSize.Text;

          writer.Write("    <Message>\n");
          writer.Write(DispMsg.ToString());
          writer.Write("    </Message>\n");

          //色（FC）
          DispMsg.Clear();
          DispMsg.Item["Method"] = "DISPLAY";
          DispMsg.Item["Action"] = "FC";
          DispMsg.Item["ForeColor"] = ColorToHtml(frm_Config.WebForeColor.BackColor);

          writer.Write("    <Message>\n");
          writer.Write(DispMsg.ToString());
          writer.Write("    </Message>\n");

          //色（BG）
          DispMsg.Clear();
          DispMsg.Item["Method"] = "DISPLAY";
          DispMsg.Item["Action"] = "BC";
          DispMsg.Item["BackColor"] = ColorToHtml(frm_Config.WebBackColor.BackColor);

          writer.Write("    <Message>\n");
          writer.Write(DispMsg.ToString());
          writer.Write("    </Message>\n");

          //Ver1.9.1 校正途中
          DispMsg.Clear();
          DispMsg.Item["Method"] = "DISPLAY";
          DispMsg.Item["Action"] = "CC";
          DispMsg.Item["CorrectColor"] = ColorToHtml(frm_Config.WebCorrectColor.BackColor);

          writer.Write("    <Message>\n");
          writer.Write(DispMsg.ToString());
          writer.Write("    </Message>\n");

          //卓上、下げアンカー
          DispMsg.Clear();
          DispMsg.Item["Method"] = "DISPLAY";
          DispMsg.Item["Action"] = "ANKER";
          DispMsg.Item["Mode"] = frm_DisplayWnd.mnu_ShowCursor.Checked ? "ON" : "OFF";

          writer.Write("    <Message>\n");
          writer.Write(DispMsg.ToString());
          writer.Write("    </Message>\n");
        }
      }

      // The wrapper is closed after every path, including the exception paths above.
      writer.Write("  </Item>\n");
      writer.Write("</Caption>\n");
    }

    //
    // Ver1.9.8 ウィンドウレイアウト保存
    //

    /// <summary>
    /// 現状のレイアウトを保存する
    /// </summary>
    public void SaveDockLayout(string SaveFileName)
    {
      try
      {
        // A null or empty name saves to Window.config in ConfigRoot_Path; errors are only logged.
        if (!String.IsNullOrEmpty(SaveFileName))
          dockPanel1.SaveAsXml(SaveFileName, Encoding.UTF8);
        else
          dockPanel1.SaveAsXml(ConfigRoot_Path + @"\Window.config", Encoding.UTF8);
      }
      catch (Exception ex)
      {
        cls_Function.LogRecoder("SaveDockLayout", "ERROR", "レイアウト保存に失敗", "SaveDockLayout", ex);
      }
    }

    /// <summary>
    /// 指定したレイアウトを表示する
    /// </summary>
    public void LoadDockLayout(string Filename)
    {
      try
      {
        // An explicit file name that does not exist leaves the current layout untouched.
        if (!String.IsNullOrEmpty(Filename))
        {
          //存在チェック
          if (File.Exists(Filename))
          {
            // mnu_DirectionMode stays visible only while the layout is rebuilt; it is hidden again
            // after a successful load.
            mnu_DirectionMode.Visible = true;
            // Disposes the first docked content until none remain; this relies on Dispose removing
            // the item from Contents.
            while (dockPanel1.Contents.Count > 0)
            {
              dockPanel1.Contents[0].DockHandler.Dispose();
            }

            // LoadFromXml calls GetDockContentFromPersistString for each saved pane so that the
            // pane is bound to the existing form.
            DeserializeDockContent deserializeDockContent = new DeserializeDockContent(GetDockContentFromPersistString);
            dockPanel1.LoadFromXml(Filename, deserializeDockContent);
            mnu_DirectionMode.Visible = false;
          }
        }
        else if (File.Exists(ConfigRoot_Path + @"\Window.config"))
        {
          mnu_DirectionMode.Visible = true;
          while (dockPanel1.Contents.Count > 0)
          {
            dockPanel1.Contents[0].DockHandler.Dispose();
          }

          DeserializeDockContent deserializeDockContent = new DeserializeDockContent(GetDockContentFromPersistString);
          dockPanel1.LoadFromXml(ConfigRoot_Path + @"\Window.config", deserializeDockContent);
          mnu_DirectionMode.Visible = false;
        }
        else
          mnu_InitLayout_Click(null, null);
      }
      catch (Exception ex)
      {
        // A failed load closes every window and falls back to the initial layout before logging.
        mnu_DirectionMode.Visible = true;
        AllWindow_Close();
        mnu_InitLayout_Click(null, null);
        mnu_DirectionMode.Visible = false;

        cls_Function.LogRecoder("LoadDockLayout", "ERROR", "レイアウト再現に失敗", "LoadFromXml", ex);
      }
    }

    /// <summary>
    /// カスタムDockのポインタを返す
    /// </summary>
    private IDockContent GetDockContentFromPersistString(string persistString)
    {
      // Strips namespace prefixes so layouts saved under older namespaces still match. "Minovel."
      // is removed first; it is not a substring of "Minovel2015.", so those prefixes are handled
      // by their own replacements.
      string persistStr = persistString;

      //Ver1.9.9 フルネームが想定外（Ver1.9.5）
      persistStr = persistStr.Replace("Minovel.", "");

      //旧バージョンの名前あわせ
      persistStr = persistStr.Replace("Minovel2015.", "");
      persistStr = persistStr.Replace("Minovel2016.", "");
      persistStr = persistStr.Replace("Minovel2017.", "");

      //Ver1.8.9.59 ウィンドウレイアウト対応
      switch (persistStr)
      {
        case "Machan_AlertMessage":
          return frm_Alert;
        case "Machan_Caption":
          return frm_Caption;
        case "Machan_Config_Wnd":
          return frm_Config;
        case "Machan_DataManage":
          return frm_DataManageWnd;
        case "Machan_DisplayWnd":
          return frm_DisplayWnd;
        case "Machan_FileListControl":
          return frm_FileList;
        case "Machan_Input_Audio_Controls":
          return frm_VoiceControl;
        case "Machan_InputWnd":
          return frm_InputWnd;
        case "Machan_WordSense":
          return frm_WordSenseWnd;
        case "Machan_MediaPlayerWnd":
          return frm_MediaPlayer;
        case "Machan_MessageWnd":
          return frm_MsgWnd;
        case "Machan_PartnerWnd":
          return frm_PartnerWnd;
        case "Machan_Preview":
          return frm_PreviewWnd;
        case "Machan_QRcode":
          return frm_QRcode;
        case "Machan_Respeak_Correct":
          return frm_RespeakCorrect;
        case "Machan_RollEditWnd":
          return frm_RollEditWnd;
        case "Machan_ScriptWnd":
          return frm_ScriptWnd;
        case "Machan_SubMonDisp":
          return frm_SubDisplayWnd;
        case "Machan_TegakiWnd":
          return frm_Tegaki;
        case "Machan_TraceLogWnd":
          return frm_TraceLogWnd;
        case "Machan_WordList":
          return frm_WordList;
        case "Machan_MecabResultFix":
          return frm_MecabResultFix;
        case "Machan_MediaPlayer":
          return frm_MediaPlayer;
        case "Machan_Playback":
          return frm_Playback;
        case "Machan_VoiceQue":
          return frm_VoiceQue;
        case "Machan_PingForm":
          return frm_PingForm;
        case "Machan_RollMonIPtalk":
          return frm_RollMonIPtalk;
        //もしなければここに
        default:
          // Unknown names are logged with the original string and return null.
          cls_Function.LogRecoder("GetDockContentFromPersistString", "ERROR", "オブジェクトが特定できない", persistString, null);
          return null;
      }
    }
  }
}
