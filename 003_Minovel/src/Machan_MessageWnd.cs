/*
 * Implements a dockable message window in which users exchange short chat lines, share a status
 * and run a countdown timer. Every outgoing action is packed into a TelvaNia.JsonConverter
 * key/value command and handed to MainWindow.CommandRequest through MainCommand_Invoke, which runs
 * it on the main window's UI thread. The display fields i_Font, i_BackColor, i_ForeColor and
 * i_FlushColor are filled by Setting_Load, changed by the context-menu dialogs and written back by
 * Setting_Save. The countdown lives in the RemainTimeStr text itself: each one-second RemainTimer
 * tick parses it, decrements it and writes it back. Incoming messages are signalled by
 * MessageArrived, which flashes the list until TextArrived_Tick restores the normal background.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Minovel
{
    public partial class Machan_MessageWnd : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// The designer fields must be created first; the main window and config references are
        /// stored only afterwards, and every handler that builds a command depends on both.
        /// </summary>
        public Machan_MessageWnd(Machan_MainWindow tWindow,Machan_Config_Wnd tConfig)
        {
            InitializeComponent();

            MainWindow = tWindow;
            cls_Config = tConfig;
        }
        /// <summary>
        /// Must run after construction, because it reads cls_Config and sends commands through
        /// MainWindow. Any exception silently ends the method, so the steps after the failing one
        /// are not applied.
        /// </summary>
        public void Setting_Load()
        {
            try 
            { 

                i_Font = Properties.Settings.Default.Font_MessageWnd;
                i_BackColor = Properties.Settings.Default.BackColor_MessageWnd;
                i_ForeColor = Properties.Settings.Default.ForeColor_MessageWnd;
                i_FlushColor = Properties.Settings.Default.mnu_FlushColor_MessageWnd;

                MessageList.BackColor = i_BackColor;
                MessageList.ForeColor = i_ForeColor;

                // A null sender makes each handler skip its dialog and keep the current field, so
                // these four calls only broadcast the loaded font and colors to the main window.
                mnu_BackDlg_Click(null, null);
                mnu_ForeDlg_Click(null, null);
                mnu_FontDlg_Click(null, null);
                mnu_FlushColor_Click(null, null);

                // An empty stored text means no custom alert text yet, so a default text is built
                // from the author name; saving an empty text therefore brings back this default on
                // the next load.
                if (Properties.Settings.Default.FixedText_MessageWnd == "")
                {
                    mnu_Message.Text = cls_Config.AuthorName.Text + "/交代の時間です。";
                }
                else
                {
                    mnu_Message.Text = Properties.Settings.Default.FixedText_MessageWnd;
                }

                InputPanel.Height = Properties.Settings.Default.InputHeight_MessageWnd;

                MessageList.Invalidate();
                InputPanel.Invalidate();
            }
            catch
            {

            }

        }
        /// <summary>
        /// Copies the current values into the settings object without persisting them to disk here;
        /// mnu_Message.Text is the text sent when the countdown reaches zero.
        /// </summary>
        public void Setting_Save()
        {
            Properties.Settings.Default.BackColor_MessageWnd = i_BackColor;
            Properties.Settings.Default.ForeColor_MessageWnd = i_ForeColor;
            Properties.Settings.Default.Font_MessageWnd = i_Font;
            Properties.Settings.Default.FixedText_MessageWnd = mnu_Message.Text;
            Properties.Settings.Default.InputHeight_MessageWnd = InputPanel.Height;
            Properties.Settings.Default.mnu_FlushColor_MessageWnd = i_FlushColor;
        }
        /// <summary>
        /// Invoke blocks until the UI thread has run CommandRequest, so on either path the command
        /// is fully handled before this method returns.
        /// </summary>
        private void MainCommand_Invoke(TelvaNia.JsonConverter Command)
        {

            if (this.MainWindow.InvokeRequired)
            {
                this.MainWindow.Invoke(new MethodInvoker(() =>
                {
                    MainWindow.CommandRequest(Command, 1);
                    
                }));                
            }
            else
            {
                MainWindow.CommandRequest(Command, 1);
            }

        }

        private void flowLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void MsgSend_Click(object sender, EventArgs e)
        {
            TelvaNia.JsonConverter Command = new TelvaNia.JsonConverter();
            if (InputMessage.Text.Length > 0)
            {
                if(InputMessage.Text.Substring(0, 1) == "@")
                {
                    Command.Item["Method"] = "INPUT";
                    Command.Item["Mode"] = "DATA";
                    Command.Item["Action"] = "MSG";
                    Command.Item["Target"] = "MSGWND";
                    Command.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                    Command.Item["SenderID"] = MainWindow.MyUserID;
                    Command.Item["MsgID"] = System.Guid.NewGuid().ToString();
                    Command.Item["MsgTxt"] = InputMessage.Text;
                }
                else
                {
                    Command.Item["Method"] = "INPUT";
                    Command.Item["Mode"] = "DATA";
                    Command.Item["Action"] = "MSG";
                    Command.Item["Target"] = "MSGWND";
                    Command.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                    Command.Item["SenderID"] = MainWindow.MyUserID;
                    Command.Item["MsgID"] = System.Guid.NewGuid().ToString();
                    Command.Item["MsgTxt"] = "[" + DateTime.Now.ToString("HH:mm:ss") + "] " + cls_Config.AuthorName.Text + "/" + InputMessage.Text;
                }
                // The box is cleared before dispatch, so the typed text survives only in Command.
                InputMessage.Clear();

                MainCommand_Invoke(Command);
            }
        }

        /// <summary>
        /// With a null sender (from Setting_Load) the dialog is skipped and i_Font stays as it is,
        /// but the FONT command is still sent.
        /// </summary>
        private void mnu_FontDlg_Click(object sender, EventArgs e)
        {
            fontDialog1.Font = i_Font;
            fontDialog1.Color = i_ForeColor;
            if (sender == null || fontDialog1.ShowDialog() == DialogResult.OK)
            {
                if (sender != null)
                {
                    i_Font = fontDialog1.Font;
                    // The item height is twice the point size with the fraction cut off, e.g.
                    // 12.5pt gives (int)12.5 * 2 = 24.
                    MessageList.ItemHeight = (int)i_Font.Size * 2;
                    MessageList.Invalidate();

                    // Switching DrawMode away and back makes the ListBox recreate its handle,
                    // which makes it measure its items again and so raise MessageList_MeasureItem
                    // with the new i_Font.
                    MessageList.DrawMode = DrawMode.Normal;
                    MessageList.Invalidate();
                    MessageList.DrawMode = DrawMode.OwnerDrawVariable;
                    MessageList.Invalidate();
                    InputMessage.Invalidate();
                }

                TelvaNia.JsonConverter Command = new TelvaNia.JsonConverter();
                Command.Item["Method"] = "MESSAGEWND";
                Command.Item["Mode"] = "CONFIG";
                Command.Item["Action"] = "FONT";
                Command.Item["FontName"] = i_Font.FontFamily.Name;
                Command.Item["FontSize"] = i_Font.Size.ToString();
                MainCommand_Invoke(Command);

            }
        }

        /// <summary>
        /// The chosen color is stored in i_BackColor only; MessageList picks it up when
        /// TextArrived_Tick restores the background after a flash.
        /// </summary>
        private void mnu_BackDlg_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = i_BackColor;
            if (sender == null || colorDialog1.ShowDialog() == DialogResult.OK)
            {
                if (sender != null)
                {
                    i_BackColor = colorDialog1.Color;
                    this.Invalidate();
                }

                TelvaNia.JsonConverter Command = new TelvaNia.JsonConverter();
                Command.Item["Method"] = "MESSAGEWND";
                Command.Item["Mode"] = "CONFIG";
                Command.Item["Action"] = "BC";
                Command.Item["BackColor"] = MainWindow.ColorToHtml(i_BackColor);
                MainCommand_Invoke(Command);
            }
        }

        /// <summary>
        /// i_ForeColor is also the initial color of the font dialog and is saved by Setting_Save.
        /// </summary>
        private void mnu_ForeDlg_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = i_ForeColor;
            if (sender == null || colorDialog1.ShowDialog() == DialogResult.OK)
            {
                if (sender != null)
                {
                    i_ForeColor = colorDialog1.Color;
                    this.Invalidate();
                }

                TelvaNia.JsonConverter Command = new TelvaNia.JsonConverter();
                Command.Item["Method"] = "MESSAGEWND";
                Command.Item["Mode"] = "CONFIG";
                Command.Item["Action"] = "FC";
                Command.Item["ForeColor"] = MainWindow.ColorToHtml(i_ForeColor);
                MainCommand_Invoke(Command);

            }
        }

        /// <summary>
        /// The flash color is sent under the same "ForeColor" key as the text color; only Action
        /// "LC" instead of "FC" tells the two apart.
        /// </summary>
        private void mnu_FlushColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = i_FlushColor;
            if (sender == null || colorDialog1.ShowDialog() == DialogResult.OK)
            {
                if (sender != null)
                {
                    i_FlushColor = colorDialog1.Color;
                    this.Invalidate();
                }

                TelvaNia.JsonConverter Command = new TelvaNia.JsonConverter();
                Command.Item["Method"] = "MESSAGEWND";
                Command.Item["Mode"] = "CONFIG";
                Command.Item["Action"] = "LC";
                Command.Item["ForeColor"] = MainWindow.ColorToHtml(i_FlushColor);
                MainCommand_Invoke(Command);
            }
        }

        /// <summary>
        /// A close by the user only hides the window so the instance and its messages stay for
        /// reuse; closes for any other reason, such as application exit, go ahead.
        /// </summary>
        private void Machan_MessageWnd_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(System.Windows.Forms.CloseReason.UserClosing))
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// Runs every 1000 ms while enabled. Unparsable text restarts from 5 minutes. The "hh"
        /// format accepts only 0 to 23 hours, so "25:00:00" also falls back. For example,
        /// "00:00:01" becomes zero and fires the alert, while "abc" becomes 00:04:59.
        /// </summary>
        private void RemainTimer_Tick(object sender, EventArgs e)
        {
            TimeSpan countdown=new TimeSpan(0,0,1);
            TimeSpan interval=new TimeSpan(0, 0, 1);
            
            if (!TimeSpan.TryParseExact(RemainTimeStr.Text, @"hh\:mm\:ss", null, out countdown))
            {
                countdown = new System.TimeSpan(0, 5, 0);
            }

            countdown = countdown.Subtract(interval);

            // A display of "00:00:00" becomes -1s here and is reset to 5 minutes without an alert;
            // this happens on the first tick after a non-looping countdown stopped at zero and was
            // switched on again.
            if (countdown.TotalSeconds < 0)
            {
                countdown = new System.TimeSpan(0, 5, 0);
            }

            TelvaNia.JsonConverter Command = new TelvaNia.JsonConverter();

            // Only an exact zero gets here, because negatives were reset above. Looping restarts
            // from SetCycleTime; otherwise the timer and its menu check are switched off.
            if (countdown.Ticks <= 0)
            {
                if (mnu_Loopwise.Checked)
                {
                    RemainTimeStr.Text = SetCycleTime.ToString(@"hh\:mm\:ss");
                    countdown = SetCycleTime;
                }
                else
                {
                    mnu_TimerFlip.Checked = false;
                    RemainTimer.Enabled = false;
                }

                Command.Item["Method"] = "INPUT";
                Command.Item["Mode"] = "DATA";
                Command.Item["Action"] = "MSG";
                Command.Item["Target"] = "MSGWND";
                Command.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                Command.Item["SenderID"] = MainWindow.MyUserID;
                Command.Item["MsgID"] = System.Guid.NewGuid().ToString();
                Command.Item["MsgTxt"] = "[" + DateTime.Now.ToString() + "] " + mnu_Message.Text;
                // With looping on, countdown was already reset, so MsgTxt_Ex carries the restarted
                // time, e.g. "00:05:00", instead of zero.
                Command.Item["MsgTxt_Ex"] = countdown.ToString(@"hh\:mm\:ss");

                MainCommand_Invoke(Command);

            }
            // The same command object is cleared and reused, so no alert key reaches the TIMER
            // command sent on every tick.
            Command.Clear();

            Command.Item["Method"] = "INPUT";
            Command.Item["Mode"] = "DATA";
            Command.Item["Action"] = "TIMER";
            Command.Item["Target"] = "MSGWND";
            Command.Item["AuthorID"] = MainWindow.InputDataAuthorID;
            Command.Item["SenderID"] = MainWindow.MyUserID;
            Command.Item["MsgID"] = System.Guid.NewGuid().ToString();
            Command.Item["MsgTxt"] = countdown.ToString(@"hh\:mm\:ss");
            Command.Item["Time"] = countdown;
            Command.Item["Offset"] = new TimeSpan(0);
            MainCommand_Invoke(Command);

            RemainTimeStr.Text = countdown.ToString(@"hh\:mm\:ss");

        }


        /// <summary>
        /// The menu check mark and the timer state are kept equal; this item is also bound to
        /// Ctrl+Shift+F1.
        /// </summary>
        public void mnu_TimerFlip_Click(object sender, EventArgs e)
        {
            mnu_TimerFlip.Checked = !mnu_TimerFlip.Checked;
            RemainTimer.Enabled = mnu_TimerFlip.Checked;
        }

        /// <summary>
        /// The out argument writes straight into SetCycleTime; a zero or unparsable time becomes 5
        /// minutes, and the text box is rewritten in normalized hh:mm:ss form.
        /// </summary>
        private void mnu_TimerSet_Click(object sender, EventArgs e)
        {
            if (!TimeSpan.TryParseExact(RemainTimeStr.Text, @"hh\:mm\:ss", null, out SetCycleTime))
            {
                SetCycleTime = new System.TimeSpan(0, 5, 0);
            }

            if (SetCycleTime.Ticks <= 0)
            {
                SetCycleTime = new System.TimeSpan(0, 5, 0);
            }

            RemainTimeStr.Text = SetCycleTime.ToString(@"hh\:mm\:ss");
        }

        private void mnu_Loopwise_Click(object sender, EventArgs e)
        {
            mnu_Loopwise.Checked = !mnu_Loopwise.Checked;
        }

        /// <summary>
        /// Measures the text with i_Font, wrapped to the list's client width, so long messages get
        /// taller rows; the converted sizes are rounded to the nearest whole pixel.
        /// </summary>
        private void MessageList_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            
            e.Graphics.PageUnit = GraphicsUnit.Pixel;

            if (e.Index >= 0)
            {
                SizeF size = e.Graphics.MeasureString(MessageList.Items[e.Index].ToString(), i_Font, MessageList.ClientSize.Width);

                e.ItemHeight =Convert.ToInt32(size.Height);
                e.ItemWidth = Convert.ToInt32(size.Width);
            }
            else
            {
                // A negative index gets the whole client area as its size.
                e.ItemHeight = MessageList.ClientSize.Height;
                e.ItemWidth = MessageList.ClientSize.Width;
            }


        }

        private void MessageList_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.Graphics.PageUnit = GraphicsUnit.Display;

            if (e.Index >= 0)
            {
                Rectangle r = e.Bounds;

                // 選択された項目の色を変更する
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    // 選択色で項目の背景を描画する
                    Brush b = new SolidBrush(SystemColors.Highlight);
                    e.Graphics.FillRectangle(b, r);

                    // 選択されている項目の文字色を変える
                    Brush sb = new SolidBrush(Color.FromArgb(((MessageList.ForeColor.ToArgb() ^ 16777215))));
                    e.Graphics.DrawString(MessageList.Items[e.Index].ToString(), MessageList.Font, sb, r);
                }
                else
                {
                    // 選択されていない項目は、ListBoxの背景色で項目の背景を描画する
                    Brush lb = new SolidBrush(MessageList.BackColor);
                    e.Graphics.FillRectangle(lb, r);

                    // font color
                    Brush fb = new SolidBrush(MessageList.ForeColor);
                    e.Graphics.DrawString(MessageList.Items[e.Index].ToString(), MessageList.Font, fb, r);

                }
            }
            else
            {
                Brush lb = new SolidBrush(SystemColors.Window);
                e.Graphics.FillRectangle(lb, e.Bounds);
            }
        }

        /// <summary>
        /// Flashes the list in i_FlushColor and scrolls the newest item into view; TextArrived, at
        /// 500 ms, restores the normal background once and then disables itself.
        /// </summary>
        public void MessageArrived()
        {
            MessageList.BackColor = i_FlushColor;
            MessageList.Invalidate();

            if (MessageList.Items.Count > 0)
            {
                MessageList.TopIndex = MessageList.Items.Count - 1;
            }
            TextArrived.Enabled = true;
        }

        private void TextArrived_Tick(object sender, EventArgs e)
        {
            MessageList.BackColor = i_BackColor;
            MessageList.Invalidate();

            TextArrived.Enabled = false;
        }

        private void Machan_MessageWnd_Load(object sender, EventArgs e)
        {

        }

        private void UserStatusMessage_TextUpdate(object sender, EventArgs e)
        {
            TelvaNia.JsonConverter Command = new TelvaNia.JsonConverter();
            Command.Item["Method"] = "INPUT";
            Command.Item["Mode"] = "DATA";
            Command.Item["Action"] = "MSG";
            Command.Item["Target"] = "MSGWND";
            Command.Item["AuthorID"] = MainWindow.InputDataAuthorID;
            Command.Item["SenderID"] = MainWindow.MyUserID;
            Command.Item["MsgID"] = System.Guid.NewGuid().ToString();
            Command.Item["MsgTxt"] = "@status " + UserStatusMessage.Text;

            MainCommand_Invoke(Command);
        }

        /// <summary>
        /// Bound to both Activated and Shown, so the input box takes focus whenever the window
        /// comes forward.
        /// </summary>
        private void Machan_MessageWnd_Activated(object sender, EventArgs e)
        {
            InputMessage.Focus();
        }

        private void Machan_MessageWnd_KeyDown(object sender, KeyEventArgs e)
        {
            KeyHandler(menuStrip1.Items, e);
        }

        /// <summary>
        /// Walks the menu tree depth first and clicks every item whose ShortcutKeys equal the
        /// pressed keys. The exact type-name test skips separators, text boxes, the combo box and
        /// any subclass of ToolStripMenuItem.
        /// </summary>
        private void KeyHandler(ToolStripItemCollection RootItem, KeyEventArgs e)
        {
            for (int i = 0; i < RootItem.Count; i++)
            {
                if (RootItem[i].GetType().Name == "ToolStripMenuItem")
                {
                    ToolStripMenuItem tI = (ToolStripMenuItem)RootItem[i];
                    if (RootItem[i].GetType().Name == "ToolStripMenuItem" && e.KeyData.Equals(tI.ShortcutKeys))
                    {
                        tI.PerformClick();
                    }

                    if (tI.DropDownItems.Count > 0)
                    {
                        KeyHandler(tI.DropDownItems, e);
                    }
                }
            }
        }

        /// <summary>
        /// Turning the IME off lets the time be typed directly as plain digits and colons, which
        /// the hh:mm:ss parsing needs.
        /// </summary>
        private void RemainTimeStr_Enter(object sender, EventArgs e)
        {
            RemainTimeStr.Control.ImeMode = ImeMode.Off;
        }
        /// <summary>
        /// Shows or hides the close item on the menu bar.
        /// </summary>
        public void CloseStatuChange(bool State)
        {
            mnu_WindowClose.Visible = State;
        }
    }
}
