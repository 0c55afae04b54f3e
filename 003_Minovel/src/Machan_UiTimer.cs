using System;
using System.Threading;
using System.Windows.Forms;

namespace Minovel
{
    /// <summary>
    /// The lines' lock-reply timer: like WPF's DispatcherTimer it ticks on the thread that made it (the main window's),
    /// but it also ticks under Mono, where a DispatcherTimer never ticks in a WinForms loop.
    /// </summary>
    class UiTimer
    {
        readonly SynchronizationContext ui = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
        System.Threading.Timer timer;
        int run;
        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            int me = run;
            timer = new System.Threading.Timer(_ => ui.Post(o => { if (me == run) Tick?.Invoke(this, EventArgs.Empty); }, null), null, Interval, Interval);
        }

        public void Stop()
        {
            run++;
            timer?.Dispose();
            timer = null;
        }
    }
}
