/*
 * Drives the display window's embedded web browser and the session log kept in MachanData, and
 * switches between communication modes. ScrollTimer_Tick advances the view by ScrollSpeed pixels
 * per tick and records the target in the shared field ScrollPos. When the real offset has moved
 * outside the expected band, it enables ScrollWaitTimer, whose tick takes the current offset as
 * the new ScrollPos and stops the wait. Opening a log and closing the form both call
 * mnu_Log_New_Click first and continue only if Data_View is empty afterwards. Saving always passes
 * through AllowSaveCheck, and mode changes stop every checked comm module before starting the one
 * chosen.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

using Microsoft.Win32;

using WeifenLuo.WinFormsUI.Docking;

using TelvaNia;
using static TelvaNia.Minovel_Components;

namespace Minovel
{
    public partial class Machan_MainWindow : Form
    {
        /// <summary>
        /// Each tick moves the display one step along the reading direction, unless it must wait
        /// for the reader to catch up with the last step.
        /// </summary>
        private void ScrollTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Skips the tick when auto-scroll is off, paused or already waiting, or when no
                // document with an active element is loaded.
                if (frm_Config == null || !mnu_AutoScroll.Checked // OFFで無修正動作禁止
                    || mnu_ScrollPause.Checked // Pause時の動作禁止
                    || ScrollWaitTimer.Enabled // Wait中は禁止
                    || frm_DisplayWnd == null
                || frm_DisplayWnd.webBrowser1 == null
                || frm_DisplayWnd.webBrowser1.Document == null
                || frm_DisplayWnd.webBrowser1.Document.ActiveElement == null) return;

                // 表示先の片側端位置を取得
                mshtml.IHTMLElement2 e2
                    = (mshtml.IHTMLElement2)((mshtml.IHTMLDocument3)frm_DisplayWnd.webBrowser1.Document.DomDocument).documentElement;

                // Reads the current offset from the document root element, so a manual scroll by
                // the user is seen here on the next tick.
                Point sPos = new Point(e2.scrollLeft, e2.scrollTop);

                // Vertical writing advances by lowering X (scrollLeft), while horizontal writing
                // advances by raising Y (scrollTop).
                if (frm_DisplayWnd.mnu_Tategaki.Checked)
                {
                    // 縦書(日本語・漢文)モードの場合の処理

                    // まだ読み上げをしていなければ動かない
                    if ((ScrollPos != sPos.X && sPos.X - ScrollPos < 1)
                        || (ScrollPos != sPos.X && sPos.X - ScrollPos > (int)frm_Config.ScrollSpeed.Value * 2 + 1)) // 三行で表示範囲内の読み上げが終わるまで待機
                    {
                        // With speed 10 and ScrollPos 500, X of 500 or 501 to 521 scrolls on, but
                        // X of 490 or 522 lands here. While ScrollWaitTimer is enabled, the guard
                        // above blocks every tick until ScrollWaitTimer_Tick resets ScrollPos.
                        ScrollWaitTimer.Enabled = true;
                        return;
                    }

                    // スクロールする
                    sPos.X -= (int)frm_Config.ScrollSpeed.Value;
                    // Y also moves up by one pixel with each horizontal step in this mode.
                    sPos.Y -= 1;

                    frm_DisplayWnd.webBrowser1.Document.Window.ScrollTo(sPos);

                    // ScrollPos holds the requested X rather than the offset read back, so the
                    // next tick measures how far the browser actually ended up from this request.
                    ScrollPos = sPos.X;
                }
                else
                {
                    // 横書(英語・点字)モードの場合の処理

                    // まだ読み上げをしていなければ動かない
                    if ((ScrollPos != sPos.Y && ScrollPos - sPos.Y < 1)
                        || (ScrollPos != sPos.Y && ScrollPos - sPos.Y > (int)frm_Config.ScrollSpeed.Value * 2 + 1)) // 三行で表示範囲内の読み上げが終わるまで待機
                    {
                        // With speed 10 and ScrollPos 300, Y of 300 scrolls to 310 and Y of 290
                        // scrolls to 300. Y of 305 (past the target) or 278 (22 short, more than
                        // 21) waits instead.
                        ScrollWaitTimer.Enabled = true;
                        return;
                    }

                    // スクロールする
                    sPos.Y += (int)frm_Config.ScrollSpeed.Value;

                    frm_DisplayWnd.webBrowser1.Document.Window.ScrollTo(sPos);

                    ScrollPos = sPos.Y;
                }
            }
            finally
            {
                // Runs on every exit, including the early returns, so the timer is always left
                // enabled for the next tick.
                ScrollTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Moves up by the display window's font size, truncated to an integer and used as a pixel
        /// step. Does nothing when no document or active element is present.
        /// </summary>
        private void mnu_Up_Line_Click(
            object sender,
            EventArgs e)
        {
            // 一行分スクロール
            if (frm_DisplayWnd.webBrowser1.Document?.ActiveElement != null)
            {
                mshtml.IHTMLElement2 e2
                    = (mshtml.IHTMLElement2)((mshtml.IHTMLDocument3)frm_DisplayWnd.webBrowser1.Document.DomDocument).documentElement;

                Point sPos = new Point(e2.scrollLeft, e2.scrollTop - (int)frm_DisplayWnd.Font.Size);

                frm_DisplayWnd.webBrowser1.Document.Window.ScrollTo(sPos);
            }
        }

        /// <summary>
        /// Mirror of the line-up handler: adds the font size to scrollTop instead of subtracting
        /// it.
        /// </summary>
        private void mnu_Down_Line_Click(
            object sender,
            EventArgs e)
        {
            // 一行分スクロール
            if (frm_DisplayWnd.webBrowser1.Document?.ActiveElement != null)
            {
                mshtml.IHTMLElement2 e2
                    = (mshtml.IHTMLElement2)((mshtml.IHTMLDocument3)frm_DisplayWnd.webBrowser1.Document.DomDocument).documentElement;

                Point sPos = new Point(e2.scrollLeft, e2.scrollTop + (int)frm_DisplayWnd.Font.Size);

                frm_DisplayWnd.webBrowser1.Document.Window.ScrollTo(sPos);
            }
        }

        /// <summary>
        /// One page here is the browser control's height in pixels, taken from scrollTop.
        /// </summary>
        private void mnu_Up_Page_Click(
            object sender,
            EventArgs e)
        {
            // 一頁分スクロール
            if (frm_DisplayWnd.webBrowser1.Document?.ActiveElement != null)
            {
                mshtml.IHTMLElement2 e2
                    = (mshtml.IHTMLElement2)((mshtml.IHTMLDocument3)frm_DisplayWnd.webBrowser1.Document.DomDocument).documentElement;

                Point sPos = new Point(e2.scrollLeft, e2.scrollTop - frm_DisplayWnd.webBrowser1.Height);

                frm_DisplayWnd.webBrowser1.Document.Window.ScrollTo(sPos);
            }
        }

        /// <summary>
        /// Adds the browser control's height to scrollTop to move one page down.
        /// </summary>
        private void mnu_Down_Page_Click(
            object sender,
            EventArgs e)
        {
            // 一頁分スクロール
            if (frm_DisplayWnd.webBrowser1.Document?.ActiveElement != null)
            {
                mshtml.IHTMLElement2 e2
                    = (mshtml.IHTMLElement2)((mshtml.IHTMLDocument3)frm_DisplayWnd.webBrowser1.Document.DomDocument).documentElement;

                Point sPos = new Point(e2.scrollLeft, e2.scrollTop + frm_DisplayWnd.webBrowser1.Height);

                frm_DisplayWnd.webBrowser1.Document.Window.ScrollTo(sPos);
            }
        }

        /// <summary>
        /// Resets the session to an empty log. It asks first only when a sender is given and
        /// Data_View has rows; otherwise rslt stays No and clearing goes ahead directly.
        /// </summary>
        public void mnu_Log_New_Click(
            object sender,
            EventArgs e)
        {
            DialogResult rslt = DialogResult.No;
            if (sender != null && MachanData.Data_View.Count > 0)
            {
                var rqst = new JsonConverter();

                // Sends the question text as a BRAILLE-mode INPUT request through CommandRequest
                // before the dialog box appears.
                rqst.Item["Method"] = "INPUT";
                rqst.Item["AuthorID"] = MyUserID;
                rqst.Item["SenderID"] = MyUserID;
                rqst.Item["Action"] = "SET";
                rqst.Item["Mode"] = "BRAILLE";
                rqst.Item["MsgID"] = Guid.NewGuid().ToString();
                rqst.Item["MsgTxt"] = "現状のログを保存しますか？";
                rqst.Item["CR"] = false;
                rqst.Item["X1"] = 0;
                rqst.Item["X2"] = 0;

                CommandRequest(rqst, 1);

                rslt = MessageBox.Show(this, "現状のログを保存しますか？", "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
            }

            // 保存
            if (rslt == DialogResult.Yes)
            {
                // Blanks LoadedFilename so that, after SaveAs, a still-empty name shows the save
                // did not happen (dialog cancelled or saving refused). The old name is then
                // restored and nothing is cleared.
                var fn = LoadedFilename;
                LoadedFilename = "";
                mnu_Log_SaveAs_Click(sender, e);

                if (LoadedFilename == "")
                {
                    LoadedFilename = fn;
                    return;
                }
            }

            // Cancel keeps the current log. No and a completed Yes both fall through to the
            // clearing below.
            if (rslt == DialogResult.Cancel) return;

            // 字幕
            try
            {
                // Re-allows saving once the caption window holds no rows. Invoke waits for the
                // caption window's thread, but the input window below uses BeginInvoke, so its
                // list may be cleared after the steps that follow.
                if (frm_Caption.InvokeRequired)
                {
                    frm_Caption.Invoke(new MethodInvoker(delegate
                    {
                        if (frm_Caption.ProjectData.RowCount < 1)
                        {
                            frm_Caption.AllowDataSave = true;
                        }
                    }));
                }
                else
                {
                    if (frm_Caption.ProjectData.RowCount < 1)
                    {
                        frm_Caption.AllowDataSave = true;
                    }
                }

                // 入力窓
                if (frm_InputWnd.InvokeRequired)
                {
                    frm_InputWnd.BeginInvoke(new MethodInvoker(delegate
                    {
                        // フォーム表示時に初期化
                        frm_InputWnd.ClearList();
                        frm_InputWnd.ShowCaret();
                    }));
                }
                else
                {
                    // フォーム表示時に初期化
                    frm_InputWnd.ClearList();
                    frm_InputWnd.ShowCaret();
                }
            }
            catch
            {
                // blank
            }
            // Any exception here silently skips the remaining reset steps, while the steps already
            // done stay done.
            try
            {
                cls_DS.Clear(MachanData);
                frm_RespeakCorrect.ClearAll();
                LoadedFilename = "";
                // Each new log gets a fresh CaptionUnitID.
                CaptionUnitID = Guid.NewGuid().ToString();

                // 表示
                frm_DisplayWnd.Activate();
                frm_DisplayWnd.Focus();
                frm_DisplayWnd.DisplayLoad();
                cls_UDtalk.Machan_Module_MemoryStoreSave();

                ShowedQueue.Clear();
                ShowLineQueue.Clear();

                // すべてのモジュールの受信処理をフラッシュ
                cls_MachanWeb.Machan_Comm_Clear();
                cls_IPtalk.Machan_Comm_Clear();
                cls_Machan3.Machan_Comm_Clear();
                cls_Machan2.Machan_Comm_Clear();
                cls_ExUDP.Machan_Comm_Clear();
                cls_NoComm.Machan_Comm_Clear();
                cls_UDtalk.Machan_Comm_Clear();
            }
            catch
            {
                // blank
            }
        }

        /// <summary>
        /// Calls New first and opens a file only if the log is empty afterwards, so choosing Cancel
        /// or failing to save keeps the current log.
        /// </summary>
        private async void mnu_Log_Open_Click(
            object sender,
            EventArgs e)
        {
            mnu_Log_New_Click(sender, e);
            if (MachanData.Data_View.Count == 0)
            {
                if (openLog.ShowDialog() == DialogResult.OK)
                {
                    LoadedFilename = openLog.FileName;
                    MyInputID = Guid.NewGuid().ToString();
                    InputDataAuthorID = MyUserID;
                    InputDataAuthorName = MyScreenName;
                    // The file is read on a thread-pool thread, so CommandRequest and
                    // UpdateInputWnd are called off the UI thread.
                    await Task.Run(() =>
                    {
                        var sr = new System.IO.StreamReader(openLog.FileName);
                        string msg;
                        while ((msg = sr.ReadLine()) != null)
                        {
                            // Kept true for the whole replay and cleared after the last line, so
                            // the input window is refreshed once by UpdateInputWnd rather than
                            // line by line.
                            InputUpdateTasked = true;

                            // Every line gets its own MsgID and is replayed as a DIRECT input to
                            // INPUTWND with CR "RETURN", so each file line becomes one entry.
                            MyInputID = Guid.NewGuid().ToString();

                            var rqst = new JsonConverter();

                            rqst.Clear();
                            rqst.Item["Method"] = "INPUT";
                            rqst.Item["Mode"] = "DATA";
                            rqst.Item["Action"] = "DIRECT";
                            rqst.Item["Target"] = "INPUTWND";
                            rqst.Item["MsgID"] = MyInputID;
                            rqst.Item["SenderID"] = MyUserID;
                            rqst.Item["AuthorID"] = MyUserID;
                            rqst.Item["MsgTxt"] = msg;
                            rqst.Item["CR"] = "RETURN";
                            rqst.Item["DataRoute"] = "OUTER";

                            CommandRequest(rqst, 1);
                        }

                        sr.Close();

                        InputUpdateTasked = false;

                        UpdateInputWnd();
                    }).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Returns false and shows exactly one warning: the caption-data check runs first, then the
        /// UDtalk module's AllowSave flag.
        /// </summary>
        public bool AllowSaveCheck()
        {
            if (!frm_Caption.AllowDataSave)
            {
                MessageBox.Show(this, "字幕データが含まれるログは保存が許可されません", "著作権保護", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (!cls_UDtalk.AllowSave)
            {
                MessageBox.Show(this, "ログ保存が許可されていないデータが含まれているため実行できません。", "配信制御", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes to the current file, or falls back to SaveAs when no name is set. SaveAs then
        /// calls back here, so AllowSaveCheck runs twice on that path.
        /// </summary>
        private void mnu_Log_Save_Click(
            object sender,
            EventArgs e)
        {
            if (!AllowSaveCheck()) return;

            if (LoadedFilename != "")
            {
                // Overwrites the file (append false) as UTF-8, the encoding the reader in
                // mnu_Log_Open_Click detects by default.
                var sw = new StreamWriter(LoadedFilename, false, Encoding.UTF8) { AutoFlush = true, };
                // Rows are written in ListDatabase_wDel order and disabled rows are skipped. A row
                // without CarrigeReturn is written without a newline, so the next enabled row
                // continues the same file line.
                foreach (string RKey in MachanData.ListDatabase_wDel)
                {
                    ViewDataClass view_Row = cls_DS.DataSearch_View(MachanData, RKey);
                    if (view_Row.Enabled)
                    {
                        if (view_Row.CarrigeReturn)
                        {
                            sw.WriteLine(view_Row.MsgData);
                        }
                        else
                        {
                            sw.Write(view_Row.MsgData);
                        }
                    }
                }

                sw.Close();
            }
            else
            {
                // ファイル選択ダイアログ
                mnu_Log_SaveAs_Click(sender, e);
            }
        }

        private void mnu_Log_SaveAs_Click(
            object sender,
            EventArgs e)
        {
            if (!AllowSaveCheck()) return;

            if (saveLog.ShowDialog() == DialogResult.OK)
            {
                // The chosen name becomes LoadedFilename before Save runs, which is how
                // mnu_Log_New_Click can tell that a save took place.
                LoadedFilename = saveLog.FileName;
                mnu_Log_Save_Click(sender, e);
            }
        }

        /// <summary>
        /// Runs only while a scroll wait is active, because ScrollTimer_Tick enables this timer and
        /// this tick disables it.
        /// </summary>
        private void ScrollWaitTimer_Tick(object sender, EventArgs e)
        {
            mshtml.IHTMLElement2 e2
                = (mshtml.IHTMLElement2)((mshtml.IHTMLDocument3)frm_DisplayWnd.webBrowser1.Document.DomDocument).documentElement;

            Point sPos = new Point(e2.scrollLeft, e2.scrollTop);

            // Takes the current offset (scrollLeft in vertical mode, scrollTop otherwise) as the
            // new baseline and ends the wait. The next
            // ScrollTimer tick then compares against where the view is now.
            ScrollPos = frm_DisplayWnd.mnu_Tategaki.Checked ? sPos.X : sPos.Y;

            ScrollWaitTimer.Enabled = false;
        }
        #region アプリケーションイベント
        /// <summary>
        /// Asks CommandRequest to show the alert window.
        /// </summary>
        private void mnu_Alert_Click(
            object sender,
            EventArgs e)
        {
            var rqst = new JsonConverter();

            rqst.Item["Method"] = "SHOWWND";
            rqst.Item["Target"] = "ALERTWND";

            CommandRequest(rqst, 1);
        }

        /// <summary>
        /// Sends a DISPLAY request with Action FLASH to every target.
        /// </summary>
        private void mmu_Flash_Click(
            object sender,
            EventArgs e)
        {
            var rqst = new JsonConverter();

            rqst.Item["Method"] = "DISPLAY";
            rqst.Item["Action"] = "FLASH";
            rqst.Item["Target"] = "ALL";

            CommandRequest(rqst, 1);
        }

        /// <summary>
        /// Restarts the active mode by passing the first checked comm item to
        /// mnu_CommLineSelect_Click. It then does the same for the first checked server-mode item,
        /// passing it to mnu_CallServerExecute. Exceptions are logged, not rethrown.
        /// </summary>
        public void Comm_ReSelect()
        {
            try
            {
                var Locs = new object[]{
                    mnu_Machan20, mnu_Machan30, mnu_Machan2015, mnu_IPtalk, mnu_MachanWeb, mnu_UDtalk, mnu_UDcast, (object)mnu_Standalone, (object)mnu_MITAVIAWeb,
                };

                var Rqst = new JsonConverter();

                foreach (ToolStripMenuItem mnu in Locs)
                {
                    if (mnu.Checked)
                    {
                        mnu_CommLineSelect_Click(mnu, System.EventArgs.Empty);
                        break;
                    }
                }

                var Locs2 = new object[]{
                    mnu_UDtalkServerMode, mnu_UDcastServerMode, mnu_Machan2015ServerMode, mnu_UDServerMode
                };

                // The break limits this to one server-mode item even if several are checked.
                foreach (ToolStripMenuItem mnu in Locs2)
                {
                    if (mnu.Checked)
                    {
                        mnu_CallServerExecute(mnu, System.EventArgs.Empty);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                cls_Function.LogRecoder("CommSelect", "ERROR", ex.Message, "Comm_ReSelect", ex);
            }
        }

        /// <summary>
        /// Switches the input source. Every checked item in the list is stopped, unchecked and
        /// recoloured, and then the item equal to sender is started, checked and recoloured.
        /// </summary>
        public void mnu_CommLineSelect_Click(
            object sender,
            EventArgs e)
        {
            // 入力元を変更
            try
            {
                var mnu = new object[]
                {
                    mnu_Machan20, mnu_Machan30, mnu_Machan2015, mnu_IPtalk, mnu_MachanWeb, mnu_UDtalk, mnu_UDcast, (object)mnu_Standalone, (object)mnu_MITAVIAWeb, mnu_LiveTalk
                };

                var rqst = new JsonConverter();

                // 実行中のメインモードを取得する
                if (sender == null)
                {
                    foreach (ToolStripMenuItem smnu in mnu)
                    {
                        if (smnu.Checked)
                        {
                            sender = smnu;
                            break;
                        }
                    }
                }

                // 実行中のメインモード停止
                foreach (ToolStripMenuItem smnu in mnu)
                {
                    if (smnu.Checked)
                    {
                        switch (smnu.Name)
                        {
                            case "mnu_Machan20":
                                cls_Machan2.Machan_Comm_Stop();
                                break;

                            case "mnu_Machan30":
                                cls_Machan3.Machan_Comm_Stop();
                                break;

                            // The Machan2015, UDtalk and UDcast items all stop the same cls_UDtalk
                            // module. At start they differ only by the ModeFlag passed.
                            case "mnu_Machan2015":
                                cls_UDtalk.Machan_Comm_Stop();
                                break;

                            case "mnu_IPtalk":
                                cls_IPtalk.Machan_Comm_Stop();
                                break;

                            case "mnu_MachanWeb":
                                cls_MachanWeb.Machan_Comm_Stop();
                                break;

                            case "mnu_MITAVIAWeb":
                                cls_MITAVIAWeb.Machan_Comm_Stop();
                                break;

                            case "mnu_UDtalk":
                                cls_UDtalk.Machan_Comm_Stop();
                                break;

                            case "mnu_UDcast":
                                cls_UDtalk.Machan_Comm_Stop();
                                break;

                            case "mnu_LiveTalk":
                                cls_LiveTalk.Machan_Comm_Stop();
                                break;

                            case "mnu_Standalone":
                                cls_NoComm.Machan_Comm_Stop();
                                break;
                        } 

                        // The item is unchecked before the start loop, so choosing the already
                        // active mode stops it and then starts it again.
                        smnu.Checked = false;
                        ColorControl(smnu, null);
                    }
                }

                if (frm_Config.IsHandleCreated)
                {
                    // Invoke refreshes the room list on the config form's own thread, and only
                    // once its handle exists.
                    frm_Config.Invoke(new Action(() => frm_Config.RoomListUpdate(null, null)));
                }

                // 新たなメインモードに切り替え
                foreach (ToolStripMenuItem smnu in mnu)
                {
                    // A sender that is not a ToolStripMenuItem makes this cast throw, and the
                    // exception is logged by the catch below.
                    if (smnu == (ToolStripMenuItem)sender)
                    {
                        // Author data is reset and the local user registered again before the new
                        // module starts, and the partner window switches to the user's own view.
                        cls_DS.AuthorsInitialize(MachanData, frm_PartnerWnd);
                        RegistMyData(MyUserID);
                        if (frm_PartnerWnd.Created)
                        {
                            frm_PartnerWnd.Invoke(new Action(() => frm_PartnerWnd.mnu_ViewMine_Click(this, null)));
                        }

                        switch (smnu.Name)
                        {
                            case "mnu_Machan20":
                                cls_Machan2.Machan_Comm_Start();
                                break;

                            case "mnu_Machan30":
                                cls_Machan3.Machan_Comm_Start();
                                break;

                            case "mnu_Machan2015":
                                cls_UDtalk.Machan_Comm_Start(Machan_Comm_UDtalk.ModeFlag.Mode_Machan2015);
                                break;

                            case "mnu_IPtalk":
                                cls_IPtalk.Machan_Comm_Start();
                                break;

                            case "mnu_MITAVIAWeb":
                                cls_MITAVIAWeb.Machan_Comm_Start();
                                break;

                            case "mnu_MachanWeb":
                                cls_MachanWeb.Machan_Comm_Start();
                                break;

                            case "mnu_UDtalk":
                                cls_UDtalk.Machan_Comm_Start(Machan_Comm_UDtalk.ModeFlag.Mode_UDtalk);
                                break;

                            case "mnu_UDcast":
                                cls_UDtalk.Machan_Comm_Start(Machan_Comm_UDtalk.ModeFlag.Mode_UDCast);
                                break;

                            case "mnu_LiveTalk":
                                cls_LiveTalk.Machan_Comm_Start();
                                break;

                            case "mnu_Standalone":
                                cls_NoComm.Machan_Comm_Start();
                                break;

                            default:
                                break;
                        }

                        smnu.Checked = true;
                        ColorControl(sender, null);
                    }
                }
            }
            catch (Exception ex)
            {
                cls_Function.LogRecoder("CommSelect", "ERROR", ex.Message, "mnu_CommLineSelect_Click", ex);
            }
        }

        /// <summary>
        /// Checked items get the ActiveCaption colour and unchecked items the Control colour. The
        /// sender must be a ToolStripMenuItem.
        /// </summary>
        private void ColorControl(
            object sender,
            EventArgs e)
        {
            if (((ToolStripMenuItem)sender).Checked)
            {
                ((ToolStripMenuItem)sender).BackColor = SystemColors.ActiveCaption;
            }
            else
            {
                ((ToolStripMenuItem)sender).BackColor = SystemColors.Control;
            }
        }

        private void Machan_MainWindow_FormClosing(
            object sender,
            FormClosingEventArgs e)
        {
            // Passing mnu_CloseApp as a non-null sender lets the save prompt appear. Shutdown
            // continues only if the log is empty afterwards.
            mnu_Log_New_Click(mnu_CloseApp, EventArgs.Empty);
            if (MachanData.Data_View.Count == 0)
            {
                try
                {
                    ProgramTerminateRequest = true;
                    cls_Function.LogClose();

                    RegistryKey appkey = null;
                    try
                    {
                        // アプリ終了時にレジストリ変更
                        const string RegPath = "Software\\Machan";
                        // Creates or opens HKCU\Software\Machan. app_guid and app_shid are written
                        // only when missing or empty, while OperationMode is overwritten as a
                        // DWORD on every close.
                        appkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegPath);

                        // ApplicationID
                        if (((string)appkey.GetValue("app_guid", "")) == "")
                        {
                            appkey.SetValue("app_guid", MyUserID, RegistryValueKind.String);
                        }

                        // ShID
                        if (((string)appkey.GetValue("app_shid", "")) == "")
                        {
                            appkey.SetValue("app_shid", SharingUserData, RegistryValueKind.String);
                        }

                        // Modeを保存
                        appkey.SetValue("OperationMode", Properties.Settings.Default.mnu_DMmode, RegistryValueKind.DWord);
                    }
                    catch
                    {
                        appkey?.Close();
                    }

                    // Hides the tray icon so it does not stay in the notification area after exit.
                    notifyIcon1.Visible = false;

                    // サーバー停止要求
                    mnu_CommLineSelect_Click(mnu_Standalone, EventArgs.Empty);

                    e.Cancel = false;

                    mnu_Standalone.Checked = true;
                    mnu_CommLineSelect_Click(mnu_Standalone, e);

                    var server_status = mnu_UDtalkServerMode.Checked;
                    var cast_status = mnu_UDcastServerMode.Checked;
                    var mach_status = mnu_Machan2015ServerMode.Checked;
                    // If any of the three server modes is still checked,
                    // mnu_UDtalkServerMode_Click is called with null arguments.
                    if (server_status || cast_status || mach_status)
                    {
                        mnu_UDtalkServerMode_Click(null, null);
                    }

                    // テンポラリテンプレートフォルダを削除
                    try
                    {
                        // Deletes the temporary template folder recursively. A missing folder or a
                        // locked file is ignored.
                        var di = new DirectoryInfo(PictTemplate_Path);
                        di.Delete(true);
                    }
                    catch
                    {
                        // blank
                    }
                }
                catch
                {
                    // blank
                }
            }
            else
            {
                // The log still has rows (Cancel, or a save that did not complete), so the form
                // stays open.
                e.Cancel = true;
            }
        }
        #endregion
    }
}
