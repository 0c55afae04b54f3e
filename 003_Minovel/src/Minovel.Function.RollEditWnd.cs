/*
 * Provides a dockable manuscript window with five tabs: three Azuki editors at tab indexes 0-2 and
 * two RichTextBoxes at 3 and 4. Almost every handler first picks the active editor from
 * RollControl.SelectedIndex. Lines, settings and sync events are packed into JsonConverter items
 * and handed to MainWindow.CommandRequest through MainCommand_Invoke. One Azuki tab at a time can
 * be bound as SyncRoll. As parent, SendRollData sends CLEAR, SendingTimer then streams the lines
 * one per tick and ends with SYNCEND, and caret moves and edits send POS and REPLACE; as child the
 * editor is read-only, and ClearText, ReplaceText and MoveCursor apply messages with the same
 * fields under the LockMem lock. File load and save, find and replace, an HTTP summarizing call
 * and settings transfer round out the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Minovel;
using Minovel.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sgry.Azuki;
using Sgry.Azuki.Highlighter;
using Sgry.Azuki.WinForms;
using TelvaNia;
using JsonConverter = TelvaNia.JsonConverter;

namespace Minovel
{
    /// <summary>
    /// A user close only hides the window (see the FormClosing handler), so text, file names and
    /// the sync binding stay as long as the form object exists.
    /// </summary>
    public class Machan_RollEditWnd : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        #region "変数、デフォ設定"

        /// <summary>
        /// Colours and font chosen through the context menu. In this class they are only stored,
        /// saved to settings and sent out as ROLLWND CONFIG commands; they are not assigned to the
        /// editors here.
        /// </summary>
        Color i_BackColor = Color.FloralWhite;
        Color i_ForeColor = Color.Black;
        /// <summary>
        /// Stays null until Setting_Load or the font dialog sets it, and mnu_FontDlg_Click reads
        /// i_Font.FontFamily, so one of those has to run before the font is broadcast.
        /// </summary>
        Font i_Font; 
        /// <summary>
        /// Receiver of every outgoing command through MainCommand_Invoke. Some senders check it for
        /// null first, but AddLine, SendRollData, the colour handlers and the end of a sync pass
        /// use it directly, so it has to be assigned before those run.
        /// </summary>
        public Machan_MainWindow MainWindow;

        /// <summary>
        /// Only UpdateDictationDictionary uses these two, pushing the filtered manuscript text to
        /// them and reading VoiceControler's direct-control check state.
        /// </summary>
        public Machan_Input_Audio_Win InputAudio;
        public Machan_Input_Audio_Controls VoiceControler;

        /// <summary>
        /// Editor bound for parent/child sync, set to the active Azuki tab by
        /// mnu_MasterDocument_Click or mnu_OnMonitor_Click. Null means standalone; the receive
        /// methods and the sending timer then do nothing. This class assigns only Azuki editors
        /// here.
        /// </summary>
        public AzukiControl SyncRoll;
        /// <summary>
        /// Tab caption saved when sync starts so it can be restored when sync ends. The parent
        /// appends a marker to the caption; the child replaces it entirely.
        /// </summary>
        string bkupRollName;

        /// <summary>
        /// ファイルネーム
        /// </summary>
        string[] SaveFileName = new string[] { "", "", "", "","" };

        /// <summary>
        /// 送信位置
        /// </summary>
        int SendLinePos = 0;

        /// <summary>
        /// 送信位置
        /// </summary>
        int SendedCaretLinePos = 0;

        /// <summary>
        /// キャレットデータ
        /// </summary>
        string SendedCaretData = "";

        /// <summary>
        /// 総行数
        /// </summary>
        int TotalLine = 0;

        /// <summary>
        /// ロック用
        /// </summary>
        readonly List<string> LockMem = new List<string>();

        /// <summary>
        /// Created once in the constructor with a reference to this window and reused each time the
        /// Find or Replace menu item is chosen.
        /// </summary>
        readonly Machan_FindDialog FindDialog;
        readonly Machan_ReplaceDialog ReplaceDialog;

        #endregion

        #region "ユーザー操作定義"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Machan_RollEditWnd()
        {
            // Creates every control and menu field, so it must run before the dialogs are built or
            // any handler touches an editor.
            InitializeComponent();
            KeywordHighlighter unused = new KeywordHighlighter();
            unused.AddLineHighlight("<-",  CharClass.Comment);
            FindDialog = new Machan_FindDialog(this);
            ReplaceDialog = new Machan_ReplaceDialog(this);
        }

        /// <summary>
        /// A user close is turned into Hide, which keeps editor contents and sync state. Closes for
        /// other reasons, such as application shutdown, go through.
        /// </summary>
        private void Machan_RollEdit_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        /// <summary>
        /// Resets the active tab's caption to its default, empties the text and forgets the file
        /// name. It then calls SendRollData, which acts only in parent mode and re-sends the now
        /// empty manuscript. An index outside 0-4 returns before that call.
        /// </summary>
        private void mnu_NewText_Click(object sender, EventArgs e)
        {
            switch (RollControl.SelectedIndex)
            {
                case 0:
                    Roll1.Text = "原稿1";
                    RollText1.Text = "";
                    SaveFileName[0] = "";
                    break;
                case 1:
                    Roll2.Text = "原稿2";
                    RollText2.Text = "";
                    SaveFileName[1] = "";
                    break;
                case 2:
                    Roll3.Text = "原稿3";
                    RollText3.Text = "";
                    SaveFileName[2] = "";
                    break;
                case 3:
                    Roll4.Text = "原稿4(文字起こし用)";
                    RollText4.Text = "";
                    SaveFileName[3] = "";
                    break;
                case 4:
                    Roll5.Text = "原稿5(翻訳文)";
                    RollText5.Text = "";
                    SaveFileName[4] = "";
                    break;
                default:
                    return;
            }

            SendRollData();
        }

        /// <summary>
        /// After a confirmed file dialog, loads the file into the active tab, shows the bare file
        /// name as the caption and records the full path for overwrite saving. Tabs 0-2 skip the
        /// load while read-only, which is the monitoring child's state, and in parent mode they
        /// also send a resync request. All five cases then fall through to SendRollData, even when
        /// a read-only tab skipped the load.
        /// </summary>
        private void mnu_OpenText_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                switch (RollControl.SelectedIndex)
                {
                    case 0:
                        if (!RollText1.IsReadOnly)
                        {
                            // Encoding.Default is the system code page, but this StreamReader
                            // overload still detects a byte order mark. Files written by WriteFile
                            // with UTF-8 and a BOM therefore read back as UTF-8.
                            using (StreamReader sr = new StreamReader(openFileDialog1.OpenFile(), Encoding.Default))
                            {
                                Roll1.Text = Path.GetFileName(openFileDialog1.FileName);
                                SaveFileName[0] = openFileDialog1.FileName;
                                RollText1.Text = sr.ReadToEnd();
                                RollText1.Invalidate();
                            }

                            if (mnu_MasterDocument.Checked)
                            {
                                mnu_ResyncRequest_Click(sender, e);
                            }
                        }
                        break;

                    case 1:
                        if (!RollText2.IsReadOnly)
                        {
                            using (StreamReader sr = new StreamReader(openFileDialog1.OpenFile(), Encoding.Default))
                            {
                                Roll2.Text = Path.GetFileName(openFileDialog1.FileName);
                                SaveFileName[1] = openFileDialog1.FileName;
                                RollText2.Text = sr.ReadToEnd();
                                RollText2.Invalidate();
                            }

                            if (mnu_MasterDocument.Checked)
                            {
                                mnu_ResyncRequest_Click(sender, e);
                            }
                        }
                        break;

                    case 2:
                        if (!RollText3.IsReadOnly)
                        {
                            using (StreamReader sr = new StreamReader(openFileDialog1.OpenFile(), Encoding.Default))
                            {
                                Roll3.Text = Path.GetFileName(openFileDialog1.FileName);
                                SaveFileName[2] = openFileDialog1.FileName;
                                RollText3.Text = sr.ReadToEnd();
                                RollText3.Invalidate();
                            }

                            if (mnu_MasterDocument.Checked)
                            {
                                mnu_ResyncRequest_Click(sender, e);
                            }
                        }
                        break;

                    case 3:
                        using (StreamReader sr = new StreamReader(openFileDialog1.OpenFile(), Encoding.Default))
                        {
                            Roll4.Text = Path.GetFileName(openFileDialog1.FileName);
                            SaveFileName[3] = openFileDialog1.FileName;
                            RollText4.Text = sr.ReadToEnd();
                            RollText4.Invalidate();
                        }
                        break;

                    case 4:
                        using (StreamReader sr = new StreamReader(openFileDialog1.OpenFile(), Encoding.Default))
                        {
                            Roll5.Text = Path.GetFileName(openFileDialog1.FileName);
                            SaveFileName[4] = openFileDialog1.FileName;
                            RollText5.Text = sr.ReadToEnd();
                            RollText5.Invalidate();
                        }
                        break;

                    default:
                        return;
                }

                SendRollData();
            }
        }

        //ファイル保存
        private void WriteFile(string Filename)
        {
            saveFileDialog1.FileName = Filename;

            switch (RollControl.SelectedIndex)
            {
                case 0:
                    using (StreamWriter textWriter = new StreamWriter(saveFileDialog1.OpenFile(), Encoding.UTF8))
                    {
                        textWriter.AutoFlush = true;
                        textWriter.WriteLine(RollText1.Text);
                    }
                    break;

                case 1:
                    using (StreamWriter textWriter = new StreamWriter(saveFileDialog1.OpenFile(), Encoding.UTF8))
                    {
                        textWriter.AutoFlush = true;
                        textWriter.WriteLine(RollText2.Text);
                    }
                    break;

                case 2:
                    using (StreamWriter textWriter = new StreamWriter(saveFileDialog1.OpenFile(), Encoding.UTF8))
                    {
                        textWriter.AutoFlush = true;
                        textWriter.WriteLine(RollText3.Text);
                    }
                    break;

                case 3:
                    using (StreamWriter textWriter = new StreamWriter(saveFileDialog1.OpenFile(), Encoding.UTF8))
                    {
                        textWriter.AutoFlush = true;
                        textWriter.WriteLine(RollText4.Text);
                    }
                    break;

                case 4:
                    using (StreamWriter textWriter = new StreamWriter(saveFileDialog1.OpenFile(), Encoding.UTF8))
                    {
                        textWriter.AutoFlush = true;
                        textWriter.WriteLine(RollText5.Text);
                    }
                    break;
            }
            return;
        }

        /// <summary>
        /// Writes only when the dialog returns OK. SaveFileName is not changed here.
        /// </summary>
        private void mnu_SaveText_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                WriteFile(saveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Cut, copy and paste act on the active tab's editor and do nothing when no tab index
        /// matches.
        /// </summary>
        private void mnu_Roll_Cut_Click(object sender, EventArgs e)
        {
            switch (RollControl.SelectedIndex)
            {
                case 0:
                    RollText1.Cut();
                    break;
                case 1:
                    RollText2.Cut();
                    break;
                case 2:
                    RollText3.Cut();
                    break;
                case 3:
                    RollText4.Cut();
                    break;
                case 4:
                    RollText5.Cut();
                    break;
            }

        }

        private void mnu_Roll_Copy_Click(object sender, EventArgs e)
        {
            switch (RollControl.SelectedIndex)
            {
                case 0:
                    RollText1.Copy();
                    break;
                case 1:
                    RollText2.Copy();
                    break;
                case 2:
                    RollText3.Copy();
                    break;
                case 3:
                    RollText4.Copy();
                    break;
                case 4:
                    RollText5.Copy();
                    break;
            }

        }

        private void mnu_Roll_Paste_Click(object sender, EventArgs e)
        {
            switch (RollControl.SelectedIndex)
            {
                case 0:
                    RollText1.Paste();
                    break;
                case 1:
                    RollText2.Paste();
                    break;
                case 2:
                    RollText3.Paste();
                    break;
                case 3:
                    RollText4.Paste();
                    break;
                case 4:
                    RollText5.Paste();
                    break;
            }
        }

        /// <summary>
        /// The Azuki editors have a Delete command. The RichTextBox tabs get the same effect by
        /// replacing the selection with an empty string.
        /// </summary>
        private void mnu_Roll_Del_Click(object sender, EventArgs e)
        {
            switch (RollControl.SelectedIndex)
            {
                case 0:
                    RollText1.Delete();
                    break;
                case 1:
                    RollText2.Delete();
                    break;
                case 2:
                    RollText3.Delete();
                    break;
                case 3:
                    RollText4.SelectedText = "";
                    break;
                case 4:
                    RollText5.SelectedText = "";
                    break;
            }
        }

        private void mnu_Roll_SelAll_Click(object sender, EventArgs e)
        {
            switch (RollControl.SelectedIndex)
            {
                case 0:
                    RollText1.SelectAll();
                    break;
                case 1:
                    RollText2.SelectAll();
                    break;
                case 2:
                    RollText3.SelectAll();
                    break;
                case 3:
                    RollText4.SelectAll();
                    break;
                case 4:
                    RollText5.SelectAll();
                    break;
            }
        }

        /// <summary>
        /// Also wired to DockStateChanged. Matching ViewWidth to the client width makes the three
        /// wrapped Azuki views rewrap to the visible area instead of the designer value of 4175.
        /// The RichTextBox tabs are not touched.
        /// </summary>
        private void Machan_RollEditWnd_Resize(object sender, EventArgs e)
        {
            RollText1.ViewWidth = RollText1.ClientSize.Width;
            RollText2.ViewWidth = RollText2.ClientSize.Width;
            RollText3.ViewWidth = RollText3.ClientSize.Width;
            RollText1.Invalidate();
            RollText2.Invalidate();
            RollText3.Invalidate();
        }

        /// <summary>
        /// Shared KeyDown handler of all five editors. F1 (mnu_SendLine) and F12 (mnu_Ret_Insert)
        /// are handled here and marked Handled. F12 passes mnu_Ret_Insert as the sender because
        /// mnu_SendLine_Click uses the sender to decide whether to prefix a line break. Any other
        /// key goes to KeyHandler, which clicks the menu items whose shortcut matches.
        /// </summary>
        private void RollText1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == mnu_SendLine.ShortcutKeys)
            {
                mnu_SendLine_Click(sender, e);
                e.Handled = true;
                return;
            }
            else if(e.KeyData == mnu_Ret_Insert.ShortcutKeys)
            {
                mnu_SendLine_Click(mnu_Ret_Insert, e);
                e.Handled = true;
                return;
            }
            else
            {
                KeyHandler(menuStrip1.Items, e);
            }
        }
        #endregion

        /// <summary>
        /// いんぷろぐちゃんに追加するヨ
        /// </summary>
        /// <param name="LineImage"></param>
        public void AddLine(string LineImage, bool TranslateData)
        {
            AzukiControl tAzuki = RollText1;


            // Translated text breaks after '.', '?' and '!', and Japanese text breaks after '。'.
            // Each mark keeps its character and gains Environment.NewLine.
            if (TranslateData)
            {
                LineImage = LineImage.Replace(".", "." + Environment.NewLine);
                LineImage = LineImage.Replace("?", "?" + Environment.NewLine);
                LineImage = LineImage.Replace("!", "!" + Environment.NewLine);

                // The length check avoids Substring on an empty string. Text ending in '/' gets a
                // line break appended.
                if (LineImage.Length > 0 && LineImage.Substring(LineImage.Length - 1, 1) == "/")
                {
                    LineImage = LineImage + Environment.NewLine;
                }

                // Assigning SelectedText replaces any selection and leaves the caret after the
                // inserted text, so consecutive calls append in order.
                RollText5.SelectedText = LineImage;
                RollText5.Focus();
                RollText5.ScrollToCaret();
            }
            else
            {
                LineImage = LineImage.Replace("。", "。" + Environment.NewLine);

                if (LineImage.Length > 0 && LineImage.Substring(LineImage.Length - 1, 1) == "/")
                {
                    LineImage = LineImage + Environment.NewLine;
                }

                RollText4.SelectedText = LineImage;
                RollText4.Focus();
                RollText4.ScrollToCaret();
            }

            JsonConverter jc = new JsonConverter();
            jc.Item["Method"] = "INPUT";
            jc.Item["AuthorID"] = MainWindow.InputDataAuthorID;
            jc.Item["SenderID"] = MainWindow.MyUserID;
            jc.Item["MsgID"] = Guid.NewGuid().ToString();           // メッセージID (Guid)
            jc.Item["Action"] = "SET";
            jc.Item["Mode"] = "BRAILLE";
            jc.Item["MsgID"] = Guid.NewGuid().ToString();
            jc.Item["MsgTxt"] = LineImage;
            jc.Item["CR"] = false;

            MainCommand_Invoke(jc);
        }

        /// <summary>
        /// Sends the caret line of the active Azuki tab as an INPUT/DATA/DIRECT message, then moves
        /// the caret down one line, so repeated F1 presses walk through the manuscript. Tabs 3-4
        /// return at once. Lines starting with "&lt;-" are not sent, but the caret still moves past
        /// them.
        /// </summary>
        public void mnu_SendLine_Click(object sender, EventArgs e)
        {
            AzukiControl tAzuki = RollText1;
            switch(RollControl.SelectedIndex)
            {
                case 0:
                    tAzuki = RollText1;
                    break;
                case 1:
                    tAzuki = RollText2;
                    break;
                case 2:
                    tAzuki = RollText3;
                    break;
                default:
                    return;
            }
            // The line is found from the caret's character index, so the whole line is sent
            // wherever the caret sits in it.
            int pos =tAzuki.Document.CaretIndex;
            int line =tAzuki.Document.GetLineIndexFromCharIndex(pos);
            int coln =tAzuki.Document.GetLineLength(line);

            string strText =tAzuki.Document.GetTextInRange(line, 0, line, coln);
            if (strText.Length >= 2 && strText.Substring(0, 2) == "<-")
            { 
            }
            else
            {
                if (MainWindow != null)
                {
                    string MsgID = Guid.NewGuid().ToString();
                    JsonConverter jc = new JsonConverter();
                    jc.Item["Method"] = "INPUT";
                    jc.Item["Mode"] = "DATA";
                    jc.Item["Action"] = "DIRECT";
                    jc.Item["AuthorID"] = MainWindow.MyUserID;
                    jc.Item["SenderID"] = MainWindow.MyUserID;
                    jc.Item["MsgID"] = MsgID;

                    string SendData = strText;
                    // On the F12 path the line break goes before the text: "abc" is sent as
                    // NewLine + "abc".
                    if (sender == mnu_Ret_Insert)
                    {
                        SendData = Environment.NewLine + strText;
                    }
                    // With this option on, "$&" keeps each match and appends a line break after
                    // every 。！？, plus half-width ! and ? unless mnu_RejectHarfChar is checked. No
                    // break is added when the mark is followed by another such mark, a closing
                    // bracket or a line end. A mark followed by 」 ) or ） gets the break after the
                    // bracket instead. Example: "はい。そうです！" becomes "はい。" + NewLine + "そうです！" +
                    // NewLine, because the end of the text passes the lookahead.
                    if (mnu_Ret_Kuten.Checked)
                    {
                        if (mnu_RejectHarfChar.Checked)
                        {
                            SendData = Regex.Replace(SendData,
                            @"([。！？](?![。」\)\）！？\r\n]))|([。！？][」\)\）](?![\r\n]))",
                            "$&" + Environment.NewLine, RegexOptions.Multiline); // 改行を残す場合
                        }
                        else
                        {
                            SendData = Regex.Replace(SendData,
                            @"([。\!\?！？](?![。」\)\）\!\?！？\r\n]))|([。\!\?！？][」\)\）](?![\r\n]))",
                            "$&" + Environment.NewLine, RegexOptions.Multiline); // 改行を残す場合

                        }
                    }
                    // An empty line is sent as a bare "\r\n" with CR empty. Other text carries CR
                    // "RETURN" unless mnu_SendCRatCRLine is checked, in which case CR is empty.
                    if (SendData == "")
                    {
                        jc.Item["MsgTxt"] = "\r\n";
                        jc.Item["CR"] = "";
                    }
                    else
                    {
                        jc.Item["MsgTxt"] = SendData;
                        jc.Item["CR"] = mnu_SendCRatCRLine.Checked ? "" : "RETURN";
                    }
                    jc.Item["NoMakeRubi"] = mnu_NoRubiSend.Checked;

                    // Repaints any invalidated area of this window synchronously before the
                    // command is dispatched.
                    base.Update();
                    MainCommand_Invoke(jc);
                }
            }

            // Moves to the start of the next line, keeping five lines above it in view through the
            // -5 offset. On the last line the caret stays, and any exception from the editor is
            // swallowed.
            try
            {
                if (line + 1 < tAzuki.LineCount)
                {
                    tAzuki.View.SetDesiredColumn();
                    CursorSet(tAzuki, line + 1, 0, -5);
                }
            }
            catch { }
        }

        /// <summary>
        /// 行移動
        /// </summary>
        public void mnu_RollUpDown(bool isUp)
        {
            AzukiControl tAzuki = RollText1;
            switch (RollControl.SelectedIndex)
            {
                case 0:
                    tAzuki = RollText1;
                    break;
                case 1:
                    tAzuki = RollText2;
                    break;
                case 2:
                    tAzuki = RollText3;
                    break;
                default:
                    return;
            }
            int pos = tAzuki.Document.CaretIndex;
            int line = tAzuki.Document.GetLineIndexFromCharIndex(pos);
            int coln = tAzuki.Document.GetLineLength(line);

            string strText = tAzuki.Document.GetTextInRange(line, 0, line, coln);

            try
            {
                if (isUp)
                {
                    if (line - 1 > 0)
                    {
                        tAzuki.View.SetDesiredColumn();
                        CursorSet(tAzuki, line - 1, 0, -5);
                    }
                }
                else
                {
                    if (line + 1 < tAzuki.LineCount)
                    {
                        tAzuki.View.SetDesiredColumn();
                        CursorSet(tAzuki, line + 1, 0, -5);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Single exit for outgoing commands: hands the item to MainWindow.CommandRequest with 1 as
        /// the second argument, so MainWindow must be set.
        /// </summary>
        void MainCommand_Invoke(JsonConverter Command)
        {
            MainWindow.CommandRequest(Command,1);
        }

        /// <summary>
        /// 音声認識グラマー設定を入力中データに
        /// </summary>
        public void UpdateDictationDictionary(bool not_div_morpheme)
        {
            AzukiControl tAzuki = RollText1;
            switch(RollControl.SelectedIndex)
            {
                case 0:
                    tAzuki = RollText1;
                    break;
                case 1:
                    tAzuki = RollText2;
                    break;
                case 2:
                    tAzuki = RollText3;
                    break;
                default:
                    return;
            }
            string strText = tAzuki.Text;

            // CRLF is first collapsed to LF so the split treats CRLF and LF-only line ends alike.
            // The join writes CRLF back.
            string[] strList = strText.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < strList.Length; i++)
            {
                if(strList[i].Length >= 2 && strList[i].Substring(0,2) == "<-"){
                    strList[i] = "";
                }
            }
            strText = string.Join("\r\n", strList);
            InputAudio.VoiceGrammerUpdate(strText,not_div_morpheme,VoiceControler.mnu_VoiceControlDirect.Checked);

            if(MainWindow.InvokeRequired)
                {
                MainWindow.Invoke(new MethodInvoker(delegate {
                    MainWindow.Ami_VoiceGrammerUpdate(strText, not_div_morpheme, VoiceControler.mnu_VoiceControlDirect.Checked);
                } ));
            }
            else
            {
                MainWindow.Ami_VoiceGrammerUpdate(strText, not_div_morpheme, VoiceControler.mnu_VoiceControlDirect.Checked);
            }

            if (VoiceControler.InvokeRequired)
            {
                VoiceControler.Invoke(new MethodInvoker(delegate
                {
                    VoiceControler.ComparedText_Update(strText);
                }));
            }
            else
            {
                VoiceControler.ComparedText_Update(strText);
            }

        }


        /// <summary>
        /// RichTextBox tabs undo through their own Undo and return. Azuki tabs fall through to
        /// tAzuki.Undo, and any other index leaves tAzuki at RollText1.
        /// </summary>
        private void mnu_Undo_Click(object sender, EventArgs e)
        {
            AzukiControl tAzuki = RollText1;
            switch (RollControl.SelectedIndex)
            {
                case 0:
                    tAzuki = RollText1;
                    break;
                case 1:
                    tAzuki = RollText2;
                    break;
                case 2:
                    tAzuki = RollText3;
                    break;
                case 3:
                    RollText4.Undo();
                    return;
                case 4:
                    RollText5.Undo();
                    return;
            }
            tAzuki.Undo();
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// 設定ファイルを保存する
        /// </summary>
        public void Setting_Save()
        {
            Properties.Settings.Default.BackColor_RollWnd = i_BackColor;
            Properties.Settings.Default.ForeColor_RollWnd = i_ForeColor;
            Properties.Settings.Default.Font_RollWnd = i_Font;
            Properties.Settings.Default.mnu_GetRecvdata_RollWnd = mnu_GetRecvdata.Checked;
            Properties.Settings.Default.mnu_SendCRatCRLine_RollWnd = mnu_SendCRatCRLine.Checked;
            Properties.Settings.Default.mnu_Ret_Kuten_RollWnd = mnu_Ret_Kuten.Checked;
            Properties.Settings.Default.mnu_RejectHarfChar_RollWnd = mnu_RejectHarfChar.Checked;
            Properties.Settings.Default.mnu_NoRubiSend_RollWnd = mnu_NoRubiSend.Checked;
        }

        /// <summary>
        /// 設定ファイルを開く
        /// </summary>
        public void Setting_Load()
        {
            try
            {
                i_BackColor = Properties.Settings.Default.BackColor_RollWnd;
                i_ForeColor = Properties.Settings.Default.ForeColor_RollWnd;
                i_Font = Properties.Settings.Default.Font_RollWnd;
                mnu_GetRecvdata.Checked = Properties.Settings.Default.mnu_GetRecvdata_RollWnd;
                mnu_SendCRatCRLine.Checked = Properties.Settings.Default.mnu_SendCRatCRLine_RollWnd;
                mnu_Ret_Kuten.Checked = Properties.Settings.Default.mnu_Ret_Kuten_RollWnd;
                mnu_RejectHarfChar.Checked = Properties.Settings.Default.mnu_RejectHarfChar_RollWnd;
                mnu_NoRubiSend.Checked = Properties.Settings.Default.mnu_NoRubiSend_RollWnd;
                mnu_FontDlg_Click(null, null);
                mnu_BackDlg_Click(null, null);
                mnu_ForeDlg_Click(null, null);
            }
            catch { }
        }

        /// <summary>
        /// A null sender means the current font is broadcast without asking. With a real sender the
        /// dialog must return OK, and the chosen font is stored first. The command carries the
        /// family name and the size as text, for example "12".
        /// </summary>
        private void mnu_FontDlg_Click(object sender, EventArgs e)
        {
            if (sender == null || fontDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                if(sender != null)
                {
                    i_Font = fontDialog1.Font;
                    Invalidate();
                }
                
                JsonConverter jc = new JsonConverter();
                jc.Item["Method"] = "ROLLWND";
                jc.Item["Mode"] = "CONFIG";
                jc.Item["Action"] = "FONT";
                jc.Item["FontName"] = i_Font.FontFamily.Name;
                jc.Item["FontSize"] = i_Font.Size.ToString();

                MainCommand_Invoke(jc);
            }
        }

        /// <summary>
        /// Uses the same null-sender convention as the font handler. The dialog is pre-filled with
        /// the current colour, and the colour travels as MainWindow.ColorToHtml text under Action
        /// "BC" with the key BackColor.
        /// </summary>
        private void mnu_BackDlg_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = i_BackColor;

            if (sender == null || colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (sender != null)
                {
                    i_BackColor = colorDialog1.Color;
                    Invalidate();
                }
                
                JsonConverter jc = new JsonConverter();
                jc.Item["Method"] = "ROLLWND";
                jc.Item["Mode"] = "CONFIG";
                jc.Item["Action"] = "BC";
                jc.Item["BackColor"] = MainWindow.ColorToHtml(i_BackColor);
                MainCommand_Invoke(jc);
            }
        }

        /// <summary>
        /// Counterpart of the background handler for the text colour, sent under Action "FC" with
        /// the key ForeColor.
        /// </summary>
        private void mnu_ForeDlg_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = i_ForeColor;

            if (sender == null || colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (sender != null)
                {
                    i_ForeColor = colorDialog1.Color;
                    Invalidate();
                }

                JsonConverter jc = new JsonConverter();
                jc.Item["Method"] = "ROLLWND";
                jc.Item["Mode"] = "CONFIG";
                jc.Item["Action"] = "FC";
                jc.Item["ForeColor"] = MainWindow.ColorToHtml(i_ForeColor);
                MainCommand_Invoke(jc);
            }
        }

        /// <summary>
        /// Only hides the window, as a user close does.
        /// </summary>
        private void mnu_WindowClose_Click(object sender, EventArgs e)
        {
            Hide();
        }

        private void Machan_RollEditWnd_Shown(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// 受信メッセージの転記
        /// </summary>
        public void mnu_GetRecvdata_Click(object sender, EventArgs e)
        {
            mnu_GetRecvdata.Checked = !mnu_GetRecvdata.Checked;
            ColorControl(mnu_GetRecvdata, e);
        }

        /// <summary>
        /// 表示専用モニタリングセット
        /// </summary>
        public void mnu_OnMonitor_Click(object sender, EventArgs e)
        {
            if (mnu_MasterDocument.Checked)
            {
                mnu_MasterDocument_Click(sender, e);
            }

            if (!mnu_OnMonitor.Checked)
            {
                SyncRoll = null;
                switch (RollControl.SelectedIndex)
                {
                    case 0:
                        SyncRoll = RollText1;
                        break;
                    case 1:
                        SyncRoll = RollText2;
                        break;
                    case 2:
                        SyncRoll = RollText3;
                        break;
                    default:
                        return;
                }

                if (SyncRoll != null)
                {
                    mnu_ResyncRequest.Enabled = false;
                    mnu_OnMonitor.Checked = true;
                    SyncRoll.IsReadOnly = true;

                    switch (RollControl.SelectedIndex)
                    {
                        case 0:
                            bkupRollName = Roll1.Text;
                            Roll1.Text = "＜ロールモニタ＞";
                            break;
                        case 1:
                            bkupRollName = Roll2.Text;
                            Roll2.Text = "＜ロールモニタ＞";
                            break;
                        case 2:
                            bkupRollName = Roll3.Text;
                            Roll3.Text = "＜ロールモニタ＞";
                            break;
                    }

                    mnu_RecvStatus.Text = "モニタ（子）";
                    CommStatus.Text = "【親に同期を依頼してください】";
                }
            }
            else
            {
                mnu_OnMonitor.Checked = false;
                mnu_ResyncRequest.Enabled = false;
                mnu_OnMonitor.Checked = false;

                if (SyncRoll != null)
                {
                    SyncRoll.IsReadOnly = false;
                    if (SyncRoll == RollText1) { Roll1.Text = bkupRollName; }
                    if (SyncRoll == RollText2) { Roll2.Text = bkupRollName; }
                    if (SyncRoll == RollText3) { Roll3.Text = bkupRollName; }
                }

                mnu_RecvStatus.Text = "スタンドアロン";
                CommStatus.Text = "【待機】";

                if (sender != null)
                {
                    SyncRoll = null;
                }
            }
        }


        /// <summary>
        /// 親になる
        /// </summary>
        public void mnu_MasterDocument_Click(object sender, EventArgs e)
        {
            if(mnu_OnMonitor.Checked)
            {
                mnu_OnMonitor.Checked = false;
                if (SyncRoll != null)
                    SyncRoll.IsReadOnly = false;
            }

            if (!mnu_MasterDocument.Checked)
            {
                SyncRoll = null;
                switch (RollControl.SelectedIndex)
                {
                    case 0:
                        SyncRoll = RollText1;
                        break;
                    case 1:
                        SyncRoll = RollText2;
                        break;
                    case 2:
                        SyncRoll = RollText3;
                        break;
                    default:
                        return;
                }

                if (SyncRoll != null)
                {
                    mnu_MasterDocument.Checked = true;
                    mnu_ResyncRequest.Enabled = true;

                    if (mnu_OnMonitor.Checked)
                    {
                        mnu_OnMonitor_Click(null, e);
                    }

                    if (MainWindow != null)
                    {
                        string MsgID = Guid.NewGuid().ToString();
                        JsonConverter jc = new JsonConverter();
                        jc.Item["Method"] = "ROLLWND";
                        jc.Item["Mode"] = "MONITOR";
                        jc.Item["Action"] = "SETMASTER";
                        jc.Item["SenderID"] = MainWindow.MyUserID;
                        jc.Item["AuthorID"] = MainWindow.MyUserID;
                        jc.Item["MsgID"] = Guid.NewGuid().ToString();
                        MainCommand_Invoke(jc);
                    }

                    switch (RollControl.SelectedIndex)
                    {
                        case 0:
                            bkupRollName = Roll1.Text;
                            Roll1.Text = Roll1.Text + "[連動]";
                            break;
                        case 1:
                            bkupRollName = Roll2.Text;
                            Roll2.Text = Roll2.Text + "[連動]";
                            break;
                        case 2:
                            bkupRollName = Roll3.Text;
                            Roll3.Text = Roll3.Text + "[連動]";
                            break;
                    }

                    TotalLine = SyncRoll.Document.LineCount;
                }
            } else
            {
                if (SyncRoll == RollText1) { Roll1.Text = bkupRollName; }
                if (SyncRoll == RollText2) { Roll2.Text = bkupRollName; }
                if (SyncRoll == RollText3) { Roll3.Text = bkupRollName; }

                mnu_ResyncRequest.Enabled = false;
                mnu_RecvStatus.Text = "スタンドアロン";
                CommStatus.Text = "【待機】";
                mnu_MasterDocument.Checked = false;
                SyncRoll = null;
            }
        }

        /// <summary>
        /// ロールデータを送信する
        /// </summary>
        public void SendRollData()
        {
            if (mnu_MasterDocument.Checked)
            {
                JsonConverter jc = new JsonConverter();
                jc.Item["Method"] = "ROLLWND";
                jc.Item["AuthorID"] = MainWindow.MyUserID;
                jc.Item["SenderID"] = MainWindow.MyUserID;
                jc.Item["MsgID"] = Guid.NewGuid().ToString();   //メッセージID
                jc.Item["Action"] = "CLEAR";
                jc.Item["Mode"] = "MONITOR";
                jc.Item["MsgID"] = 0;
                jc.Item["MsgTxt"] = "";
                MainCommand_Invoke(jc);

                SendLinePos = 0;
                SendingTimer.Enabled = true;
            }
        }

        /// <summary>
        /// 文字列を全削除
        /// </summary>
        public void ClearText(JsonConverter Msg)
        {
            if (SyncRoll != null)
            {
                lock (LockMem)
                {
                    SyncRoll.Text = "";
                }
            }
        }

        /// <summary>
        /// 文字の置き換え
        /// </summary>
        public void ReplaceText(JsonConverter Msg)
        {
            if (SyncRoll != null)
            {
                lock (LockMem)
                {
                    try
                    {
                        string tPs = (string)Msg.Item["Position"];
                        string strText = (string)Msg.Item["MsgTxt"];
                        string strNext = (string)Msg.Item["MsgTxt_Next"];


                        int tPos;
                        int.TryParse(tPs, out tPos);

                        if (SyncRoll.Document.Length >= tPos + strText.Length)
                        {
                            SyncRoll.Document.Replace(strNext, tPos, tPos + strText.Length);
                        }
                    }
                    catch (Exception) {
                        CommStatus.Text = "【同期失敗】親に再同期を依頼してください";
                    }
                }
            }
        }

        /// <summary>
        /// カーソルを移動する
        /// </summary>
        public void MoveCursor(JsonConverter Msg)
        {
            if (SyncRoll != null)
            {
                lock (LockMem)
                {
                    int line = -1;
                    int.TryParse((string)Msg.Item["MsgID"], out line);

                    if (line >= 0)
                    {
                        if (SyncRoll.Document.LineCount <= line)
                        {
                            int loss = SyncRoll.Document.LineCount;
                            while (SyncRoll.Document.LineCount <= line)
                            {
                                // Example: a 3-line document with MsgID "5" gets three CRLF
                                // appended and reaches 6 lines, so index 5 exists.
                                SyncRoll.Document.Replace("\r\n", SyncRoll.Document.Length, SyncRoll.Document.Length);
                            }
                        }

                        if ((string)Msg.Item["Action"] == "LENGTH")
                        {
                            // Example: Position "10" on a 4-line document inserts CRLF at the
                            // caret until there are 11 lines.
                            int loss = SyncRoll.Document.LineCount;
                            int newline = -1;
                            int.TryParse((string)Msg.Item["Position"], out newline);

                            loss = SyncRoll.Document.LineCount;
                            while (SyncRoll.Document.LineCount <= newline)
                            {
                                SyncRoll.Document.Replace("\r\n", SyncRoll.Document.CaretIndex, SyncRoll.Document.CaretIndex);
                            }
                        }
                        
                        int ln = SyncRoll.Document.GetLineLength(line);
                        int pos = SyncRoll.Document.GetCharIndexFromLineColumnIndex(line, 0);

                        if (Msg.ContainsKey("MsgTxt"))
                        {
                            SyncRoll.Document.Replace((string)Msg.Item["MsgTxt"], pos, pos + ln);
                        }


                        if ((string)Msg.Item["Action"] == "POS")
                        {
                            CursorSet(SyncRoll, line, 0, -5);
                            // When the new line is within one of the previous POS line, the view
                            // also gets an HScroll of the difference (-1, 0 or 1). The line is
                            // then remembered for the next message.
                            if (Math.Abs(SendedCaretLinePos - line) <= 1)
                            {
                                SyncRoll.View.HScroll(SendedCaretLinePos - line);
                            }
                            SendedCaretLinePos = line;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// カーソル移動をする
        /// </summary>
        public void CursorSet(AzukiControl tAzuki, int tPosX, int PosY, int OffsetX)
        {
            int tSetPos = tPosX;
            int tSetPosView = tPosX + OffsetX;

            if(tSetPos >= tAzuki.Document.LineCount) { tSetPos = tAzuki.Document.LineCount - 1; }
            if(tSetPos < 0) { tSetPos = 0; }

            if (tSetPosView >= tAzuki.Document.LineCount) { tSetPosView = tAzuki.Document.LineCount - 1; }
            if (tSetPosView < 0) { tSetPosView = 0; }

            tAzuki.Document.SetCaretIndex(tSetPos, 0);

            // The anchor goes through a character index because FirstVisibleLine counts view
            // lines. In the wrapped view type these differ from document lines.
            int tCursorPos = tAzuki.Document.GetCharIndexFromLineColumnIndex(tSetPosView, PosY);
            int nowLine = tAzuki.View.GetLineIndexFromCharIndex(tCursorPos);

            tAzuki.View.FirstVisibleLine = nowLine;
            tAzuki.View.SetDesiredColumn();
            tAzuki.Invalidate();
            tAzuki.View.ScrollToCaret();
            tAzuki.UpdateCaretGraphic();
        }

        /// <summary>
        /// Sends one SyncRoll line per tick as SYNCTEXT. MsgID and LineNo hold the line index, and
        /// Position holds a progress percentage that CommStatus also shows. When SendLinePos passes
        /// the last line, the timer stops, the status returns to waiting and SYNCEND is sent with
        /// MsgID "0", because the position was reset just before.
        /// </summary>
        private void SendingTimer_Tick(object sender, EventArgs e)
        {
            SendingTimer.Enabled = true;
            if (SyncRoll != null)
            {
                lock (LockMem)
                {
                    if (SendLinePos < SyncRoll.Document.LineCount)
                    {
                        int tLen = (int)(((double)SendLinePos / (double)(SyncRoll.Document.LineCount + 1)) * 100);
                        CommStatus.Text = "【同期処理中】" + tLen.ToString() + "%";

                        int ln = SyncRoll.Document.GetLineLength(SendLinePos);
                        string tSendData = SyncRoll.Document.GetTextInRange(SendLinePos, 0, SendLinePos, ln);
                        if (MainWindow != null)
                        {
                            JsonConverter jc = new JsonConverter();
                            jc.Item["Method"] = "ROLLWND";
                            jc.Item["AuthorID"] = MainWindow.MyUserID;
                            jc.Item["SenderID"] = MainWindow.MyUserID;
                            jc.Item["MsgID"] = SendLinePos.ToString();
                            jc.Item["Action"] = "SYNCTEXT";
                            jc.Item["Mode"] = "MONITOR";
                            jc.Item["MsgTxt"] = tSendData;
                            jc.Item["Position"] = tLen;
                            jc.Item["LineNo"] = SendLinePos.ToString();
                            MainCommand_Invoke(jc);
                        }
                        SendLinePos = SendLinePos + 1;
                    }
                    else
                    {
                        SendLinePos = 0;
                        SendingTimer.Enabled = false;
                        CommStatus.Text = "【待機】";

                        JsonConverter jc = new JsonConverter();
                        jc.Item["Method"] = "ROLLWND";
                        jc.Item["AuthorID"] = MainWindow.MyUserID;
                        jc.Item["SenderID"] = MainWindow.MyUserID;
                        jc.Item["Action"] = "SYNCEND";
                        jc.Item["Mode"] = "MONITOR";
                        jc.Item["MsgID"] = SendLinePos.ToString();
                        jc.Item["MsgTxt"] = "";
                        MainCommand_Invoke(jc);
                    }
                }
            }
        }

        private void RollText1_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Shared by the three Azuki editors. In parent mode it reads the caret line of SyncRoll,
        /// not of the sender, and sends it as POS with the line index in MsgID and its text in
        /// MsgTxt. Repeated events on the same unchanged line are dropped through
        /// SendedCaretLinePos and SendedCaretData, which RollText1_TextChanged also updates.
        /// </summary>
        private void RollText1_CaretMoved(object sender, EventArgs e)
        {
            if (mnu_MasterDocument.Checked)
            {
                if (SyncRoll != null)
                {
                    int intDotPos = SyncRoll.Document.CaretIndex;
                    int line = SyncRoll.Document.GetLineIndexFromCharIndex(intDotPos);
                    int ln = SyncRoll.Document.GetLineLength(line);
                    string tSendData = SyncRoll.Document.GetTextInRange(line, 0, line, ln);

                    if (MainWindow != null)
                    {
                        if (line != SendedCaretLinePos || SendedCaretData != tSendData)
                        {
                            SendedCaretLinePos = line;
                            SendedCaretData = tSendData;

                            JsonConverter jc = new JsonConverter();
                            jc.Item["Method"] = "ROLLWND";
                            jc.Item["AuthorID"] = MainWindow.MyUserID;
                            jc.Item["SenderID"] = MainWindow.MyUserID;
                            jc.Item["MsgID"] = Guid.NewGuid().ToString();
                            jc.Item["Action"] = "POS";
                            jc.Item["Mode"] = "MONITOR";
                            jc.Item["MsgID"] = line.ToString();
                            jc.Item["MsgTxt"] = tSendData;
                            MainCommand_Invoke(jc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// カーソル同期を要求する
        /// </summary>
        private void mnu_ResyncRequest_Click(object sender, EventArgs e)
        {
            if (MainWindow != null)
            {
                string MsgID = Guid.NewGuid().ToString();

                JsonConverter jc = new JsonConverter();
                jc.Item["Method"] = "ROLLWND";
                jc.Item["Mode"] = "MONITOR";
                jc.Item["Action"] = "SYNCREQEST";
                jc.Item["SenderID"] = MainWindow.MyUserID;
                jc.Item["AuthorID"] = MainWindow.MyUserID;
                jc.Item["MsgID"] = Guid.NewGuid().ToString();
                MainCommand_Invoke(jc);
            }
        }


        /// <summary>
        /// 自動要約実行
        /// </summary>
        private void mnu_AutoSummry_Click(object sender, EventArgs e)
        {
            if (SyncRoll == null)
            {
                string tempData = "";
                switch (RollControl.SelectedIndex)
                {
                    case 0:
                        tempData = RollText1.Text;
                        break;
                    case 1:
                        tempData = RollText2.Text;
                        break;
                    case 2:
                        tempData = RollText3.Text;
                        break;
                    case 3:
                        tempData = RollText4.Text;
                        break;
                    case 4:
                        tempData = RollText5.Text;
                        break;
                    default:
                        return;
                }

                //テキストボックスの値を送る
                Machan_SummrySet frmSummry = new Machan_SummrySet();
                frmSummry.ShowDialog();

                if (frmSummry.DialogRet == DialogResult.OK)
                {
                    int nLines;
                    // TryParse leaves 0 when the dialog text is not a number, and 0 is then sent
                    // as sent_limit.
                    int.TryParse(frmSummry.SummryLine.Text, out nLines);

                    // Example: limit 3 and text "a b" give "sent_limit=3&text=a%20b".
                    // Uri.EscapeDataString percent-encodes the text, so '&' and '=' in the
                    // manuscript cannot split the fields.
                    string sendText = "sent_limit=" + nLines + "&text=" + Uri.EscapeDataString(tempData);

                    //接続するページのURLを指定する
                    System.Net.WebRequest webreq = System.Net.WebRequest.Create(Settings.Default.SummaryServiceURL_RollWnd);
                    //情報（パラメータ）の送信設定
                    try
                    {
                        string addData = Environment.NewLine + Environment.NewLine + "《要約実施中》文字量により、若干時間がかかります。" + Environment.NewLine;

                        switch (RollControl.SelectedIndex)
                        {
                            case 0:
                                RollText1.Text = RollText1.Text + addData;
                                RollText1.Invalidate();
                                break;
                            case 1:
                                RollText2.Text = RollText2.Text + addData;
                                RollText2.Invalidate();
                                break;
                            case 2:
                                RollText3.Text = RollText3.Text + addData;
                                RollText3.Invalidate();
                                break;
                            case 3:
                                RollText4.Text = RollText4.Text + addData;
                                RollText4.Invalidate();
                                break;
                            case 4:
                                RollText5.Text = RollText5.Text + addData;
                                RollText5.Invalidate();
                                break;
                            default:
                                return;
                        }

                        addData = "";

                        webreq.Method = "POST"; // POST メソッドでリクエストを送信する指定 
                        var sendData = Encoding.UTF8.GetBytes(sendText);
                        webreq.ContentType = "application/x-www-form-urlencoded"; // コンテントタイプに送信するデータの形式を["x-www-form-urlencoded"](applicatio√n/x-www-form-urlencoded)、送信するデータのサイズを指定する
                        webreq.ContentLength = sendData.Length;
                        //データの送信ストリームを取得してくる
                        System.IO.Stream reqStream = webreq.GetRequestStream(); // 以降、POST されるデータを書き込む
                        reqStream.Write(sendData, 0, sendData.Length);
                        reqStream.Close();
                        //サーバーからの応答データを受け取る
                        System.Net.HttpWebResponse res = webreq.GetResponse() as System.Net.HttpWebResponse; // サーバからの応答を受けとる
                        
                        // HttpWebRequest.GetResponse throws WebException for error status codes,
                        // so those end in the catch block. The else branch sees only other non-200
                        // results.
                        if (res.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            //ここでJSONを受け取る。
                            string resText = "";
                            var sr = new System.IO.StreamReader(res.GetResponseStream());
                            resText = sr.ReadToEnd();
                            sr.Close();


                            Dictionary<string, object> tempSummry = new Dictionary<string, object>();
                            tempSummry = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(resText);

                            // The reply must be a JSON object whose "summary" entry is an array.
                            // Each element's ToString, which gives a JValue string its plain text,
                            // becomes one appended line. A reply without that key gets the
                            // no-return-value notice.
                            if (tempSummry.ContainsKey("summary"))
                            {
                                JArray SummryData = (JArray)tempSummry["summary"];
                                addData = Environment.NewLine + Environment.NewLine + "《要約結果》" + Environment.NewLine;

                                for (int i = 0; i < SummryData.Count; i++)
                                {
                                    addData = addData + SummryData[i].ToString() + Environment.NewLine;
                                }

                                switch (RollControl.SelectedIndex)
                                {
                                    case 0:
                                        RollText1.Text = RollText1.Text + addData;
                                        RollText1.Invalidate();
                                        break;
                                    case 1:
                                        RollText2.Text = RollText2.Text + addData;
                                        RollText2.Invalidate();
                                        break;
                                    case 2:
                                        RollText3.Text = RollText3.Text + addData;
                                        RollText3.Invalidate();
                                        break;
                                    case 3:
                                        RollText4.Text = RollText4.Text + addData;
                                        RollText4.Invalidate();
                                        break;
                                    case 4:
                                        RollText5.Text = RollText5.Text + addData;
                                        RollText5.Invalidate();
                                        break;
                                    default:
                                        return;
                                }
                            }
                            else
                            {
                                addData = Environment.NewLine + Environment.NewLine + "《要約結果》" + Environment.NewLine
                                    + "※要約サービスは現在つかえないようです。(200:戻り値なし）";
                                switch (RollControl.SelectedIndex)
                                {
                                    case 0:
                                        RollText1.Text = RollText1.Text + addData;
                                        RollText1.Invalidate();
                                        break;
                                    case 1:
                                        RollText2.Text = RollText2.Text + addData;
                                        RollText2.Invalidate();
                                        break;
                                    case 2:
                                        RollText3.Text = RollText3.Text + addData;
                                        RollText3.Invalidate();
                                        break;
                                    case 3:
                                        RollText4.Text = RollText4.Text + addData;
                                        RollText4.Invalidate();
                                        break;
                                    case 4:
                                        RollText5.Text = RollText5.Text + addData;
                                        RollText5.Invalidate();
                                        break;
                                    default:
                                        return;
                                }
                            }

                        }
                        else
                        {
                            addData = Environment.NewLine + Environment.NewLine + "《要約結果》" + Environment.NewLine
                                + "※要約サービスは現在つかえないようです。(サービスエラー)";
                            switch (RollControl.SelectedIndex)
                            {
                                case 0:
                                    RollText1.Text = RollText1.Text + addData;
                                    RollText1.Invalidate();
                                    break;
                                case 1:
                                    RollText2.Text = RollText2.Text + addData;
                                    RollText2.Invalidate();
                                    break;
                                case 2:
                                    RollText3.Text = RollText3.Text + addData;
                                    RollText3.Invalidate();
                                    break;
                                case 3:
                                    RollText4.Text = RollText4.Text + addData;
                                    RollText4.Invalidate();
                                    break;
                                case 4:
                                    RollText5.Text = RollText5.Text + addData;
                                    RollText5.Invalidate();
                                    break;
                                default:
                                    return;
                            }
                        }
                    }
                    catch (Exception eEx)
                    {
                        // Processing errors append a notice and are logged with the exception
                        // through MainWindow.cls_Function.LogRecoder.
                        string addData = Environment.NewLine + Environment.NewLine +
                                "《要約結果》" + Environment.NewLine +
                                "※要約サービスは現在つかえないようです。(処理エラー)";
                        switch (RollControl.SelectedIndex)
                        {
                            case 0:
                                RollText1.Text = RollText1.Text + addData;
                                RollText1.Invalidate();
                                break;
                            case 1:
                                RollText2.Text = RollText2.Text + addData;
                                RollText2.Invalidate();
                                break;
                            case 2:
                                RollText3.Text = RollText3.Text + addData;
                                RollText3.Invalidate();
                                break;
                            case 3:
                                RollText4.Text = RollText4.Text + addData;
                                RollText4.Invalidate();
                                break;
                            case 4:
                                RollText5.Text = RollText5.Text + addData;
                                RollText5.Invalidate();
                                break;
                            default:
                                return;
                        }
                        MainWindow.cls_Function.LogRecoder("Rolledit.Summry", "ERROR", "要約サービスエラー", eEx.Message, eEx);
                    }
                }
            }
        }

        /// <summary>
        /// ファイルを上書き保存
        /// </summary>
        private void mnu_FileSave_Click(object sender, EventArgs e)
        {
            if (-1 < RollControl.SelectedIndex && RollControl.SelectedIndex < SaveFileName.Length)
            {
                if (SaveFileName[RollControl.SelectedIndex] == "")
                {
                    mnu_SaveText_Click(sender, e);
                }
                else
                {
                    WriteFile(SaveFileName[RollControl.SelectedIndex]);
                }
            }
        }

        /// <summary>
        /// Click handler for check-on-click items. ToolStripMenuItem flips Checked before raising
        /// Click, so the highlight follows the new state.
        /// </summary>
        private void ColorControl(object sender, EventArgs e)
        {
            if (((ToolStripMenuItem)sender).Checked)
            {
                ((ToolStripMenuItem)sender).BackColor = Color.FromKnownColor(KnownColor.GradientInactiveCaption);
            }
            else
            {
                ((ToolStripMenuItem)sender).BackColor = Color.FromKnownColor(KnownColor.Control);
            }
        }

        /// <summary>
        /// Shared TextChanged handler of all five editors. It sends only in parent mode and only
        /// for SyncRoll, which this class binds only to Azuki editors, so the cast to
        /// ContentChangedEventArgs is reached only with Azuki events. The REPLACE message carries
        /// the change index, the old text and the new text, which are the fields ReplaceText
        /// applies. It shares the repeat filter with RollText1_CaretMoved.
        /// </summary>
        private void RollText1_TextChanged(object sender, EventArgs e)
        {
            if (mnu_MasterDocument.Checked)
            {
                if (SyncRoll == sender)
                {
                    int intDotPos = SyncRoll.Document.CaretIndex;
                    int line = SyncRoll.Document.GetLineIndexFromCharIndex(intDotPos);
                    int ln = SyncRoll.Document.GetLineLength(line);
                    string tSendData = SyncRoll.Document.GetTextInRange(line, 0, line, ln);
                    int LineCount = SyncRoll.Document.LineCount;

                    if (MainWindow != null)
                    {
                        if (line != SendedCaretLinePos || SendedCaretData != tSendData)
                        {
                            SendedCaretLinePos = line;
                            SendedCaretData = tSendData;

                            JsonConverter jc = new JsonConverter();
                            jc.Item["Method"] = "ROLLWND";
                            jc.Item["AuthorID"] = MainWindow.MyUserID;
                            jc.Item["SenderID"] = MainWindow.MyUserID;
                            jc.Item["MsgID"] = Guid.NewGuid().ToString();
                            jc.Item["Action"] = "REPLACE";
                            jc.Item["Mode"] = "MONITOR";
                            jc.Item["MsgID"] = line.ToString();
                            jc.Item["Position"] = ((ContentChangedEventArgs)(EventArgs)e).Index.ToString();
                            jc.Item["MsgTxt"] = ((ContentChangedEventArgs)((EventArgs)e)).OldText;
                            jc.Item["MsgTxt_Next"] = ((ContentChangedEventArgs)((EventArgs)e)).NewText;
                            MainCommand_Invoke(jc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always lets focus leave RollText1.
        /// </summary>
        private void RollText1_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = false;
        }

        /// <summary>
        /// Walks the menu tree depth first and clicks every ToolStripMenuItem whose ShortcutKeys
        /// equal the pressed keys. The exact type-name test skips separators and any subclass. It
        /// is called with menuStrip1.Items, so context-menu shortcuts are not searched here.
        /// </summary>
        private void KeyHandler(ToolStripItemCollection RootItem ,KeyEventArgs e)
        {
            for (int i = 0; i < RootItem.Count; i++)
            {
                if (RootItem[i].GetType().Name == "ToolStripMenuItem")
                {
                    ToolStripMenuItem itm = (ToolStripMenuItem)RootItem[i];
                    if (RootItem[i].GetType().Name == "ToolStripMenuItem" && e.KeyData == itm.ShortcutKeys)
                    {
                        itm.PerformClick();
                    }

                    if (itm.DropDownItems.Count > 0)
                    {
                        KeyHandler(itm.DropDownItems, e);
                    }
                }
            }
        }

        /// <summary>
        /// Hiding first lets Show(this) bring back the same instance even when the dialog is
        /// already open.
        /// </summary>
        private void mnu_FindText_Click(object sender, EventArgs e)
        {
            FindDialog.Visible = false;
            FindDialog.Show(this);
        }

        private void mnu_ReplaceText_Click(object sender, EventArgs e)
        {
            ReplaceDialog.Visible = false;
            ReplaceDialog.Show(this);
        }

        /// <summary>
        /// Replaces in the active tab and returns whether anything changed. For Azuki tabs,
        /// TextSearch selects a match and Document.Replace overwrites the selection; replace-all
        /// repeats that until the search fails, so it covers only the text from the caret onward in
        /// the search direction. For RichTextBox tabs, replace-all is an ordinal string.Replace
        /// over the whole text, and a single replace uses the selection TextSearch made.
        /// </summary>
        public bool TextReplace(string SearchText,string ReplacedText , bool isFwd ,bool isAll)
        {
            AzukiControl SelectedText = null;
            RichTextBox RichText = null;
            switch (RollControl.SelectedIndex)
            {
                case 0:
                    SelectedText = RollText1;
                    break;
                case 1:
                    SelectedText = RollText2;
                    break;
                case 2:
                    SelectedText = RollText3;
                    break;
                case 3:
                    RichText = RollText4;
                    break;
                case 4:
                    RichText = RollText5;
                    break;
            }

            if (isAll)
            {
                bool isReplaced = false;
                if (SelectedText != null)
                {
                    while(TextSearch(SearchText,isFwd , FindOption.None))
                    {
                        SelectedText.Document.Replace(ReplacedText);
                        isReplaced = true;
                    }
                }
                if (RichText != null)
                {
                    string tmpText = RichText.Text.Replace(SearchText , ReplacedText);
                    isReplaced = (RichText.Text != tmpText);
                    RichText.Text = tmpText;
                }
                return isReplaced;
            }
            else
            {
                if (SelectedText != null)
                {
                    if (TextSearch(SearchText, isFwd, FindOption.None))
                    {
                        SelectedText.Document.Replace(ReplacedText);
                        return true;
                    }
                    return false;
                }

                if (RichText != null)
                {
                    if (!TextSearch(SearchText, isFwd, FindOption.None))
                    {
                        return false;
                    }

                    RichText.SelectedText = ReplacedText;
                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// テキスト検索する
        /// </summary>
        /// <param name="SearchText"></param>
        /// <returns></returns>
        public bool TextSearch(string SearchText, bool isFwd , FindOption Option)
        {
            AzukiControl SelectedText = RollText1;
            int num = RollControl.SelectedIndex;
            switch (num)
            {
                case 0:
                    SelectedText = RollText1;
                    break;
                case 1:
                    SelectedText = RollText2;
                    break;
                case 2:
                    SelectedText = RollText3;
                    break;
                case 3:
                    int RetVal4 = -1;
                    try
                    {
                        if (isFwd)
                        {
                            RetVal4 = RollText4.Find(SearchText, RollText4.SelectionStart + 1, RollText4.Text.Length, RichTextBoxFinds.None);
                        }
                        else
                        {
                            RetVal4 = RollText4.Find(SearchText, 0, RollText4.SelectionStart - 1, RichTextBoxFinds.Reverse);
                        }
                    }
                    catch { }

                    if (RetVal4 < 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                case 4:
                    int RetVal5 = -1;
                    try
                    {
                        if (isFwd)
                        {
                            RetVal5 = RollText5.Find(SearchText, RollText5.SelectionStart + 1, RollText5.Text.Length, RichTextBoxFinds.None);
                        }
                        else
                        {
                            RetVal5 = RollText5.Find(SearchText, 0, RollText5.SelectionStart - 1, RichTextBoxFinds.Reverse);
                        }
                    }
                    catch { }

                    if (RetVal5 < 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                default:
                    return false;
            }
            if (isFwd)
            {
                SearchResult ret = null;

                try
                {
                    ret = SelectedText.Document.FindNext(SearchText, SelectedText.CaretIndex);
                    if (ret != null)
                    {
                        SelectedText.SetSelection(ret.Begin, ret.End);
                        SelectedText.View.ScrollToCaret();
                    }
                }
                catch { }

                return ret != null;
            }
            else
            {
                SearchResult ret = null;
                try
                {
                    ret = SelectedText.Document.FindPrev(SearchText, SelectedText.CaretIndex - 1);
                    if (ret != null)
                    {
                        SelectedText.SetSelection(ret.Begin, ret.End);
                        SelectedText.View.ScrollToCaret();
                    }
                }
                catch { }
                    return ret != null;
            }
        }


        /// <summary>
        /// カーソル位置を設定する
        /// </summary>
        /// <param name="Position"></param>
        public void SetCursorPosition(int Position)
        {
            AzukiControl SelectedText = RollText1;
            switch (RollControl.SelectedIndex)
            {
                case 0:
                    SelectedText = RollText1;
                    break;
                case 1:
                    SelectedText = RollText2;
                    break;
                case 2:
                    SelectedText = RollText3;
                    break;
                case 3:
                    try
                    {
                        RollText4.SelectionStart = Position;
                        RollText4.ScrollToCaret();
                    }
                    catch { }

                    return;

                case 4:
                    try
                    {
                        RollText5.SelectionStart = Position;
                        RollText5.ScrollToCaret();
                    }
                    catch { }

                    return;
                default:
                    return;
            }

            try
            {
                SelectedText.SetSelection(Position, Position);
                SelectedText.View.ScrollToCaret();
                SelectedText.View.ScrollToCaret();
            }
            catch { }
        }

        /// <summary>
        /// カーソル位置の取得
        /// </summary>
        /// <returns></returns>
        public int GetCursorPosition()
        {
            AzukiControl SelectedText = RollText1;
            int retVal = RollControl.SelectedIndex;
            switch (retVal)
            {
                case 0:
                    SelectedText = RollText1;
                    break;
                case 1:
                    SelectedText = RollText2;
                    break;
                case 2:
                    SelectedText = RollText3;
                    break;
                case 3:
                    try
                    {
                        retVal = RollText4.SelectionStart;
                    }
                    catch { return 0; }

                    return retVal;
                case 4:
                    try
                    {
                        retVal = RollText5.SelectionStart;
                    }
                    catch { return 0; }

                    return retVal;
                default:
                    return 0;
            }

            try
            {
                int RetBegin, RetEnd;
                SelectedText.GetSelection(out RetBegin, out RetEnd);
                retVal = RetBegin;
            }
            catch { return 0; }
            return retVal;
        }

        private void Machan_RollEditWnd_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// ウィンドウを閉じるの表示状態の変更
        /// </summary>
        /// <param name="State"></param>
        public void CloseStatuChange(bool State)
        {
            mnu_WindowClose.Visible = State;
        }

        /// <summary>
        /// Toggles all top-level menu items between icon only and icon with text, using the first
        /// item's style to decide.
        /// </summary>
        private void menuStrip1_DoubleClick(object sender, EventArgs e)
        {
            if (menuStrip1.Items[0].DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
            {
                foreach (ToolStripItem item in menuStrip1.Items)
                {
                    item.DisplayStyle = ToolStripItemDisplayStyle.Image;
                }
            }
            else
            {
                foreach (ToolStripItem item in menuStrip1.Items)
                {
                    item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                }
            }
        }

        #region "デザイナ"

        private System.ComponentModel.IContainer components;
        public TabPage Roll1;
        public TabPage Roll2;
        public TabPage Roll3;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem mnu_Roll_File;
        private ToolStripMenuItem mnu_OpenText;
        private ToolStripMenuItem mnu_NewText;
        private ToolStripMenuItem mnu_SaveText;
        private ToolStripMenuItem mnu_Roll_Edit;
        private ToolStripMenuItem mnu_Roll_Cut;
        private ToolStripMenuItem mnu_Roll_Copy;
        private ToolStripMenuItem mnu_Roll_Paste;
        private ToolStripMenuItem mnu_Roll_Del;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private ToolStripMenuItem mnu_Roll_SelAll;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnu_SendLine;
        private ToolStripMenuItem mnu_Undo;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem mnu_FontDlg;
        private ToolStripMenuItem mnu_BackDlg;
        private ToolStripMenuItem mnu_ForeDlg;
        private ColorDialog colorDialog1;
        private FontDialog fontDialog1;
        public AzukiControl RollText1;
        public AzukiControl RollText2;
        public AzukiControl RollText3;
        private ToolStripMenuItem mnu_WindowClose;
        public ToolStripMenuItem mnu_GetRecvdata;
        public TabPage Roll4;
        /// <summary>
        /// Its SelectedIndex picks the editor in nearly every handler: 0-2 map to RollText1-3 and
        /// 3-4 to RollText4-5.
        /// </summary>
        public TabControl RollControl;
        private StatusStrip statusStrip1;
        public ToolStripStatusLabel mnu_RecvStatus;
        private ToolStripSplitButton mnu_RecvMode;
        public ToolStripMenuItem mnu_MasterDocument;
        private ToolStripSeparator toolStripMenuItem2;
        public ToolStripMenuItem mnu_OnMonitor;
        /// <summary>
        /// Turned on by SendRollData and off by SendingTimer_Tick at the end of a pass. Enabled is
        /// the only running state of a sync pass.
        /// </summary>
        private Timer SendingTimer;
        public ToolStripStatusLabel CommStatus;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem mnu_AutoSummry;
        public ToolStripMenuItem mnu_ResyncRequest;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem mnu_FileSave;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem mnu_C_Cut;
        private ToolStripMenuItem mnu_C_Copy;
        private ToolStripMenuItem mnu_C_Paste;
        private ToolStripMenuItem mnu_C_Del;
        private ToolStripMenuItem mnu_C_AllSel;
        private ToolStripMenuItem mnu_C_Undo;
        private ToolStripMenuItem mnu_SendCRatCRLine;
        public ToolStripMenuItem mnu_Ret_Insert;
        private ToolStripMenuItem mnu_Ret_Kuten;
        public RichTextBox RollText4;
        public RichTextBox RollText5;
        public TabPage Roll5;
        private ToolStripMenuItem mnu_FindText;
        private ToolStripMenuItem mnu_ReplaceText;
        private ToolStripSeparator toolStripMenuItem7;
        public ToolStripMenuItem mnu_RejectHarfChar;
        private ToolStripMenuItem mnu_NoRubiSend;

        /// <summary>
        /// Disposes the designer container, which holds the timer and the context menu, before the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All five editors share the KeyDown, KeyPress and TextChanged handlers, the three Azuki
        /// editors also share CaretMoved, and only RollText1 has Validating. The F1 and F12 items
        /// both call mnu_SendLine_Click, Resize and DockStateChanged both run the resize handler,
        /// and the context menu items reuse the Edit menu handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            FontInfo fontInfo1 = new FontInfo();
            FontInfo fontInfo2 = new FontInfo();
            FontInfo fontInfo3 = new FontInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Machan_RollEditWnd));
            RollControl = new TabControl();
            Roll1 = new TabPage();
            RollText1 = new AzukiControl();
            contextMenuStrip1 = new ContextMenuStrip(components);
            mnu_FontDlg = new ToolStripMenuItem();
            mnu_BackDlg = new ToolStripMenuItem();
            mnu_ForeDlg = new ToolStripMenuItem();
            toolStripMenuItem6 = new ToolStripSeparator();
            mnu_C_Cut = new ToolStripMenuItem();
            mnu_C_Copy = new ToolStripMenuItem();
            mnu_C_Paste = new ToolStripMenuItem();
            mnu_C_Del = new ToolStripMenuItem();
            mnu_C_AllSel = new ToolStripMenuItem();
            mnu_C_Undo = new ToolStripMenuItem();
            Roll2 = new TabPage();
            RollText2 = new AzukiControl();
            Roll3 = new TabPage();
            RollText3 = new AzukiControl();
            Roll4 = new TabPage();
            RollText4 = new RichTextBox();
            Roll5 = new TabPage();
            RollText5 = new RichTextBox();
            menuStrip1 = new MenuStrip();
            mnu_Roll_File = new ToolStripMenuItem();
            mnu_NewText = new ToolStripMenuItem();
            mnu_OpenText = new ToolStripMenuItem();
            toolStripMenuItem5 = new ToolStripSeparator();
            mnu_SaveText = new ToolStripMenuItem();
            mnu_FileSave = new ToolStripMenuItem();
            mnu_Roll_Edit = new ToolStripMenuItem();
            mnu_Roll_Cut = new ToolStripMenuItem();
            mnu_Roll_Copy = new ToolStripMenuItem();
            mnu_Roll_Paste = new ToolStripMenuItem();
            mnu_Roll_Del = new ToolStripMenuItem();
            mnu_Roll_SelAll = new ToolStripMenuItem();
            mnu_Undo = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            mnu_FindText = new ToolStripMenuItem();
            mnu_ReplaceText = new ToolStripMenuItem();
            toolStripMenuItem7 = new ToolStripSeparator();
            mnu_SendLine = new ToolStripMenuItem();
            mnu_Ret_Insert = new ToolStripMenuItem();
            mnu_Ret_Kuten = new ToolStripMenuItem();
            mnu_RejectHarfChar = new ToolStripMenuItem();
            mnu_SendCRatCRLine = new ToolStripMenuItem();
            toolStripMenuItem4 = new ToolStripSeparator();
            mnu_AutoSummry = new ToolStripMenuItem();
            mnu_GetRecvdata = new ToolStripMenuItem();
            mnu_WindowClose = new ToolStripMenuItem();
            openFileDialog1 = new OpenFileDialog();
            saveFileDialog1 = new SaveFileDialog();
            colorDialog1 = new ColorDialog();
            fontDialog1 = new FontDialog();
            statusStrip1 = new StatusStrip();
            mnu_RecvMode = new ToolStripSplitButton();
            mnu_MasterDocument = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripSeparator();
            mnu_OnMonitor = new ToolStripMenuItem();
            toolStripMenuItem3 = new ToolStripSeparator();
            mnu_ResyncRequest = new ToolStripMenuItem();
            mnu_RecvStatus = new ToolStripStatusLabel();
            CommStatus = new ToolStripStatusLabel();
            SendingTimer = new Timer(components);
            mnu_NoRubiSend = new ToolStripMenuItem();
            RollControl.SuspendLayout();
            Roll1.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            Roll2.SuspendLayout();
            Roll3.SuspendLayout();
            Roll4.SuspendLayout();
            Roll5.SuspendLayout();
            menuStrip1.SuspendLayout();
            statusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // RollControl
            // 
            RollControl.Appearance = TabAppearance.FlatButtons;
            RollControl.Controls.Add(Roll1);
            RollControl.Controls.Add(Roll2);
            RollControl.Controls.Add(Roll3);
            RollControl.Controls.Add(Roll4);
            RollControl.Controls.Add(Roll5);
            RollControl.Dock = DockStyle.Fill;
            RollControl.Location = new Point(0, 32);
            RollControl.Multiline = true;
            RollControl.Name = "RollControl";
            RollControl.SelectedIndex = 0;
            RollControl.Size = new Size(893, 391);
            RollControl.TabIndex = 1;
            // 
            // Roll1
            // 
            Roll1.BorderStyle = BorderStyle.FixedSingle;
            Roll1.Controls.Add(RollText1);
            Roll1.Location = new Point(4, 25);
            Roll1.Name = "Roll1";
            Roll1.Padding = new Padding(3);
            Roll1.Size = new Size(885, 362);
            Roll1.TabIndex = 0;
            Roll1.Text = "原稿1";
            Roll1.UseVisualStyleBackColor = true;
            // 
            // RollText1
            // 
            RollText1.AcceptsTab = false;
            RollText1.BackColor = SystemColors.Control;
            RollText1.ContextMenuStrip = contextMenuStrip1;
            RollText1.Cursor = Cursors.IBeam;
            RollText1.Dock = DockStyle.Fill;
            RollText1.DrawingOption = DrawingOption.DrawsSpace | DrawingOption.DrawsFullWidthSpace | DrawingOption.DrawsTab | DrawingOption.DrawsEol
                | DrawingOption.HighlightCurrentLine | DrawingOption.ShowsLineNumber | DrawingOption.ShowsHRuler
                | DrawingOption.ShowsDirtBar | DrawingOption.HighlightsMatchedBracket;
            RollText1.DrawsSpace = true;
            RollText1.FirstVisibleLine = 0;
            RollText1.Font = new Font("ＭＳ ゴシック", 14F);
            fontInfo1.Name = "ＭＳ ゴシック";
            fontInfo1.Size = 14;
            fontInfo1.Style = FontStyle.Regular;
            RollText1.FontInfo = fontInfo1;
            RollText1.ForeColor = SystemColors.WindowText;
            RollText1.ImeMode = ImeMode.On;
            RollText1.Location = new Point(3, 3);
            RollText1.MarksUri = true;
            RollText1.Name = "RollText1";
            RollText1.ScrollPos = new Point(0, 0);
            RollText1.ShowsHRuler = true;
            RollText1.Size = new Size(877, 354);
            RollText1.TabIndex = 1;
            RollText1.UsesStickyCaret = true;
            RollText1.ViewType = ViewType.WrappedProportional;
            RollText1.ViewWidth = 4175;
            RollText1.CaretMoved += new EventHandler(RollText1_CaretMoved);
            RollText1.TextChanged += new EventHandler(RollText1_TextChanged);
            RollText1.KeyDown += new KeyEventHandler(RollText1_KeyDown);
            RollText1.KeyPress += new KeyPressEventHandler(RollText1_KeyPress);
            RollText1.Validating += new CancelEventHandler(RollText1_Validating);
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.ImageScalingSize = new Size(24, 24);
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                mnu_FontDlg,
                mnu_BackDlg,
                mnu_ForeDlg,
                toolStripMenuItem6,
                mnu_C_Cut,
                mnu_C_Copy,
                mnu_C_Paste,
                mnu_C_Del,
                mnu_C_AllSel,
                mnu_C_Undo});
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new Size(179, 280);
            // 
            // mnu_FontDlg
            // 
            mnu_FontDlg.Image = Properties.Resources.font;
            mnu_FontDlg.Name = "mnu_FontDlg";
            mnu_FontDlg.Size = new Size(178, 30);
            mnu_FontDlg.Text = "フォント設定(&F)...";
            mnu_FontDlg.Click += new EventHandler(mnu_FontDlg_Click);
            // 
            // mnu_BackDlg
            // 
            mnu_BackDlg.Image = Properties.Resources.color_wheel;
            mnu_BackDlg.Name = "mnu_BackDlg";
            mnu_BackDlg.Size = new Size(178, 30);
            mnu_BackDlg.Text = "背景色(&B)...";
            mnu_BackDlg.Click += new EventHandler(mnu_BackDlg_Click);
            // 
            // mnu_ForeDlg
            // 
            mnu_ForeDlg.Image = Properties.Resources.color_swatch;
            mnu_ForeDlg.Name = "mnu_ForeDlg";
            mnu_ForeDlg.Size = new Size(178, 30);
            mnu_ForeDlg.Text = "文字色(&F)...";
            mnu_ForeDlg.Click += new EventHandler(mnu_ForeDlg_Click);
            // 
            // toolStripMenuItem6
            // 
            toolStripMenuItem6.Name = "toolStripMenuItem6";
            toolStripMenuItem6.Size = new Size(175, 6);
            // 
            // mnu_C_Cut
            // 
            mnu_C_Cut.Image = Properties.Resources.cut;
            mnu_C_Cut.Name = "mnu_C_Cut";
            mnu_C_Cut.ShortcutKeys = Keys.Control | Keys.X;
            mnu_C_Cut.Size = new Size(178, 30);
            mnu_C_Cut.Text = "切り取り(&X)";
            mnu_C_Cut.Click += new EventHandler(mnu_Roll_Cut_Click);
            // 
            // mnu_C_Copy
            // 
            mnu_C_Copy.Image = Properties.Resources.shape_move_backwards;
            mnu_C_Copy.Name = "mnu_C_Copy";
            mnu_C_Copy.ShortcutKeys = Keys.Control | Keys.C;
            mnu_C_Copy.Size = new Size(178, 30);
            mnu_C_Copy.Text = "コピー(&C)";
            mnu_C_Copy.Click += new EventHandler(mnu_Roll_Copy_Click);
            // 
            // mnu_C_Paste
            // 
            mnu_C_Paste.Image = Properties.Resources.paste_plain;
            mnu_C_Paste.Name = "mnu_C_Paste";
            mnu_C_Paste.ShortcutKeys = Keys.Control | Keys.V;
            mnu_C_Paste.Size = new Size(178, 30);
            mnu_C_Paste.Text = "貼り付け(&P)";
            mnu_C_Paste.Click += new EventHandler(mnu_Roll_Paste_Click);
            // 
            // mnu_C_Del
            // 
            mnu_C_Del.Name = "mnu_C_Del";
            mnu_C_Del.ShortcutKeys = Keys.Control | Keys.D;
            mnu_C_Del.Size = new Size(178, 30);
            mnu_C_Del.Text = "削除(&D)";
            mnu_C_Del.Click += new EventHandler(mnu_Roll_Del_Click);
            // 
            // mnu_C_AllSel
            // 
            mnu_C_AllSel.Name = "mnu_C_AllSel";
            mnu_C_AllSel.ShortcutKeys = Keys.Control | Keys.A;
            mnu_C_AllSel.Size = new Size(178, 30);
            mnu_C_AllSel.Text = "すべて選択";
            mnu_C_AllSel.Click += new EventHandler(mnu_Roll_SelAll_Click);
            // 
            // mnu_C_Undo
            // 
            mnu_C_Undo.Name = "mnu_C_Undo";
            mnu_C_Undo.ShortcutKeys = Keys.Control | Keys.Z;
            mnu_C_Undo.Size = new Size(178, 30);
            mnu_C_Undo.Text = "元に戻す";
            mnu_C_Undo.Click += new EventHandler(mnu_Undo_Click);
            // 
            // Roll2
            // 
            Roll2.Controls.Add(RollText2);
            Roll2.Location = new Point(4, 25);
            Roll2.Name = "Roll2";
            Roll2.Padding = new Padding(3);
            Roll2.Size = new Size(885, 362);
            Roll2.TabIndex = 1;
            Roll2.Text = "原稿2";
            Roll2.UseVisualStyleBackColor = true;
            // 
            // RollText2
            // 
            RollText2.AcceptsTab = false;
            RollText2.BackColor = SystemColors.Control;
            RollText2.ContextMenuStrip = contextMenuStrip1;
            RollText2.Cursor = Cursors.IBeam;
            RollText2.Dock = DockStyle.Fill;
            RollText2.DrawingOption = DrawingOption.DrawsFullWidthSpace | DrawingOption.DrawsTab | DrawingOption.DrawsEol
                | DrawingOption.HighlightCurrentLine | DrawingOption.ShowsLineNumber | DrawingOption.ShowsHRuler
                | DrawingOption.ShowsDirtBar | DrawingOption.HighlightsMatchedBracket;
            RollText2.FirstVisibleLine = 0;
            RollText2.Font = new Font("ＭＳ ゴシック", 14F);
            fontInfo2.Name = "ＭＳ ゴシック";
            fontInfo2.Size = 14;
            fontInfo2.Style = FontStyle.Regular;
            RollText2.FontInfo = fontInfo2;
            RollText2.ForeColor = SystemColors.WindowText;
            RollText2.ImeMode = ImeMode.On;
            RollText2.Location = new Point(3, 3);
            RollText2.MarksUri = true;
            RollText2.Name = "RollText2";
            RollText2.ScrollPos = new Point(0, 0);
            RollText2.ShowsHRuler = true;
            RollText2.ShowsHScrollBar = false;
            RollText2.Size = new Size(879, 356);
            RollText2.TabIndex = 2;
            RollText2.UsesStickyCaret = true;
            RollText2.ViewType = ViewType.WrappedProportional;
            RollText2.ViewWidth = 4175;
            RollText2.CaretMoved += new EventHandler(RollText1_CaretMoved);
            RollText2.TextChanged += new EventHandler(RollText1_TextChanged);
            RollText2.KeyDown += new KeyEventHandler(RollText1_KeyDown);
            RollText2.KeyPress += new KeyPressEventHandler(RollText1_KeyPress);
            // 
            // Roll3
            // 
            Roll3.Controls.Add(RollText3);
            Roll3.Location = new Point(4, 25);
            Roll3.Name = "Roll3";
            Roll3.Padding = new Padding(3);
            Roll3.Size = new Size(885, 362);
            Roll3.TabIndex = 2;
            Roll3.Text = "原稿3";
            Roll3.UseVisualStyleBackColor = true;
            // 
            // RollText3
            // 
            RollText3.AcceptsTab = false;
            RollText3.BackColor = SystemColors.Control;
            RollText3.ContextMenuStrip = contextMenuStrip1;
            RollText3.Cursor = Cursors.IBeam;
            RollText3.Dock = DockStyle.Fill;
            RollText3.DrawingOption = DrawingOption.DrawsFullWidthSpace | DrawingOption.DrawsTab | DrawingOption.DrawsEol
                | DrawingOption.HighlightCurrentLine | DrawingOption.ShowsLineNumber | DrawingOption.ShowsHRuler
                | DrawingOption.ShowsDirtBar | DrawingOption.HighlightsMatchedBracket;
            RollText3.FirstVisibleLine = 0;
            RollText3.Font = new Font("ＭＳ ゴシック", 14F);
            fontInfo3.Name = "ＭＳ ゴシック";
            fontInfo3.Size = 14;
            fontInfo3.Style = FontStyle.Regular;
            RollText3.FontInfo = fontInfo3;
            RollText3.ForeColor = SystemColors.WindowText;
            RollText3.ImeMode = ImeMode.On;
            RollText3.Location = new Point(3, 3);
            RollText3.MarksUri = true;
            RollText3.Name = "RollText3";
            RollText3.ScrollPos = new Point(0, 0);
            RollText3.ShowsHRuler = true;
            RollText3.ShowsHScrollBar = false;
            RollText3.Size = new Size(879, 356);
            RollText3.TabIndex = 2;
            RollText3.UsesStickyCaret = true;
            RollText3.ViewType = ViewType.WrappedProportional;
            RollText3.ViewWidth = 4175;
            RollText3.CaretMoved += new EventHandler(RollText1_CaretMoved);
            RollText3.TextChanged += new EventHandler(RollText1_TextChanged);
            RollText3.KeyDown += new KeyEventHandler(RollText1_KeyDown);
            RollText3.KeyPress += new KeyPressEventHandler(RollText1_KeyPress);
            // 
            // Roll4
            // 
            Roll4.Controls.Add(RollText4);
            Roll4.Location = new Point(4, 25);
            Roll4.Name = "Roll4";
            Roll4.Padding = new Padding(3);
            Roll4.Size = new Size(885, 362);
            Roll4.TabIndex = 3;
            Roll4.Text = "原稿4(文字起こし用）";
            Roll4.UseVisualStyleBackColor = true;
            // 
            // RollText4
            // 
            RollText4.ContextMenuStrip = contextMenuStrip1;
            RollText4.Dock = DockStyle.Fill;
            RollText4.HideSelection = false;
            RollText4.ImeMode = ImeMode.On;
            RollText4.Location = new Point(3, 3);
            RollText4.Name = "RollText4";
            RollText4.Size = new Size(879, 356);
            RollText4.TabIndex = 0;
            RollText4.Text = "";
            RollText4.TextChanged += new EventHandler(RollText1_TextChanged);
            RollText4.KeyDown += new KeyEventHandler(RollText1_KeyDown);
            RollText4.KeyPress += new KeyPressEventHandler(RollText1_KeyPress);
            // 
            // Roll5
            // 
            Roll5.Controls.Add(RollText5);
            Roll5.Location = new Point(4, 25);
            Roll5.Name = "Roll5";
            Roll5.Padding = new Padding(3);
            Roll5.Size = new Size(885, 362);
            Roll5.TabIndex = 4;
            Roll5.Text = "原稿5(翻訳文)";
            Roll5.UseVisualStyleBackColor = true;
            // 
            // RollText5
            // 
            RollText5.ContextMenuStrip = contextMenuStrip1;
            RollText5.Dock = DockStyle.Fill;
            RollText5.Font = new Font("Meiryo UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            RollText5.HideSelection = false;
            RollText5.ImeMode = ImeMode.On;
            RollText5.Location = new Point(3, 3);
            RollText5.Name = "RollText5";
            RollText5.Size = new Size(879, 356);
            RollText5.TabIndex = 1;
            RollText5.Text = "";
            RollText5.TextChanged += new EventHandler(RollText1_TextChanged);
            RollText5.KeyDown += new KeyEventHandler(RollText1_KeyDown);
            RollText5.KeyPress += new KeyPressEventHandler(RollText1_KeyPress);
            // 
            // menuStrip1
            // 
            menuStrip1.ImageScalingSize = new Size(24, 24);
            menuStrip1.Items.AddRange(new ToolStripItem[] {
                mnu_Roll_File,
                mnu_Roll_Edit,
                mnu_WindowClose});
            menuStrip1.LayoutStyle = ToolStripLayoutStyle.Flow;
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.RenderMode = ToolStripRenderMode.System;
            menuStrip1.Size = new Size(893, 32);
            menuStrip1.TabIndex = 2;
            menuStrip1.TabStop = true;
            menuStrip1.Text = "menuStrip1";
            menuStrip1.ItemClicked += new ToolStripItemClickedEventHandler(menuStrip1_ItemClicked);
            menuStrip1.DoubleClick += new EventHandler(menuStrip1_DoubleClick);
            // 
            // mnu_Roll_File
            // 
            mnu_Roll_File.DropDownItems.AddRange(new ToolStripItem[] {
                mnu_NewText,
                mnu_OpenText,
                toolStripMenuItem5,
                mnu_SaveText,
                mnu_FileSave});
            mnu_Roll_File.Image = Properties.Resources.folder;
            mnu_Roll_File.Name = "mnu_Roll_File";
            mnu_Roll_File.Size = new Size(91, 28);
            mnu_Roll_File.Text = "ファイル(&F)";
            // 
            // mnu_NewText
            // 
            mnu_NewText.Image = Properties.Resources.page_white_text;
            mnu_NewText.Name = "mnu_NewText";
            mnu_NewText.ShortcutKeys = Keys.Control | Keys.Shift | Keys.N;
            mnu_NewText.Size = new Size(254, 30);
            mnu_NewText.Text = "新規作成(&N)";
            mnu_NewText.Click += new EventHandler(mnu_NewText_Click);
            // 
            // mnu_OpenText
            // 
            mnu_OpenText.Image = Properties.Resources.page;
            mnu_OpenText.Name = "mnu_OpenText";
            mnu_OpenText.ShortcutKeys = Keys.Control | Keys.Shift | Keys.O;
            mnu_OpenText.Size = new Size(254, 30);
            mnu_OpenText.Text = "読み込み(&O)";
            mnu_OpenText.Click += new EventHandler(mnu_OpenText_Click);
            // 
            // toolStripMenuItem5
            // 
            toolStripMenuItem5.Name = "toolStripMenuItem5";
            toolStripMenuItem5.Size = new Size(251, 6);
            // 
            // mnu_SaveText
            // 
            mnu_SaveText.Image = Properties.Resources.page_save;
            mnu_SaveText.Name = "mnu_SaveText";
            mnu_SaveText.ShortcutKeys = Keys.Control | Keys.Shift | Keys.S;
            mnu_SaveText.Size = new Size(254, 30);
            mnu_SaveText.Text = "名前を付けて保存(&S)";
            mnu_SaveText.Click += new EventHandler(mnu_SaveText_Click);
            // 
            // mnu_FileSave
            // 
            mnu_FileSave.Image = Properties.Resources.page_add;
            mnu_FileSave.Name = "mnu_FileSave";
            mnu_FileSave.ShortcutKeys = Keys.Control | Keys.S;
            mnu_FileSave.Size = new Size(254, 30);
            mnu_FileSave.Text = "上書き保存(&A)";
            mnu_FileSave.Click += new EventHandler(mnu_FileSave_Click);
            // 
            // mnu_Roll_Edit
            // 
            mnu_Roll_Edit.DropDownItems.AddRange(new ToolStripItem[] {
                mnu_Roll_Cut,
                mnu_Roll_Copy,
                mnu_Roll_Paste,
                mnu_Roll_Del,
                mnu_Roll_SelAll,
                mnu_Undo,
                toolStripMenuItem1,
                mnu_FindText,
                mnu_ReplaceText,
                toolStripMenuItem7,
                mnu_SendLine,
                mnu_Ret_Insert,
                mnu_Ret_Kuten,
                mnu_SendCRatCRLine,
                toolStripMenuItem4,
                mnu_AutoSummry,
                mnu_GetRecvdata,
                mnu_NoRubiSend});
            mnu_Roll_Edit.Image = Properties.Resources.pencil;
            mnu_Roll_Edit.Name = "mnu_Roll_Edit";
            mnu_Roll_Edit.Size = new Size(81, 28);
            mnu_Roll_Edit.Text = "編集(&E)";
            // 
            // mnu_Roll_Cut
            // 
            mnu_Roll_Cut.Image = Properties.Resources.cut;
            mnu_Roll_Cut.Name = "mnu_Roll_Cut";
            mnu_Roll_Cut.ShortcutKeys = Keys.Control | Keys.X;
            mnu_Roll_Cut.Size = new Size(225, 30);
            mnu_Roll_Cut.Text = "切り取り(&X)";
            mnu_Roll_Cut.Click += new EventHandler(mnu_Roll_Cut_Click);
            // 
            // mnu_Roll_Copy
            // 
            mnu_Roll_Copy.Image = Properties.Resources.shape_move_backwards;
            mnu_Roll_Copy.Name = "mnu_Roll_Copy";
            mnu_Roll_Copy.ShortcutKeys = Keys.Control | Keys.C;
            mnu_Roll_Copy.Size = new Size(225, 30);
            mnu_Roll_Copy.Text = "コピー(&C)";
            mnu_Roll_Copy.Click += new EventHandler(mnu_Roll_Copy_Click);
            // 
            // mnu_Roll_Paste
            // 
            mnu_Roll_Paste.Image = Properties.Resources.paste_plain;
            mnu_Roll_Paste.Name = "mnu_Roll_Paste";
            mnu_Roll_Paste.ShortcutKeys = Keys.Control | Keys.V;
            mnu_Roll_Paste.Size = new Size(225, 30);
            mnu_Roll_Paste.Text = "貼り付け(&P)";
            mnu_Roll_Paste.Click += new EventHandler(mnu_Roll_Paste_Click);
            // 
            // mnu_Roll_Del
            // 
            mnu_Roll_Del.Name = "mnu_Roll_Del";
            mnu_Roll_Del.ShortcutKeys = Keys.Control | Keys.D;
            mnu_Roll_Del.Size = new Size(225, 30);
            mnu_Roll_Del.Text = "削除(&D)";
            mnu_Roll_Del.Click += new EventHandler(mnu_Roll_Del_Click);
            // 
            // mnu_Roll_SelAll
            // 
            mnu_Roll_SelAll.Name = "mnu_Roll_SelAll";
            mnu_Roll_SelAll.ShortcutKeys = Keys.Control | Keys.A;
            mnu_Roll_SelAll.Size = new Size(225, 30);
            mnu_Roll_SelAll.Text = "すべて選択";
            mnu_Roll_SelAll.Click += new EventHandler(mnu_Roll_SelAll_Click);
            // 
            // mnu_Undo
            // 
            mnu_Undo.Name = "mnu_Undo";
            mnu_Undo.ShortcutKeys = Keys.Control | Keys.Z;
            mnu_Undo.Size = new Size(225, 30);
            mnu_Undo.Text = "元に戻す";
            mnu_Undo.Click += new EventHandler(mnu_Undo_Click);
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(222, 6);
            // 
            // mnu_FindText
            // 
            mnu_FindText.Name = "mnu_FindText";
            mnu_FindText.ShortcutKeys = Keys.Control | Keys.F;
            mnu_FindText.Size = new Size(225, 30);
            mnu_FindText.Text = "検索(&F)...";
            mnu_FindText.Click += new EventHandler(mnu_FindText_Click);
            // 
            // mnu_ReplaceText
            // 
            mnu_ReplaceText.Name = "mnu_ReplaceText";
            mnu_ReplaceText.ShortcutKeys = Keys.Control | Keys.R;
            mnu_ReplaceText.Size = new Size(225, 30);
            mnu_ReplaceText.Text = "置換(&R)...";
            mnu_ReplaceText.Click += new EventHandler(mnu_ReplaceText_Click);
            // 
            // toolStripMenuItem7
            // 
            toolStripMenuItem7.Name = "toolStripMenuItem7";
            toolStripMenuItem7.Size = new Size(222, 6);
            // 
            // mnu_SendLine
            // 
            mnu_SendLine.Name = "mnu_SendLine";
            mnu_SendLine.ShortcutKeys = Keys.F1;
            mnu_SendLine.Size = new Size(225, 30);
            mnu_SendLine.Text = "行送信";
            mnu_SendLine.Click += new EventHandler(mnu_SendLine_Click);
            // 
            // mnu_Ret_Insert
            // 
            mnu_Ret_Insert.Image = Properties.Resources.arrow_undo;
            mnu_Ret_Insert.Name = "mnu_Ret_Insert";
            mnu_Ret_Insert.ShortcutKeys = Keys.F12;
            mnu_Ret_Insert.Size = new Size(225, 30);
            mnu_Ret_Insert.Text = "前改行入れて送信";
            mnu_Ret_Insert.Click += new EventHandler(mnu_SendLine_Click);
            // 
            // mnu_Ret_Kuten
            // 
            mnu_Ret_Kuten.CheckOnClick = true;
            mnu_Ret_Kuten.DropDownItems.AddRange(new ToolStripItem[] {
                mnu_RejectHarfChar});
            mnu_Ret_Kuten.Name = "mnu_Ret_Kuten";
            mnu_Ret_Kuten.Size = new Size(225, 30);
            mnu_Ret_Kuten.Text = "「。！？」で改行";
            mnu_Ret_Kuten.Click += new EventHandler(ColorControl);
            // 
            // mnu_RejectHarfChar
            // 
            mnu_RejectHarfChar.CheckOnClick = true;
            mnu_RejectHarfChar.Name = "mnu_RejectHarfChar";
            mnu_RejectHarfChar.Size = new Size(202, 22);
            mnu_RejectHarfChar.Text = "半角の「!?」は対象外とする";
            // 
            // mnu_SendCRatCRLine
            // 
            mnu_SendCRatCRLine.CheckOnClick = true;
            mnu_SendCRatCRLine.Name = "mnu_SendCRatCRLine";
            mnu_SendCRatCRLine.Size = new Size(225, 30);
            mnu_SendCRatCRLine.Text = "行送信は空行のみ改行にする";
            mnu_SendCRatCRLine.Click += new EventHandler(ColorControl);
            // 
            // toolStripMenuItem4
            // 
            toolStripMenuItem4.Name = "toolStripMenuItem4";
            toolStripMenuItem4.Size = new Size(222, 6);
            // 
            // mnu_AutoSummry
            // 
            mnu_AutoSummry.Name = "mnu_AutoSummry";
            mnu_AutoSummry.Size = new Size(225, 30);
            mnu_AutoSummry.Text = "自動要約を実行";
            mnu_AutoSummry.Click += new EventHandler(mnu_AutoSummry_Click);
            // 
            // mnu_GetRecvdata
            // 
            mnu_GetRecvdata.Name = "mnu_GetRecvdata";
            mnu_GetRecvdata.Size = new Size(225, 30);
            mnu_GetRecvdata.Text = "受信した文章を原稿に転記";
            mnu_GetRecvdata.Click += new EventHandler(mnu_GetRecvdata_Click);
            // 
            // mnu_WindowClose
            // 
            mnu_WindowClose.Image = Properties.Resources.door_out;
            mnu_WindowClose.Name = "mnu_WindowClose";
            mnu_WindowClose.Size = new Size(145, 28);
            mnu_WindowClose.Text = "事前原稿を閉じる(&C)";
            mnu_WindowClose.Click += new EventHandler(mnu_WindowClose_Click);
            // 
            // openFileDialog1
            // 
            openFileDialog1.Filter = "テキストデータ(*.txt)|*.txt|すべてのファイル|*.*";
            openFileDialog1.Title = "読み込むファイルを選択";
            // 
            // saveFileDialog1
            // 
            saveFileDialog1.Filter = "テキストデータ(*.txt)|*.txt|すべてのファイル|*.*";
            saveFileDialog1.Title = "ファイルに原稿を保存します";
            // 
            // fontDialog1
            // 
            fontDialog1.Color = Color.White;
            // 
            // statusStrip1
            // 
            statusStrip1.ImageScalingSize = new Size(24, 24);
            statusStrip1.Items.AddRange(new ToolStripItem[] {
                mnu_RecvMode,
                mnu_RecvStatus,
                CommStatus});
            statusStrip1.Location = new Point(0, 423);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(893, 30);
            statusStrip1.TabIndex = 3;
            statusStrip1.Text = "statusStrip1";
            // 
            // mnu_RecvMode
            // 
            mnu_RecvMode.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mnu_RecvMode.DropDownItems.AddRange(new ToolStripItem[] {
                mnu_MasterDocument,
                toolStripMenuItem2,
                mnu_OnMonitor,
                toolStripMenuItem3,
                mnu_ResyncRequest});
            mnu_RecvMode.Image = Properties.Resources.table_relationship;
            mnu_RecvMode.ImageAlign = ContentAlignment.TopRight;
            mnu_RecvMode.ImageTransparentColor = Color.Magenta;
            mnu_RecvMode.Name = "mnu_RecvMode";
            mnu_RecvMode.Size = new Size(40, 28);
            mnu_RecvMode.Text = "モニター";
            // 
            // mnu_MasterDocument
            // 
            mnu_MasterDocument.Name = "mnu_MasterDocument";
            mnu_MasterDocument.Size = new Size(183, 22);
            mnu_MasterDocument.Text = "原稿モニターの親になる";
            mnu_MasterDocument.Click += new EventHandler(mnu_MasterDocument_Click);
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size(180, 6);
            // 
            // mnu_OnMonitor
            // 
            mnu_OnMonitor.Name = "mnu_OnMonitor";
            mnu_OnMonitor.Size = new Size(183, 22);
            mnu_OnMonitor.Text = "原稿モニターの子になる";
            mnu_OnMonitor.Click += new EventHandler(mnu_OnMonitor_Click);
            // 
            // toolStripMenuItem3
            // 
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            toolStripMenuItem3.Size = new Size(180, 6);
            // 
            // mnu_ResyncRequest
            // 
            mnu_ResyncRequest.Enabled = false;
            mnu_ResyncRequest.Name = "mnu_ResyncRequest";
            mnu_ResyncRequest.Size = new Size(183, 22);
            mnu_ResyncRequest.Text = "子にデータを配り直す";
            mnu_ResyncRequest.Click += new EventHandler(mnu_ResyncRequest_Click);
            // 
            // mnu_RecvStatus
            // 
            mnu_RecvStatus.Name = "mnu_RecvStatus";
            mnu_RecvStatus.Size = new Size(69, 25);
            mnu_RecvStatus.Text = "スタンドアロン";
            // 
            // CommStatus
            // 
            CommStatus.Name = "CommStatus";
            CommStatus.Size = new Size(43, 25);
            CommStatus.Text = "【待機】";
            // 
            // SendingTimer
            // 
            SendingTimer.Tick += new EventHandler(SendingTimer_Tick);
            // 
            // mnu_NoRubiSend
            // 
            mnu_NoRubiSend.CheckOnClick = true;
            mnu_NoRubiSend.Name = "mnu_NoRubiSend";
            mnu_NoRubiSend.Size = new Size(225, 30);
            mnu_NoRubiSend.Text = "ルビが付かないように送信";
            // 
            // Machan_RollEditWnd
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(893, 453);
            Controls.Add(RollControl);
            Controls.Add(menuStrip1);
            Controls.Add(statusStrip1);
            DoubleBuffered = true;
            Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MainMenuStrip = menuStrip1;
            Name = "Machan_RollEditWnd";
            Text = "事前原稿 (CTRL+ALT+T)";
            DockStateChanged += new EventHandler(Machan_RollEditWnd_Resize);
            FormClosing += new FormClosingEventHandler(Machan_RollEdit_FormClosing);
            Load += new EventHandler(Machan_RollEditWnd_Load);
            Shown += new EventHandler(Machan_RollEditWnd_Shown);
            Resize += new EventHandler(Machan_RollEditWnd_Resize);
            RollControl.ResumeLayout(false);
            Roll1.ResumeLayout(false);
            contextMenuStrip1.ResumeLayout(false);
            Roll2.ResumeLayout(false);
            Roll3.ResumeLayout(false);
            Roll4.ResumeLayout(false);
            Roll5.ResumeLayout(false);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// Flag values for TextSearch's Option parameter. TextReplace passes None.
        /// </summary>
        [Flags]
        public enum FindOption : int
        {
            None = 0,
            Reg = 2,
        }
    }
}
