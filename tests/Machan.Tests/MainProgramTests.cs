using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Minovel;
using TelvaNia;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Machan.Tests
{
    // The main program (003) started the way Program.Main starts it, on its own UI thread.
    public class MainProgramFixture : IDisposable
    {
        public Machan_MainWindow Main;
        public Func<Form, bool> Answer; // a test may answer a modal dialog itself (true) instead of having it closed
        readonly Thread ui;

        public MainProgramFixture()
        {
            var ready = new ManualResetEventSlim();
            ui = new Thread(() =>
            {
                // First-run dialogs (dictionary set-up, registration) are modal: close each as it comes.
                var t = new System.Windows.Forms.Timer { Interval = 300 };
                t.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) if (Answer?.Invoke(f) != true) f.Close();
                    var m = Application.OpenForms.OfType<Machan_MainWindow>().FirstOrDefault();
                    if (m != null && m.Visible && !ready.IsSet) { Main = m; ready.Set(); }
                };
                t.Start();
                // Mono's WindowsFormsSynchronizationContext posts through one static control made on the first UI thread: each
                // program started here gets its own, or its posts (async completions, UI timers) go to a thread that has ended.
                var post = new Control(); post.CreateControl();
                typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)?.SetValue(null, post);
                typeof(Machan_MainWindow).Assembly.EntryPoint.Invoke(null, null);
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            if (!ready.Wait(TimeSpan.FromSeconds(120))) throw new TimeoutException("the main window did not show");
        }

        public T OnUi<T>(Func<T> f) => (T)Main.Invoke(f);

        public void Dispose()
        {
            Main.BeginInvoke(new Action(Application.ExitThread));
            ui.Join(TimeSpan.FromSeconds(20));
        }
    }

    public class MainProgramTests : IClassFixture<MainProgramFixture>
    {
        readonly MainProgramFixture app;
        public MainProgramTests(MainProgramFixture f) { app = f; }

        [Fact]
        public void StartShowsTheDockedWindows()
        {
            // The start-up timer lays the windows out just after the main window shows: wait for it (bounded).
            Func<bool> shown = () => app.OnUi(() => app.Main.dockPanel1.Contents.Any(c => c == app.Main.frm_DisplayWnd && !c.DockHandler.IsHidden) && app.Main.frm_DisplayWnd.Visible);
            for (int i = 0; i < 100 && !shown(); i++) Thread.Sleep(100);
            Assert.True(shown());
        }

        [Fact]
        public void ShowWndCommandShowsTheNamedWindow()
        {
            app.OnUi(() => { app.Main.frm_InputWnd.Hide(); return 0; });
            var cmd = new JsonConverter();
            cmd.Item["Method"] = "SHOWWND";
            cmd.Item["Target"] = "INPUTWND";
            Assert.Equal(FunctionResult.OK, app.OnUi(() => app.Main.CommandRequest(cmd, 1)));
            Assert.False(app.OnUi(() => app.Main.frm_InputWnd.IsHidden));
            Assert.Equal(DockState.DockBottom, app.OnUi(() => app.Main.frm_InputWnd.DockState));
        }
    }
}
