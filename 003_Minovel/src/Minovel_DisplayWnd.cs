/*
 * Hosts the display view: a WebBrowser loads a local HTML template, and the window drives it by
 * sending JSON command objects through MainWindow.CommandRequest. Font, colours, writing
 * direction, cursor, scroll bar, spacing and background are kept in fields and menu check states.
 * A change does not send anything at once; it calls DispSetting_Send, which only enables
 * SettingTimer. The next tick pushes the whole state as a series of DISPLAY messages and disables
 * the timer, so several changes made before a tick produce one push. The window can dock into the
 * main window's dock panel or float top-level with or without a frame, and a user close hides it
 * instead of disposing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;
using TelvaNia;
using static TelvaNia.JsonConverter;
using System.Runtime.InteropServices;

namespace Minovel
{
    public partial class Machan_DisplayWnd : DockContent
    {
        //-------------要素フィールド-------------
        public Machan_MainWindow MainWindow;
        /// <summary>
        /// Assigned from outside this class. SettingTimer_Tick and the spacing and scroll dialogs
        /// read and write its Value, Minimum and Maximum members.
        /// </summary>
        public Machan_Config_Wnd ConfigWindow;
        public MachanFunction cls_Function;
        /// <summary>
        /// The i_ fields are the values sent to the page. The form's own Font, BackColor and
        /// ForeColor are updated only when a dialog is confirmed, not when settings are replayed.
        /// </summary>
        public Font i_Font;
        public Color i_BackColor = Color.Black;
        public Color i_ForeColor = Color.White;
        /// <summary>
        /// Private, so it changes only through its menu item or Setting_Load.
        /// </summary>
        private Color i_CorrectColor = Color.DarkOrange;
        public Color i_FixedColor = Color.Yellow;
        /// <summary>
        /// Captures the dispatcher of the thread that constructs the window.
        /// </summary>
        public System.Windows.Threading.Dispatcher _dispatch;
        private string DispTemplate_Path;
        /// <summary>
        /// Set true once the template finishes loading, and false when a user close hides the
        /// window. webBrowser1_Move uses it to decide whether to resend settings.
        /// </summary>
        public bool DispReady = false;

        //-------------コンストラクタ-------------
        public Machan_DisplayWnd(Machan_MainWindow mWnd, MachanFunction cls_f)
        {
            // Must run first: the following lines read the designer's font and colours, and
            // DisplayLoad uses webBrowser1.
            InitializeComponent();
            _dispatch = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            this.DoubleBuffered = true;
            // Replaces the field initializers with the designer values (black, white, and the 48
            // pt designer font).
            i_BackColor = this.BackColor;
            i_ForeColor = this.ForeColor;
            i_Font = this.Font;
            MainWindow = mWnd;
            cls_Function = cls_f;
            // MainWindow must already be set, because DisplayLoad hands it to the page as the
            // scripting object.
            DisplayLoad();
        }

        
        /// <summary>
        /// Builds the template path next to the running assembly and navigates to it, or shows an
        /// inline error page if the file is missing. Also called again by the reload menu item.
        /// </summary>
        public void DisplayLoad()
        {
            DispTemplate_Path = 
                System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) 
                + "\\Template\\http\\index.html";
            webBrowser1.AllowWebBrowserDrop = false;
            webBrowser1.IsWebBrowserContextMenuEnabled = false;
            webBrowser1.WebBrowserShortcutsEnabled = false;
            // Lets script in the page call public members of MainWindow.
            webBrowser1.ObjectForScripting = MainWindow;
            webBrowser1.ScriptErrorsSuppressed = true;
            // The completion handler is what starts the first settings push, so without this
            // subscription the page would keep its default look.
            webBrowser1.DocumentCompleted += WebBrowser1_DocumentComp;
            if (System.IO.File.Exists(DispTemplate_Path))
            {
                string aaa_fPath = DispTemplate_Path;
                aaa_fPath = aaa_fPath.Replace("\\", "/");
                webBrowser1.Navigate("file://" + aaa_fPath);
            }
            else
            {
                // The error text includes the path that was tried, so the missing location can be
                // seen.
                webBrowser1.DocumentText = "<html><font size=+2>■ディスプレイテンプレートが読めません■<br>" 
                    + "インストールが正しくありません。<br>"
                    + "このままでは動きません。<br>" 
                    + DispTemplate_Path + "</font></html>";
            }
        }

        /// <summary>
        /// After the page loads, schedules a full settings push through the timer and marks the
        /// display ready.
        /// </summary>
        private void WebBrowser1_DocumentComp(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            DispSetting_Send();
            DispReady = true;
        }

        /// <summary>
        /// Only a user-initiated close is cancelled and turned into Hide. Other close reasons pass
        /// through and the form really closes.
        /// </summary>
        private void Minovel_DisplayWnd_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                DispReady = false;
                e.Cancel = true;
                // Leaves DockPanel non-null after hiding. The next mnu_DisableWindowFrame_Click
                // then takes its float-to-top-level path.
                if (DockPanel == null)
                {
                    DockPanel = new DockPanel();
                }
                Hide();
            }
        }

        /// <summary>
        /// Without a loaded document (before navigation completes, or no browser engine) the message is dropped.
        /// </summary>
        public void SendMessage(JsonConverter Opland)
        {
            // The command object is serialized with ToString and passed as a single string
            // argument to the page function MessageFwdTransact.
            webBrowser1.Document?.InvokeScript("MessageFwdTransact", new object[] { Opland.ToString() });
        }

        /// <summary>
        /// Performs the deferred settings push that DispSetting_Send schedules. Messages go out in
        /// this order: font and colours, writing direction, cursor, scroll bar, spacing, outer
        /// background image, inner background, then direction and border again.
        /// </summary>
        private void SettingTimer_Tick(object sender, EventArgs e)
        {
            // If either handle is not created yet, the timer stays enabled and the push is retried
            // on the next tick.
            if (this.IsHandleCreated && ConfigWindow.IsHandleCreated)
            {
                JsonConverter DispMsg = new JsonConverter();
                DispMsg.Item["Method"] = "DISPLAY";
                DispMsg.Item["Action"] = "FONT";
                DispMsg.Item["FontName"] = i_Font.FontFamily.Name;
                // The size is sent as a string of the point size, for example "48" for the
                // designer font.
                DispMsg.Item["FontSize"] = i_Font.Size.ToString();
                DispMsg.Item["FontBold"] = i_Font.Style.HasFlag(FontStyle.Bold);
                DispMsg.Item["FontItalic"] = i_Font.Style.HasFlag(FontStyle.Italic);
                DispMsg.Item["ForeColor"] = MainWindow.ColorToHtml(i_ForeColor);
                DispMsg.Item["BackColor"] = MainWindow.ColorToHtml(i_BackColor);
                DispMsg.Item["CorrectColor"] = MainWindow.ColorToHtml(i_CorrectColor);
                MainCommand_Invoke(DispMsg);
                DispMsg.Clear();
                DispMsg.Item["Method"] = "DISPLAY";
                DispMsg.Item["Action"] = "FLOW";
                // The page receives exactly "VERTICAL" or "HORIZONAL".
                DispMsg.Item["Mode"] = mnu_Tategaki.Checked ? "VERTICAL" : "HORIZONAL";
                MainCommand_Invoke(DispMsg);
                DispMsg.Clear();
                DispMsg.Item["Method"] = "DISPLAY";
                DispMsg.Item["Action"] = "ANKER";
                DispMsg.Item["Mode"] = mnu_ShowCursor.Checked ? "ON" : "OFF";
                MainCommand_Invoke(DispMsg);
                DispMsg.Clear();
                DispMsg.Item["Method"] = "DISPLAY";
                DispMsg.Item["Action"] = "SCROLLBAR";
                DispMsg.Item["Mode"] = mnu_ScrollBar.Checked ? "auto" : "hidden";
                MainCommand_Invoke(DispMsg);
                // Ⅰ）行間隔と文字間隔はconfigwindowから持ってくる。（先決）
                if (ConfigWindow != null)
                {
                    try
                    {
                        // Invoke reads the spacing values on ConfigWindow's own thread and blocks
                        // until that is done. The message is sent afterward on this thread. Any
                        // exception skips only the spacing message.
                        ConfigWindow.Invoke((MethodInvoker)(() =>
                        {
                            DispMsg.Clear();
                            DispMsg.Item["Method"] = "DISPLAY";
                            DispMsg.Item["Action"] = "SPACE";
                            // The S and W value pairs travel as X1/Y1 and X2/Y2.
                            DispMsg.Item["X1"] = ConfigWindow.DispWordSpaceS.Value;
                            DispMsg.Item["Y1"] = ConfigWindow.DispLineSpaceS.Value;
                            DispMsg.Item["X2"] = ConfigWindow.DispWordSpaceW.Value;
                            DispMsg.Item["Y2"] = ConfigWindow.DispLineSpaceW.Value;
                        }));
                        MainCommand_Invoke(DispMsg);
                    }
                    catch
                    {

                    }
                }
                //Ⅱ１）背景画像を適用する前に背景色をStaticクライアント領域へ適用する
                try
                {
                    // Reloads the outer background from PictSelect.FileName on every push. The old
                    // image is disposed only after the panel holds the new one. If the file is
                    // missing or the name is empty, FromFile throws and the current image stays.
                    Image oldImage = ClientPanel.BackgroundImage;
                    ClientPanel.BackgroundImage = Image.FromFile(PictSelect.FileName);
                    oldImage?.Dispose();
                    ClientPanel.BackgroundImageLayout = ImageLayout.Stretch;
                }
                catch (Exception ex)
                {
                }
                // Ⅱ２）HTML5へ背景画像を渡す後処理を行う（Tim_Tickを使う)。
                try
                {
                    // Sends the inner background request with BackgroundFileName, the transparency
                    // value from ConfigWindow, and the current colours.
                    ConfigWindow.Invoke((MethodInvoker)(() =>
                    {
                        DispMsg.Clear();
                        DispMsg.Item["Method"] = "DISPLAY";
                        DispMsg.Item["Mode"] = "BACKGROUND";
                        DispMsg.Item["Action"] = "LOAD";
                        DispMsg.Item["Target"] = "DISPLAY";
                        DispMsg.Item["Filename"] = BackgroundFileName;
                        DispMsg.Item["Transparent"] = ConfigWindow.Disp_PictTrans.Value;
                        DispMsg.Item["ForeColor"] = MainWindow.ColorToHtml(i_ForeColor);
                        DispMsg.Item["BackColor"] = MainWindow.ColorToHtml(i_BackColor);
                        DispMsg.Item["CorrectColor"] = MainWindow.ColorToHtml(i_CorrectColor);
                    }));
                    MainCommand_Invoke(DispMsg);
                }
                catch
                {
                }
                // Replays the direction and border handlers with a null sender, so both states are
                // sent once more at the end of the push.
                mnu_Tategaki_Click(null, null);
                mnu_Fuchi_CheckedChanged(null, null);
                // Disabling here makes each DispSetting_Send call result in at most one push.
                SettingTimer.Enabled = false;
            }
        }
        /// <summary>
        /// Does not send anything itself. It only arms SettingTimer, so calls made before the next
        /// tick collapse into one push.
        /// </summary>
        public void DispSetting_Send(bool ChangeCorrectColor = false)
        {
            SettingTimer.Enabled = true;
        }

        /// <summary>
        /// A null sender means a programmatic replay, for example from Setting_Load. The
        /// short-circuit then skips the dialog and keeps the field as already set. With a real
        /// sender, the dialog is shown and only OK applies the font.
        /// </summary>
        private void mnu_FontDlg_Click(object sender, EventArgs e)
        {
            fontDialog1.Font = i_Font;
            if (sender == null || fontDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (sender != null)
                {
                    i_Font = fontDialog1.Font;
                    this.Font = i_Font;
                }
                // Besides scheduling the push, a SCROLL BOTTOM command is sent at once.
                DispSetting_Send();
                JsonConverter DispMsg = new JsonConverter();
                DispMsg.Item["Method"] = "DISPLAY";
                DispMsg.Item["Action"] = "SCROLL";
                DispMsg.Item["Mode"] = "BOTTOM";
                MainCommand_Invoke(DispMsg);
            }
        }
        private void mnu_BackDlg_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = i_BackColor;
            if (sender == null || colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (sender != null)
                {
                    i_BackColor = colorDialog1.Color;
                    // The form's BackColor is changed only on a confirmed dialog. A replay sends
                    // only the field value.
                    this.BackColor = i_BackColor;
                }
                DispSetting_Send();
            }
        }

        private void mnu_ForeDlg_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = i_ForeColor;
            if (sender == null || colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (sender != null)
                {
                    i_ForeColor = colorDialog1.Color;
                    this.ForeColor = i_ForeColor;
                }
                DispSetting_Send();
            }
        }
        /// <summary>
        /// Every display command from this window goes out with second argument 1. It is dropped
        /// when MainWindow is null or the form has no handle yet.
        /// </summary>
        private void MainCommand_Invoke(JsonConverter Command)
        {
            if (MainWindow != null && this.IsHandleCreated)
            {
                MainWindow.CommandRequest(Command, 1);
            }
        }
        /// <summary>
        /// Shared by both frame menu items (the designer wires both to it) and by DisplayOnClick.
        /// The sender decides whether the frame is shown or hidden.
        /// </summary>
        private void mnu_DisableWindowFrame_Click(object sender, EventArgs e)
        {
            //DockPanelに登録されている場合、ドッキング表示からフローティングへ移行する。
            NativeMethods.RECT rect;
            // Reads the window's screen rectangle. Without user32, only left and top are filled
            // from the client origin, which are the only fields used below.
            try { _ = NativeMethods.GetWindowRect(this.Handle, out rect); }
            catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
            {   // No user32 (Mono on Linux): the same place from the managed side.
                Point p = PointToScreen(Point.Empty);
                rect = new NativeMethods.RECT { left = p.X, top = p.Y };
            }
            // When DockPanel is set (docked, or set by the close handler), the window is detached,
            // made a top-level window at the same screen position and size with a sizable frame,
            // and the method returns without toggling the frame.
            if (DockPanel != null)
            {
                if (DockPanel.Controls.Contains(this))
                {
                    DockPanel.Controls.Remove(this);
                }
                DockPanel = null;
                //枠なしフルサイズでTOP_Levelにフロート移行
                int left = rect.left;
                int top = rect.top;
                int width = this.Width;
                int height = this.Height;
                this.ShowInTaskbar = true;
                this.ShowIcon = true;
                this.Parent = null;
                this.TopLevel = true;
                try
                {
                NativeMethods.SetWindowPos(this.Handle, IntPtr.Zero,
                    left, top, width,  height, NativeMethods.SWP_SHOWWINDOW);
                int aa = NativeMethods.GetWindowLong(this.Handle, NativeMethods.GWL_STYLE);
                aa = 0x017CF000;
                NativeMethods.SetWindowLong(this.Handle, NativeMethods.GWL_STYLE, aa);
                }
                catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
                {
                    // Managed fallback that places and shows the window when the Win32 calls are
                    // unavailable.
                    SetBounds(left, top, width, height);
                    Show();
                }
                this.FormBorderStyle = FormBorderStyle.Sizable;
                return;
            }
            //枠あり・なしコントロール
            _ = this.Width;
            _ = this.Height;
            // Not docked: only the EnableWindowFrame item restores the frame, browser scroll bars
            // and menu bar. Any other sender hides all three.
            if (sender == mnu_EnableWindowFrame)
            {
                this.FormBorderStyle = FormBorderStyle.Sizable;
                webBrowser1.ScrollBarsEnabled = true;
                menuStrip1.Visible = true;
            }
            else
            {
                this.FormBorderStyle = FormBorderStyle.None;
                webBrowser1.ScrollBarsEnabled = false;
                menuStrip1.Visible = false;
            }
        }
        /// <summary>
        /// Assigns a fresh DockPanel, strips the border and hides the window. Show into
        /// MainWindow.dockPanel1 as a document is posted with BeginInvoke, so it runs after this
        /// handler returns.
        /// </summary>
        public void mnu_Docking_Click(object sender, EventArgs e)
        {
            DockPanel = new DockPanel();
            FormBorderStyle = FormBorderStyle.None;
            base.Hide();
            MainWindow.BeginInvoke((MethodInvoker)delegate ()
            {
                base.Show(MainWindow.dockPanel1, DockState.Document);
            });

        }
        /// <summary>
        /// Restores check states, then loads each colour and the font into its field and replays
        /// the matching handler with a null sender. No dialogs appear and the form's own properties
        /// stay unchanged. All the DispSetting_Send calls merge into one timer push, and the font
        /// replay also sends SCROLL BOTTOM.
        /// </summary>
        public void Setting_Load()
        {
            mnu_ShowCursor.Checked = Properties.Settings.Default.mnu_ShowCursor_DispWnd;
            mnu_EditView1chOnly.Checked = Properties.Settings.Default.mnu_EditView1chOnly_DispWnd;
            mnu_ScrollBar.Checked = Properties.Settings.Default.mnu_ScrollBar_DispWnd;
            //文字色訂正色　修正後色
            i_BackColor = Properties.Settings.Default.BackColor_DisplayWnd;
            mnu_BackDlg_Click(null, null);
            i_ForeColor = Properties.Settings.Default.ForeColor_DisplayWnd;
            mnu_ForeDlg_Click(null, null);
            i_CorrectColor = Properties.Settings.Default.CorrectColor_DisplayWnd;
            mnu_CorrectColor_Click(null, null);
            i_FixedColor = Properties.Settings.Default.FixedColor_DisplayWnd;
            mnu_FixedColor_Click(null, null);
            i_Font = Properties.Settings.Default.Font_DisplayWnd;
            mnu_FontDlg_Click(null, null);
            DispSetting_Send();
        }
        /// <summary>
        /// Only writes into Settings.Default. Persisting to disk requires a separate Save call on
        /// the settings object.
        /// </summary>
        public void Setting_Save()
        {
            Properties.Settings.Default.BackColor_DisplayWnd = i_BackColor;
            Properties.Settings.Default.ForeColor_DisplayWnd = i_ForeColor;
            Properties.Settings.Default.Font_DisplayWnd = i_Font;
            Properties.Settings.Default.CorrectColor_DisplayWnd = i_CorrectColor;
            Properties.Settings.Default.FixedColor_DisplayWnd = i_FixedColor;
            Properties.Settings.Default.mnu_ShowCursor_DispWnd = mnu_ShowCursor.Checked;
            Properties.Settings.Default.mnu_EditView1chOnly_DispWnd = mnu_EditView1chOnly.Checked;
            Properties.Settings.Default.mnu_ScrollBar_DispWnd = mnu_ScrollBar.Checked;
        }

        /// <summary>
        /// The correction colour changes no form property. It reaches the page only through the
        /// timer push.
        /// </summary>
        private void mnu_CorrectColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = i_CorrectColor;
            if (sender == null || colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (sender != null)
                {
                    i_CorrectColor = colorDialog1.Color;
                }
                DispSetting_Send();
            }
        }

        private void mnu_FixedColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = i_FixedColor;
            if (sender == null || colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (sender != null)
                {
                    i_FixedColor = colorDialog1.Color;
                    // A confirmed change also checks mnu_Emphasis_FixedPoint on the main window,
                    // using a synchronous Invoke on that window's thread. A null-sender replay
                    // skips this.
                    MainWindow.Invoke((Action)(() =>
                    {
                        MainWindow.mnu_Emphasis_FixedPoint.Checked = true;
                    }));
                }
                DispSetting_Send();
            }
        }

        /// <summary>
        /// CheckOnClick toggles Checked before Click fires, so TopMost follows the new state. When
        /// DisplayOnClick calls this, the check is unchanged and its current state is simply
        /// reapplied.
        /// </summary>
        private void mnu_MostTop_Click(object sender, EventArgs e)
        {

            this.TopMost = mnu_MostTop.Checked;
        }

        /// <summary>
        /// When checked, pixels matching i_BackColor become see-through and the outer panel is
        /// hidden so it does not cover them. TransparencyKey captures the background colour at the
        /// moment this item is clicked.
        /// </summary>
        private void mnu_Transparent_Click(object sender, EventArgs e)
        {
            if (mnu_Transparent.Checked)
            {
                this.AllowTransparency = true;
                this.TransparencyKey = i_BackColor;
                ClientPanel.Visible = false;
            }
            else
            {
                this.AllowTransparency = false;
                ClientPanel.Visible = true;
            }
        }

        /// <summary>
        /// Sends the writing direction at once, without waiting for the timer.
        /// </summary>
        private void mnu_Tategaki_Click(object sender, EventArgs e)
        {
            JsonConverter DispMsg = new JsonConverter();
            DispMsg.Item["Method"] = "DISPLAY";
            DispMsg.Item["Action"] = "FLOW";
            DispMsg.Item["Mode"] = mnu_Tategaki.Checked ? "VERTICAL" : "HORIZONAL";
            MainCommand_Invoke(DispMsg);
        }

        /// <summary>
        /// Routes through the closing handler with a synthetic UserClosing reason, so the window is
        /// hidden, not closed.
        /// </summary>
        private void mnu_WindowClose_Click(object sender, EventArgs e)
        {
            FormClosingEventArgs ergs = new FormClosingEventArgs(CloseReason.UserClosing, false);
            Minovel_DisplayWnd_FormClosing(sender, ergs);
        }

        //ビットマップのタイマーハンドラ
        private void BitmapTimer_Tick(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Dialog is prefilled with the current value. If TryParse fails, val is 0 and the val &gt;
        /// 0 check rejects it. Valid input is capped at Maximum, so with a Maximum of 5 an entry of
        /// 999 becomes 5.
        /// </summary>
        private void mnu_MojiStep_Click(object sender, EventArgs e)
        {

            Machan_MessageDlg myDlg = new Machan_MessageDlg(MainWindow)
            {
                Title = "文字間設定",
                Message = "文字間の設定値を半角でいれてください(0.1-)",
                Value = ConfigWindow.DispWordSpaceS.Value.ToString()
            };
            myDlg.ShowIInputDialog();
            if (myDlg.DialogResult == DialogResult.OK)
            {
                decimal val;
                decimal.TryParse(myDlg.Value, out val);
                if (val > 0)
                {
                    ConfigWindow.DispWordSpaceS.Value = Math.Min(val, ConfigWindow.DispWordSpaceS.Maximum);
                    JsonConverter msg = new JsonConverter();
                    msg.Item["Method"] = "DISPLAY";
                    msg.Item["Mode"] = "RECONFIG";
                    // Asks for reconfiguration through CommandRequest with second argument 2
                    // instead of going through SettingTimer.
                    MainWindow.CommandRequest(msg, 2);
                }
            }

        }
        /// <summary>
        /// Same flow as the character-spacing dialog, applied to DispLineSpaceS.
        /// </summary>
        private void mnu_LineStep_Click(object sender, EventArgs e)
        {
            Machan_MessageDlg myDlg = new Machan_MessageDlg(MainWindow)
            {
                Title = "行間設定",
                Message = "行間の設定値を半角でいれてください(0.1-))",
                Value = ConfigWindow.DispLineSpaceS.Value.ToString()
            };
            myDlg.ShowIInputDialog();
            if (myDlg.DialogResult == DialogResult.OK)
            {
                decimal val;
                decimal.TryParse(myDlg.Value, out val);
                if (val > 0)
                {
                    ConfigWindow.DispLineSpaceS.Value = Math.Min(val, ConfigWindow.DispLineSpaceS.Maximum);
                    JsonConverter msg = new JsonConverter();
                    msg.Item["Method"] = "DISPLAY";
                    msg.Item["Mode"] = "RECONFIG";
                    MainWindow.CommandRequest(msg, 2);
                }
            }
        }
        /// <summary>
        /// Same flow, but the value is clamped at both ends. For example, 0.1 with a Minimum of 1
        /// becomes 1.
        /// </summary>
        private void mnu_ScrollSpeed_Click(object sender, EventArgs e)
        {

            Machan_MessageDlg myDlg = new Machan_MessageDlg(MainWindow)
            {
                Title = "スクロール設定",
                Message = "スクロール速度の設定値を半角でいれてください",
                Value = ConfigWindow.ScrollSpeed.Value.ToString()
            };
            myDlg.ShowIInputDialog();
            if (myDlg.DialogResult == DialogResult.OK)
            {
                decimal val;
                decimal.TryParse(myDlg.Value, out val);
                if (val > 0)
                {
                    ConfigWindow.ScrollSpeed.Value = Math.Max(ConfigWindow.ScrollSpeed.Minimum, Math.Min(val, ConfigWindow.ScrollSpeed.Maximum));
                    JsonConverter msg = new JsonConverter();
                    msg.Item["Method"] = "DISPLAY";
                    msg.Item["Mode"] = "RECONFIG";
                    MainWindow.CommandRequest(msg, 2);
                }
            }
        }

        /// <summary>
        /// Rebuilds the display submenu each time the menu opens. Old items are removed from the
        /// back so the remaining indices stay valid, and each one is disposed. Then one item per
        /// current screen is added, with its DeviceName as the text.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //itemの追加
            for (int num = mnu_DispSelect.DropDownItems.Count - 1; num >= 0; num--)
            {
                ToolStripItem aitem = mnu_DispSelect.DropDownItems[num];
                mnu_DispSelect.DropDownItems.Remove(aitem);
                aitem.Dispose();
            }
            foreach (Screen screen in Screen.AllScreens)
            {
                mnu_DispSelect.DropDownItems.Add(screen.DeviceName, null, DisplayOnClick);
            }
        }
        /// <summary>
        /// Finds the screen by item text. The frame handler runs twice: if docked, the first call
        /// floats the window and the second hides the frame; if already floating, both calls hide
        /// the frame. The window is then sized to the screen's full bounds.
        /// </summary>
        private void DisplayOnClick(object sender, EventArgs e)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.DeviceName == ((ToolStripItem)sender).Text)
                {
                    mnu_DisableWindowFrame_Click(sender, e);    //特定Displayは母体アプリと共存しない
                    mnu_MostTop_Click(sender, e);               //特定Displayは最前面
                    mnu_DisableWindowFrame_Click(sender, e);
                    StartPosition = FormStartPosition.Manual;
                    Bounds = screen.Bounds;
                    Location = screen.Bounds.Location;
                    break;
                }
            }
        }
        //サイズ変更処理

        // 現在変更されたwebBrowser1をClientPanel.Outer基準値ベースのレイアウトに変更する。
        public void TextWindowResize(Rectangle setVal)
        {
            // setVal holds percentages of ClientPanel, with X/Y as the left/top edge and
            // Width/Height as the right/bottom edge. Example: panel 882x431 at (0,32) with setVal
            // (10,20,90,80) gives left 88, top 86+32=118, width 793-88=705, height 344-86=258.
            Rectangle rCli = new Rectangle(
                (int)((float)setVal.X * (float)ClientPanel.Width / 100.0) + ClientPanel.Left,
                (int)((float)setVal.Y * (float)ClientPanel.Height / 100.0) + ClientPanel.Top,
                (int)((float)setVal.Width * (float)ClientPanel.Width / 100.0) - (int)((float)setVal.X* (float)ClientPanel.Width / 100.0),
                (int)((float)setVal.Height * (float)ClientPanel.Height / 100.0) - (int)((float)setVal.Y * (float)ClientPanel.Height / 100.0)
                );
            webBrowser1.Top = rCli.Top;
            webBrowser1.Left = rCli.Left;
            webBrowser1.Width = rCli.Width;
            webBrowser1.Height = rCli.Height;
            // Remembered so that every window resize reapplies the same percentages.
            ResizeMemory = setVal;
        }

        /// <summary>
        /// The default of 0 to 100 percent on both axes makes the browser fill the panel.
        /// </summary>
        public Rectangle ResizeMemory = new Rectangle(0, 0, 100, 100);
        /// <summary>
        /// Recomputes the browser layout from the remembered percentages, then scrolls the page to
        /// the bottom.
        /// </summary>
        private void Minovel_DisplayWnd_Resize(object sender, EventArgs e)
        {
            //画面枠のサイズを再計算
            TextWindowResize(ResizeMemory);
            //配置を再描画
            JsonConverter webReScaleCommand = new JsonConverter();
            webReScaleCommand.Item["Method"] = "DISPLAY";
            webReScaleCommand.Item["Action"] = "SCROLL";
            webReScaleCommand.Item["Mode"] = "BOTTOM";
            MainCommand_Invoke(webReScaleCommand);
        }

        /// <summary>
        /// OK loads the chosen image stretched over the outer panel. Cancel clears the image and
        /// empties FileName, so the next timer push's FromFile fails and is caught.
        /// </summary>
        private void mnu_SeleckBackPict_Click(object sender, EventArgs e)
        {
            if (PictSelect.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    ClientPanel.BackgroundImage = Image.FromFile(PictSelect.FileName);
                    ClientPanel.BackgroundImageLayout = ImageLayout.Stretch;
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                ClientPanel.BackgroundImage = null;
                PictSelect.FileName = "";
            }
        }

        /// <summary>
        /// Runs on any change of the check, including programmatic ones, and sends BORDER ON or OFF
        /// at once.
        /// </summary>
        private void mnu_Fuchi_CheckedChanged(object sender, EventArgs e)
        {
            JsonConverter border = new JsonConverter();
            border.Item["Method"] = "DISPLAY";
            border.Item["Action"] = "BORDER";
            border.Item["Mode"] = mnu_Fuchi.Checked ? "ON" : "OFF";
            MainCommand_Invoke(border);
        }

        /// <summary>
        /// Recursively walks the menu tree and clicks every ToolStripMenuItem whose ShortcutKeys
        /// equals the pressed key data. The type-name check skips separators. Because mnu_Option's
        /// drop-down is contextMenuStrip1, the walk reaches the whole context menu.
        /// </summary>
        private void KeyHandler(ToolStripItemCollection RootItem, PreviewKeyDownEventArgs e)
        {
            for (int i = 0,loopTo = RootItem.Count - 1; i <= loopTo; i++)
            {
                if (RootItem[i].GetType().Name == "ToolStripMenuItem")
                {
                    ToolStripMenuItem MenuItem = (ToolStripMenuItem)RootItem[i];
                    if (RootItem[i].GetType().Name == "ToolStripMenuItem" && e.KeyData == MenuItem.ShortcutKeys)
                    {
                        MenuItem.PerformClick();
                    }
                    if (MenuItem.DropDownItems.Count > 0)
                    {
                        KeyHandler(MenuItem.DropDownItems, e);
                    }
                }
            }
        }

        /// <summary>
        /// Attached to webBrowser1.PreviewKeyDown, so menu shortcuts still fire while the browser
        /// holds focus.
        /// </summary>
        private void Minovel_DisplayWnd_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            KeyHandler(menuStrip1.Items, e);
        }

        private void Minovel_DisplayWnd_Shown(object sender, EventArgs e)
        {

        }

        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
        }

        /// <summary>
        /// Once the page is ready, moving the browser schedules a full settings push.
        /// </summary>
        private void webBrowser1_Move(object sender, EventArgs e)
        {
            if (DispReady)
            {
                DispSetting_Send();
            }
        }

        /// <summary>
        /// Sent as Filename in the timer's BACKGROUND message. It stays empty unless assigned from
        /// outside this class.
        /// </summary>
        public string BackgroundFileName = ""; //描画先レイヤーを参照する名前和リソース名
        /// <summary>
        /// Sends an inner-background LOAD at once, with the user and picture IDs taken from
        /// MainWindow. If the dialog is cancelled, the request still goes out with an empty
        /// Filename.
        /// </summary>
        private void mnu_SeleckBackPict_Inner_Click(object sender, EventArgs e)
        {
            string bkfilename = "";
            if (PictSelect.ShowDialog() == DialogResult.OK)
            {
                bkfilename = PictSelect.FileName;
            }
            try
            {
                JsonConverter DispMsg = new JsonConverter();
                DispMsg.Item["Method"] = "DISPLAY";
                DispMsg.Item["Mode"] = "BACKGROUND";
                DispMsg.Item["Action"] = "LOAD";
                DispMsg.Item["Target"] = "DISPLAY";
                DispMsg.Item["SenderID"] = MainWindow.MyUserID;
                DispMsg.Item["AuthorID"] = MainWindow.MyUserID;
                DispMsg.Item["MsgID"] = MainWindow.DrawPictID;
                DispMsg.Item["Filename"] = bkfilename;
                MainCommand_Invoke(DispMsg);
            }
            catch (Exception ex)
            {
            }
        }

        private void mnu_Fuchi_Click(object sender, EventArgs e)
        {

        }

        private void mnu_ShowCursor_Click(object sender, EventArgs e)
        {
            DispSetting_Send();
        }
        /// <summary>
        /// Shows or hides the close item on the menu bar.
        /// </summary>
        public void CloseStatuChange(bool State)
        {
            mnu_WindowClose.Visible = State;
        }

        private void mnu_ScrollBar_Click(object sender, EventArgs e)
        {
            DispSetting_Send();
        }

        /// <summary>
        /// Navigating again raises DocumentCompleted, which schedules a fresh settings push.
        /// </summary>
        private void mnu_Reload_Click(object sender, EventArgs e)
        {
            DisplayLoad();
        }
        /// <summary>
        /// Win32 declarations. Callers in this class catch EntryPointNotFoundException and
        /// DllNotFoundException and fall back to managed calls.
        /// </summary>
        internal static class NativeMethods
        {
            public const int WM_SETREDRAW = 0x000B;
            public const int SWP_SHOWWINDOW = 0x0040;
            public const int SWP_HIDEWINDOW = 0x0080;
            /// <summary>
            /// Index passed to GetWindowLong and SetWindowLong to read or write the window style.
            /// </summary>
            public const int GWL_STYLE = (-16);
            /// <summary>
            /// Four sequential ints in Win32 order: left, top, right, bottom.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 4)]
            public struct RECT  
            {
                public int left;
                public int top;
                public int right;
                public int bottom;
            }
            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
            [DllImport("User32.Dll")]
            public static extern int GetWindowRect(IntPtr hWnd, out RECT Rectangle);
            //DllImportAttribute to import the DLL function.
            [DllImport("user32.dll", SetLastError = true)]
            public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter,
                int x, int y, int cx, int cy, int uFlags);

            [DllImport("user32", EntryPoint = "GetWindowLong")]
            public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

            [DllImport("user32", EntryPoint = "SetWindowLong")]
            public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwLong);

            //WindowsStyle
            public const int WS_OVERLAPPED = (0);
            public const long WS_POPUP = (0x80000000L);
            public const int WS_CHILD = (0x40000000);
            public const int WS_MINIMIZE = (0x20000000);
            public const int WS_VISIBLE = (0x10000000);
            public const int WS_DISABLED = (0x08000000);
            public const int WS_CLIPSIBLINGS = (0x04000000);
            public const int WS_CLIPCHILDREN = (0x02000000);
            public const int WS_MAXIMIZE = (0x01000000);
            public const int WS_CAPTION = (0x00C00000);
            public const int WS_BORDER = (0x00800000);
            public const int WS_DLGFRAME = (0x00400000);
            public const int WS_VSCROLL = (0x00200000);
            public const int WS_HSCROLL = (0x00100000);
            public const int WS_SYSMENU = (0x00080000);
            public const int WS_THICKFRAME = (0x00040000);
            public const int WS_GROUP = (0x00020000);
            public const int WS_TABSTOP = (0x00010000);
            public const int WS_MINIMIZEBOX = (0x00020000);
            public const int WS_MAXIMIZEBOX = (0x00010000);
            public const int WS_TILED = (0x00000000);
            public const int WS_ICONIC = (WS_MINIMIZE);
            public const int WS_SIZEBOX = (WS_THICKFRAME);
        }
    }
}
