/*
 * Menu and startup logic for the main window: it appends text, optional ruby (phonetic guide) text
 * and pictures to a Word document through Office interop, launches companion executables from the
 * program folder, and switches between three operation modes that show or hide most menus and
 * preset input-window options. It also drains a queue of message IDs to the display window in
 * arrival order, and runs a one-time startup sequence once the config, input and playback windows
 * have handles. The startup sequence restores the saved mode, optional startup files and an
 * auto-connection, starts UPnP discovery and a background version check, and then checks
 * registration. Dispose releases the servers and helper objects this form holds.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using TelvaNia;
using static TelvaNia.Minovel_Components;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using SuperWebSocket;

namespace Minovel
{
    public partial class Machan_MainWindow : Form
    {
        /// <summary>
        /// Inserts text just before the document's final paragraph mark. When Rubi is non-empty, it
        /// then sets Rubi as the phonetic guide over exactly the span the insert added.
        /// </summary>
        private static void addTextToWord(ref Document document, WdColorIndex color, string text, string Rubi = "")
        {
            // Taken before the insert so that, together with the position read after it, it bounds
            // the newly added text for the phonetic guide.
            int start1 = getLastPositionOfWord(ref document);
            Document targetDocument = document;
            // Start and end are both End - 1, so the range is empty and sits in front of the
            // closing paragraph mark; appending to its Text inserts there, and the mark stays
            // last.
            object rangeStart = document.Content.End - 1;
            object rangeEnd = document.Content.End - 1;
            ((_Document)targetDocument).Range(ref rangeStart, ref rangeEnd).Text += text;

            // With an empty Rubi the text is added plain and no second position is read.
            if (Rubi != "")
            {
                int end1 = getLastPositionOfWord(ref document);
                Document rubiDocument = document;
                object rubiStart = start1;
                object rubiEnd = end1;
                ((_Document)rubiDocument).Range(ref rubiStart, ref rubiEnd).PhoneticGuide(Rubi);
            }
        }

        /// <summary>
        /// Inserts an inline picture from the given file at the empty range in front of the
        /// document's final paragraph mark.
        /// </summary>
        private static void addPictureToWord(ref Document document, System.String Filename)
        {
            getLastPositionOfWord(ref document);

            Document targetDocument = document;
            object rangeStart = document.Content.End - 1;
            object rangeEnd = document.Content.End - 1;
            // Taking InlineShapes from this empty range places the new picture at that point, not
            // at the start of the document.
            InlineShapes inlineshapes = ((_Document)targetDocument).Range(ref rangeStart, ref rangeEnd).InlineShapes;
            string filename = Filename;
            // The same object variables are reused for AddPicture's optional LinkToFile,
            // SaveWithDocument and Range arguments; Type.Missing leaves each at the interop
            // default.
            rangeEnd = System.Type.Missing;
            rangeStart = System.Type.Missing;
            object missingRange = System.Type.Missing;
            inlineshapes.AddPicture(filename, ref rangeEnd, ref rangeStart, ref missingRange);
        }

        /// <summary>
        /// This item and mnu_TransrateView_Click are kept mutually exclusive: each checks its own
        /// item and unchecks the other.
        /// </summary>
        private void mnui_OriginLangView_Click(object sender, EventArgs e)
        {
            mnu_OriginLangView.Checked = true;
            mnu_TransrateView.Checked = false;
        }

        private void mnu_TransrateView_Click(object sender, EventArgs e)
        {
            mnu_OriginLangView.Checked = false;
            mnu_TransrateView.Checked = true;
        }

        private void mnu_FixStringOnly_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Starts Minovel_WSConnect.exe from the folder that holds the running assembly, so it is
        /// found wherever the program is installed and not via the working directory.
        /// </summary>
        private void mnu_WSConnect_Click(object sender, EventArgs e)
        {
            ProcessStartInfo psInfo = new ProcessStartInfo();
            var exepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var fullpath = System.IO.Path.Combine(exepath, "Minovel_WSConnect.exe");
            psInfo.FileName = fullpath;
            // A missing or unstartable executable is only logged, and the handler continues to the
            // mnu_ExamInput step.
            try
            {
                Process.Start(psInfo);
            }
            catch (Exception ex)
            {
                cls_Function.LogRecoder("mnu_WSConnect_Click", "ERROR", "起動時にエラー発生", "Open", ex);
            }

            // When mnu_ExamInput is unchecked, its click handler is invoked with this handler's
            // sender and args. The other launcher handlers below repeat this step.
            if (!mnu_ExamInput.Checked)
            {
                mnu_ExamInput.Checked = false;
                this.mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// Same launch pattern as mnu_WSConnect_Click, for NicoRTC.exe.
        /// </summary>
        private void mnu_NicoRTC_Click(object sender, EventArgs e)
        {
            ProcessStartInfo psInfo = new ProcessStartInfo();
            var exepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var fullpath = System.IO.Path.Combine(exepath, "NicoRTC.exe");
            psInfo.FileName = fullpath;
            try
            {
                Process.Start(psInfo);
            }
            catch (Exception ex)
            {
                cls_Function.LogRecoder("mnu_NicoRTC_Click", "ERROR", "起動時にエラー発生", "Open", ex);
            }

            if (!mnu_ExamInput.Checked)
            {
                mnu_ExamInput.Checked = false;
                this.mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// Same launch pattern as mnu_WSConnect_Click, for Minovel_OsakaConverter.exe.
        /// </summary>
        private void mnu_Osaka_Click(object sender, EventArgs e)
        {
            ProcessStartInfo psInfo = new ProcessStartInfo();
            var exepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var fullpath = System.IO.Path.Combine(exepath, "Minovel_OsakaConverter.exe");
            psInfo.FileName = fullpath;
            try
            {
                Process.Start(psInfo);
            }
            catch (Exception ex)
            {
                cls_Function.LogRecoder("mnu_Osaka_Click", "ERROR", "起動時にエラー発生", "Open", ex);
            }

            if (!mnu_ExamInput.Checked)
            {
                mnu_ExamInput.Checked = false;
                this.mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// Same launch pattern as mnu_WSConnect_Click, for Minovel_ClipboardSender.exe.
        /// </summary>
        private void mnu_ClipboardSender_Click(object sender, EventArgs e)
        {
            ProcessStartInfo psInfo = new ProcessStartInfo();
            var exepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var fullpath = System.IO.Path.Combine(exepath, "Minovel_ClipboardSender.exe");
            psInfo.FileName = fullpath;
            try
            {
                Process.Start(psInfo);
            }
            catch (Exception ex)
            {
                cls_Function.LogRecoder("mnu_ClipboardSender_Click", "ERROR", "起動時にエラー発生", "Open", ex);
            }

            if (!mnu_ExamInput.Checked)
            {
                mnu_ExamInput.Checked = false;
                this.mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// Shows the form again when the tray icon is clicked.
        /// </summary>
        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            this.Show();
        }

        private void mnu_DisabledPopup_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs ColorControl first, then sends an INPUT/DATA command with Action NEXT and
        /// NextAction ENTER, aimed at the input window, for the current input author.
        /// </summary>
        private void mnu_ViewMode_Click(object sender, EventArgs e)
        {
            ColorControl(sender, e);

            // MsgID stays empty and Modified stays false, so the command refers to no particular
            // message.
            JsonConverter jc = new JsonConverter();
            jc.Item["Method"] = "INPUT";
            jc.Item["Mode"] = "DATA";
            jc.Item["Action"] = "NEXT";
            jc.Item["Target"] = "INPUTWND";
            jc.Item["Modified"] = false;
            jc.Item["AuthorID"] = InputDataAuthorID;
            jc.Item["SenderID"] = MyUserID;
            jc.Item["MsgID"] = "";
            jc.Item["NextAction"] = "ENTER";
            CommandRequest(jc, 1);
        }

        /// <summary>
        /// Applies one of three operation modes, chosen by which menu item is the sender. Begin
        /// stores 2, YHA stores 1, and anything else stores 0 (Full) in the mnu_DMmode setting,
        /// which StartupTimer_Tick reads to restore the mode.
        /// </summary>
        private void mnu_DMode(object sender, EventArgs e)
        {
            // Re-entry guard: a nested call made while a mode change is in progress returns at
            // once, so the nested call cannot apply a second mode partway through.
            if (ModeChanging)
            {
                return;
            }

            ModeChanging = true;
            try
            {
                // Checking one item and setting the other two to its negation leaves exactly one
                // of the three mode items checked.
                if (sender == mnu_DM_Begin)
                {
                    mnu_DM_Begin.Checked = true;
                    mnu_DM_Full.Checked = !mnu_DM_Begin.Checked;
                    mnu_DM_YHA.Checked = !mnu_DM_Begin.Checked;
                    Properties.Settings.Default.mnu_DMmode = 2;
                }
                else if (sender == mnu_DM_YHA)
                {
                    mnu_DM_YHA.Checked = true;
                    mnu_DM_Begin.Checked = !mnu_DM_YHA.Checked;
                    mnu_DM_Full.Checked = !mnu_DM_YHA.Checked;
                    Properties.Settings.Default.mnu_DMmode = 1;
                }
                else
                {
                    // Any other sender, including null, a mnu_DM_Full sender or an unknown one,
                    // selects Full mode, so StartupTimer_Tick's fallback and an unexpected caller
                    // both end in mode 0.
                    mnu_DM_Full.Checked = true;
                    mnu_DM_Begin.Checked = !mnu_DM_Full.Checked;
                    mnu_DM_YHA.Checked = !mnu_DM_Full.Checked;
                    Properties.Settings.Default.mnu_DMmode = 0;
                }

                // Begin and YHA share a reduced menu: most extension, server and tool menus are
                // hidden, fixed options are forced on or off, and mnu_UDtalk is selected as the
                // communication line.
                if (mnu_DM_Begin.Checked || mnu_DM_YHA.Checked)
                {
                    mnu_Scroll.Visible = true;
                    mnu_AutoScroll.Checked = true;
                    mnu_ViewMode.Checked = false;
                    mnu_TokenWrite_Recv.Checked = false;
                    mnu_TokenWrite_Trans.Checked = false;
                    mnu_TokenWrite_Adv.Checked = false;
                    mnu_RubiPriorityforUDtalk.Checked = true;
                    mnu_RubiPriorityforUDtalk.Visible = false;
                    mnu_TTS.Visible = false;
                    mnu_VI_None.Checked = true;
                    mnu_VO_None.Checked = false;
                    mnu_PD_None.Checked = false;
                    mnu_Extention.Visible = false;
                    mnu_Machan20.Visible = false;
                    mnu_Machan30.Visible = false;
                    mnu_MachanWeb.Visible = false;
                    mnu_UDcast.Visible = false;
                    mnu_LiveTalk.Visible = false;
                    mnu_MITAVIAWeb.Visible = false;
                    mnu_Machan2015.Checked = false;
                    this.mnu_CommLineSelect_Click(mnu_UDtalk, null);
                    mnu_ExUDP.Visible = false;
                    mnu_IRC.Visible = false;
                    mnu_InternetSupport.Visible = false;
                    mnu_UDServerMode.Visible = false;
                    mnu_UDcastServerMode.Visible = false;
                    mnu_UDServerMode.Checked = false;
                    mnu_UDcastServerMode.Checked = false;
                    mnu_Handwrite.Visible = false;
                    mnu_VoiceControl.Visible = false;
                    mnu_VoiceQue.Visible = false;
                    mnu_FilePreview.Visible = false;
                    mnu_FileListWnd.Visible = false;
                    mnu_Alert.Visible = false;
                    mnu_WordSense.Visible = false;
                    mnu_Caption.Visible = false;
                    mnu_Playback.Visible = true;
                    mnu_MediaPlayer.Visible = false;
                    mnu_QRcode.Visible = false;
                    mnu_Layout.Visible = true;
                    // Input-window menu changes go through Invoke on that window; if frm_InputWnd
                    // is null the block is skipped and the main-window changes still apply.
                    frm_InputWnd?.Invoke(new Action(() =>
                    {
                        frm_InputWnd.mnu_RubiReeditDisable.Checked = false;
                       frm_InputWnd.mnu_Ret_Enter.Checked = false;
                        frm_InputWnd.mnu_NotSendAdviceMsg.Checked = true;
                        frm_InputWnd.mnu_Cursor_Flex.Checked = false;
                        frm_InputWnd.mnu_BraillAssist.Checked = false;
                        frm_InputWnd.mnu_Fixmode_Cur.Checked = true;
                        frm_InputWnd.mnu_RespeakInputMode.Checked = true;
                        frm_InputWnd.mnu_ShowNearView.Checked = false;
                        frm_InputWnd.mnu_AdvancedLockEdit.Checked = false;
                        frm_InputWnd.mnu_AdvancedLockEdit.Visible = false;

                        this.frm_InputWnd.mnu_OneLine.Visible = false;
                        this.frm_InputWnd.mnu_OneLine.Enabled = false;

                        // Set last in this block, so mnu_RubiReeditDisable ends up checked even
                        // though it was unchecked at the top.
                        frm_InputWnd.mnu_RubiReeditDisable.Checked = true;
                    }));

                    // YHA then overrides the shared presets: it sets fix mode to ALL instead of
                    // the cursor mode and turns respeak input off. It then applies the IPtalk
                    // layout, while Begin applies the UDtalk layout.
                    if (mnu_DM_YHA.Checked)
                    {
                        frm_InputWnd?.Invoke(new Action(() =>
                        {
                            frm_InputWnd.mnu_SendInputName.Checked = false;
                            frm_InputWnd.mnu_FixSending.Checked = true;
                            frm_InputWnd.mnu_Fixmode_ALL.Checked = true;
                            frm_InputWnd.mnu_Fixmode_Cur.Checked = false;
                            frm_InputWnd.mnu_RespeakInputMode.Checked = false;
                            frm_InputWnd.mnu_RubiReeditDisable.Checked = true;
                        }));  // checked動作

                        mnu_IPtalkLayout_Click(sender, e);
                    }
                    else
                    {
                        mnu_UDtalkLayout_Click(sender, e);
                    }
                }

                //full mode
                if (mnu_DM_Full.Checked)
                {
                    // Full mode makes the hidden menus visible again but leaves any checked states
                    // set by Begin or YHA unchanged.
                    mnu_Scroll.Visible = true;
                    mnu_TTS.Visible = true;
                    mnu_Extention.Visible = true;
                    mnu_Machan20.Visible = true;
                    mnu_Machan30.Visible = true;
                    mnu_MachanWeb.Visible = true;
                    mnu_UDcast.Visible = true;
                    mnu_RubiPriorityforUDtalk.Visible = true;
                    mnu_LiveTalk.Visible = true;
                    mnu_MITAVIAWeb.Visible = true;
                    mnu_ExUDP.Visible = true;
                    mnu_IRC.Visible = true;
                    mnu_InternetSupport.Visible = true;
                    mnu_UDServerMode.Visible = true;
                    mnu_UDServerMode.Visible = true;
                    mnu_UDcastServerMode.Visible = true;
                    mnu_Handwrite.Visible = true;
                    mnu_VoiceControl.Visible = true;
                    mnu_VoiceQue.Visible = true;
                    mnu_FilePreview.Visible = true;
                    mnu_FileListWnd.Visible = true;
                    mnu_Alert.Visible = true;
                    mnu_WordSense.Visible = true;
                    mnu_Caption.Visible = true;
                    mnu_Playback.Visible = true;
                    mnu_MediaPlayer.Visible = true;
                    mnu_QRcode.Visible = true;
                    mnu_Layout.Visible = true;

                    frm_InputWnd?.Invoke(new Action(() =>
                    {
                        this.frm_InputWnd.mnu_AdvancedLockEdit.Visible = true;
                        this.frm_InputWnd.mnu_OneLine.Visible = true;
                        this.frm_InputWnd.mnu_OneLine.Enabled = true;
                    }));
                }
            }
            finally
            {
                // Cleared in finally so that an exception during a mode change cannot leave every
                // later call blocked by the guard.
                ModeChanging = false;
            }
        }

        /// <summary>
        /// Sends queued message IDs to the display window strictly in queue order, stopping at the
        /// first entry not yet ready to show. The IDs behind it wait for a later call.
        /// </summary>
        private void EditShowControl()
        {
            try
            {
                // Peek, not Dequeue, because a not-ready head entry must stay at the front.
                while (ShowLineQueue.Count > 0)
                {
                    var msgID = ShowLineQueue.Peek();

                    TelvaNia.Minovel_Components.ViewDataClass vdc = cls_DS.DataSearch_View(MachanData, msgID);

                    // IDs with no view data are discarded so they cannot block the queue.
                    if (vdc == null)
                    {
                        ShowLineQueue.Dequeue();
                        continue;
                    }

                    // An entry is ready when it is finalized and no one holds the edit lock
                    // (LockerID empty), or when its last status is DIRECT, SENDNAME or FIN,
                    // whatever its lock state.
                    if ((vdc.AlreadyFinalized && vdc.LockerID == "") || // 編集動作中でない
                        (vdc.LastStatus == "DIRECT") || (vdc.LastStatus == "SENDNAME") || (vdc.LastStatus == "FIN"))
                    {
                        var jc = new TelvaNia.JsonConverter();
                        jc.Item["Method"] = "TEXT";
                        jc.Item["Action"] = "SHOW";
                        jc.Item["Mode"] = vdc.LastStatus;
                        jc.Item["AuthorID"] = vdc.AuthorID;
                        jc.Item["SenderID"] = MyUserID;
                        jc.Item["ShowText"] = true;
                        jc.Item["CR"] = (vdc.CarrigeReturn) ? "RETURN" : "";
                        jc.Item["MsgID"] = msgID;
                        jc.Item["MsgTxt"] = vdc.MsgData;
                        jc.Item["AlreadyFinalized"] = vdc.AlreadyFinalized; // 以下追記
                        // ShowedQueue records each shown ID once; the Contains check prevents
                        // duplicates if an ID is queued again.
                        if (!ShowedQueue.Contains(msgID)) ShowedQueue.Add(msgID);

                        // Removed before the send, so a send that throws does not retry this same
                        // entry.
                        ShowLineQueue.Dequeue();

                        // SendMessage runs on the display window's UI thread, via Invoke when
                        // called from another thread.
                        if (frm_DisplayWnd.InvokeRequired)
                        {
                            frm_DisplayWnd.Invoke((MethodInvoker)delegate ()
                            {
                                frm_DisplayWnd.SendMessage(jc);
                            });
                        }
                        else
                        {
                            frm_DisplayWnd.SendMessage(jc);
                        }
                    }
                    else
                    {
                        // Returning rather than skipping keeps later messages from overtaking the
                        // one still being edited.
                        return;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same launch pattern as mnu_WSConnect_Click, for Machan_DataMining.exe.
        /// </summary>
        private void mnu_DataMining_Click(object sender, EventArgs e)
        {
            ProcessStartInfo psInfo = new ProcessStartInfo();
            var exepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var fullpath = System.IO.Path.Combine(exepath, "Machan_DataMining.exe");
            psInfo.FileName = fullpath;
            try
            {
                Process.Start(psInfo);
            }
            catch (Exception ex)
            {
                cls_Function.LogRecoder("mnu_DataMining_Click", "ERROR", "起動時にエラー発生", "Open", ex);
            }

            if (!mnu_ExamInput.Checked)
            {
                mnu_ExamInput.Checked = false;
                this.mnu_ExamInput_Click(sender, e);
            }

        }

        /// <summary>
        /// Same launch pattern as mnu_WSConnect_Click, for Minovel_PostSlack.exe.
        /// </summary>
        private void mnu_PostSlack_Click(object sender, EventArgs e)
        {
            ProcessStartInfo psInfo = new ProcessStartInfo();
            var exepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var fullpath = System.IO.Path.Combine(exepath, "Minovel_PostSlack.exe");
            psInfo.FileName = fullpath;
            try
            {
                Process.Start(psInfo);
            }
            catch (Exception ex)
            {
                cls_Function.LogRecoder("mnu_PostSlack_Click", "ERROR", "起動時にエラー発生", "Open", ex);
            }

            if (!mnu_ExamInput.Checked)
            {
                mnu_ExamInput.Checked = false;
                this.mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// Ties the input window's HTML-tag removal option to the emphasis settings. While either
        /// kanji or fixed-point emphasis is checked, the option is forced off and cannot be
        /// changed.
        /// </summary>
        private void ChangeRubiFixedMode(object sender, EventArgs e)
        {
            if (mnu_Emphasis_Kanji.Checked || mnu_Emphasis_FixedPoint.Checked)
            {
                frm_InputWnd.Invoke(new Action(() =>
                {
                    this.frm_InputWnd.mnu_HTMLtagRemoved.Enabled = false;
                    this.frm_InputWnd.mnu_HTMLtagRemoved.Checked = false;
                }));  // checked動作
            }
            else
            {
                // Turning both emphasis options off re-enables the item but does not re-check it,
                // so the user has to turn tag removal on again.
                frm_InputWnd.Invoke(new Action(() =>
                {
                    this.frm_InputWnd.mnu_HTMLtagRemoved.Enabled = true;
                }));  // checked動作
            }
        }

        /// <summary>
        /// Same launch pattern as mnu_WSConnect_Click, for Machan_VoiceStack.exe.
        /// </summary>
        private void mnu_VoiceStack_Click(object sender, EventArgs e)
        {
            ProcessStartInfo psInfo = new ProcessStartInfo();
            var exepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var fullpath = System.IO.Path.Combine(exepath, "Machan_VoiceStack.exe");
            psInfo.FileName = fullpath;
            try
            {
                Process.Start(psInfo);
            }
            catch (Exception ex)
            {
                cls_Function.LogRecoder("mnu_VoiceStack_Click", "ERROR", "起動時にエラー発生", "Open", ex);
            }

            if (!mnu_ExamInput.Checked)
            {
                mnu_ExamInput.Checked = false;
                this.mnu_ExamInput_Click(sender, e);
            }
        }

        /// <summary>
        /// Single and double clicks on the remaining-time display both call the message window's
        /// timer flip, marshalled onto that window's thread.
        /// </summary>
        private void TeamRemainTime_DoubleClick(object sender, EventArgs e)
        {
            frm_MsgWnd.Invoke(new Action(() =>
            {
                frm_MsgWnd.mnu_TimerFlip_Click(sender, e);
            }));
        }

        private void TeamRemainTime_Click(object sender, EventArgs e)
        {
            frm_MsgWnd.Invoke(new Action(() =>
            {
                frm_MsgWnd.mnu_TimerFlip_Click(sender, e);
            }));
        }


        /// <summary>
        /// After a Yes confirmation, deletes the top-level .log files in Log_Path. Subfolders are
        /// left alone.
        /// </summary>
        private void mnu_Cleanup_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "クリーンアップ実施しますか？" + Environment.NewLine + "※この処理でシステムログを削除します。", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                foreach (var fn in Directory.EnumerateFiles(Log_Path, "*.log", SearchOption.TopDirectoryOnly))
                {
                    // Re-checks the extension because a Windows search pattern with a
                    // three-character extension such as *.log also matches longer extensions like
                    // .logx.
                    if (Path.GetExtension(fn).ToLower() == ".log")
                    {
                        try
                        {
                            // Files that cannot be deleted, for example ones still open for
                            // logging, are skipped silently, and the completion message is shown
                            // anyway.
                            File.Delete(fn);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                MessageBox.Show(this, "クリーンアップ処理を終了しました。", "報告", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Polls until the config, input and playback windows have handles, then runs the startup
        /// sequence once on the main window's thread.
        /// </summary>
        private void StartupTimer_Tick(object sender, EventArgs e)
        {
            if (frm_Config.IsHandleCreated && frm_InputWnd.IsHandleCreated && frm_Playback.IsHandleCreated)
            {
                // The timer is disabled before the work starts, so later ticks cannot run the
                // sequence a second time.
                StartupTimer.Enabled = false;
                this.Invoke(new Action(() =>
                {
                    // 動作モードの復帰
                    if (Properties.Settings.Default.mnu_DMmode == 2)
                    {
                        // Restores the saved mode by calling mnu_DMode with the matching item as
                        // sender: 2 selects Begin, 1 selects YHA, and any other value selects
                        // Full.
                        this.mnu_DMode(mnu_DM_Begin, null);
                    }
                    else if (Properties.Settings.Default.mnu_DMmode == 1)
                    {
                        this.mnu_DMode(mnu_DM_YHA, null);
                    }
                    else
                    {
                        this.mnu_DMode(mnu_DM_Full, null);
                    }

                    // Startup.mcs is loaded through the same handler as a manual load, by setting
                    // openMcs.FileName first. Startup.mws is then applied as the dock layout.
                    if (File.Exists(ConfigRoot_Path + @"\Startup.mcs"))
                    {
                        cls_Function.LogRecoder("Minovel_MainWindow_Load", "ERROR", "初期設定が見つかったのでロード", "Open", null);
                        openMcs.FileName = ConfigRoot_Path + @"\Startup.mcs";
                        this.LoadConfigSetting_Click(null, e);
                    }

                    if (File.Exists(ConfigRoot_Path + @"\Startup.mws"))
                    {
                        this.LoadDockLayout(ConfigRoot_Path + @"\Startup.mws");
                    }

                    // 接続情報に基づく、自動接続

                    String SubKeyName = @"Software\Machan";
                    // Defaults to an empty JSON object, so a missing registry value leads to no
                    // auto-connect attempt.
                    string AutoConnect = "{}";
                    RegistryKey regKey = null;
                    try
                    {
                        // CreateSubKey opens the key under the current user, or creates it if
                        // absent; the finally block closes it even if a read throws.
                        regKey = Registry.CurrentUser.CreateSubKey(SubKeyName);
                        Properties.Settings.Default.UserRegUniqueIdentifer = (string)regKey.GetValue("Registed_guid", Properties.Settings.Default.UserRegUniqueIdentifer, RegistryValueOptions.None);
                        Properties.Settings.Default.registrationEmail = (string)regKey.GetValue("Registed_email", Properties.Settings.Default.registrationEmail, RegistryValueOptions.None);
                        // OperationMode (default 2) is read after the mode has already been
                        // applied above, so it changes only the stored setting and not this run's
                        // mode.
                        Properties.Settings.Default.mnu_DMmode = (int)regKey.GetValue("OperationMode", 2, RegistryValueOptions.None);
                        AutoConnect = (string)regKey.GetValue("AutoConnect", "{}", RegistryValueOptions.None);
                    }
                    finally
                    {
                        if (regKey != null) regKey.Close();
                    }

                    // A parse failure or a missing userName item is swallowed, leaving startup to
                    // continue without auto-connect.
                    try
                    {
                        JsonConverter jcAutoConnect = new JsonConverter();
                        jcAutoConnect.Text = AutoConnect;
                        jcAutoConnect.DivideTransact_Message();

                        // Only a non-empty object triggers AutoConnect. It is queued with
                        // BeginInvoke on the config window, so this sequence does not wait for it.
                        if (jcAutoConnect.Item.Count > 0)
                        {
                            // スタートアップ接続を試行
                            frm_Config.BeginInvoke(new Action(() =>
                            {
                                frm_Config.AutoConnect(jcAutoConnect);
                            }));
                            StartupConnectLabel.Text = "スタートアップ接続：" + jcAutoConnect.Item["userName"];
                        }
                    }
                    catch { }

                    // UPnP router discovery: the found/lost handlers list the routers for internet exposure.
                    Mono.Nat.NatUtility.DeviceFound += UPnPDeviceFound; Mono.Nat.NatUtility.DeviceLost += UPnPDeviceLost; Mono.Nat.NatUtility.StartDiscovery();
                    #region 最終Versionチェック
                    // Version check runs on a background task so the download does not block the
                    // UI thread; its results are applied back through Invoke.
                    var sakaTask1 = new System.Threading.Tasks.Task(() =>
                    {
                        string VersionRev = "HPでご確認ください";
                        List<String> verlist = new List<string>();

                        System.Net.WebClient wc = new System.Net.WebClient();
                        Color bgcolor = System.Drawing.SystemColors.Control;
                        bool isReqUpdate = false;
                        bool isCurrent = false;
                        bool isUnknow = false;

                        try
                        {
                            wc.Encoding = Encoding.UTF8;
                            // Only a WebException is caught below. On that error the flags stay
                            // false, the background stays the Control color and the latest-version
                            // text keeps its default.
                            var html = wc.DownloadString(Properties.Settings.Default.VersionCheckURL);

                            // Each match includes the href=" prefix and the closing quote, so
                            // m.Value is the whole attribute and not just the URL.
                            System.Text.RegularExpressions.Regex regHref = new System.Text.RegularExpressions.Regex("href=\"(?<url>.+?)\"");
                            for (var m = regHref.Match(html); m.Success; m = m.NextMatch())
                            {
                                // Only links containing .zip after the first character are treated
                                // as release archives.
                                if (m.Value.ToLower().IndexOf(".zip") > 0)
                                {
                                    string tmp = m.Value.ToLower();
                                    // Keeps the text after the last slash, drops its first six
                                    // characters, and cuts at .zip; parentheses and spaces are
                                    // then removed. For example, .../ABCDEF(R 1).zip is
                                    // lowercased, becomes (r 1) and then r1.
                                    var slash = tmp.LastIndexOf('/');
                                    tmp = tmp.Substring(slash + 1 + 6);
                                    var period = tmp.IndexOf(".zip");
                                    tmp = tmp.Substring(0, period);

                                    tmp = tmp.Replace("(", "");
                                    tmp = tmp.Replace(")", "");
                                    tmp = tmp.Replace(" ", "");

                                    // Names containing β are left out, so only non-β versions are
                                    // compared.
                                    if (tmp.IndexOf("β") < 0)
                                    {
                                        verlist.Add(tmp);
                                    }
                                }
                            }
                            // The running version text is normalized the same way, lowercased and
                            // with release shortened to r, so it can be compared with the page
                            // entries.
                            var cVer = mnu_VersionView.Text;
                            cVer = cVer.ToLower().Replace(" ", "");
                            cVer = cVer.Replace("release", "r");
                            cVer = cVer.Replace("(", "");
                            cVer = cVer.Replace(")", "");
                            cVer = cVer.Replace(" ", "");
                            // The position in page order decides the state. Index 0 means current
                            // and shown in light cyan; a later index means an update exists and is
                            // shown in pink; not found means unknown and is shown in light yellow.
                            var valid = verlist.IndexOf(cVer);
                            if (valid > 0)
                            {
                                bgcolor = Color.Pink;
                                isReqUpdate = true;
                            }
                            if (valid == 0)
                            {
                                bgcolor = Color.LightCyan;
                                isCurrent = true;
                            }
                            if (valid < 0)
                            {
                                bgcolor = Color.LightYellow;
                                isUnknow = true;
                            }

                            // The first listed archive is shown as the latest version, uppercased.
                            if (verlist.Count > 0)
                            {
                                VersionRev = verlist[0].ToUpper();
                            }
                        }
                        catch (System.Net.WebException)
                        {
                        }

                        // isReqUpdate, isCurrent and isUnknow are set from disjoint cases, so at
                        // most one of the three branches below replaces the label. The text it
                        // replaces is saved in mnu_VersionState.
                        this.Invoke(new Action(() =>
                        {
                            mnu_VersionCurrent.Text = "最新：" + VersionRev;
                            // 初版明るい赤， 正常水色
                            mnu_VersionView.BackColor = bgcolor;

                            if (isReqUpdate)
                            {
                                mnu_VersionState.Text = mnu_VersionView.Text;
                                mnu_VersionView.Text = "【HPに更新版があります】";
                                mnu_VersionView.Image = new Bitmap(Properties.Resources.error);
                            }

                            if (isCurrent)
                            {
                                mnu_VersionState.Text = mnu_VersionView.Text;
                                mnu_VersionView.Text = "【現行最新版】";
                                mnu_VersionView.Image = new Bitmap(Properties.Resources.emoticon_smile);
                            }

                            if (isUnknow)
                            {
                                mnu_VersionState.Text = mnu_VersionView.Text;
                                mnu_VersionView.Text = "【最新版かをご確認ください】 ";
                                mnu_VersionView.Image = new Bitmap(Properties.Resources.information);
                            }

                            // Strips parentheses and spaces from the saved version text so that
                            // the β check below sees the compact form.
                            mnu_VersionState.Text = mnu_VersionState.Text.Replace("(", "");
                            mnu_VersionState.Text = mnu_VersionState.Text.Replace(")", "");
                            mnu_VersionState.Text = mnu_VersionState.Text.Replace(" ", "");

                            // A version text that contains β after its first character overrides
                            // the label with the evaluation-version wording and icon.
                            if (mnu_VersionState.Text.IndexOf("β") > 0)
                            {
                                mnu_VersionView.Text = "【評価版】";
                                mnu_VersionView.Image = new Bitmap(Properties.Resources.attach);
                            }

                        }));
                    });
                    sakaTask1.Start();
                    // The menu item then shows the version number from the version window until
                    // the task's Invoke replaces it.
                    mnu_VersionView.Text = frm_VersionWnd.VersionNumber.Text;
                    #endregion
                    cls_Function.LogRecoder("VersionCheck", "INFO", "起動中=" + mnu_VersionView.Text, null, null);

                    // デバイス未登録チェック
                    if (Properties.Settings.Default.UserRegUniqueIdentifer == "" || Properties.Settings.Default.registrationEmail == "")
                    {
                        // Runs registration when either the stored registration ID or the email is
                        // empty after the registry values have been read.
                        mnu_UserRegist_Click(sender, e);
                    }
                }));
            }
        }

        /// <summary>
        /// Releases the web and WebSocket servers, helper objects, the wait handle and the data
        /// store before the designer components. Each field is nulled after disposal, so a repeat
        /// call skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // All of the custom cleanup depends on components being non-null, so a form
                // without designer components disposes none of these fields.
                if (disposing && (components != null))
                {
                    WebServer_Inner?.Stop();
                    if (APIWsServer != null)
                    {
                        APIWsServer.Dispose();
                        APIWsServer = null;
                    }
                    if (cls_IA_Win != null)
                    {
                        cls_IA_Win.Dispose();
                        cls_IA_Win = null;
                    }
                    if (cls_OA_Win != null)
                    {
                        cls_OA_Win.Dispose();
                        cls_OA_Win = null;
                    }
                    if (cls_OC_IRC != null)
                    {
                        cls_OC_IRC.Dispose();
                        cls_OC_IRC = null;
                    }
                    if (cls_OA_PCTalker != null)
                    {
                        cls_OA_PCTalker.Dispose();
                        cls_OA_PCTalker = null;
                    }
                    if (cls_Function != null)
                    {
                        cls_Function.Dispose();
                        cls_Function = null;
                    }
                    if (mre_InputCusor != null)
                    {
                        mre_InputCusor.Dispose();
                        mre_InputCusor = null;
                    }
                    if (MachanData != null)
                    {
                        MachanData.Dispose();
                        MachanData = null;
                    }

                    components.Dispose();
                }
                // Any exception from these disposals, or from the base disposal, is swallowed, so
                // a failing helper cannot stop the form from closing.
                base.Dispose(disposing);
            }
            catch
            {
            }
        }
    }
}
