using System;
using System.Windows.Forms;

namespace Minovel
{
    /// <summary>
    /// The lines' lock-reply timer: like WPF's DispatcherTimer it ticks on the thread that made it (the main window's),
    /// but it also ticks under Mono, where a DispatcherTimer never ticks in a WinForms loop.
    /// </summary>
    class UiTimer
    {
        readonly Control ui = new Control { Visible = false };
        System.Threading.Timer timer;
        int run;
        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;

        public UiTimer()
        {
            IntPtr onThisThread = ui.Handle;
        }

        public void Start()
        {
            Stop();
            int me = run;
            timer = new System.Threading.Timer(_ => ui.BeginInvoke(new Action(() => { if (me == run) Tick?.Invoke(this, EventArgs.Empty); })), null, Interval, Interval);
        }

        public void Stop()
        {
            run++;
            timer?.Dispose();
            timer = null;
        }
    }
}
