using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Minovel;
using TelvaNia;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using static Minovel.MachanFunction;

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

    // Every command the main program's CommandRequest receives (it logs each one as JSON), from construction to Dispose.
    public sealed class ReceivedCommands : IDisposable
    {
        readonly MachanFunction log;
        public readonly List<Dictionary<string, object>> All = new List<Dictionary<string, object>>();

        public ReceivedCommands(Machan_MainWindow main) { log = main.cls_Function; log.OnTranceAttach += Record; }

        public void Dispose() => log.OnTranceAttach -= Record;

        void Record(object s, StringEventArgs e)
        {
            var p = e.Message[0].Split('\t');
            if (p.Length > 4 && p[2] == "CommandRequest" && p[3] == "受" && p[4].StartsWith("{"))
                lock (All) All.Add(Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(p[4]));
        }

        // Waits for a received command whose keys hold the given values ("key", value, ...).
        public Dictionary<string, object> Got(params object[] kv)
        {
            for (var end = DateTime.Now.AddSeconds(10); ; Thread.Sleep(50))
                lock (All)
                {
                    var c = All.FirstOrDefault(g => Enumerable.Range(0, kv.Length / 2).All(i => g.TryGetValue((string)kv[2 * i], out var v) && Equals(v, kv[2 * i + 1])));
                    if (c != null) return c;
                    if (DateTime.Now > end)
                        throw new Xunit.Sdk.XunitException("no command " + string.Join(" ", kv) + "\n" + string.Join("\n", All.Select(Newtonsoft.Json.JsonConvert.SerializeObject)));
                }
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
