/*
 * A dockable monitor window that samples network round-trip time and several externally updated
 * timings and shows each as a label plus a colored progress bar. PingTimer, at 6 s in the
 * designer, sends one asynchronous ping per cycle. Its tick disables the timer and the completion
 * handler re-enables it, so no two pings are ever in flight at once. LockTimer, at 1 s, polls
 * LockedCycleTime, which other code writes, and three static counters on
 * UDTalk.UDTAsyncWebRequestStatus. Each value is clamped to its bar's range, written to the label
 * and colored by thresholds through PBM_SETSTATE.
 */
using System;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using TelvaNia;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
    public partial class Machan_PingForm : DockContent
    {
        /// <summary>
        /// Win32 progress-bar messages; under visual styles PBST_NORMAL draws the bar green,
        /// PBST_ERROR red and PBST_PAUSED yellow.
        /// </summary>
        private const uint WM_USER = 0x0400;
        private const uint PBM_SETSTATE = WM_USER + 16;
        private const uint PBST_NORMAL = 0x0001;
        private const uint PBST_ERROR = 0x0002;
        private const uint PBST_PAUSED = 0x0003;
        /// <summary>
        /// Owner window, set in the constructor; MainCommand_Invoke forwards commands to it.
        /// </summary>
        public Machan_MainWindow MainWindow;

        public Machan_PingForm(Machan_MainWindow mWn)
        {
            InitializeComponent();

            MainWindow = mWn;
        }

        /// <summary>
        /// mainPing is created on the first tick and reused; sw is replaced on every tick and read
        /// later by Ping_PingCompleted.
        /// </summary>
        Ping mainPing;
        System.Diagnostics.Stopwatch sw;
        /// <summary>
        /// A negative value means no measurement yet, and LockTimer_Tick then shows " ---- ms" and
        /// a gray bar.
        /// </summary>
        public int LockedCycleTime = -1;
        public int QRCycleTime = -1;

        /// <summary>
        /// Used only to change a progress bar's color state, which the managed ProgressBar does not
        /// expose.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(HandleRef hWnd, uint Msg, uint wParam, IntPtr lParam);

        private void button2_Click(object sender, EventArgs e)
        {


        }

        private void progressBar1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Hides instead of closing, so the instance and its timers survive and the window can be
        /// shown again.
        /// </summary>
        private void mnu_WindowClose_Click(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Only a user close is turned into a hide; other close reasons, such as application
        /// shutdown, dispose the form normally.
        /// </summary>
        private void Machan_PingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                Hide();
            }
        }

        /// <summary>
        /// Runs CommandRequest on MainWindow's UI thread, marshalling through Invoke when called
        /// from another thread.
        /// </summary>
        private void MainCommand_Invoke(JsonConverter Command)
        {
            if (MainWindow.InvokeRequired)
            {
                MainWindow.Invoke(new MethodInvoker(delegate ()
                {
                    MainWindow.CommandRequest(Command, 1);
                }));
                return;
            }
            MainWindow.CommandRequest(Command, 1);
        }

        /// <summary>
        /// Shown fires once per form instance, so the timers are started once and keep running
        /// while the form is hidden.
        /// </summary>
        private void Machan_PingForm_Shown(object sender, EventArgs e)
        {
            PingTimer.Enabled = true;
            LockTimer.Enabled = true;
        }

        /// <summary>
        /// The stopwatch starts before SendAsync, so the measured time includes the call's setup as
        /// well as the round trip.
        /// </summary>
        private void PingTimer_Tick(object sender, EventArgs e)
        {
            sw = new System.Diagnostics.Stopwatch();
            sw.Reset();
            sw.Start();

            PingTimer.Enabled = false;
            if (mainPing == null)
            {
                mainPing = new Ping();
                mainPing.PingCompleted += new PingCompletedEventHandler(Ping_PingCompleted);
            }

            // TTL 64 with the don't-fragment flag set.
            PingOptions options = new PingOptions(64, true);

            string data = new string('A', 32);
            byte[] buffer = Encoding.ASCII.GetBytes(data);

            // The 5000 ms timeout exceeds the bar maximum of 2500, so any slow reply still in time
            // is drawn as a full bar.
            int timeout = 5000;

            try
            {
                mainPing.SendAsync(Properties.Settings.Default.PingTarget_PingForm, timeout, buffer, options, null);
            }
            catch (Exception)
            {
                // Mono resolves the name here and throws, where .NET reports it through PingCompleted.
                PingTimer.Enabled = true;
                lb_NetworkTimer.Text = "ｲﾝﾀｰﾈｯﾄ無";
                sb_NetworkTimer.Value = sb_NetworkTimer.Minimum;
            }

        }
        /// <summary>
        /// Ping raises PingCompleted through the SynchronizationContext captured by SendAsync,
        /// which on the UI thread lets the handler touch controls directly.
        /// </summary>
        private void Ping_PingCompleted(object sender, PingCompletedEventArgs e)
        {
            try
            {
                sw.Stop();
                // The bar value is clamped but the label uses the raw time: a 3200 ms reply shows
                // "3200 ms" with the bar pinned at 2500.
                int val = (int)sw.ElapsedMilliseconds;
                if (val > sb_NetworkTimer.Maximum) val = sb_NetworkTimer.Maximum;
                if (val < sb_NetworkTimer.Minimum) val = sb_NetworkTimer.Minimum;
                // Re-enabled before the branches so that every outcome, including an exception
                // swallowed below, schedules the next ping.
                PingTimer.Enabled = true;
                if (e.Cancelled)
                {
                    lb_NetworkTimer.Text = " ---- ms";
                    sb_NetworkTimer.Value = sb_NetworkTimer.Maximum;
                    SendMessage(new HandleRef(sb_NetworkTimer, sb_NetworkTimer.Handle), PBM_SETSTATE, PBST_ERROR, IntPtr.Zero);
                }
                else if (e.Error != null)
                {
                    lb_NetworkTimer.Text = "ｲﾝﾀｰﾈｯﾄ無";
                    sb_NetworkTimer.Value = sb_NetworkTimer.Minimum;
                    SendMessage(new HandleRef(sb_NetworkTimer, sb_NetworkTimer.Handle), PBM_SETSTATE, PBST_ERROR, IntPtr.Zero);
                }
                else if (e.Reply.Status == IPStatus.Success)
                {
                    lb_NetworkTimer.Text = sw.ElapsedMilliseconds.ToString() + " ms";
                    sb_NetworkTimer.Value = val;
                    // Example: 750 ms is above 500 and not above 1000, so the bar turns yellow;
                    // 400 ms stays green.
                    if (sb_NetworkTimer.Value > 1000)
                        SendMessage(new HandleRef(sb_NetworkTimer, sb_NetworkTimer.Handle), PBM_SETSTATE, PBST_ERROR, IntPtr.Zero);
                    else if (sb_NetworkTimer.Value > 500)
                        SendMessage(new HandleRef(sb_NetworkTimer, sb_NetworkTimer.Handle), PBM_SETSTATE, PBST_PAUSED, IntPtr.Zero);
                    else
                        SendMessage(new HandleRef(sb_NetworkTimer, sb_NetworkTimer.Handle), PBM_SETSTATE, PBST_NORMAL, IntPtr.Zero);
                }
                else
                {
                    // A reply whose status is not Success, such as a timeout, is shown as infinite
                    // and the bar is filled.
                    lb_NetworkTimer.Text = " ∞ ms";
                    sb_NetworkTimer.Value = sb_NetworkTimer.Maximum;
                    sb_NetworkTimer.ForeColor = Color.Red;
                }
            }
            catch { }
        }

        /// <summary>
        /// Each reading sits in its own try block, so a failure in one leaves the remaining bars
        /// still updated on this tick.
        /// </summary>
        private void LockTimer_Tick(object sender, EventArgs e)
        {

            try
            {
                // Clamped to the bar's range of 0 to 2500; LockedCycleTime itself is still used
                // for the label.
                int val = LockedCycleTime;
                if (val > sb_LockTimer.Maximum) val = sb_LockTimer.Maximum;
                if (val < sb_LockTimer.Minimum) val = sb_LockTimer.Minimum;
                if (LockedCycleTime < 0)
                {
                    lb_LockTimer.Text = " ---- ms";
                    sb_LockTimer.Value = sb_NetworkTimer.Minimum;
                    sb_LockTimer.ForeColor = Color.Gray;
                }
                else
                {
                    lb_LockTimer.Text = LockedCycleTime.ToString() + " ms";
                    sb_LockTimer.Value = val;

                    // Example: 2200 ms is above 2000, so the bar turns yellow; 1500 ms stays
                    // green.
                    if (sb_LockTimer.Value > 3000)
                        SendMessage(new HandleRef(sb_LockTimer, sb_LockTimer.Handle), PBM_SETSTATE, PBST_ERROR, IntPtr.Zero);
                    else if (sb_LockTimer.Value > 2000)
                        SendMessage(new HandleRef(sb_LockTimer, sb_LockTimer.Handle), PBM_SETSTATE, PBST_PAUSED, IntPtr.Zero);
                    else
                        SendMessage(new HandleRef(sb_LockTimer, sb_LockTimer.Handle), PBM_SETSTATE, PBST_NORMAL, IntPtr.Zero);
                }
            }
            catch { }



            try
            {
                // Time value published by UDTalk, clamped to the bar's range of 0 to 5000 before
                // display.
                int val = UDTalk.UDTAsyncWebRequestStatus.httpCommTime;
                if (val > sb_QRTimer.Maximum) val = sb_QRTimer.Maximum;
                if (val < sb_QRTimer.Minimum) val = sb_QRTimer.Minimum;
                if (val < 0)
                {
                    lb_QRTimer.Text = " ---- ms";
                    sb_QRTimer.Value = sb_NetworkTimer.Minimum;
                    SendMessage(new HandleRef(sb_QRTimer, sb_QRTimer.Handle), PBM_SETSTATE, PBST_ERROR, IntPtr.Zero);
                }
                else
                {
                    lb_QRTimer.Text = val.ToString() + " ms";
                    sb_QRTimer.Value = val;

                    // Example: 900 ms is above 700 and not above 2500, so the bar turns yellow.
                    if (sb_QRTimer.Value > 2500)
                        SendMessage(new HandleRef(sb_QRTimer, sb_QRTimer.Handle), PBM_SETSTATE, PBST_ERROR, IntPtr.Zero);
                    else if (sb_QRTimer.Value > 700)
                        SendMessage(new HandleRef(sb_QRTimer, sb_QRTimer.Handle), PBM_SETSTATE, PBST_PAUSED, IntPtr.Zero);
                    else
                        SendMessage(new HandleRef(sb_QRTimer, sb_QRTimer.Handle), PBM_SETSTATE, PBST_NORMAL, IntPtr.Zero);
                }
            }
            catch { }

            try
            {
                // Cycle time from the same source, clamped to 0 to 5000 in the same way.
                int val = UDTalk.UDTAsyncWebRequestStatus.httpCycleTime;
                if (val > sb_QRCTimer.Maximum) val = sb_QRCTimer.Maximum;
                if (val < sb_QRCTimer.Minimum) val = sb_QRCTimer.Minimum;
                if (val < 0)
                {
                    lb_QRCTimer.Text = " ---- ms";
                    sb_QRCTimer.Value = sb_NetworkTimer.Minimum;
                    SendMessage(new HandleRef(sb_QRCTimer, sb_QRCTimer.Handle), PBM_SETSTATE, PBST_ERROR, IntPtr.Zero);
                }
                else
                {
                    lb_QRCTimer.Text = val.ToString() + " ms";
                    sb_QRCTimer.Value = val;

                    // Example: 1200 ms lands in the yellow band between 500 and 2000.
                    if (sb_QRCTimer.Value > 2000)
                        SendMessage(new HandleRef(sb_QRCTimer, sb_QRCTimer.Handle), PBM_SETSTATE, PBST_ERROR, IntPtr.Zero);
                    else if (sb_QRCTimer.Value > 500)
                        SendMessage(new HandleRef(sb_QRCTimer, sb_QRCTimer.Handle), PBM_SETSTATE, PBST_PAUSED, IntPtr.Zero);
                    else
                        SendMessage(new HandleRef(sb_QRCTimer, sb_QRCTimer.Handle), PBM_SETSTATE, PBST_NORMAL, IntPtr.Zero);
                }
            }
            catch { }

            try
            {
                // Queue count from the same source; the bar runs from 0 to 30.
                int val = UDTalk.UDTAsyncWebRequestStatus.httpQueue;
                if (val > sb_QRQueue.Maximum) val = sb_QRQueue.Maximum;
                if (val < sb_QRQueue.Minimum) val = sb_QRQueue.Minimum;
                if (val < 0)
                {
                    val = 0;
                }
                else
                {
                    lb_QRQueue.Text = val.ToString();
                    sb_QRQueue.Value = val;

                    // Example: 15 queued items are above 10 and not above 20, so the bar turns
                    // yellow; 25 turns it red.
                    if (sb_QRQueue.Value > 20)
                        SendMessage(new HandleRef(sb_QRQueue, sb_QRQueue.Handle), PBM_SETSTATE, PBST_ERROR, IntPtr.Zero);
                    else if (sb_QRQueue.Value > 10)
                        SendMessage(new HandleRef(sb_QRQueue, sb_QRQueue.Handle), PBM_SETSTATE, PBST_PAUSED, IntPtr.Zero);
                    else
                        SendMessage(new HandleRef(sb_QRQueue, sb_QRQueue.Handle), PBM_SETSTATE, PBST_NORMAL, IntPtr.Zero);
                }
            }
            catch { }

        }

        private void sb_NetworkTimer_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Shows or hides the menu item that hides this monitor, leaving the window itself
        /// untouched.
        /// </summary>
        public void CloseStatuChange(bool State)
            {
            mnu_WindowClose.Visible = State;
        }
    }
}
