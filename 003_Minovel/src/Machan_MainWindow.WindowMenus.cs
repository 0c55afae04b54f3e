/*
 * Handles text bound for the message window and the main window's menu items. Lines starting with
 * "@" are parsed as remote-control commands, and replies are built as JsonConverter key/value
 * envelopes passed to CommandRequest with a second argument of 2. All other text is appended to
 * the message list on its UI thread and may raise a tray balloon. The menu click handlers build
 * smaller JsonConverter requests, mostly Method "SHOWWND" plus a Target name, and pass them to
 * CommandRequest with 1, so opening a window is routed through that one call. WindowShow docks or
 * re-shows a DockContent and activates it, first moving itself onto the control's own thread when
 * needed.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security.Cryptography;
using WeifenLuo.WinFormsUI.Docking;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System;
using System.IO.Ports;
using System.Web;
using TelvaNia;

namespace Minovel
{
    public partial class Machan_MainWindow : Form
    {
        //*** Method
        public void MessageBox_AddMsg(string e, string SenderID)
        {
            // The matching catch discards every exception without logging. A failure while
            // splitting, building a reply or touching a control therefore ends the call silently,
            // with no reply and no UI change.
            try
            {
                // Empty input is ignored. Only the first character chooses the path, so any
                // ordinary text that happens to start with "@" is treated as a command and never
                // reaches the message list.
                if (e.Length > 0)
                {
                    // check msg type,  [NORMAL] or [COMMAND]
                    if (e.Substring(0, 1) == "@")
                    {
                        //*** COMMAND
                        cls_Function.LogRecoder("MessageBox_AddMsg", "INFO", "コマンド受信 ; " + e,
                            e, null);

                        // Get Command List
                        var aCommandList = e.Split(' ');
                        // The text is split on single spaces into tokens: [0] is the command, [1]
                        // the password (or, for @status, possibly the status text), and [2] the
                        // option. Consecutive spaces produce empty tokens and push the rest along,
                        // so "@rubi  pw on" has "" as token 1 and "pw" as token 2.
                        if (aCommandList.Length != 0)
                            // Get Command
                            switch (aCommandList[0].ToLower())
                            {
                                // 単独起動時は、全ての機能を使用できる
                                case "@help" when SenderID == MyUserID:
                                {
                                    // ヘルプ
                                    var aJsonData = new JsonConverter();
                                    // Reached only when SenderID equals MyUserID. From any other
                                    // sender, "@help" fails the when-guard and falls to the
                                    // default branch, where it is answered as an unaccepted
                                    // command or a wrong password. Every reply in this method uses
                                    // this envelope (INPUT / DATA / MSG / MSGWND), with AuthorID
                                    // and SenderID both set to MyUserID, so the reply carries this
                                    // instance's ID whoever sent the command.
                                    aJsonData.Item["Method"] = "INPUT";
                                    aJsonData.Item["Mode"] = "DATA";
                                    aJsonData.Item["Action"] = "MSG";
                                    aJsonData.Item["Target"] = "MSGWND";
                                    aJsonData.Item["AuthorID"] = MyUserID;
                                    aJsonData.Item["SenderID"] = MyUserID;
                                    // Each help line gets a fresh Guid, so the lines go out as
                                    // separate messages even though they share one JsonConverter.
                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                    // The first line gives the usage pattern "command password
                                    // option", which matches the token order read from
                                    // aCommandList.
                                    aJsonData.Item["MsgTxt"] = "書き方: @コマンド パスワード オプション";
                                    // The same object is overwritten straight after each call, so
                                    // every following line depends on CommandRequest having
                                    // finished with the current MsgID and MsgTxt before the next
                                    // assignment.
                                    CommandRequest(aJsonData, 2);
                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                    aJsonData.Item["MsgTxt"] = "| @help ヘルプを出します。";
                                    CommandRequest(aJsonData, 2);
                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                    aJsonData.Item["MsgTxt"] = "| @clear [pass]  画面をクリアします。";
                                    CommandRequest(aJsonData, 2);
                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                    aJsonData.Item["MsgTxt"] = "| @version [pass]  バージョンを確認します。";
                                    CommandRequest(aJsonData, 2);
                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                    aJsonData.Item["MsgTxt"] = "| @rubi [pass] on  ルビをONにします";
                                    CommandRequest(aJsonData, 2);
                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                    aJsonData.Item["MsgTxt"] = "| @rubi [pass] off  ルビをOffにします";
                                    CommandRequest(aJsonData, 2);
                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                    aJsonData.Item["MsgTxt"] = "| @wk [pass] on    受信時分かち書きをOnにします";
                                    CommandRequest(aJsonData, 2);
                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                    aJsonData.Item["MsgTxt"] = "| @wk [pass] off   受信時分かち書きをOffにします";
                                    CommandRequest(aJsonData, 2);
                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                    aJsonData.Item["MsgTxt"] = "| @userid [pass]   招待用ユーザーIDを照会します";
                                    CommandRequest(aJsonData, 2);
                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                    // @status is the one command documented with a message instead
                                    // of a password. That form is handled in the password-mismatch
                                    // branch further down, where token 1 is used as the text.
                                    aJsonData.Item["MsgTxt"] = "| @status [message]  貴方の状態をグループに伝えます";
                                    CommandRequest(aJsonData, 2);
                                }
                                    break;
                                // Every command other than a self-sent @help lands here. It needs
                                // at least two tokens: "@version" on its own has one token, so
                                // nothing is done and no reply is sent. The password check
                                // compares trimmed text case-sensitively, while the command name
                                // was lower-cased, so "@VERSION pw" works but a password typed in
                                // a different case does not.
                                default:
                                    // パスワード判定
                                    if (aCommandList.Length > 1)
                                        if (aCommandList[1].Trim() == frm_Config.RemoteControlPassword.Text.Trim())
                                        {
                                            // パスワードが一致
                                            switch (aCommandList[0].ToLower())
                                            {
                                                // 画面クリア
                                                case "@clear":
                                                {
                                                    // Clears the log by calling the New-log menu handler
                                                    // directly, with null sender and args, and then
                                                    // sends a confirmation. The reply text begins with
                                                    // the author name and a slash, the same pattern used
                                                    // by every reply below.
                                                    mnu_Log_New_Click(null, null);
                                                    var aJsonData = new JsonConverter();
                                                    aJsonData.Item["Method"] = "INPUT";
                                                    aJsonData.Item["Mode"] = "DATA";
                                                    aJsonData.Item["Action"] = "MSG";
                                                    aJsonData.Item["Target"] = "MSGWND";
                                                    aJsonData.Item["AuthorID"] = MyUserID;
                                                    aJsonData.Item["SenderID"] = MyUserID;
                                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                                    // Produces text of the form "<AuthorName>/" followed
                                                    // by a fixed message; AuthorName is read from the
                                                    // config form at send time.
                                                    aJsonData.Item["MsgTxt"] =
                                                        frm_Config.AuthorName.Text + "/画面をクリアしました。";
                                                    CommandRequest(aJsonData, 2);
                                                }
                                                    break;
                                                // ルビ
                                                case "@rubi" when aCommandList.Length > 2:
                                                {
                                                    // Only an option equal to "on", ignoring case,
                                                    // switches auto-ruby on; "ON" enables it, while
                                                    // "off", "yes" or any other word disables it. The
                                                    // reply appends the lower-cased option to confirm
                                                    // which value was applied.
                                                    mnu_AutoRubi.Checked = aCommandList[2].ToLower() == "on";
                                                    var aJsonData = new JsonConverter();
                                                    aJsonData.Item["Method"] = "INPUT";
                                                    aJsonData.Item["Mode"] = "DATA";
                                                    aJsonData.Item["Action"] = "MSG";
                                                    aJsonData.Item["Target"] = "MSGWND";
                                                    aJsonData.Item["AuthorID"] = MyUserID;
                                                    aJsonData.Item["SenderID"] = MyUserID;
                                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                                    aJsonData.Item["MsgTxt"] = 
                                                        frm_Config.AuthorName.Text + "/ルビ設定をしました" +
                                                        aCommandList[2].ToLower();
                                                    CommandRequest(aJsonData, 2);
                                                }
                                                    break;
                                                // 分かち書き
                                                case "@wk" when aCommandList.Length > 2:
                                                {
                                                    // Same rule as @rubi, but it toggles the
                                                    // receive-side word-splitting menu item: "on" in any
                                                    // case enables it and any other third token disables
                                                    // it.
                                                    mnu_TokenWrite_Recv.Checked = aCommandList[2].ToLower() == "on";
                                                    var aJsonData = new JsonConverter();
                                                    aJsonData.Item["Method"] = "INPUT";
                                                    aJsonData.Item["Mode"] = "DATA";
                                                    aJsonData.Item["Action"] = "MSG";
                                                    aJsonData.Item["Target"] = "MSGWND";
                                                    aJsonData.Item["AuthorID"] = MyUserID;
                                                    aJsonData.Item["SenderID"] = MyUserID;
                                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                                    aJsonData.Item["MsgTxt"] = 
                                                        frm_Config.AuthorName.Text + "/分かち書き設定をしました" +
                                                        aCommandList[2].ToLower();
                                                    CommandRequest(aJsonData, 2);
                                                }
                                                    break;
                                                // @rubi or @wk without a third token fails the
                                                // when-guards above and is caught here. This keeps
                                                // it out of the default "cannot accept" reply:
                                                // nothing changes and no reply is sent.
                                                case "@rubi":
                                                case "@wk":
                                                    break;
                                                // バージョン取得
                                                case "@version":
                                                {
                                                    var aJsonData = new JsonConverter();
                                                    aJsonData.Item["Method"] = "INPUT";
                                                    aJsonData.Item["Mode"] = "DATA";
                                                    aJsonData.Item["Action"] = "MSG";
                                                    aJsonData.Item["Target"] = "MSGWND";
                                                    aJsonData.Item["AuthorID"] = MyUserID;
                                                    aJsonData.Item["SenderID"] = MyUserID;
                                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                                    // Reports Application.ProductVersion, giving
                                                    // "<AuthorName>/Version=<version>".
                                                    aJsonData.Item["MsgTxt"] = 
                                                        frm_Config.AuthorName.Text + "/Version=" +
                                                        Application.ProductVersion;
                                                    CommandRequest(aJsonData, 2);
                                                }
                                                    break;
                                                // ユーザーIDの取得
                                                case "@userid":
                                                {
                                                    var aJsonData = new JsonConverter();
                                                    aJsonData.Item["Method"] = "INPUT";
                                                    aJsonData.Item["Mode"] = "DATA";
                                                    aJsonData.Item["Action"] = "MSG";
                                                    aJsonData.Item["Target"] = "MSGWND";
                                                    aJsonData.Item["AuthorID"] = MyUserID;
                                                    aJsonData.Item["SenderID"] = MyUserID;
                                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                                    // Returns the invitation user ID currently shown in
                                                    // the config form's text box, giving
                                                    // "<AuthorName>/ID=<id>".
                                                    aJsonData.Item["MsgTxt"] = frm_Config.AuthorName.Text + "/ID=" +
                                                                               frm_Config.tb_InvitateUserID.Text;
                                                    CommandRequest(aJsonData, 2);
                                                }
                                                    break;
                                                case "@status":
                                                {
                                                    // With the password given, the status text is token
                                                    // 2. "@status pw away" passes "away", and because
                                                    // the split is on spaces only one word is taken:
                                                    // "@status pw out now" passes "out". The update goes
                                                    // to the partner window for SenderID, and no reply
                                                    // message is sent.
                                                    cls_DS.StatusUpdate(frm_PartnerWnd, SenderID, aCommandList[2]);
                                                }
                                                    break;
                                                default:
                                                {
                                                    // A correct password with an unrecognised command
                                                    // receives a "cannot accept" reply rather than
                                                    // silence.
                                                    var aJsonData = new JsonConverter
                                                    {
                                                        Item =
                                                        {
                                                            ["Method"] = "INPUT",
                                                            ["Mode"] = "DATA",
                                                            ["Action"] = "MSG",
                                                            ["Target"] = "MSGWND",
                                                            ["AuthorID"] = MyUserID,
                                                            ["SenderID"] = MyUserID,
                                                            ["MsgID"] = Guid.NewGuid().ToString(),
                                                            ["MsgTxt"] = frm_Config.AuthorName.Text + "/そのコマンドは受付できません。"
                                                        }
                                                    };
                                                    CommandRequest(aJsonData, 2);
                                                }
                                                    break;
                                            }
                                        }
                                        else if (aCommandList[1].Trim() != frm_Config.RemoteControlPassword.Text.Trim())
                                        {
                                            // Reached whenever token 1 does not match the
                                            // password. @version and @userid are still answered
                                            // here, so they need some second token but not the
                                            // real password.
                                            switch (aCommandList[0].ToLower())
                                            {
                                                    // バージョン取得
                                                case "@version":
                                                    {
                                                        var aJsonData = new JsonConverter();
                                                        aJsonData.Item["Method"] = "INPUT";
                                                        aJsonData.Item["Mode"] = "DATA";
                                                        aJsonData.Item["Action"] = "MSG";
                                                        aJsonData.Item["Target"] = "MSGWND";
                                                        aJsonData.Item["AuthorID"] = MyUserID;
                                                        aJsonData.Item["SenderID"] = MyUserID;
                                                        aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                                        aJsonData.Item["MsgTxt"] =
                                                            frm_Config.AuthorName.Text + "/Version=" +
                                                            Application.ProductVersion;
                                                        CommandRequest(aJsonData, 2);
                                                    }
                                                    break;
                                                    // ユーザーIDの取得
                                                case "@userid":
                                                {
                                                    var aJsonData = new JsonConverter();
                                                    aJsonData.Item["Method"] = "INPUT";
                                                    aJsonData.Item["Mode"] = "DATA";
                                                    aJsonData.Item["Action"] = "MSG";
                                                    aJsonData.Item["Target"] = "MSGWND";
                                                    aJsonData.Item["AuthorID"] = MyUserID;
                                                    aJsonData.Item["SenderID"] = MyUserID;
                                                    aJsonData.Item["MsgID"] = Guid.NewGuid().ToString();
                                                    aJsonData.Item["MsgTxt"] = frm_Config.AuthorName.Text + "/ID=" +
                                                                               frm_Config.tb_InvitateUserID.Text;
                                                    CommandRequest(aJsonData, 2);
                                                }
                                                    break;
                                                case "@status":
                                                {
                                                    // In this branch token 1 is the status text, so
                                                    // "@status busy" passes "busy", the form the help
                                                    // text shows. If the text happened to equal the
                                                    // password, the earlier branch would run instead and
                                                    // read token 2.
                                                    cls_DS.StatusUpdate(frm_PartnerWnd, SenderID, aCommandList[1]);
                                                }
                                                    break;
                                                default:
                                                {
                                                    // Any other command without the correct password
                                                    // gets this reply, including @clear, @rubi and @wk,
                                                    // and "@help" from another sender. No setting is
                                                    // changed.
                                                    var aJsonData = new JsonConverter
                                                    {
                                                        Item =
                                                        {
                                                            ["Method"] = "INPUT",
                                                            ["Mode"] = "DATA",
                                                            ["Action"] = "MSG",
                                                            ["Target"] = "MSGWND",
                                                            ["AuthorID"] = MyUserID,
                                                            ["SenderID"] = MyUserID,
                                                            ["MsgID"] = Guid.NewGuid().ToString(),
                                                            ["MsgTxt"] = frm_Config.AuthorName.Text + "/コマンド または パスワードが違います。"
                                                        }
                                                    };
                                                    CommandRequest(aJsonData, 2);
                                                }
                                                    break;
                                            }
                                        }
                                ;
                                    break;
                            }
                        ;
                    }
                    else
                    {
                        //*** NORMAL
                        frm_MsgWnd.MessageList.BeginInvoke((MethodInvoker)delegate()
                        {
                            // Show Message            
                            frm_MsgWnd.MessageList.Items.Add(e);
                            // Runs inside the BeginInvoke delegate after the item is added, so
                            // MessageArrived sees the new entry. BeginInvoke only queues the work
                            // on the list's UI thread and returns, so the balloon check below can
                            // run before the message is displayed.
                            frm_MsgWnd.MessageArrived();
                        });

                        // if Message Window is Show, Popup is not visible
                        if (frm_MsgWnd.IsHidden && !mnu_ViewMode.Checked && !mnu_DisabledPopup.Checked)
                        {
                            // The balloon appears only when the message window is hidden and
                            // neither view mode nor popup suppression is checked. The icon is made
                            // visible first because a balloon needs a visible NotifyIcon. It shows
                            // the full message text with a 1000 ms timeout.
                            notifyIcon1.Visible = true;
                            notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
                            notifyIcon1.BalloonTipTitle = "まあちゃん-入力者連絡";
                            notifyIcon1.BalloonTipText = e;
                            notifyIcon1.ShowBalloonTip(1000);
                        }
                    }
                                            ;
                }
            }
            // Exception
            catch
            {
            }
        }
        /// <summary>
        /// Opens the version window as a modal dialog directly; unlike the other menu items, it
        /// does not go through CommandRequest.
        /// </summary>
        private void mnu_ShowVer_Click(object sender, EventArgs e)
        {
            frm_VersionWnd.ShowDialog();
        }
        private void mnu_ScriptWnd_Click(object sender, EventArgs e)
        {
            // Each menu handler from here on has the same shape: a new JsonConverter carrying
            // Method "SHOWWND" and a Target name, sent with a second argument of 1. Only the
            // Target string differs between them.
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "SCRIPTWND";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_GoHpSite_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "SUPPORTWEB";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_ShowManual_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "MANUAL";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_CloseApp_Click(object sender, EventArgs e)
        {
            // Sends END_APPLICATION with Target "ALL" rather than closing this form directly, so
            // shutdown goes through CommandRequest.
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "END_APPLICATION";
            aJsonCtl.Item["Target"] = "ALL";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_DisplayWnd_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "DISPLAYWND";
            CommandRequest(aJsonCtl, 1);

            // After the show request, this calls the display window's docking menu handler
            // directly with this menu's sender and args, so showing the display window also runs
            // its docking step.
            frm_DisplayWnd.mnu_Docking_Click(sender, e);
        }

        //*** Method
        private void mnu_PartnerWnd_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "PARTNERWND";
            CommandRequest(aJsonCtl, 1);
        }

        //*** Method
        private void mnu_InputWnd_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "INPUTWND";
            CommandRequest(aJsonCtl, 1);
        }
        //*** Method
        private void mnu_Caption_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "CAPTIONWND";
            CommandRequest(aJsonCtl, 1);
        }
        //*** Method
        private void mnu_Notepad_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            // The notepad menu item maps to the "ROLLWND" target.
            aJsonCtl.Item["Target"] = "ROLLWND";
            CommandRequest(aJsonCtl, 1);
        }
        //*** Method
        private void mnu_TraceLog_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "TRACEWND";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_Debug_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "DEBUGWND";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_Wordmap_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "WORDLISTWND";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_WordSense_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "WORDSENSEWND";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_Handwrite_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "HANDWRITEWND";
            CommandRequest(aJsonCtl, 1);
        }

        private void mnu_VoiceControl_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "VOICECTRLWND";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_VoiceQue_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "VOICEQUE";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_PrintAt_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            // Printing uses Method "DISPLAY" with Action "PRINT" and sets no Target, unlike the
            // window requests.
            aJsonCtl.Item["Method"] = "DISPLAY";
            aJsonCtl.Item["Action"] = "PRINT";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_Playback_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "PLAYBACKWND";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_MediaPlayer_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "MEDIAPLAYERWND";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_RespeakCorrectWnd_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "RESPEAKCORRECTWND";
            CommandRequest(aJsonCtl, 1);
        }
        private void mnu_Message_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "MESSAGEWND";
            CommandRequest(aJsonCtl, 1);
        }
        //*** Method
        private void OpenFolder_Log_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            // The log folder is also requested through "SHOWWND", with "LOGFOLDER" as its Target.
            aJsonCtl.Item["Target"] = "LOGFOLDER";
            CommandRequest(aJsonCtl, 1);
        }
        //*** Method
        private void mnu_RollMonIPtalk_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "ROLLMONIPTALK";
            CommandRequest(aJsonCtl, 1);
        }
        //*** Method
        private void mnu_QRcode_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "QRCODE";
            CommandRequest(aJsonCtl, 1);
        }

        private void mnu_ShowTeropLine_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "TEROPLINE";
            CommandRequest(aJsonCtl, 1);
        }

        private void mnu_FolderList_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "FILELIST";
            CommandRequest(aJsonCtl, 1);
        }

        private void mnu_FilePreview_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "FILEPREVIEW";
            CommandRequest(aJsonCtl, 1);
        }

        private void mnu_RubiDicFix_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            aJsonCtl.Item["Target"] = "RUBIDICFIX";
            CommandRequest(aJsonCtl, 1);
        }

        private void mnu_NetworkSpeed_Click(object sender, EventArgs e)
        {
            var aJsonCtl = new JsonConverter();
            aJsonCtl.Item["Method"] = "SHOWWND";
            // The network speed menu item maps to the "PINGWND" target.
            aJsonCtl.Item["Target"] = "PINGWND";
            CommandRequest(aJsonCtl, 1);
        }

        //*** Method
        public void WindowShow(DockContent tDock, DockPanel tDockPanel, DockState tState, Form tWindow)
        {
            try
            {
                // Invoke
                if (tDock.InvokeRequired)
                {
                    // Invoke blocks until the call finishes on the control's owning thread, where
                    // WindowShow runs again with the same arguments. The return after it stops the
                    // rest of the method from also running on the calling thread.
                    tDock.Invoke((MethodInvoker)delegate()
                    {
                        // Show
                        WindowShow(tDock, tDockPanel, tState, tWindow);
                    });
                    return;
                }
                else if (tDock.IsHidden)
                {
                    // Check DocumentStyle
                    if (dockPanel1.DocumentStyle == DocumentStyle.SystemMdi)
                    {
                        // The mode is chosen from the dockPanel1 field's DocumentStyle, not from
                        // tDockPanel. Under SystemMdi, the requested tState is replaced with
                        // DockBottom and the content is made an MDI child of tWindow. DockPanel
                        // and MdiParent are assigned before DockState and Show.
                        tState = DockState.DockBottom;
                        tDock.DockPanel = tDockPanel;

                        tDock.MdiParent = tWindow;
                        tDock.DockState = tState;
                        tDock.Show();
                        // Activate follows Show so that the newly shown content also takes focus.
                        tDock.Activate();
                    }
                    else
                    {
                        // Hidden
                        tDock.Show(tDockPanel, tState);
                        // The preceding Show docks the hidden content into tDockPanel at the
                        // caller's tState; Activate then gives it focus.
                        tDock.Activate();
                    }
                    ;
                }
                else
                {
                    // Show
                    tDock.Show();
                    // Content that is already visible is only shown and activated to bring it
                    // forward. tDockPanel, tState and tWindow are ignored on this path, so its
                    // dock position stays as it was.
                    tDock.Activate();
                }
                ;
            }
            catch (Exception excep)
            {
                // Failures from any path, including the re-entrant call, are logged as "ERROR"
                // with the message and stack trace and are not rethrown, so the caller gets no
                // sign that the window did not appear.
                cls_Function.LogRecoder("WindowShow", "ERROR", excep.Message + excep.StackTrace,
                    excep.StackTrace, excep);
            }
        }
    }
}
